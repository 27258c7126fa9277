/*
 * Builds a new context from the connection string named AzureBlogEntities. Inside an Azure role it
 * reads that string from the role settings, and everywhere else from the application config.
 */
using AzureBlog_Modell;
using Microsoft.WindowsAzure.ServiceRuntime;
using System.Configuration;

namespace AzureBlog_Logik
{
    internal static class EFContextFactory
    {
        public static AzureBlogEntities Create()
        {
            string connStr;
            if (RoleEnvironment.IsAvailable) //Azure
            {
                connStr = RoleEnvironment.GetConfigurationSettingValue("AzureBlogEntities");
                return new AzureBlogEntities(connStr);
            }
            else
            {
                connStr = ConfigurationManager.ConnectionStrings["AzureBlogEntities"].ConnectionString;
                return new AzureBlogEntities(connStr);
            }
        }
    }
}

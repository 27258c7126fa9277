// Stand-in fuer die Rollenumgebung von Windows Azure (Microsoft.WindowsAzure.ServiceRuntime aus dem Azure SDK),
// die nur in einem Azure Cloud Service laeuft. Die Einstellungen der Rolle stehen in ServiceConfiguration.cscfg
// neben dem laufenden Programm (<Setting name="..." value="..."/>); ohne diese Datei gibt es keine Rolle.
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.WindowsAzure.ServiceRuntime
{
    public static class RoleEnvironment
    {
        private static string Datei
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ServiceConfiguration.cscfg"); }
        }

        public static bool IsAvailable
        {
            get { return File.Exists(Datei); }
        }

        public static string GetConfigurationSettingValue(string configurationSettingName)
        {
            // A missing setting throws InvalidOperationException here; Azure throws
            // RoleEnvironmentException.
            return XDocument.Load(Datei).Descendants().Single(e => e.Name.LocalName == "Setting"
                && (string)e.Attribute("name") == configurationSettingName).Attribute("value").Value;
        }
    }
}

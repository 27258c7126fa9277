/*
 * Captures a snapshot of the host, the process identity and the current web request, all in the
 * constructor; nothing updates the fields afterwards.
 */
using System;

namespace AzureBlog_Logik
{
    /// <summary>
    /// Gibt Informationen zum System, auf dem die Ausgabe laeuft
    /// </summary>
    public class ComputerInfo
    {
        public DateTime DateTime;
        public string ComputerName;
        public string OS;
        public string OSProductName;
        public string OSBuild;
        public string Webserver;
        public string Hardware;
        public string Identity;
        public string Assembly;
        public string AuthenticatedUser;

        public ComputerInfo()
        {
            DateTime = DateTime.Now;

            OS = Environment.OSVersion.Platform + " " +
                 Environment.OSVersion.Version.ToString();

            Hardware = Environment.ProcessorCount + " CPUs";

            // GetCallingAssembly names the assembly whose code invoked this constructor, which
            // need not be this library.
            Assembly = System.Reflection.Assembly.GetCallingAssembly().FullName;

            ComputerName = System.Environment.MachineName;

            // Both request-based values read HttpContext.Current, so the object has to be built
            // while an ASP.NET request is being served.
            Webserver = "IIS " + System.Web.HttpContext.Current.Request.ServerVariables["HTTP_HOST"];

            Identity = System.Environment.UserDomainName + @"\" + System.Environment.UserName;

            AuthenticatedUser = System.Web.HttpContext.Current.User.Identity.Name.ToString();

            // The WScript.Shell COM object is created late-bound through dynamic, and its RegRead
            // supplies the two registry values below.
            dynamic wsh = Activator.CreateInstance(Type.GetTypeFromProgID("Wscript.shell"));

            // OS product name
            string regKey = "HKLM\\SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion\\ProductName";
            OSProductName = wsh.RegRead(regKey);

            // build number of the operating system
            regKey = "HKLM\\SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion\\CurrentBuild";
            OSBuild = wsh.RegRead(regKey);
        }

    }
}

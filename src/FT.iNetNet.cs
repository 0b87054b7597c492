using System;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Web;
using FT.PaymentGateway;

namespace FT.iNetNet
{
    public static class Utility
    {
        private static string UserAgent
        {
            get { return HttpContext.Current.Request.UserAgent ?? ""; }
        }

        /// <summary>
        /// A phone: a mobile user agent that is not a tablet.
        /// </summary>
        public static bool IsMobileDevice()
        {
            return !IsTabletDevice() && (UserAgent.Contains("Mobile") || UserAgent.Contains("iPhone"));
        }

        /// <summary>
        /// An iPad, or Android without "Mobile".
        /// </summary>
        public static bool IsTabletDevice()
        {
            return UserAgent.Contains("iPad") || (UserAgent.Contains("Android") && !UserAgent.Contains("Mobile"));
        }

        /// <summary>
        /// Whether the request comes from a phone or, unless bPhoneOnly, a tablet.
        /// </summary>
        public static bool DetectMobileDevice(bool bPhoneOnly)
        {
            return IsMobileDevice() || (!bPhoneOnly && IsTabletDevice());
        }

        public static string IncludeCSS(string strName)
        {
            return "<link href=\"" + BasePage.CSSFolder + strName + ".css\" rel=\"stylesheet\" type=\"text/css\" />";
        }
    }

    public static class ConfigManager
    {
        public static string CSS_NETNET_FOLDER_PATH
        {
            get { return ConfigurationManager.AppSettings["CSS_NETNET_FOLDER_PATH"]; }
        }
    }

    public static class LogWriter
    {
        /// <summary>
        /// Appends a timestamped line to the module's log file of the day, in the folder that
        /// Web.config's LOG_FOLDER names (relative to the application's root).
        /// </summary>
        public static void WriteLog(string strPage, string strMethod, string strMessage, string strModule)
        {
            string strFolder = Path.Combine(HttpRuntime.AppDomainAppPath, ConfigurationManager.AppSettings["LOG_FOLDER"]);
            Directory.CreateDirectory(strFolder);
            File.AppendAllText(Path.Combine(strFolder, strModule + "_" + DateTime.Now.ToString("yyyyMMdd") + ".log"),
                DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + strPage + " " + strMethod + ": " + strMessage + Environment.NewLine);
        }
    }

    public class LoggedinUser
    {
        public string ManagerVersion { get; set; }
    }

    public static class SessionManager
    {
        /// <summary>
        /// The user that the sign-in stored in Session["LoggedinUser"].
        /// </summary>
        public static LoggedinUser GetLoggedinUser
        {
            get { return HttpContext.Current.Session["LoggedinUser"] as LoggedinUser; }
        }
    }

    public static class ResourceManager
    {
        private static readonly System.Resources.ResourceManager rmGridHeaders =
            new System.Resources.ResourceManager("FundsTransferReport.GridHeaderNames", typeof(ResourceManager).Assembly);

        /// <summary>
        /// The shown name of a grid header for the current UI culture; the name itself where the
        /// resources have no entry.
        /// </summary>
        public static string GetCultureSpecificNames(string strName)
        {
            return rmGridHeaders.GetString(strName, CultureInfo.CurrentUICulture) ?? strName;
        }
    }
}

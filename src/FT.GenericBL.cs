using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Web;

namespace FT.GenericBL
{
    public static class GenericConfigManager
    {
        public static string PG_CONN_STRING
        {
            get { return ConfigurationManager.AppSettings["PG_CONN_STRING"]; }
        }

        /// <summary>
        /// The products that sign in through SSO, from a comma-separated appSetting, keyed upper-cased.
        /// </summary>
        public static Dictionary<string, string> SSO_PRODUCT_LIST
        {
            get
            {
                return (ConfigurationManager.AppSettings["SSO_PRODUCT_LIST"] ?? "")
                    .Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries)
                    .Select(strProduct => strProduct.Trim().ToUpper()).Distinct()
                    .ToDictionary(strProduct => strProduct);
            }
        }
    }

    public static class PGConfigManager
    {
        public static string PG_EXTERNAL_FUND_TRANSFER_STATUS
        {
            get { return ConfigurationManager.AppSettings["PG_EXTERNAL_FUND_TRANSFER_STATUS"]; }
        }
    }

    public static class CommonMethods
    {
        /// <summary>
        /// The sign-in key of a user, group and module in the current ASP.NET session.
        /// </summary>
        public static string GetSessionId(string strUserId, string strGroupId, int iModuleId)
        {
            return strUserId + "|" + strGroupId + "|" + iModuleId + "|" + HttpContext.Current.Session.SessionID;
        }
    }
}

using System.Configuration;

namespace FT.PaymentGateway
{
    /// <summary>
    /// Base of the gateway's pages: the title of their client-side messages and the stylesheet
    /// folder, both from Web.config.
    /// </summary>
    public class BasePage : System.Web.UI.Page
    {
        public string ErrorMessageTitle
        {
            get { return ConfigurationManager.AppSettings["ERROR_MESSAGE_TITLE"]; }
        }

        public static string CSSFolder
        {
            get { return ConfigurationManager.AppSettings["CSS_FOLDER"]; }
        }
    }
}

using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace FT.PaymentGateway
{
    /// <summary>
    /// The top bar of the gateway's popup pages, carrying the report's title.
    /// </summary>
    public partial class PopupHeader : UserControl
    {
        protected HtmlGenericControl divTopHeader;

        public void HideTopHeader()
        {
            divTopHeader.Visible = false;
        }
    }
}

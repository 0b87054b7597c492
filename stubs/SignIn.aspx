<%@ Page Language="C#" %>
<%-- Stand-in for the gateway's sign-in, which is not part of this page: it stores in the session what
     the query string gives of UserID, GroupId and Product, the logged-in user with the given
     ManagerVersion, and the sign-in key (the query's SessionID, else the one the report expects),
     then opens the report. --%>
<script runat="server">
    protected void Page_Load(object sender, EventArgs e)
    {
        foreach (string strKey in new[] { "UserID", "GroupId", "Product" })
        {
            if (Request.QueryString[strKey] != null)
            {
                Session[strKey] = Request.QueryString[strKey];
            }
        }
        Session["LoggedinUser"] = new FT.iNetNet.LoggedinUser { ManagerVersion = Request.QueryString["ManagerVersion"] };
        Session["SessionID"] = Request.QueryString["SessionID"]
            ?? FT.GenericBL.CommonMethods.GetSessionId(Request.QueryString["UserID"], Request.QueryString["GroupId"], 0);
        Response.Redirect("~/src/FundsTransferReportA.aspx");
    }
</script>

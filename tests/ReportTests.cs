/*
 * These xUnit tests drive the funds transfer report through the Browser class from Site.cs. One
 * Site fixture is shared by the whole class. Each test signs in through the SignIn page with a
 * query string, then asserts on the final URL, the grid's bank reference numbers and the page
 * markup. Later posts carry the form as last shown, so filters set in one post stay in force in
 * the next post unless changed. The expected rows are those the database returns for user C1001,
 * newest reference first.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace FundsTransferReport.Tests;

public class ReportTests : IClassFixture<Site>
{
    /// <summary>
    /// This ends in "Product=" so that each test appends the product to sign in with.
    /// </summary>
    private const string C1001 = "UserID=C1001&GroupId=G1&ManagerVersion=2&Product=";
    private const string Report = "/src/FundsTransferReportA.aspx";
    /// <summary>
    /// These are the ten rows of the grid's first page. Page two holds three more (IR1003, HR1002,
    /// HR1001), so C1001 has 13 transfers in all.
    /// </summary>
    private static readonly string[] FirstPage = { "HR1013", "GR1012", "IR1011", "IR1010", "HR1009", "HR1008", "GR1007", "HR1006", "IR1005", "GR1004" };
    private static readonly string[] SuccessRows = { "HR1013", "IR1011", "HR1009", "GR1007", "HR1006", "GR1004", "HR1002", "HR1001" };
    private static readonly string[] HdfcRows = { "HR1013", "HR1009", "HR1008", "HR1006", "HR1002", "HR1001" };

    [Fact]
    public void WithoutSession_EndsOnErrorPage()
    {
        // A fresh Browser has no session cookie, so the report sends it to the error page.
        Browser browser = new Browser().Get(Report);
        Assert.Equal("/src/Error.aspx", browser.Url);
        Assert.Contains("could not be served", browser.Html);
    }

    [Fact]
    public void SignedIn_SeesOwnTransfers()
    {
        Browser browser = Browser.SignIn(C1001 + "NETNET");
        Assert.Equal(Report, browser.Url);
        Assert.Equal(FirstPage, browser.Rows);
        // Each status text follows a hidden cell with its code: 5 for Failure, 3 for Pending, 0
        // for Success.
        Assert.Matches(">GR1012</td><td style=\"display:none;\">5</td><td>Failure<", browser.Html);
        Assert.Matches(">IR1010</td><td style=\"display:none;\">3</td><td>Pending<", browser.Html);
        Assert.Matches("<td>20-11-2026</td><td>Equity</td><td>HDFC Bank</td><td>700.00</td><td class=\"text\">HR1013</td><td style=\"display:none;\">0</td><td>Success<", browser.Html);
        Assert.Contains("<th scope=\"col\">Bank Reference No.</th>", browser.Html);
        Assert.Matches("<select name=\"ddlBank\" id=\"ddlBank\">\\s*<option selected=\"selected\" value=\"-1\">Select Bank</option>\\s*<option value=\"HDFC\">HDFC Bank</option>", browser.Html);
        Assert.Contains("<span style=\"visibility:hidden;\"><input id=\"rdoStatus_3\"", browser.Html);
        Assert.Contains("id=\"hidCSSFileName\" name=\"hidCSSFileName\" value=\"/src/css/RL/styles.css\"", browser.Html);
    }

    /// <summary>
    /// These cases cover sign-ins without a GroupId, without a product, with an unknown product,
    /// and with a wrong SessionID for DIET or SSO. All of them end on the error page with no rows.
    /// DIET, SSO and IPO with the right values open the first page.
    /// </summary>
    [Theory]
    [InlineData("UserID=C1001&Product=NETNET", false)]
    [InlineData("UserID=C1001&GroupId=G1", false)]
    [InlineData(C1001 + "UNKNOWN", false)]
    [InlineData(C1001 + "DIET", true)]
    [InlineData(C1001 + "DIET&SessionID=wrong", false)]
    [InlineData(C1001 + "SSO", true)]
    [InlineData(C1001 + "SSO&SessionID=wrong", false)]
    [InlineData(C1001 + "IPO", true)]
    public void SessionBranches_OpenReportOrEndOnErrorPage(string strSignIn, bool bOpensReport)
    {
        Browser browser = Browser.SignIn(strSignIn);
        Assert.Equal(bOpensReport ? Report : "/src/Error.aspx", browser.Url);
        Assert.Equal(bOpensReport ? FirstPage : new string[0], browser.Rows);
    }

    [Fact]
    public void UserWithoutTransfers_SeesNoRecordsFound()
    {
        Browser browser = Browser.SignIn("UserID=C3003&GroupId=G1&ManagerVersion=2&Product=NETNET");
        Assert.Contains("No records found", browser.Html);
        Assert.DoesNotContain("id=\"dgfundstransferreport\"", browser.Html);
    }

    [Fact]
    public void Search_FiltersByDatesStatusAndBank()
    {
        // The test starts on page two to show that Submit brings the grid back to page one.
        Browser browser = Browser.SignIn(C1001 + "NETNET").Post(("__EVENTTARGET", "dgfundstransferreport"), ("__EVENTARGUMENT", "Page$2"));
        Assert.Equal(FirstPage, browser.Post(("btnSubmit", "Submit")).Rows);
        // The dates 10-11-2026 to 20-11-2026 keep nine of the first page's ten rows.
        browser.Post(("rdoSearch", "rdoSearch_1"), ("txtFromDate", "10-11-2026"), ("txtToDate", "20-11-2026"), ("btnSubmit", "Submit"));
        Assert.Equal(FirstPage.Take(9), browser.Rows);
        browser.Post(("rdoSearch", "rdoSearch_0"), ("rdoStatus", "1"), ("btnSubmit", "Submit"));
        Assert.Equal(SuccessRows, browser.Rows);
        // Status 0 is sent with the bank at 522, so the bank filter alone decides those rows.
        browser.Post(("rdoStatus", "2"), ("btnSubmit", "Submit"));
        Assert.Equal(new[] { "GR1012", "HR1008", "IR1003" }, browser.Rows);
        browser.Post(("rdoStatus", "0"), ("ddlBank", "INGHOLD"), ("btnSubmit", "Submit"));
        Assert.Equal(new[] { "GR1012", "GR1007", "GR1004" }, browser.Rows);
        // The Hold Expiry Date column appears only for the INGHOLD bank. It disappears again at
        // 528 once HDFC is chosen.
        Assert.Contains("<th scope=\"col\">Hold Expiry Date</th>", browser.Html);
        Assert.Contains("<td>17-11-2026</td>", browser.Html);
        browser.Post(("ddlBank", "HDFC"), ("btnSubmit", "Submit"));
        Assert.Equal(HdfcRows, browser.Rows);
        Assert.DoesNotContain("Hold Expiry Date", browser.Html);
        // A date search with an empty from date must still succeed and keep the HDFC rows.
        browser.Post(("rdoSearch", "rdoSearch_1"), ("txtFromDate", ""), ("btnSubmit", "Submit"));
        Assert.True(browser.Response.IsSuccessStatusCode);
        Assert.Equal(HdfcRows, browser.Rows);
    }

    [Fact]
    public void Paging_ShowsTheRestOnPageTwo()
    {
        Browser browser = Browser.SignIn(C1001 + "NETNET").Post(("__EVENTTARGET", "dgfundstransferreport"), ("__EVENTARGUMENT", "Page$2"));
        Assert.Equal(new[] { "IR1003", "HR1002", "HR1001" }, browser.Rows);
    }

    [Fact]
    public void ExcelExport_CarriesEveryRowOfTheFiltersInOneTable()
    {
        Browser browser = Browser.SignIn(C1001 + "NETNET").Post(("rdoStatus", "1"), ("btnSubmit", "Submit"));
        // An image button is clicked by posting its x and y coordinates, as a browser does.
        browser.Post(("imgbtnExcel.x", "4"), ("imgbtnExcel.y", "4"));
        Assert.Equal("application/excel", browser.Response.Content.Headers.ContentType.MediaType);
        // The file name is FundsReport, then day, month abbreviation and year, then .xls.
        Assert.Matches("^attachment; filename=FundsReport\\d{2}[A-Z][a-z]{2}\\d{4}\\.xls$", string.Join("", browser.Response.Content.Headers.GetValues("content-disposition")));
        Assert.Equal(SuccessRows, browser.Rows);
        Assert.Single(Regex.Matches(browser.Html, "<table"));
        Assert.DoesNotContain("T1013", browser.Html);
        Assert.DoesNotContain("Response Code", browser.Html);
    }

    [Fact]
    public void FundsView_FiltersByProductAcrossPostbacks()
    {
        // Product 2 has four rows and product 3 has four. ProductId=1 gives the five remaining
        // rows of the 13, which belong to neither.
        Browser browser = Browser.SignIn(C1001 + "NETNET").Get(Report + "?AdvFundsView=Y&ProductId=2");
        Assert.Equal(new[] { "IR1011", "GR1007", "HR1006", "IR1003" }, browser.Rows);
        Assert.DoesNotContain("class=\"topheader\"", browser.Html);
        Assert.Contains("id=\"tblFilters\" class=\"filters\" style=\"display:none;\"", browser.Html);
        Assert.Equal(new[] { "GR1012", "HR1009", "IR1005", "HR1002" }, browser.Get(Report + "?AdvFundsView=Y&ProductId=3").Rows);
        string[] arrOtherProducts = { "HR1013", "IR1010", "HR1008", "GR1004", "HR1001" };
        Assert.Equal(arrOtherProducts, browser.Get(Report + "?AdvFundsView=Y&ProductId=1").Rows);
        // A Submit postback must keep the ProductId that came with the GET.
        Assert.Equal(arrOtherProducts, browser.Post(("btnSubmit", "Submit")).Rows);
    }

    /// <summary>
    /// The iPhone agent counts as a phone and gets stylesM.css. The Android agent lacks "Mobile",
    /// so it counts as a tablet and keeps styles.css. Both lose the Excel and print buttons.
    /// </summary>
    [Theory]
    [InlineData("Mozilla/5.0 (iPhone; CPU iPhone OS 17_0 like Mac OS X) Mobile/15E148 Safari/604.1", "RL/stylesM.css")]
    [InlineData("Mozilla/5.0 (Linux; Android 14; SM-X710) Safari/537.36", "RL/styles.css")]
    public void MobileAndTablet_GetNoExcelOrPrint(string strUserAgent, string strStyleSheet)
    {
        Browser browser = Browser.SignIn(C1001 + "NETNET", strUserAgent);
        Assert.Equal(FirstPage, browser.Rows);
        Assert.Contains("value=\"/src/css/" + strStyleSheet + "\"", browser.Html);
        Assert.DoesNotContain("imgbtnExcel", browser.Html);
        Assert.DoesNotContain("imgbtnPrint", browser.Html);
    }
}

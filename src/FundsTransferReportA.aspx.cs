/*
 * Shows a logged-in user's funds-transfer history in a paged GridView and can export it as an
 * Excel download. On the first load, Page_Load checks the session's group, product and, for
 * single-sign-on products, the session key. It then picks the stylesheet, decides whether the bank
 * filter is shown, and calls FillDataGrid. FillDataGrid turns the current filter controls into a
 * call to the stp_GetFundsTransferReport stored procedure. It adds readable status and date
 * columns, filters by product if needed, and binds the result. Later postbacks (submit, paging,
 * export) reuse FillDataGrid, which reads its inputs from controls, hidden fields and session
 * rather than from fields.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web;
using GenericDBManipulation;
using System.IO;
using FT.iNetNet;
using FT.GenericBL;
using System.Linq;

namespace FT.PaymentGateway
{
    public partial class FundsTransferReport : BasePage
    {
        #region Variables and Properties definition
        /// <summary>
        /// Set on every request from the user agent; the mobile flag can also be forced on later
        /// for the API-style page when a mobile device is detected.
        /// </summary>
        protected bool IsMobileRequest;
        protected bool IsTabletRequest;
        DataFetcher dfFundsTransferDetails;
        DataSet dsFundsTranserDetails;
        private int intPeriod = -1;
        private int iGenerateAllFlag;
        private string strDealerID = "";
        private string strGroupID = "";
        protected string strCSS = string.Empty;
        /// <summary>
        /// Set only on the first GET, and a new page instance starts it at false again on each
        /// postback; FillDataGrid therefore also checks hdProduct, a hidden field whose value
        /// survives postbacks.
        /// </summary>
        private bool isRequestFromFundsView = false;
        #endregion

        /// <summary>
        /// Any exception here is logged and swallowed, so the page still renders, possibly without
        /// grid data.
        /// </summary>
        protected void Page_Load(object sender, System.EventArgs e)
        {


            try
            {
                IsMobileRequest = Utility.IsMobileDevice();
                IsTabletRequest = Utility.IsTabletDevice();
                hidErrMsgTitle.Value = ErrorMessageTitle;

                strCSS = Utility.IncludeCSS("Grid");

                // Hides the export and print buttons on phones and tablets.
                if (IsTabletRequest || IsMobileRequest)
                {
                    imgbtnExcel.Visible = false;
                    imgbtnPrint.Visible = false;
                }

                // Session checks and the first grid fill run only on the initial GET; postbacks
                // rely on hidden fields set here.
                if (!IsPostBack)
                {

                    string strErrorMessage = "";
                    hidCSSFileName.Value = BasePage.CSSFolder + "styles.css";
                    // The page counts as the API variant when its URL contains
                    // FUNDSTRANSFERREPORTA; it gets the RL stylesheet, or the mobile RL stylesheet
                    // when a mobile user agent is detected.
                    if (CheckIfDalvezoAPIPage())
                    {
                        hidCSSFileName.Value = ConfigManager.CSS_NETNET_FOLDER_PATH + "RL/styles.css";

                        //Detect current device from useragent provided in request header
                        if (Utility.DetectMobileDevice(true))
                        {
                            IsMobileRequest = true;
                            hidCSSFileName.Value = ConfigManager.CSS_NETNET_FOLDER_PATH + "RL/stylesM.css";
                        }

                    }
                    // With AdvFundsView=Y the top header and filter table are hidden, and the
                    // second search radio is preselected, so the report is not restricted to
                    // "all".
                    if (Request.QueryString["AdvFundsView"] != null
                       && Request.QueryString["AdvFundsView"] == "Y")
                    {
                        isRequestFromFundsView = true;
                    }
                    if (isRequestFromFundsView)
                    {
                        PopupHeader1.HideTopHeader();
                        tblFilters.Style.Add("display", "none");
                        rdoSearch_0.Checked = false;
                        rdoSearch_1.Checked = true;
                        if (Request.QueryString["ProductId"] != null)
                        {
                            hdProduct.Value = Request.QueryString["ProductId"];
                        }

                    }

                    // A missing UserID does not stop the page; hdClientId then stays empty and the
                    // session-key comparison below uses that empty value.
                    if (Session["UserID"] != null)
                    {
                        hdClientId.Value = Convert.ToString(Session["UserID"]);
                    }

                    // A missing GroupId ends processing here.
                    if (Session["GroupId"] != null)
                    {
                        hidGroupID.Value = Convert.ToString(Session["GroupId"]);
                    }
                    else
                    {
                        strErrorMessage = "User Id not passed";
                        LogWriter.WriteLog("FundsTransfer.aspx", "Page_Load",
                         strErrorMessage, "PG");
                        // Redirect with endResponse false does not stop the page, so the return is
                        // needed to skip the remaining checks and the grid fill.
                        Response.Redirect("Error.aspx", false);
                        return;

                    }

                    bool isValidSession = true;

                    string strProduct = "", strSessionID = "";
                    // Expected session key for this client and group; SSO-type products must
                    // present exactly this value in Session["SessionID"].
                    string strSessionModuleID = CommonMethods.GetSessionId(hdClientId.Value, hidGroupID.Value, 0);

                    if (Session["Product"] != null)
                    {
                        strProduct = Session["Product"].ToString();
                    }
                    else
                    {
                        strErrorMessage = "Product not passed";
                        LogWriter.WriteLog("FundsTransfer.aspx", "Page_Load",
                         strErrorMessage, "PG");
                        Response.Redirect("Error.aspx", false);
                        return;

                    }

                    // Products in the configured SSO list need a session key, as does the literal
                    // product SSO. A missing key redirects at once, while a mismatched key sets
                    // isValidSession false and is handled below.
                    if (GenericConfigManager.SSO_PRODUCT_LIST.ContainsKey(strProduct.ToUpper()))
                    {
                        if (Session["SessionID"] != null)
                        {
                            strSessionID = Session["SessionID"].ToString();
                        }
                        else
                        {
                            strErrorMessage = "Key not passed";
                            LogWriter.WriteLog("FundsTransfer.aspx", "Page_Load",
                         strErrorMessage, "PG");
                            Response.Redirect("Error.aspx", false);
                            return;

                        }
                        if (strSessionID != strSessionModuleID)
                        {
                            strErrorMessage = "Page Load: Session is invalid for Diet user.";
                            isValidSession = false;
                        }
                    }
                    else if (strProduct.Trim().ToUpper() == "SSO")
                    {
                        if (Session["SessionID"] != null)
                        {
                            strSessionID = Session["SessionID"].ToString();
                        }
                        else
                        {
                            strErrorMessage = "Key not passed";
                            LogWriter.WriteLog("FundsTransfer.aspx", "Page_Load",
                                         strErrorMessage, "PG");
                            Response.Redirect("Error.aspx", false);
                            return;
                        }
                        if (strSessionID != strSessionModuleID)
                        {
                            strErrorMessage = "Page Load: Session is invalid for SSO user.";
                            isValidSession = false;
                        }
                    }
                    else if (strProduct.Trim().ToUpper() == "IPO" || strProduct.Trim().ToUpper() == "MUTUALFUND")
                    {
                        // IPO and MUTUALFUND are accepted without any session-key check.
                        isValidSession = true;
                    }
                    else
                    {
                        // Any product outside the SSO list, SSO, IPO and MUTUALFUND is accepted
                        // only if it is one of the three NETNET names; anything else is rejected
                        // with the product value written into the log message.
                        switch (strProduct.Trim().ToUpper())
                        {
                            case "NETNET":
                            case "NETNETSL":
                            case "NETNETSLEXE":
                                break;
                            default:
                                strErrorMessage = "Error Page Load: Value of QueryString 'Product' is not valid. It is passed as ";
                                strErrorMessage += strProduct;
                                isValidSession = false;
                                break;

                        }
                    }


                    // Every rejection path above ends in the same log-and-redirect to Error.aspx.
                    if (!isValidSession)
                    {
                        LogWriter.WriteLog("FundsTransfer.aspx", "Page_Load",
                      strErrorMessage, "PG");
                        Response.Redirect("Error.aspx", false);
                        return;
                    }

                    string strFromDate = txtFromDate.Text;
                    string strToDate = txtToDate.Text;

                    if (iGenerateAllFlag == 0)
                    {
                        strFromDate = txtFromDate.Text;
                        strToDate = txtToDate.Text;
                    }

                    // When external fund transfer is ON, the bank filter is hidden and never
                    // filled. FillDataGrid then sees SelectedIndex 0 or less and sends an empty
                    // bank value.
                    if(GenericBL.PGConfigManager.PG_EXTERNAL_FUND_TRANSFER_STATUS == "ON")
                    {
                        ddlBank.Visible = false;
                        FTWebLiteral3.Visible = false;
                    }
                    else
                    {
                        ddlBank.Visible = true;
                        FTWebLiteral3.Visible = true;
                        FillBank();
                        HideStatusRadioButton();
                    }
                    
                    // Must be stored before FillDataGrid runs, because the stored procedure call
                    // reads the manager version from this hidden field.
                    hidManagerVersion.Value = SessionManager.GetLoggedinUser.ManagerVersion;
                    FillDataGrid();
                    hdDateTime.Value = System.DateTime.Now.ToString("dd-MM-yyyy");
                    btnSubmit.Attributes.Add("OnClick", "javascript:return submitview();");
                }

                // These client handlers are attached on every request, postbacks included, so the
                // search-mode controls always run rdoSelectionChanged in the browser.
                rdoSearch_0.Attributes.Add("OnClick", "javascript:return rdoSelectionChanged();");
                rdoSearch_1.Attributes.Add("OnClick", "javascript:return rdoSelectionChanged();");
                ddlType.Attributes.Add("onchange", "javascript:return rdoSelectionChanged();");
            }
            catch (Exception ex)
            {
                LogWriter.WriteLog("FundsTransferReport.aspx", "Page_Load", ex.ToString(), "PG");
            }
        }

        #region "Methods"

        /// <summary>
        /// Builds one stored-procedure call from the filters, runs it, and post-processes and binds
        /// the first result table. Errors are logged, and the grid keeps whatever it showed before.
        /// </summary>
        private void FillDataGrid()
        {
            try
            {
                string strDBQuery = "";

                long lFromDate, lToDate;

                int iret = 0;
                string sret = "";

                string sToDate = "";
                string sFromDate = "";
                string sChannel = "";
                string sBank = "";

                sToDate = txtToDate.Text;
                sFromDate = txtFromDate.Text;

                string sClientId = Convert.ToString(Session["UserID"]);
                string sGroupId = Convert.ToString(Session["GroupId"]);

                dfFundsTransferDetails = new DataFetcher(GenericConfigManager.PG_CONN_STRING);
                // Transaction type defaults to 2. If rdoStatus is visible but none of its items 0,
                // 1 or 3 is selected, it stays 2.
                int TrxnType = 2;
               
                // The funds-view path always asks for type 0, whatever the status or type controls
                // show.
                if (isRequestFromFundsView || hdProduct.Value != "" )
                {
                    TrxnType = 0;
                }
                else if (rdoStatus.Visible == true)
                {
                    if (rdoStatus.Items[0].Selected == true)
                    {
                        TrxnType = 0;
                    }
                    else if (rdoStatus.Items[1].Selected == true)
                    {
                        TrxnType = 1;
                    }
                    else if (rdoStatus.Items[3].Selected == true)
                    {
                        TrxnType = 3;
                    }
                }
                else
                {
                    TrxnType = Convert.ToInt32(ddlTrxnType.SelectedValue);
                }

                // Index 0 is the "Select Bank" placeholder inserted by FillBank, so only a real
                // bank choice is sent; otherwise the bank argument is an empty string.
                if(ddlBank.SelectedIndex > 0)
                {
                    sBank = ddlBank.SelectedValue;
                }

                bool isAll = false;
                // The search mode comes from the radio pair when it is visible; otherwise a
                // ddlType value of "A" means all dates.
                if(rdoSearch_0.Visible && rdoSearch_0.Checked)
                {
                    isAll=true;
                }
                else if (rdoSearch_0.Visible && rdoSearch_1.Checked)
                {
                    isAll = false;
                }
                else if(ddlType.SelectedValue == "A")
                {
                    isAll = true;
                }

                if (isAll)
                {
                    // For "all", both date arguments are sent as 0 instead of real bounds. Every
                    // text value is passed through EscapeSqlValue before it is placed inside
                    // quotes.
                    strDBQuery = "Exec stp_GetFundsTransferReport '" + EscapeSqlValue(sClientId) + "', 0, 0, ";
                    strDBQuery = strDBQuery + TrxnType + ", '" + EscapeSqlValue(sGroupId.Trim()) + "', '"+ EscapeSqlValue(sBank) + "', '" + EscapeSqlValue(hidManagerVersion.Value) + "'";
                }
                else
                {

                    // Dates are read by fixed positions as dd-MM-yyyy. Text that is shorter or not
                    // numeric throws, the outer catch logs it, and no query runs.
                    int iFromDay = Convert.ToInt32(sFromDate.Substring(0, 2));
                    int iFromMonth = Convert.ToInt32(sFromDate.Substring(3, 2));
                    int iFromYear = Convert.ToInt32(sFromDate.Substring(6, 4));

                    int iToDay = Convert.ToInt32(sToDate.Substring(0, 2));
                    int iToMonth = Convert.ToInt32(sToDate.Substring(3, 2));
                    int iToYear = Convert.ToInt32(sToDate.Substring(6, 4));

                    // Packs the date into an integer laid out as yyyyMMdd, year*10000 + month*100
                    // + day; month 4 and day 9 therefore end the number in 0409.
                    lFromDate = ((iFromYear * 100 + iFromMonth) * 100) + iFromDay;
                    lToDate = ((iToYear * 100 + iToMonth) * 100) + iToDay;

                    strDBQuery = "Exec stp_GetFundsTransferReport '" + EscapeSqlValue(sClientId) + "', " + lFromDate + ", " + lToDate + ", ";
                    strDBQuery = strDBQuery + TrxnType + ", '" + EscapeSqlValue(sGroupId.Trim()) + "', '"+ EscapeSqlValue(sBank) + "', '" + EscapeSqlValue(hidManagerVersion.Value) + "'";
                }


                // iret and sret are filled by the fetcher; only iret 0 leads to binding, so on any
                // other value the grid keeps its previous content.
                dsFundsTranserDetails = dfFundsTransferDetails.ExecuteDataSet(strDBQuery, ref iret, ref sret);

                dfFundsTransferDetails.CloseConnection();

                if (iret == 0)
                {
                    DataView dvtrxndetails = new DataView();
                    if (dsFundsTranserDetails != null && dsFundsTranserDetails.Tables.Count > 0)
                    {
                        DataTable dtFundsTran = dsFundsTranserDetails.Tables[0];
                        // Adds display columns to the fetched table before binding; sResponseM and
                        // sDateTimeM are filled row by row below.
                        dtFundsTran.Columns.Add("sResponseM", typeof(string));
                        dtFundsTran.Columns.Add("sDateTimeM", typeof(string));
                        dtFundsTran.Columns.Add("sHoldExpiryDateM", typeof(string));

                        try
                        {
                            foreach (DataRow row in dtFundsTran.Rows)
                            {
                                // Response code 0 maps to Success and 3 to Pending; any other
                                // code, for example 5, maps to Failure.
                                if (Convert.ToInt32(row["nResponseCode"]) == 0)
                                {
                                    row["sResponseM"] = "Success";
                                }
                                else if(Convert.ToInt32(row["nResponseCode"])== 3)
                                {
                                    row["sResponseM"] = "Pending";
                                }
                                else
                                {
                                    row["sResponseM"] = "Failure";
                                }
                                row["sDateTimeM"] = Convert.ToDateTime(row["sDateTime"]).ToString("dd-MM-yyyy");                                
                            }
                        }
                        catch (Exception ex)
                        {
                            LogWriter.WriteLog("FundsTransferReport.aspx", "FillDataGrid", ex.Message, "PG");
                        }
                        dvtrxndetails = dtFundsTran.DefaultView;
                        // hdProduct 2 keeps product 8 and 3 keeps product 7, while 1 keeps
                        // everything else. Any other value leaves the filter empty, so all rows
                        // show.
                        if (isRequestFromFundsView || hdProduct.Value != "")
                        {
                            string sFilter = "";
                            if (hdProduct.Value == "2")
                            {
                                sFilter = "sProductId = 8";
                            }
                            else if (hdProduct.Value == "3")
                            {
                                sFilter = "sProductId = 7";
                            }
                            else if (hdProduct.Value == "1")
                            {
                                sFilter = "sProductId not in ('7','8')";
                            }
                            dvtrxndetails.RowFilter = sFilter;

                        }
                    }
                    dgfundstransferreport.DataSource = dvtrxndetails.ToTable();
                    dgfundstransferreport.DataBind();

                    // An empty result hides the grid and the export and print area and shows "No
                    // records found" instead.
                    if (dvtrxndetails.ToTable().Rows.Count > 0)
                    {
                        dgfundstransferreport.Visible = true;
                        divExcelPrint.Visible = true;
                        lblErrorMsg.Text = string.Empty;
                        lblErrorMsg.Visible = false;
                    }
                    else
                    {
                        dgfundstransferreport.Visible = false;
                        divExcelPrint.Visible = false;
                        lblErrorMsg.Text = "No records found";
                        lblErrorMsg.Visible = true;
                    }
                }

                // Column 9 of the grid is shown only when the selected bank value is INGHOLD.
                if (ddlBank.SelectedValue == "INGHOLD")
                {
                    dgfundstransferreport.Columns[9].Visible = true;
                }
                else
                {
                    dgfundstransferreport.Columns[9].Visible = false;
                }
            }
            catch (Exception ex)
            {
                LogWriter.WriteLog("FundsTransferReport.aspx", "FillDataGrid", ex.Message, "PG");
            }
        }

        /// <summary>
        /// Doubles each single quote so that a value stays one quoted string literal; null becomes
        /// an empty string.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            return value == null ? string.Empty : value.Replace("'", "''");
        }

        /// <summary>
        /// Resets to the first page before refetching, so a new filter does not open on a page that
        /// may no longer exist.
        /// </summary>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            try
            {
                dgfundstransferreport.PageIndex = 0;
                FillDataGrid();
            }
            catch (Exception ex)
            {
                LogWriter.WriteLog("FundsTransferReport.aspx", "btnSubmit_Click", ex.ToString(), "PG");
            }
        }

        /// <summary>
        /// Reads the month before the first dash, the next two characters as the day and the text
        /// after the last dash as the year. It writes them as day-month-year, so "3-15-yyyy"
        /// becomes "15-03-yyyy". It returns an empty string if parsing throws.
        /// </summary>
        private string ConvertToNormalDate(string strInputDate)
        {
            string strOutputDate = "";

            try
            {
                string strMonth = strInputDate.Substring(0, strInputDate.IndexOf("-"));

                string strDay = strInputDate.Substring(strInputDate.IndexOf("-") + 1, 2);

                string strYear = strInputDate.Substring(strInputDate.LastIndexOf("-") + 1);

                strOutputDate = strDay.PadLeft(2, '0').Trim() + "-" + strMonth.PadLeft(2, '0').Trim() + "-" + strYear.Trim();
            }
            catch (Exception ex)
            {
                LogWriter.WriteLog("FundsTransferReport.aspx", "ConvertToNormalDate", ex.Message, "PG");
            }

            return strOutputDate;
        }

        /// <summary>
        /// Disables paging and refetches so that the export holds every row, not just the current
        /// page, then writes the grid's HTML as an .xls attachment.
        /// </summary>
        protected void imgbtnExcel_Click(object sender, ImageClickEventArgs e)
        {
            try
            {
                dgfundstransferreport.AllowPaging = false;
                // Columns 0 and 6 are also hidden per cell in dgfundstransferreport_ItemDataBound;
                // here they are removed from the exported markup.
                dgfundstransferreport.Columns[0].Visible = false;
                dgfundstransferreport.Columns[6].Visible = false;
                FillDataGrid();

                string filename = "FundsReport" + System.DateTime.Now.ToString("ddMMMyyyy") + ".xls";
                // The mso-number-format rule tells Excel to treat cells with class "text" as text,
                // not numbers.
                string strStyle = "<style> .text { mso-number-format:\\@; } </style>";
                Response.ClearContent();
                Response.AddHeader("content-disposition", "attachment; filename=" + filename);
                Response.ContentType = "application/excel";
                System.IO.StringWriter sw = new System.IO.StringWriter();
                System.Web.UI.HtmlTextWriter htw = new System.Web.UI.HtmlTextWriter(sw);
                // Rendering a GridView outside a server form normally throws; the empty
                // VerifyRenderingInServerForm override below allows it.
                dgfundstransferreport.RenderControl(htw);
                Response.Write(strStyle);
                Response.Write(sw.ToString());
                dgfundstransferreport.Columns[0].Visible = true;
                dgfundstransferreport.Columns[6].Visible = true;
                dgfundstransferreport.AllowPaging = true;
                Response.End();

            }
            catch (Exception ex)
            {
                LogWriter.WriteLog("FundsTransferReport.aspx", "Excel_Click", ex.Message, "PG");
            }
        }


        /// <summary>
        /// Left empty on purpose so that RenderControl in the Excel export does not raise the
        /// ASP.NET server-form check.
        /// </summary>
        public override void VerifyRenderingInServerForm(Control control)
        {

        }


        /// <summary>
        /// Paging refetches from the database on each page change, with the same filters the
        /// controls hold now.
        /// </summary>
        protected void dgfundstransferreport_PageIndexChanged(object source, GridViewPageEventArgs e)
        {
            dgfundstransferreport.PageIndex = e.NewPageIndex;
            FillDataGrid();
        }


        /// <summary>
        /// Runs for each created grid row. It hides the cells of columns 0 and 6, swaps header
        /// texts for culture-specific names, and rewrites column 7 from the response code in column
        /// 6.
        /// </summary>
        protected void dgfundstransferreport_ItemDataBound(object sender, GridViewRowEventArgs e)
        {
            try
            {
                // Pager and empty-data rows, and rows with only one cell, are skipped so that
                // index 6 is never read from a short row.
                if (e.Row.RowType != DataControlRowType.Pager && e.Row.RowType != DataControlRowType.EmptyDataRow && e.Row.Cells.Count > 1)
                {
                    e.Row.Cells[0].Style.Add("display", "none");
                    e.Row.Cells[6].Style.Add("display", "none");
                }

                if (e.Row.RowType == DataControlRowType.Header)
                {
                    if (e.Row.Cells.Count > 1)
                    {
                        for (int i = 0; i < e.Row.Cells.Count; i++)
                        {
                            // Each header cell's text is used as the lookup key for its localized
                            // caption.
                            string cultureSpecificHeaderName = ResourceManager.GetCultureSpecificNames(e.Row.Cells[i].Text);
                            e.Row.Cells[i].Text = cultureSpecificHeaderName;
                        }
                    }
                    else
                    {
                        e.Row.Cells[0].Style.Add("display", "none");
                    }
                }
                if (e.Row.RowType == DataControlRowType.DataRow && e.Row.Cells.Count > 1)
                {
                    // Uses the same 0 Success, 3 Pending, other Failure mapping as FillDataGrid,
                    // but reads the code from the rendered cell text; a non-numeric cell throws
                    // and is logged.
                    if (Convert.ToInt32(e.Row.Cells[6].Text.Trim()) == 0)
                        e.Row.Cells[7].Text = "Success";
                    else if (Convert.ToInt32(e.Row.Cells[6].Text.Trim()) == 3)
                        e.Row.Cells[7].Text = "Pending";
                    else
                        e.Row.Cells[7].Text = "Failure";
                }
            }
            catch (Exception ex)
            {
                LogWriter.WriteLog("FundsTransferReport.aspx", "dgfundstransferreport_RowDataBound", ex.ToString(), "PG");
            }
        }
        /// <summary>
        /// Loads the bank dropdown from stp_PGGetBankListMappedToProduct and binds the third table
        /// of the result, using bank name as text and master bank id as value.
        /// </summary>
        private void FillBank()
        {
            int iret = 0;
            string sret = string.Empty;
            DataSet dsBankList = new DataSet();
            try
            {
                dfFundsTransferDetails = new DataFetcher(GenericConfigManager.PG_CONN_STRING);

                string strSql = "Exec stp_PGGetBankListMappedToProduct ";
                dsBankList = dfFundsTransferDetails.ExecuteDataSet(strSql, ref iret, ref sret);
                dfFundsTransferDetails.CloseConnection();

                if (dsBankList.Tables.Count > 0)
                {
                    // If the procedure returns no tables, the DataSource is not set, and the bind
                    // below leaves only the placeholder item.
                    ddlBank.DataSource = dsBankList.Tables[2];
                }
                ddlBank.DataTextField = "sBankName";
                ddlBank.DataValueField = "sMasterBankId";
                ddlBank.DataBind();
                // The placeholder has value -1 and sits at index 0, which FillDataGrid treats as
                // "no bank chosen".
                ddlBank.Items.Insert(0, new ListItem("Select Bank", "-1"));
            }
            catch (Exception ex)
            {
                LogWriter.WriteLog("FundsTransferReport.aspx", "FillBank", ex.ToString(), "PG");
            }
        }

        /// <summary>
        /// Compares the upper-cased full URL, so the match ignores case and also fires if the
        /// marker appears in the query string.
        /// </summary>
        private bool CheckIfDalvezoAPIPage()
        {
            if (Request.Url != null && Request.Url.ToString().ToUpper().IndexOf("FUNDSTRANSFERREPORTA") != -1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Hides the Pending option with visibility rather than removing it, so its space in the
        /// layout and its index stay the same. This matters because FillDataGrid reads status items
        /// by position.
        /// </summary>
        private void HideStatusRadioButton()
        {
            try
            {
                foreach (ListItem item in rdoStatus.Items)
                {
                    if (item.Text == "Pending")
                    {
                        item.Attributes.CssStyle.Add("visibility", "hidden");
                    }
                }
            }
            catch (Exception ex)
            {
                LogWriter.WriteLog("FundsTransferReport.aspx", "HideStatusRadioButton", ex.ToString(), "PG");
            }
        }
        #endregion "Methods"
    }
}

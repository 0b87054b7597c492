<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="FundsTransferReportA.aspx.cs" Inherits="FT.PaymentGateway.FundsTransferReport" %>
<%@ Register Src="PopupHeader.ascx" TagPrefix="uc" TagName="PopupHeader" %>
<!DOCTYPE html>
<html>
<head>
    <title>Funds Transfer Report</title>
    <link href="<%= hidCSSFileName.Value %>" rel="stylesheet" type="text/css" />
    <%= strCSS %>
    <script type="text/javascript">
        function rdoSelectionChanged() {
            var bRange = document.getElementById('rdoSearch_1').checked;
            document.getElementById('txtFromDate').disabled = !bRange;
            document.getElementById('txtToDate').disabled = !bRange;
            return true;
        }

        function submitview() {
            var reDate = /^\d{2}-\d{2}-\d{4}$/;
            if (!document.getElementById('rdoSearch_1').checked
                || (reDate.test(document.getElementById('txtFromDate').value) && reDate.test(document.getElementById('txtToDate').value))) {
                return true;
            }
            alert(document.getElementById('hidErrMsgTitle').value + '\n\nEnter the from and to dates as dd-MM-yyyy.');
            return false;
        }
    </script>
</head>
<body onload="rdoSelectionChanged();">
    <form id="frmFundsTransferReport" runat="server">
        <uc:PopupHeader ID="PopupHeader1" runat="server" />
        <table id="tblFilters" runat="server" class="filters">
            <tr>
                <td>
                    <asp:RadioButton ID="rdoSearch_0" runat="server" GroupName="rdoSearch" Text="All Dates" Checked="true" />
                    <asp:RadioButton ID="rdoSearch_1" runat="server" GroupName="rdoSearch" Text="Date Range" />
                    From <asp:TextBox ID="txtFromDate" runat="server" MaxLength="10" Text="01-01-2000" />
                    To <asp:TextBox ID="txtToDate" runat="server" MaxLength="10" Text="31-12-2099" /> (dd-MM-yyyy)
                    <asp:DropDownList ID="ddlType" runat="server" style="display:none">
                        <asp:ListItem Value="A" Text="All Dates" />
                        <asp:ListItem Value="D" Text="Date Range" />
                    </asp:DropDownList>
                    <asp:DropDownList ID="ddlTrxnType" runat="server" style="display:none">
                        <asp:ListItem Value="0" Text="All" />
                        <asp:ListItem Value="1" Text="Success" />
                        <asp:ListItem Value="2" Text="Failure" />
                        <asp:ListItem Value="3" Text="Pending" />
                    </asp:DropDownList>
                </td>
            </tr>
            <tr>
                <td>
                    Status
                    <asp:RadioButtonList ID="rdoStatus" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
                        <asp:ListItem Value="0" Text="All" Selected="True" />
                        <asp:ListItem Value="1" Text="Success" />
                        <asp:ListItem Value="2" Text="Failure" />
                        <asp:ListItem Value="3" Text="Pending" />
                    </asp:RadioButtonList>
                    <asp:Literal ID="FTWebLiteral3" runat="server" Text="Bank" />
                    <asp:DropDownList ID="ddlBank" runat="server" />
                    <asp:Button ID="btnSubmit" runat="server" Text="Submit" OnClick="btnSubmit_Click" />
                </td>
            </tr>
        </table>
        <asp:Label ID="lblErrorMsg" runat="server" CssClass="error" Visible="false" />
        <asp:GridView ID="dgfundstransferreport" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10" CssClass="grid"
            OnPageIndexChanging="dgfundstransferreport_PageIndexChanged" OnRowDataBound="dgfundstransferreport_ItemDataBound">
            <Columns>
                <asp:BoundField DataField="sTransactionId" HeaderText="TransactionId" />
                <asp:BoundField DataField="sDateTimeM" HeaderText="DateTime" />
                <asp:BoundField DataField="sProductName" HeaderText="ProductName" />
                <asp:BoundField DataField="sBankName" HeaderText="BankName" />
                <asp:BoundField DataField="nAmount" HeaderText="Amount" />
                <asp:BoundField DataField="sBankReferenceNo" HeaderText="BankReferenceNo" ItemStyle-CssClass="text" />
                <asp:BoundField DataField="nResponseCode" HeaderText="ResponseCode" />
                <asp:BoundField DataField="sResponseM" HeaderText="Status" />
                <asp:BoundField DataField="sRemarks" HeaderText="Remarks" />
                <asp:BoundField DataField="sHoldExpiryDate" HeaderText="HoldExpiryDate" />
            </Columns>
        </asp:GridView>
        <div id="divExcelPrint" runat="server" class="excelprint">
            <asp:ImageButton ID="imgbtnExcel" runat="server" ImageUrl="images/excel.png" AlternateText="Export to Excel" OnClick="imgbtnExcel_Click" />
            <asp:ImageButton ID="imgbtnPrint" runat="server" ImageUrl="images/print.png" AlternateText="Print" OnClientClick="window.print(); return false;" />
        </div>
        <asp:HiddenField ID="hidErrMsgTitle" runat="server" />
        <asp:HiddenField ID="hidCSSFileName" runat="server" />
        <asp:HiddenField ID="hdProduct" runat="server" />
        <asp:HiddenField ID="hdClientId" runat="server" />
        <asp:HiddenField ID="hidGroupID" runat="server" />
        <asp:HiddenField ID="hidManagerVersion" runat="server" />
        <asp:HiddenField ID="hdDateTime" runat="server" />
    </form>
</body>
</html>

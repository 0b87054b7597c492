<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="PopupHeader.ascx.cs" Inherits="FT.PaymentGateway.PopupHeader" %>
<div id="divTopHeader" runat="server" class="topheader">Funds Transfer Report</div>

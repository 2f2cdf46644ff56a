<%@ Page Language="C#" AutoEventWireup="true" CodeFile="TA_UI_Master_APIDetailsModify.aspx.cs" Inherits="Masters_TA_UI_Master_APIDetailsModify" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>API configuration - modify</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <asp:SiteMapPath ID="site" runat="server" />
        <h1><asp:Label ID="lbl_TerminalMaster" runat="server" /></h1>
        <p><asp:Label ID="lbl_ClientId" runat="server" AssociatedControlID="txt_ClientId" /> *
            <asp:TextBox ID="txt_ClientId" runat="server" MaxLength="200" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txt_ClientId" Display="Dynamic" /></p>
        <p><asp:Label ID="lbl_TagName" runat="server" AssociatedControlID="txt_TagName" /> *
            <asp:TextBox ID="txt_TagName" runat="server" MaxLength="500" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txt_TagName" Display="Dynamic" /></p>
        <p><asp:Label ID="lbl_Secretkey" runat="server" AssociatedControlID="txt_Secretkey" /> *
            <asp:TextBox ID="txt_Secretkey" runat="server" MaxLength="200" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="txt_Secretkey" Display="Dynamic" /></p>
        <p><asp:Label ID="lbl_CollectionName" runat="server" AssociatedControlID="txt_CollectionName" /> *
            <asp:TextBox ID="txt_CollectionName" runat="server" MaxLength="200" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="txt_CollectionName" Display="Dynamic" /></p>
        <p><asp:Label ID="lblVersion" runat="server" AssociatedControlID="txt_Version" />
            <asp:TextBox ID="txt_Version" runat="server" MaxLength="50" /></p>
        <p><asp:Label ID="lblFromTime" runat="server" AssociatedControlID="txtFromtime" />
            <asp:TextBox ID="txtFromtime" runat="server" MaxLength="20" /></p>
        <p><asp:Label ID="lblToTime" runat="server" AssociatedControlID="txtTotime" />
            <asp:TextBox ID="txtTotime" runat="server" MaxLength="20" /></p>
        <input type="hidden" id="Hidden2" runat="server" />
        <input type="hidden" id="hiddenTime" runat="server" />
        <p>* <asp:Label ID="lbl_IndicatesMandatoryFields" runat="server" /></p>
        <p><asp:LinkButton ID="btn_modify" runat="server" OnClick="btn_modify_Click" />
            <asp:LinkButton ID="btn_cancel" runat="server" CausesValidation="false" OnClick="btn_cancel_Click" /></p>
    </form>
</body>
</html>

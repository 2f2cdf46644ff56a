<%@ Page Language="C#" AutoEventWireup="true" CodeFile="TA_UI_Master_CountryModify.aspx.cs" Inherits="Masters_TA_UI_Master_CountryModify" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Country</title>
    <script src="../Scripts/MaxLengthh.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:SiteMapPath ID="site" runat="server" />
        <h1><asp:Label ID="lbl_HeaderCountry" runat="server" /></h1>
        <p><asp:Label ID="lbl_CountryName" runat="server" AssociatedControlID="txt_CountryName" /> *
            <asp:TextBox ID="txt_CountryName" runat="server" MaxLength="100" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="txt_CountryName" Display="Dynamic" /></p>
        <p>* <asp:Label ID="lbl_IndicatesMandatoryFields" runat="server" /></p>
        <p><asp:LinkButton ID="btn_save" runat="server" OnClick="btn_save_Click" />
            <asp:LinkButton ID="btn_Cancel" runat="server" CausesValidation="false" OnClick="btn_Cancel_Click" /></p>
    </form>
</body>
</html>

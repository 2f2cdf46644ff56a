<%@ Page Language="C#" AutoEventWireup="true" CodeFile="TA_UI_Master_ReligionEdit.aspx.cs" Inherits="Masters_TA_UI_Master_ReligionEdit" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Religion</title>
    <script src="../Scripts/MaxLengthh.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:SiteMapPath ID="site" runat="server" />
        <h1><asp:Label ID="lbl_HeaderReligion" runat="server" /></h1>
        <p><asp:Label ID="lbl_Religion" runat="server" AssociatedControlID="txt_religion" /> *
            <asp:TextBox ID="txt_religion" runat="server" MaxLength="100" />
            <asp:RequiredFieldValidator ID="Req_Religion" runat="server" ControlToValidate="txt_religion" Display="Dynamic" /></p>
        <p><asp:Label ID="lbl_Des" runat="server" AssociatedControlID="txt_ReliguionDesc" /> *
            <asp:TextBox ID="txt_ReliguionDesc" runat="server" TextMode="MultiLine" />
            <asp:RequiredFieldValidator ID="Req_Desc" runat="server" ControlToValidate="txt_ReliguionDesc" Display="Dynamic" /></p>
        <p>* <asp:Label ID="lbl_Man" runat="server" /></p>
        <p><asp:LinkButton ID="btn_save" runat="server" OnClick="btn_save_Click" />
            <asp:LinkButton ID="btn_cancel" runat="server" CausesValidation="false" OnClick="btn_cancel_Click" /></p>
    </form>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" CodeFile="TA_UI_Master_EmployeeTypeAdd.aspx.cs" Inherits="Masters_TA_UI_Master_EmployeeTypeAdd" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Employee type</title>
    <script src="../Scripts/MaxLengthh.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <asp:SiteMapPath ID="site" runat="server" />
        <h1><asp:Label ID="lbl_Header" runat="server" /></h1>
        <p><asp:Label ID="lbl_Type" runat="server" AssociatedControlID="txtType" /> *
            <asp:TextBox ID="txtType" runat="server" MaxLength="100" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="txtType" Display="Dynamic" /></p>
        <p><asp:Label ID="lblFlexibleTimings" runat="server" />
            <asp:RadioButton ID="rbtnFlexibleYes" runat="server" GroupName="Flexible" />
            <asp:RadioButton ID="rbtnFlexibleNo" runat="server" GroupName="Flexible" Checked="true" /></p>
        <p>* <asp:Label ID="lbl_IndicatesMandatoryFields" runat="server" /></p>
        <p><asp:LinkButton ID="btn_save" runat="server" OnClick="btn_save_Click" />
            <asp:LinkButton ID="btn_Cancel" runat="server" CausesValidation="false" OnClick="btn_Cancel_Click" /></p>
    </form>
</body>
</html>

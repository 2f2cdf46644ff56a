<%@ Page Language="C#" AutoEventWireup="true" CodeFile="TA_UI_Master_LocationMasterAdd.aspx.cs" Inherits="Masters_TA_UI_Master_LocationMasterAdd" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Location Master</title>
    <script src="../Scripts/MaxLengthh.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <asp:SiteMapPath ID="site" runat="server" />
        <h1><asp:Label ID="lbl_TerminalMaster" runat="server" /></h1>
        <p><asp:Label ID="lbl_TerminalId" runat="server" AssociatedControlID="txt_TerId" /> *
            <asp:TextBox ID="txt_TerId" runat="server" MaxLength="50" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txt_TerId" Display="Dynamic" /></p>
        <p><asp:Label ID="lbl_TerminalName" runat="server" AssociatedControlID="txt_TerminalName" /> *
            <asp:TextBox ID="txt_TerminalName" runat="server" MaxLength="100" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txt_TerminalName" Display="Dynamic" /></p>
        <p><asp:Label ID="lbl_TerminalDescription" runat="server" AssociatedControlID="txt_TerminalDescription" />
            <asp:TextBox ID="txt_TerminalDescription" runat="server" TextMode="MultiLine" maxlength="500" /></p>
        <p><asp:Label ID="lbl_RawDataFormat" runat="server" AssociatedControlID="ddl_DataFormat" /> *
            <asp:DropDownList ID="ddl_DataFormat" runat="server" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="ddl_DataFormat" InitialValue="-Select-" Display="Dynamic" /></p>
        <p>* <asp:Label ID="lbl_IndicatesMandatoryFields" runat="server" /></p>
        <asp:LinkButton ID="btn_save" runat="server" OnClick="btn_save_Click" />
        <asp:LinkButton ID="btn_cancel" runat="server" CausesValidation="false" OnClick="btn_cancel_Click" />
    </form>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" CodeFile="TA_UI_Master_APIDetailsView.aspx.cs" Inherits="Masters_TA_UI_Master_APIDetailsView" %>
<!DOCTYPE html>
<html id="htmTerminal" runat="server">
<head runat="server">
    <title>API configuration</title>
    <link id="stylebootstrap" runat="server" rel="stylesheet" />
    <link id="stylefontawesome" runat="server" rel="stylesheet" />
    <link id="styleAdminLTE" runat="server" rel="stylesheet" />
    <link id="stylecustom" runat="server" rel="stylesheet" />
    <link id="stylefonts" runat="server" rel="stylesheet" />
</head>
<body>
    <form id="form1" runat="server">
        <p><asp:Label ID="lbl_TerminalId" runat="server" />: <asp:Label ID="lbl_TerReaderID" runat="server" /></p>
        <p><asp:Label ID="lbl_TerminalName1" runat="server" />: <asp:Label ID="lbl_TerminalName" runat="server" /></p>
        <p><asp:Label ID="lbl_TerminalDescription1" runat="server" />: <asp:Label ID="lbl_TerminalDescription" runat="server" /></p>
        <p><asp:Label ID="lbl_RawDataFormat1" runat="server" />: <asp:Label ID="lbl_RawDataFormat" runat="server" /></p>
        <p><asp:Label ID="lblVersion" runat="server" />: <asp:TextBox ID="txt_Version" runat="server" ReadOnly="true" /></p>
        <p><asp:Label ID="lblFromTime" runat="server" />: <asp:TextBox ID="txt_FromTime" runat="server" ReadOnly="true" /></p>
        <p><asp:Label ID="lblToTime" runat="server" />: <asp:TextBox ID="txt_ToTime" runat="server" ReadOnly="true" /></p>
        <p><asp:Label ID="lbl_DeleteStatus_Main" runat="server" /> <asp:Label ID="lbl_DeleteStatus" runat="server" /></p>
        <p><asp:LinkButton ID="btn_modify" runat="server" OnClick="btn_modify_Click" />
            <asp:LinkButton ID="btn_delete" runat="server" OnClick="btn_delete_Click" />
            <asp:LinkButton ID="btn_Restore" runat="server" OnClick="btn_Restore_Click" />
            <asp:LinkButton ID="btn_PermanentDelete" runat="server" OnClick="btn_PermanentDelete_Click" />
            <asp:LinkButton ID="btn_cancel" runat="server" OnClick="btn_cancel_Click" /></p>
    </form>
</body>
</html>

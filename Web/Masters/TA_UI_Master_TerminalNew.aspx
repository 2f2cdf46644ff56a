<%@ Page Language="C#" AutoEventWireup="true" CodeFile="TA_UI_Master_TerminalNew.aspx.cs" Inherits="Masters_TA_UI_Master_TerminalNew" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Terminal master</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:SiteMapPath ID="site" runat="server" />
        <h1><asp:Label ID="lbl_HeaderTerminal1" runat="server" /></h1>
        <h2><asp:Label ID="lbl_TerminalMaster" runat="server" /></h2>
        <p><asp:Label ID="lbl_TerminalDataType" runat="server" /></p>
    </form>
</body>
</html>

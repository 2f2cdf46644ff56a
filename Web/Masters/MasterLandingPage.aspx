<%@ Page Language="C#" AutoEventWireup="true" CodeFile="MasterLandingPage.aspx.cs" Inherits="Masters_MasterLandingPage" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Masters</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:SiteMapDataSource ID="siteMapSource" runat="server" />
        <asp:TreeView ID="tree_Pages" runat="server" DataSourceID="siteMapSource" />
    </form>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" CodeFile="TA_UI_Masters_Generic_List.aspx.cs" Inherits="Masters_TA_UI_Masters_Generic_List" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Generic masters</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:SiteMapPath ID="site" runat="server" />
        <h1><asp:Label ID="lbl_HeaderGeneric" runat="server" /></h1>
        <ul>
            <li><a href="TA_UI_Master_CityList.aspx"><asp:Label ID="lbl_CityMaster" runat="server" /></a></li>
            <li><a href="TA_UI_Master_CountryList.aspx"><asp:Label ID="lbl_CountryMaster" runat="server" /></a></li>
            <li><a href="TA_UI_Master_GradeList.aspx"><asp:Label ID="lbl_GradeMaster" runat="server" /></a></li>
            <li><a href="TA_UI_Master_ReligionList.aspx"><asp:Label ID="lbl_Religion" runat="server" /></a></li>
            <li><a href="TA_UI_Master_StateList.aspx"><asp:Label ID="lbl_StateMaster" runat="server" /></a></li>
        </ul>
    </form>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" CodeFile="TA_UI_Master_TitleMain.aspx.cs" Inherits="Master_TA_UI_Master_TitleMain" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Title</title>
</head>
<body>
    <form id="form1" runat="server">
        <h1>Title</h1>
        <ul>
            <li><a href="TA_UI_Master_TitleFirstList.aspx">Titles</a></li>
        </ul>
    </form>
</body>
</html>

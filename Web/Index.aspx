<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Index.aspx.cs" Inherits="Index" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Sign in</title>
</head>
<body>
    <form id="form1" runat="server">
        <h1>Sign in</h1>
        <p><asp:Label ID="lbl_UserName" runat="server" AssociatedControlID="txt_UserName" Text="User name" />
            <asp:TextBox ID="txt_UserName" runat="server" /></p>
        <p><asp:Label ID="lbl_Password" runat="server" AssociatedControlID="txt_Password" Text="Password" />
            <asp:TextBox ID="txt_Password" runat="server" TextMode="Password" /></p>
        <p><asp:Button ID="btn_Login" runat="server" Text="Sign in" OnClick="btn_Login_Click" /></p>
        <p><asp:Label ID="lbl_Message" runat="server" /></p>
    </form>
</body>
</html>

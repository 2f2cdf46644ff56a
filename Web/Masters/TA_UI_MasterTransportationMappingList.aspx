<%@ Page Language="C#" AutoEventWireup="true" CodeFile="TA_UI_MasterTransportationMappingList.aspx.cs" Inherits="Master_TA_UI_MasterTransportationMappingList" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Transportation mapping</title>
</head>
<body>
    <form id="form1" runat="server">
        <h1>Transportation Mapping</h1>
        <asp:LinkButton ID="btn_add" runat="server" Text="Add" OnClick="btn_add_Click" />
        <asp:LinkButton ID="btn_cancel" runat="server" Text="Back" OnClick="btn_cancel_Click" />
    </form>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Master_TA_UI_MasterTransportationVehicleView.aspx.cs" Inherits="Master_TA_UI_MasterTransportationVehicleView" %>
<!DOCTYPE html>
<html id="htmlTransVehicle" runat="server">
<head runat="server">
    <title>Vehicle</title>
    <link id="stylebootstrap" runat="server" rel="stylesheet" />
    <link id="stylefontawesome" runat="server" rel="stylesheet" />
    <link id="styleAdminLTE" runat="server" rel="stylesheet" />
    <link id="stylecustom" runat="server" rel="stylesheet" />
    <link id="stylefonts" runat="server" rel="stylesheet" />
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <h1><asp:Label ID="lbl_TransportationVehicle" runat="server" /></h1>
        <table>
            <tr><td><asp:Label ID="lbl_VehicleNo" runat="server" /></td><td><asp:Label ID="lblVehNo" runat="server" /></td></tr>
            <tr><td><asp:Label ID="lbl_VehicleDescription" runat="server" /></td><td><asp:Label ID="lblVehDesc" runat="server" /></td></tr>
            <tr><td><asp:Label ID="lblDeleted" runat="server" /></td><td><asp:Label ID="lblDeletedData" runat="server" /></td></tr>
        </table>
        <asp:LinkButton ID="btn_Modify" runat="server" OnClick="btn_Modify_Click" />
        <asp:LinkButton ID="btn_Delete" runat="server" OnClick="btn_Delete_Click" />
        <asp:LinkButton ID="btn_PermanentDelete" runat="server" OnClick="btn_PermanentDelete_Click" />
        <asp:LinkButton ID="btn_Restore" runat="server" OnClick="btn_Restore_Click" />
        <asp:LinkButton ID="btn_Cancel" runat="server" OnClick="btn_Cancel_Click" />
    </form>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" CodeFile="TA_UI_Master_TimeTableView.aspx.cs" Inherits="Master_TA_Tbl_Master_TimeTableView" %>
<!DOCTYPE html>
<html id="htmlTitle" runat="server">
<head runat="server">
    <title>Timetable - view</title>
    <link id="stylebootstrap" runat="server" rel="stylesheet" />
    <link id="stylefontawesome" runat="server" rel="stylesheet" />
    <link id="styleAdminLTE" runat="server" rel="stylesheet" />
    <link id="stylecustom" runat="server" rel="stylesheet" />
    <link id="stylefonts" runat="server" rel="stylesheet" />
</head>
<body>
    <form id="form1" runat="server">
        <h1>Timetable</h1>
        <table>
            <tr><td><asp:Label ID="lbl_SchedulerName" runat="server" /></td><td><asp:Label ID="lbl_SchedulerName_Val" runat="server" /></td></tr>
            <tr><td><asp:Label ID="lbl_CourseName" runat="server" /></td><td><asp:Label ID="lbl_CourseName_Val" runat="server" /></td></tr>
            <tr><td><asp:Label ID="lblPlace" runat="server" /></td><td><asp:Label ID="lblPlace_Val" runat="server" /></td></tr>
            <tr><td><asp:Label ID="lbl_StartTime" runat="server" /></td><td><asp:Label ID="lbl_StartTime_Val" runat="server" /></td></tr>
            <tr><td><asp:Label ID="lbl_EndTime" runat="server" /></td><td><asp:Label ID="lbl_EndTime_Val" runat="server" /></td></tr>
            <tr><td><asp:Label ID="lblTotalHrs" runat="server" /></td><td><asp:Label ID="lblTotalHrs_Val" runat="server" /></td></tr>
            <tr><td><asp:Label ID="lblSubject" runat="server" /></td><td><asp:Label ID="lblSubject_Val" runat="server" /></td></tr>
            <tr><td><asp:Label ID="lblFaculty" runat="server" /></td><td><asp:Label ID="lblFaculty_Val" runat="server" /></td></tr>
            <tr><td><asp:Label ID="lblRemark" runat="server" /></td><td><asp:Label ID="lblRemark_Val" runat="server" /></td></tr>
        </table>
        <p><asp:LinkButton ID="btn_Modify" runat="server" Text="Modify" OnClick="btn_Modify_Click" />
            <asp:LinkButton ID="btn_Delete" runat="server" Text="Delete" OnClick="btn_Delete_Click" />
            <asp:LinkButton ID="btn_Restore" runat="server" Text="Restore" OnClick="btn_Restore_Click" />
            <asp:LinkButton ID="btn_PermanentDelete" runat="server" Text="Permanent delete" OnClick="btn_PermanentDelete_Click" />
            <asp:LinkButton ID="btn_cancel" runat="server" Text="Back" OnClick="btn_cancel_Click" /></p>
    </form>
</body>
</html>

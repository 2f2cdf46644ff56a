<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Ta_Tbl_Master_TimeTableAdd.aspx.cs" Inherits="Ta_Tbl_Master_TimeTableAdd" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Timetable - add</title>
    <script type="text/javascript" src="../Scripts/TimeTable.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <h1><asp:Label ID="lbl_HeaderTimeTableMaster" runat="server" /></h1>
        <p><asp:Label ID="lbl_IndicatesMandatoryFields" runat="server" /></p>
        <asp:HiddenField ID="hdfLevel" runat="server" />
        <p>Course year: <uc:OrgLevelSelector ID="OrgLevel" runat="server" /></p>
        <p>Timetable name: <asp:TextBox ID="txtSchedulerName" runat="server" MaxLength="200" /></p>
        <p>Place: <asp:DropDownList ID="ddllocation" runat="server" /></p>
        <p>From (yyyy-MM-dd HH:mm): <asp:TextBox ID="txt_StartTime" runat="server" onchange="TotalHours('txt_StartTime', 'txt_EndTime', 'hdf_RemainingHrs', 'txtRemainNoOfHours')" /></p>
        <p>To (yyyy-MM-dd HH:mm): <asp:TextBox ID="txt_EndTime" runat="server" onchange="TotalHours('txt_StartTime', 'txt_EndTime', 'hdf_RemainingHrs', 'txtRemainNoOfHours')" /></p>
        <p>Total hours: <asp:TextBox ID="txtRemainNoOfHours" runat="server" ReadOnly="true" />
            <asp:HiddenField ID="hdf_RemainingHrs" runat="server" /></p>
        <p>Subject: <asp:TextBox ID="txtSubject" runat="server" MaxLength="200" /></p>
        <p>Faculty: <asp:DropDownList ID="ddl_Faculty" runat="server" AppendDataBoundItems="true">
            <asp:ListItem Value="-Select-">-Select-</asp:ListItem></asp:DropDownList></p>
        <p>Remarks: <asp:TextBox ID="txtRemarks" runat="server" TextMode="MultiLine" MaxLength="1000" /></p>
        <p><asp:LinkButton ID="btnSave" runat="server" OnClick="btnSave_Click" />
            <asp:LinkButton ID="btnClear" runat="server" OnClick="btnClear_Click" />
            <asp:LinkButton ID="btnback" runat="server" OnClick="btnback_Click" /></p>
    </form>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" CodeFile="TA_Tbl_Master_TimeTable.aspx.cs" Inherits="TA_Tbl_Master_TimeTable" %>
<%@ Register Assembly="DevExpress.Web" Namespace="DevExpress.Web" TagPrefix="dx" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Timetable</title>
    <script type="text/javascript" src="../Scripts/TimeTable.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <asp:SiteMapPath ID="site" runat="server" />
        <h1><asp:Label ID="lbl_HeaderTimeTableMaster" runat="server" /></h1>
        <p>Course year: <uc:OrgLevelSelector ID="OrgLevel" runat="server" />
            Place: <asp:DropDownList ID="ddllocation" runat="server" />
            Faculty: <asp:DropDownList ID="ddl_Faculty" runat="server" AppendDataBoundItems="true">
                <asp:ListItem Value="-Select-">-Select-</asp:ListItem></asp:DropDownList>
            <asp:LinkButton ID="btn_Search" runat="server" OnClick="btn_Search_Click" />
            <asp:LinkButton ID="btn_Clear" runat="server" OnClick="btn_Clear_Click" /></p>
        <p><asp:LinkButton ID="btn_Add" runat="server" OnClick="btn_Add_Click" />
            <asp:LinkButton ID="btn_PermanentDelete" runat="server" OnClick="btn_PermanentDelete_Click"
                OnClientClick="SelectedRows('hdnSelectRow'); return confirm('Are you sure to delete?');" />
            <asp:HiddenField ID="hdnSelectRow" runat="server" />
            Export: <a id="lnk_Excel" runat="server" onserverclick="btnExport_Click">Excel</a>
            <a id="lnk_PDF" runat="server" onserverclick="btnExport_Click">PDF</a>
            <a id="lnk_CSV" runat="server" onserverclick="btnExport_Click">CSV</a></p>
        <dx:ASPxGridView ID="grv_TimetableDetails" runat="server" OnHtmlRowCreated="grv_TimetableDetails_HtmlRowCreated">
            <Columns>
                <dx:GridViewDataColumn Caption="Select">
                    <DataItemTemplate><input type="checkbox" id="chkSelect" runat="server" value='<%# Eval("TimeTableID") %>' /></DataItemTemplate>
                </dx:GridViewDataColumn>
                <dx:GridViewDataColumn FieldName="TimeTableID" Caption="Id" />
                <dx:GridViewDataColumn FieldName="ScheduleName" Caption="Timetable Name" />
                <dx:GridViewDataColumn FieldName="CourseName" Caption="Course Details" />
                <dx:GridViewDataColumn FieldName="FromDateTime" Caption="From Date" />
                <dx:GridViewDataColumn FieldName="ToDateTime" Caption="To Date" />
                <dx:GridViewDataColumn FieldName="locationName" Caption="Place" />
                <dx:GridViewDataColumn FieldName="TotalHours" Caption="Total Hours" />
                <dx:GridViewDataColumn FieldName="SubjectName" Caption="Subject" />
                <dx:GridViewDataColumn FieldName="FacultyName" Caption="Faculty" />
                <dx:GridViewDataColumn FieldName="Remarks" Caption="Remarks" />
                <dx:GridViewDataColumn Caption="View">
                    <DataItemTemplate><a href='TA_UI_Master_TimeTableView.aspx?TimeTableID=<%# Eval("TimeTableID") %>'>View</a></DataItemTemplate>
                </dx:GridViewDataColumn>
                <dx:GridViewDataColumn Caption="Edit">
                    <DataItemTemplate><asp:LinkButton ID="btnEdit" runat="server" Text="Edit" OnClick="btnEdit_Click" CommandName='<%# Eval("TimeTableID") %>' /></DataItemTemplate>
                </dx:GridViewDataColumn>
                <dx:GridViewDataColumn Caption="Delete">
                    <DataItemTemplate><asp:LinkButton ID="btnDelete" runat="server" Text="Delete" OnClick="btnDelete_Click" CommandName='<%# Eval("TimeTableID") %>'
                        OnClientClick="return confirm('Are you sure to delete?');" /></DataItemTemplate>
                </dx:GridViewDataColumn>
            </Columns>
        </dx:ASPxGridView>
        <dx:ASPxGridViewExporter ID="ASPxGridViewExporter1" runat="server" />
    </form>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" CodeFile="TA_UI_Master_StudentTransfer.aspx.cs" Inherits="Masters_TA_UI_Master_StudentTransfer" %>
<%@ Register Assembly="DevExpress.Web" Namespace="DevExpress.Web" TagPrefix="dx" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Student transfer</title>
    <script type="text/javascript">
        // Shows the effective date of the chosen update only.
        function ShowDisplay() {
            document.getElementById('divTransferDate').style.display = document.getElementById('rbtn_Transfer').checked ? '' : 'none';
            document.getElementById('divInActiveDate').style.display = document.getElementById('rbtn_InActive').checked ? '' : 'none';
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <asp:SiteMapPath ID="site" runat="server" />
        <h1><asp:Label ID="lbl_HeaderEmployeeMaster" runat="server" /></h1>
        <input type="hidden" id="Hidden1" runat="server" />
        <asp:HiddenField ID="HdnCurrentYearID" runat="server" />
        <asp:HiddenField ID="HdnNextYearID" runat="server" />
        <asp:HiddenField ID="hdnRecordCount" runat="server" />
        <p><asp:Label ID="lblFilter" runat="server" /> <uc:OrgLevelSelector ID="orgLevel_CurrentYear" runat="server" />
            <asp:LinkButton ID="btn_Search" runat="server" OnClick="btn_Search_Click" />
            <asp:LinkButton ID="btn_Clear" runat="server" OnClick="btn_Clear_Click" /></p>
        <dx:ASPxGridView ID="grv_EmpDetails" runat="server">
            <Columns>
                <dx:GridViewDataColumn FieldName="Employee_Code_Id" Caption="Code" />
                <dx:GridViewDataColumn FieldName="Employee_FirstName" Caption="Name" />
                <dx:GridViewDataColumn FieldName="LevelName" Caption="Level" />
                <dx:GridViewDataColumn FieldName="IsActive" Caption="Active" />
            </Columns>
        </dx:ASPxGridView>
        <p><asp:Label ID="lblFilter2" runat="server" /> <uc:OrgLevelSelector ID="orgLevel_NextYear" runat="server" /></p>
        <p><asp:RadioButton ID="rbtn_Transfer" runat="server" GroupName="UpdateType" Text="Transfer" Checked="true" onclick="ShowDisplay()" />
            <span id="divTransferDate">Effective date <asp:TextBox ID="txt_Transfer_EffectiveDate" runat="server" placeholder="yyyy-mm-dd" /></span></p>
        <p><asp:RadioButton ID="rbtn_InActive" runat="server" GroupName="UpdateType" Text="InActive" onclick="ShowDisplay()" />
            <span id="divInActiveDate">Effective date <asp:TextBox ID="txt_InActive_EffectiveDate" runat="server" placeholder="yyyy-mm-dd" /></span></p>
        <asp:LinkButton ID="Btn_Save" runat="server" OnClick="Btn_Save_Click" />
    </form>
</body>
</html>

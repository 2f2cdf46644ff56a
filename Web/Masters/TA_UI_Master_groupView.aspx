<%@ Page Language="C#" AutoEventWireup="true" CodeFile="TA_UI_Master_groupView.aspx.cs" Inherits="Masters_TA_UI_Master_groupView" %>
<%@ Register Assembly="DevExpress.Web" Namespace="DevExpress.Web" TagPrefix="dx" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>User groups</title>
    <script type="text/javascript" src="../Scripts/MaxLengthh.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <asp:SiteMapPath ID="site" runat="server" />
        <h1><asp:Label ID="lbl_HeaderUserGroups" runat="server" /></h1>
        <asp:LinkButton ID="btn_add" runat="server" OnClick="btn_add_Click" />
        <fieldset>
            <legend><asp:Label ID="lblFilter" runat="server" /></legend>
            <asp:Label ID="lbl_GroupName" runat="server" />
            <asp:TextBox ID="txt_GroupName" runat="server" MaxLength="100" />
            <asp:LinkButton ID="btn_Search" runat="server" OnClick="btn_Search_Click" />
            <asp:LinkButton ID="btn_Clear" runat="server" OnClick="btn_Clear_Click" />
        </fieldset>
        <asp:ObjectDataSource ID="ObjectDataSource1" runat="server" TypeName="userRightsEventData" SelectMethod="SelectUserGroups">
            <SelectParameters>
                <asp:ControlParameter Name="groupName" ControlID="txt_GroupName" PropertyName="Text" Type="String" ConvertEmptyStringToNull="false" />
            </SelectParameters>
        </asp:ObjectDataSource>
        <dx:ASPxGridView ID="grdViewUserGroup" runat="server" OnHtmlRowCreated="grdViewUserGroup_HtmlRowCreated">
            <Columns>
                <dx:GridViewDataColumn FieldName="GroupName" />
                <dx:GridViewDataColumn>
                    <DataItemTemplate>
                        <asp:Label ID="lblEdit" runat="server" /><asp:Label ID="lblHId" runat="server" Text=" / " />
                        <asp:Label ID="lblEditLevel" runat="server" /><asp:Label ID="lblslash" runat="server" Text=" / " />
                        <asp:Label ID="lblDashboard" runat="server" /> / <asp:Label ID="lblAssignedText" runat="server" />
                        <asp:Label ID="lblSep" runat="server" /><asp:Label ID="lblDele" runat="server" />
                    </DataItemTemplate>
                </dx:GridViewDataColumn>
            </Columns>
            <Templates>
                <EmptyDataRow><asp:Label ID="lblEmpty" runat="server" OnLoad="GetEmptyText" /></EmptyDataRow>
            </Templates>
        </dx:ASPxGridView>
    </form>
</body>
</html>

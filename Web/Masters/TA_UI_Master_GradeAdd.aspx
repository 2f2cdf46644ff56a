<%@ Page Language="C#" AutoEventWireup="true" CodeFile="TA_UI_Master_GradeAdd.aspx.cs" Inherits="Masters_TA_UI_Master_GradeAdd" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Grade</title>
    <script src="../Scripts/MaxLengthh.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:SiteMapPath ID="site" runat="server" />
        <h1><asp:Label ID="lbl_HeaderGrade" runat="server" /></h1>
        <p><asp:Label ID="lbl_GradeName" runat="server" AssociatedControlID="txt_GradeName" /> *
            <asp:TextBox ID="txt_GradeName" runat="server" MaxLength="100" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txt_GradeName" Display="Dynamic" /></p>
        <p><asp:Label ID="lbl_GradeLevel" runat="server" AssociatedControlID="ddl_Grade" /> *
            <asp:DropDownList ID="ddl_Grade" runat="server">
                <asp:ListItem Value="0" /><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem>
                <asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem>
            </asp:DropDownList>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="ddl_Grade" InitialValue="0" Display="Dynamic" /></p>
        <p>* <asp:Label ID="lbl_IndicatesMandatoryFields" runat="server" /></p>
        <p><asp:LinkButton ID="btn_add" runat="server" OnClick="btn_add_Click" />
            <asp:LinkButton ID="btn_Cancel" runat="server" CausesValidation="false" OnClick="btn_Cancel_Click" /></p>
    </form>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" CodeFile="TA_UI_Master_EntranceAdd.aspx.cs" Inherits="Masters_TA_UI_Master_EntranceAdd" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Entrance Master</title>
    <script src="../Scripts/MaxLengthh.js"></script>
    <script>
        // Before saving: every IN and OUT terminal box chosen, then the confirmation.
        var inTerminalMessage, outTerminalMessage, confirmSaveMessage;
        function SetAlertMessages(inMessage, outMessage, confirmMessage) {
            inTerminalMessage = inMessage; outTerminalMessage = outMessage; confirmSaveMessage = confirmMessage;
        }
        function CheckTerminalsAndConfirm() {
            if (!Page_ClientValidate()) return false;
            var boxes = document.getElementsByTagName('select');
            for (var i = 0; i < boxes.length; i++) {
                if (boxes[i].value != '-Select-') continue;
                if (boxes[i].id.indexOf('ddl_InTerminal') == 0) { alert(inTerminalMessage); return false; }
                if (boxes[i].id.indexOf('ddl_OutTerminal') == 0) { alert(outTerminalMessage); return false; }
            }
            return confirm(confirmSaveMessage);
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <asp:SiteMapPath ID="site" runat="server" />
        <h1><asp:Label ID="lbl_EntranceMaster" runat="server" /></h1>
        <uc:OrgLevelSelector ID="orgLevel" runat="server" />
        <p><asp:Label ID="lbl_EntranceName" runat="server" AssociatedControlID="txt_EntranceName" /> *
            <asp:TextBox ID="txt_EntranceName" runat="server" MaxLength="100" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txt_EntranceName" Display="Dynamic" /></p>
        <p><asp:Label ID="lbl_EntranceDescription" runat="server" AssociatedControlID="txt_EntranceDescription" />
            <asp:TextBox ID="txt_EntranceDescription" runat="server" TextMode="MultiLine" maxlength="500" /></p>
        <p><asp:Label ID="lbl_NoOfINTerminals" runat="server" AssociatedControlID="ddl_NoOfINTerminals" /> *
            <asp:DropDownList ID="ddl_NoOfINTerminals" runat="server" AutoPostBack="true">
                <asp:ListItem Value="0" /><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem>
                <asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem><asp:ListItem>6</asp:ListItem>
            </asp:DropDownList>
            <asp:RequiredFieldValidator ID="rfvNoOfINTerminals" runat="server" ControlToValidate="ddl_NoOfINTerminals" InitialValue="0" Display="Dynamic" /></p>
        <asp:Table ID="Table1" runat="server" />
        <p><asp:Label ID="lbl_NoOfOUTTerminals" runat="server" AssociatedControlID="ddl_NoOfOUTTerminals" /> *
            <asp:DropDownList ID="ddl_NoOfOUTTerminals" runat="server" AutoPostBack="true">
                <asp:ListItem Value="0" /><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem>
                <asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem><asp:ListItem>6</asp:ListItem>
            </asp:DropDownList>
            <asp:RequiredFieldValidator ID="rfvNoOfOUTTerminals" runat="server" ControlToValidate="ddl_NoOfOUTTerminals" InitialValue="0" Display="Dynamic" /></p>
        <asp:Table ID="Table2" runat="server" />
        <p>* <asp:Label ID="lbl_IndicatesMandatoryFields" runat="server" /></p>
        <p><asp:Label ID="lblImportNote" runat="server" /></p>
        <asp:LinkButton ID="btn_save" runat="server" OnClientClick="return CheckTerminalsAndConfirm();" OnClick="btn_save_Click" />
        <asp:LinkButton ID="btn_cancel" runat="server" CausesValidation="false" OnClick="btn_cancel_Click" />
    </form>
</body>
</html>

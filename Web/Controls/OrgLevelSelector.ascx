<%@ Control Language="C#" AutoEventWireup="true" CodeFile="OrgLevelSelector.ascx.cs" Inherits="Controls_OrgLevelSelector" %>
<asp:DropDownList ID="ddl_OrgLevel" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddl_OrgLevel_SelectedIndexChanged" />

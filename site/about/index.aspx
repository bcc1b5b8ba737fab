<%@ Page Language="C#" Inherits="NsMyControl.MyControl" %>
<%@ Register TagPrefix="inc" TagName="nav" Src="/incs/nav.ascx" %>
<%@ Register TagPrefix="inc" TagName="menu" Src="/about/index_lanmu.ascx" %>
<script runat="server">
void Page_Init(object sender, EventArgs e) { LoadMyControl(holder, Request.QueryString["type"]); }
</script>
<html>
<head><meta charset="utf-8"><%= System.IO.File.ReadAllText(Server.MapPath("/incs/head.ascx")) %></head>
<body>
<form runat="server">
<inc:nav runat="server" />
<table width="100%"><tr valign="top">
<td width="200"><inc:menu runat="server" /></td>
<td><asp:PlaceHolder ID="holder" runat="server" /></td>
</tr></table>
<%= System.IO.File.ReadAllText(Server.MapPath("/incs/bottom.ascx")) %>
</form>
</body>
</html>

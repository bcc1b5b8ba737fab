<%@ Page Language="C#" Inherits="WebSite.productinfo" %>
<%@ Register TagPrefix="inc" TagName="nav" Src="/incs/nav.ascx" %>
<%@ Register TagPrefix="uc" TagName="menu" Src="/product/product_menu.ascx" %>
<html>
<head><meta charset="utf-8"><%= System.IO.File.ReadAllText(Server.MapPath("/incs/head.ascx")) %></head>
<body>
<form runat="server">
<inc:nav runat="server" />
<table width="100%"><tr>
<td valign="top" width="180"><uc:menu runat="server" /></td>
<td valign="top">
<p>当前位置：<asp:Label ID="Lbl_site" runat="server" /></p>
<table>
<tr><td rowspan="4"><% if (Upload != "") { %><img src="<%= Upload %>" width="200"><% } %></td><td>产品名称：<%= Name %></td></tr>
<tr><td>产品型号：<%= Xinghao %></td></tr>
<tr><td>产品价格：<%= Price %></td></tr>
<tr><td><a href="order.aspx?prodid=<%= Request.QueryString["productid"] %>">放入购物车</a></td></tr>
</table>
<p><%= Introduct %></p>
<asp:Panel ID="intro_detail" runat="server">
<h4>详细介绍</h4>
<%= Content %>
</asp:Panel>
</td></tr></table>
<%= System.IO.File.ReadAllText(Server.MapPath("/incs/bottom.ascx")) %>
</form>
</body>
</html>

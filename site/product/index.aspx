<%@ Page Language="C#" Inherits="WebSite.product" %>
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
<asp:Label ID="lblInfo" runat="server" />
<asp:DataList ID="DL_product" RepeatColumns="3" runat="server">
<ItemTemplate>
<a href="<%# GetProdUrl(ClickId, DataBinder.Eval(Container.DataItem, "id").ToString()) %>"><%# DataBinder.Eval(Container.DataItem, "name") %></a><br>
型号：<%# DataBinder.Eval(Container.DataItem, "xinghao") %><br>
<%# ubb(DataBinder.Eval(Container.DataItem, "introduct").ToString()) %>
</ItemTemplate>
</asp:DataList>
<asp:Panel ID="Page_panel" runat="server">
共<asp:Label ID="Lblrecordcount" runat="server" />个产品 第<asp:Label ID="Lblcurrentpage" runat="server" />/<asp:Label ID="LblpageCount" runat="server" />页
<asp:LinkButton ID="First" Text="首页" CommandName="First" OnCommand="Page_change" runat="server" />
<asp:LinkButton ID="Prev" Text="上一页" CommandName="Prev" OnCommand="Page_change" runat="server" />
<asp:LinkButton ID="Next" Text="下一页" CommandName="Next" OnCommand="Page_change" runat="server" />
<asp:LinkButton ID="Last" Text="尾页" CommandName="Last" OnCommand="Page_change" runat="server" />
转到<asp:DropDownList ID="Dp_page" AutoPostBack="true" OnSelectedIndexChanged="Page_select" runat="server" />页
</asp:Panel>
</td></tr></table>
<%= System.IO.File.ReadAllText(Server.MapPath("/incs/bottom.ascx")) %>
</form>
</body>
</html>

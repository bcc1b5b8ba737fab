<%@ Page Language="C#" Inherits="WebSite.networklist" %>
<%@ Register TagPrefix="inc" TagName="nav" Src="/incs/nav.ascx" %>
<html>
<head><meta charset="utf-8"><%= System.IO.File.ReadAllText(Server.MapPath("/incs/head.ascx")) %></head>
<body>
<form runat="server">
<inc:nav runat="server" />
<asp:Label ID="LblTitle" runat="server" /><asp:Label ID="NoRecordLabel" runat="server" />
<asp:DataList ID="NetworkDataList" Width="100%" runat="server"><ItemTemplate>
<b><%# DataBinder.Eval(Container.DataItem, "name") %></b> <%# DataBinder.Eval(Container.DataItem, "city") %><br>
地址：<%# FormatText(DataBinder.Eval(Container.DataItem, "address").ToString()) %> 联系人：<%# DataBinder.Eval(Container.DataItem, "contact") %>
电话：<%# DataBinder.Eval(Container.DataItem, "tel") %> 工作时间：<%# FormatText(DataBinder.Eval(Container.DataItem, "worktime").ToString()) %>
</ItemTemplate></asp:DataList>
<asp:Panel ID="Page_panel" runat="server">
<asp:LinkButton ID="First" Text="首页" CommandName="First" OnCommand="Page_change" runat="server" />
<asp:LinkButton ID="Prev" Text="上一页" CommandName="Prev" OnCommand="Page_change" runat="server" />
<asp:LinkButton ID="Next" Text="下一页" CommandName="Next" OnCommand="Page_change" runat="server" />
<asp:LinkButton ID="Last" Text="尾页" CommandName="Last" OnCommand="Page_change" runat="server" />
转到<asp:DropDownList ID="Dp_page" AutoPostBack="true" OnSelectedIndexChanged="Page_select" runat="server" />页
</asp:Panel>
<%= System.IO.File.ReadAllText(Server.MapPath("/incs/bottom.ascx")) %>
</form>
</body>
</html>

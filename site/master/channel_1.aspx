<%@ Page Language="C#" Inherits="Master.channel_1" %>
<html>
<head><meta charset="utf-8"><title>服务网点</title></head>
<body>
<form runat="server">
<a href="channel_2.aspx">添加网点</a>
省份：<asp:DropDownList ID="Province" AutoPostBack="true" OnSelectedIndexChanged="List1_Changed" runat="server">
<asp:ListItem Value="">全部</asp:ListItem>
<!-- #include file="province.inc" -->
</asp:DropDownList>
名称：<asp:TextBox ID="Sname" runat="server" /> <asp:Button ID="Bt_Search" Text="搜索" OnClick="OnSearch" runat="server" /> <asp:Label ID="LblSearch" runat="server" />
<asp:DataList ID="dtl1" GridLines="Both" CellPadding="3" OnItemDataBound="dtl1_Bind" runat="server">
<HeaderTemplate>省份 | 城市 | 网点名称 | 地址 | 联系人 | 电话 | 操作</HeaderTemplate>
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "province") %> | <%# DataBinder.Eval(Container.DataItem, "city") %> | <%# DataBinder.Eval(Container.DataItem, "name") %> | <%# DataBinder.Eval(Container.DataItem, "address") %> | <%# DataBinder.Eval(Container.DataItem, "contact") %> | <%# DataBinder.Eval(Container.DataItem, "tel") %> |
<a href="channel_2_1.aspx?id=<%# DataBinder.Eval(Container.DataItem, "id") %>">修改</a>
<asp:LinkButton ID="Delete" Text="删除" CommandName='<%# DataBinder.Eval(Container.DataItem, "id") %>' OnCommand="Data_Delete" runat="server" /></ItemTemplate>
</asp:DataList>
<!-- #include file="pager.inc" -->
</form>
</body>
</html>

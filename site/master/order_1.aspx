<%@ Page Language="C#" Inherits="Master.order_1" %>
<html>
<head><meta charset="utf-8"><title>订单管理</title></head>
<body>
<form runat="server">
<p>订单号：<asp:TextBox ID="S_orderid" runat="server" /> 姓名：<asp:TextBox ID="S_name" runat="server" />
<asp:DropDownList ID="DLtype" Visible="false" runat="server" />
<asp:Button ID="Bt_Search" Text="搜索" OnClick="Order_Search" runat="server" /> <asp:Label ID="S_error" runat="server" /></p>
<asp:DataList ID="dtl1" OnItemDataBound="dtl1_Bind" runat="server">
<HeaderTemplate>序号 | 订单号 | 姓名 | 日期 | 付款 | 发货 | 操作</HeaderTemplate>
<ItemTemplate>
<%# Xuhao++ %> | <a href="order_1_1.aspx?orderid=<%# DataBinder.Eval(Container.DataItem, "orderid") %>"><%# DataBinder.Eval(Container.DataItem, "orderid") %></a>
| <%# DataBinder.Eval(Container.DataItem, "name") %> | <%# DataBinder.Eval(Container.DataItem, "thedate", "{0:yyyy-MM-dd}") %>
| <%# Get_PayState(DataBinder.Eval(Container.DataItem, "paystate").ToString()) %> | <%# Get_SendState(DataBinder.Eval(Container.DataItem, "sendstate").ToString()) %>
| <asp:LinkButton ID="Delete" CommandName='<%# DataBinder.Eval(Container.DataItem, "id") %>' Text="删除" OnCommand="Data_Delete" runat="server" />
</ItemTemplate>
</asp:DataList>
<p><!-- #include file="pager.inc" --></p>
</form>
</body>
</html>

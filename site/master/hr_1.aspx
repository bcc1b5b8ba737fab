<%@ Page Language="C#" Inherits="Master.hr_1" %>
<html>
<head><meta charset="utf-8"><title>招聘职位</title></head>
<body>
<form runat="server">
<a href="hr_2.aspx">添加职位</a>
<asp:DataList ID="dtl1" GridLines="Both" CellPadding="3" OnItemDataBound="dtl1_Bind" runat="server">
<HeaderTemplate>序号 | 职位 | 部门 | 人数 | 截止日期 | 操作</HeaderTemplate>
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "xuhao") %> | <%# DataBinder.Eval(Container.DataItem, "zhiwei") %> | <%# DataBinder.Eval(Container.DataItem, "bumen") %> | <%# DataBinder.Eval(Container.DataItem, "renshu") %> | <%# DataBinder.Eval(Container.DataItem, "overdate", "{0:yyyy-MM-dd}") %> |
<a href="hr_2_1.aspx?id=<%# DataBinder.Eval(Container.DataItem, "id") %>">修改</a>
<asp:LinkButton ID="Delete" Text="删除" CommandName='<%# DataBinder.Eval(Container.DataItem, "id") %>' OnCommand="Data_Delete" runat="server" /></ItemTemplate>
</asp:DataList>
<!-- #include file="pager.inc" -->
</form>
</body>
</html>

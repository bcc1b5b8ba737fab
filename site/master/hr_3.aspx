<%@ Page Language="C#" Inherits="Master.hr_3" %>
<html>
<head><meta charset="utf-8"><title>应聘简历</title></head>
<body>
<form runat="server">
<asp:DataList ID="dtl1" GridLines="Both" CellPadding="3" OnItemDataBound="dtl1_Bind" runat="server">
<HeaderTemplate>应聘职位 | 姓名 | 性别 | 学历 | E-mail | 时间 | 操作</HeaderTemplate>
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "post") %> | <%# DataBinder.Eval(Container.DataItem, "name") %> | <%# DataBinder.Eval(Container.DataItem, "xingbie") %> | <%# DataBinder.Eval(Container.DataItem, "xueli") %> | <%# DataBinder.Eval(Container.DataItem, "email") %> | <%# DataBinder.Eval(Container.DataItem, "thedate") %> |
<a href="hr_3_1.aspx?id=<%# DataBinder.Eval(Container.DataItem, "id") %>">查看</a>
<asp:LinkButton ID="Delete" Text="删除" CommandName='<%# DataBinder.Eval(Container.DataItem, "id") %>' OnCommand="Data_Delete" runat="server" /></ItemTemplate>
</asp:DataList>
<!-- #include file="pager.inc" -->
</form>
</body>
</html>

<%@ Page Language="C#" Inherits="Master.feedback_1" %>
<html>
<head><meta charset="utf-8"><title>留言反馈</title></head>
<body>
<form runat="server">
<asp:TextBox ID="Sname" Visible="false" runat="server" />
类型：<asp:DropDownList ID="DLtype" AutoPostBack="true" OnSelectedIndexChanged="DL_Changed" runat="server">
<asp:ListItem Value="">全部</asp:ListItem>
<asp:ListItem>产品咨询</asp:ListItem><asp:ListItem>意见建议</asp:ListItem><asp:ListItem>售后服务</asp:ListItem><asp:ListItem>其他</asp:ListItem>
</asp:DropDownList>
<asp:DataList ID="dtl1" GridLines="Both" CellPadding="3" OnItemDataBound="dtl1_Bind" runat="server">
<HeaderTemplate>类型 | 联系人 | 公司 | 时间 | 状态 | 操作</HeaderTemplate>
<ItemTemplate>[<%# DataBinder.Eval(Container.DataItem, "type") %>] <%# DataBinder.Eval(Container.DataItem, "name") %> | <%# DataBinder.Eval(Container.DataItem, "company") %> | <%# DataBinder.Eval(Container.DataItem, "thedate") %> | <%# Get_state(DataBinder.Eval(Container.DataItem, "replay").ToString()) %> |
<a href="feedback_1_1.aspx?id=<%# DataBinder.Eval(Container.DataItem, "id") %>">查看回复</a>
<asp:LinkButton ID="Delete" Text="删除" CommandName='<%# DataBinder.Eval(Container.DataItem, "id") %>' OnCommand="Data_Delete" runat="server" /></ItemTemplate>
</asp:DataList>
<!-- #include file="pager.inc" -->
</form>
</body>
</html>

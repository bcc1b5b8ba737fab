<%@ Page Language="C#" Inherits="Master.adminset" %>
<html>
<head><meta charset="utf-8"><title>管理员设置</title></head>
<body>
<form runat="server">
<asp:Panel ID="pal1" runat="server">
<table border="1" cellpadding="3">
<tr><td>帐号</td><td>说明</td><td>操作</td></tr>
<asp:Repeater ID="adminlist" runat="server">
<ItemTemplate>
<tr><td><%# DataBinder.Eval(Container.DataItem, "username") %></td>
<td><%# DataBinder.Eval(Container.DataItem, "shuoming") %></td>
<td><asp:LinkButton ID="Edit" Text="修改密码" CommandArgument='<%# DataBinder.Eval(Container.DataItem, "username") %>' OnCommand="Bt_Edit" runat="server" />
<a href="adminset.aspx?delusername=<%# DataBinder.Eval(Container.DataItem, "username") %>">删除</a></td></tr>
</ItemTemplate>
</asp:Repeater>
</table>
</asp:Panel>
<h4>修改密码</h4>
<table>
<tr><td>帐号：</td><td><asp:Label ID="Username" runat="server" /></td></tr>
<tr><td>新密码：</td><td><asp:TextBox ID="Newpass" TextMode="Password" runat="server" /></td></tr>
<tr><td>确认密码：</td><td><asp:TextBox ID="Newpass1" TextMode="Password" runat="server" /></td></tr>
<tr><td>说明：</td><td><asp:TextBox ID="Shuoming" runat="server" /></td></tr>
<tr><td colspan="2"><asp:Button ID="Bt_Pass" Text="修改" OnClick="Bt_Click" runat="server" /> <asp:Label ID="errlbl" runat="server" /></td></tr>
</table>
<asp:Panel ID="pal2" runat="server">
<h4>增加帐号</h4>
<table>
<tr><td>帐号：</td><td><asp:TextBox ID="Addusername" runat="server" /> <asp:Label ID="Addusernamelbl" runat="server" /></td></tr>
<tr><td>密码：</td><td><asp:TextBox ID="Addpassword" TextMode="Password" runat="server" /> <asp:Label ID="Addpasswordlbl" runat="server" /></td></tr>
<tr><td>说明：</td><td><asp:TextBox ID="Addshuoming" runat="server" /></td></tr>
<tr><td colspan="2"><asp:Button ID="Bt_Add" Text="增加" OnClick="Bt1_Click" runat="server" /></td></tr>
</table>
</asp:Panel>
</form>
</body>
</html>

<%@ Page Language="C#" Inherits="Master.admin_top" %>
<html>
<head><meta charset="utf-8"></head>
<body>
<form runat="server">
网站管理系统 &nbsp; 当前用户：<asp:Label ID="AdminName" runat="server" />
&nbsp; <asp:LinkButton ID="Logout" Text="退出" OnClick="lbt_Click" runat="server" />
</form>
</body>
</html>

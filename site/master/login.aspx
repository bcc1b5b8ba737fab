<%@ Page Language="C#" Inherits="Master.login" %>
<html>
<head><meta charset="utf-8"><title>管理登录</title></head>
<body>
<form runat="server">
<table align="center">
<tr><td>用户名：</td><td><asp:TextBox ID="Strusername" runat="server" /></td></tr>
<tr><td>密码：</td><td><asp:TextBox ID="Strpassword" TextMode="Password" runat="server" /></td></tr>
<tr><td>验证码：</td><td><asp:TextBox ID="Strvalidatecode" runat="server" /> <img src="/master/checkcode.aspx" alt="验证码" /></td></tr>
<tr><td colspan="2"><asp:Button ID="Bt_Login" Text="登录" OnClick="validate_login" runat="server" /></td></tr>
</table>
</form>
</body>
</html>

<%@ Page Language="C#" Inherits="Master.feedback_1_1" %>
<html>
<head><meta charset="utf-8"><title>查看回复留言</title></head>
<body>
<form runat="server">
<table border="1" cellpadding="3">
<tr><td>类型</td><td><asp:Label ID="Type" runat="server" /></td></tr>
<tr><td>联系人</td><td><asp:Label ID="Name" runat="server" /></td></tr>
<tr><td>E-mail</td><td><asp:Label ID="Email" runat="server" /></td></tr>
<tr><td>电话</td><td><asp:Label ID="Tel" runat="server" /></td></tr>
<tr><td>产品型号</td><td><asp:Label ID="Product" runat="server" /></td></tr>
<tr><td>公司名称</td><td><asp:Label ID="Company" runat="server" /></td></tr>
<tr><td>内容</td><td><asp:Label ID="Content" runat="server" /></td></tr>
<tr><td>回复</td><td><asp:TextBox ID="Replay" TextMode="MultiLine" Rows="8" Columns="60" runat="server" /></td></tr>
<tr><td colspan="2"><asp:Button ID="Bt_Replay" Text="回复" OnClick="Data_update" runat="server" /> <a href="feedback_1.aspx">返回</a></td></tr>
</table>
</form>
</body>
</html>

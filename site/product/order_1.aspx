<%@ Page Language="C#" Inherits="WebSite.order_checkout" %>
<%@ Register TagPrefix="inc" TagName="nav" Src="/incs/nav.ascx" %>
<html>
<head><meta charset="utf-8"><%= System.IO.File.ReadAllText(Server.MapPath("/incs/head.ascx")) %></head>
<body>
<form runat="server">
<inc:nav runat="server" />
<h4>填写订购人信息</h4>
<table>
<tr><td>姓名：</td><td><asp:TextBox ID="name" runat="server" /> *</td></tr>
<tr><td>联系电话：</td><td><asp:TextBox ID="tel" runat="server" /> *</td></tr>
<tr><td>身份证号：</td><td><asp:TextBox ID="cercode" runat="server" /></td></tr>
<tr><td>省份：</td><td><asp:TextBox ID="province" runat="server" /></td></tr>
<tr><td>城市：</td><td><asp:TextBox ID="city" runat="server" /></td></tr>
<tr><td>电子邮件：</td><td><asp:TextBox ID="email" runat="server" /></td></tr>
<tr><td>邮编：</td><td><asp:TextBox ID="postcode" runat="server" /></td></tr>
<tr><td>地址：</td><td><asp:TextBox ID="address" Columns="40" runat="server" /></td></tr>
<tr><td>备注：</td><td><asp:TextBox ID="beizhu" TextMode="MultiLine" runat="server" /></td></tr>
<tr><td colspan="2"><asp:Button ID="Submit" Text="提交订单" OnClick="Submit_Order" runat="server" /> <asp:Label ID="LblError" runat="server" /></td></tr>
</table>
<%= System.IO.File.ReadAllText(Server.MapPath("/incs/bottom.ascx")) %>
</form>
</body>
</html>

<%@ Page Language="C#" Inherits="Master.set_1" %>
<html>
<head><meta charset="utf-8"><title>网站参数设置</title></head>
<body>
<form runat="server">
<asp:Panel ID="Panel1" runat="server">
<table border="1" cellpadding="3">
<tr><td>网站版本</td><td><asp:DropDownList ID="WebVersion" runat="server"><asp:ListItem Value="0">试用版</asp:ListItem><asp:ListItem Value="1">正式版</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>注册码</td><td><asp:TextBox ID="KeyCode" runat="server" /></td></tr>
<tr><td>授权码</td><td><asp:TextBox ID="ValicateCode" runat="server" /></td></tr>
<tr><td>数据库类型</td><td><asp:DropDownList ID="DbType" runat="server"><asp:ListItem Value="0">Access</asp:ListItem><asp:ListItem Value="1">SQL Server</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>数据库路径</td><td><asp:TextBox ID="DBPath" runat="server" /></td></tr>
<tr><td>SQL连接串</td><td><asp:TextBox ID="Sqlconnection" runat="server" /></td></tr>
</table>
</asp:Panel>
<table border="1" cellpadding="3">
<tr><td>网址重写</td><td><asp:DropDownList ID="UrlRewrite" runat="server"><asp:ListItem Value="0">不重写</asp:ListItem><asp:ListItem Value="1">.aspx</asp:ListItem><asp:ListItem Value="2">.html</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>网址</td><td><asp:TextBox ID="wz_url" runat="server" /></td></tr>
<tr><td>每页产品数</td><td><asp:TextBox ID="Prod_list" runat="server" /></td></tr>
<tr><td>每页新闻数</td><td><asp:TextBox ID="News_list" runat="server" /></td></tr>
<tr><td>首页新闻</td><td><asp:DropDownList ID="NewsId" DataTextField="lanmu2" DataValueField="id" runat="server" /> 条数 <asp:TextBox ID="News_Num" runat="server" /></td></tr>
<tr><td>公用栏目</td><td><asp:DropDownList ID="Public_Lanmu" DataTextField="lanmu1" DataValueField="id" runat="server" /></td></tr>
<tr><td>网站名称</td><td><asp:TextBox ID="wz_name" runat="server" /></td></tr>
<tr><td>关键字</td><td><asp:TextBox ID="wz_keyword" runat="server" /></td></tr>
<tr><td>网站描述</td><td><asp:TextBox ID="wz_description" runat="server" /></td></tr>
<tr><td>标志</td><td><asp:TextBox ID="wz_logo" runat="server" /> 宽 <asp:TextBox ID="logo_width" runat="server" /> 高 <asp:TextBox ID="logo_height" runat="server" /></td></tr>
<tr><td>横幅图片</td><td><asp:TextBox ID="banner_image" runat="server" /> 宽 <asp:TextBox ID="banner_image_width" runat="server" /> 高 <asp:TextBox ID="banner_image_height" runat="server" /></td></tr>
<tr><td>横幅动画</td><td><asp:TextBox ID="banner_swf" runat="server" /> 宽 <asp:TextBox ID="banner_swf_width" runat="server" /> 高 <asp:TextBox ID="banner_swf_height" runat="server" /></td></tr>
<tr><td>邮件服务器</td><td><asp:TextBox ID="em_server" runat="server" /></td></tr>
<tr><td>发件邮箱</td><td><asp:TextBox ID="em_add" runat="server" /></td></tr>
<tr><td>邮箱密码</td><td><asp:TextBox ID="em_pass" TextMode="Password" runat="server" /></td></tr>
<tr><td>发件人</td><td><asp:TextBox ID="em_from" runat="server" /></td></tr>
<tr><td>发送方式</td><td><asp:DropDownList ID="SendWay" runat="server"><asp:ListItem Value="0">JMail</asp:ListItem><asp:ListItem Value="1">SMTP</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>订单邮箱</td><td><asp:TextBox ID="em_order" runat="server" /></td></tr>
<tr><td>留言邮箱</td><td><asp:TextBox ID="em_feedback" runat="server" /></td></tr>
<tr><td>招聘邮箱</td><td><asp:TextBox ID="em_hr" runat="server" /></td></tr>
<tr><td>栏目广告</td><td><asp:TextBox ID="Lanmu_Ad" TextMode="MultiLine" runat="server" /></td></tr>
<tr><td>公司简介</td><td><asp:TextBox ID="wz_introduct" TextMode="MultiLine" runat="server" /></td></tr>
<tr><td>联系方式</td><td><asp:TextBox ID="wz_contact" TextMode="MultiLine" runat="server" /></td></tr>
<tr><td>网站底部</td><td><asp:TextBox ID="wz_bottom" TextMode="MultiLine" runat="server" /></td></tr>
<tr><td colspan="2"><asp:Button ID="Bt_Submit" Text="提交" OnClick="Bt_update" runat="server" /></td></tr>
</table>
</form>
</body>
</html>

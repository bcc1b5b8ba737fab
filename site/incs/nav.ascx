<%@ Control Language="C#" %>
<table width="100%"><tr>
<td><a href="/">首页</a></td>
<td><a href="/about/index.aspx?menuid=1&type=introduct">关于我们</a></td>
<td><a href="/about/index.aspx?menuid=2&type=article">新闻中心</a></td>
<td><a href="/product/">产品中心</a></td>
<td><a href="/about/index.aspx?menuid=4&type=feedback">客户服务</a></td>
<td><a href="/about/index.aspx?menuid=5&type=hrzp">人力资源</a></td>
</tr></table>

<%@ Control Language="C#" Inherits="WebSite.JobDetailControl" %>
<p>当前位置：<asp:Label ID="Lbl_site" runat="server" /></p>
<table border="1" cellpadding="3">
<tr><td>职位名称</td><td><%= Zhiwei %></td><td>所属部门</td><td><%= Bumen %></td></tr>
<tr><td>招聘人数</td><td><%= Renshu %></td><td>工作性质</td><td><%= Xingzhi %></td></tr>
<tr><td>性别要求</td><td><%= Xingbie %></td><td>工作地点</td><td><%= Address %></td></tr>
<tr><td>发布日期</td><td><%= StartDate %></td><td>截止日期</td><td><%= OverDate %></td></tr>
<tr><td>职位要求</td><td colspan="3"><%= Yaoqiu %></td></tr>
<tr><td>备注</td><td colspan="3"><%= Beizhu %></td></tr>
</table>
<a href="/about/index.aspx?menuid=<%= Server.UrlEncode(Request.QueryString["menuid"]) %>&amp;type=hrjoin&amp;posts=<%= Server.UrlEncode(Zhiwei) %>">在线应聘</a>

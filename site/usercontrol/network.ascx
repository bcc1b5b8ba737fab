<%@ Control Language="C#" Inherits="WebSite.network" %>
<p>当前位置：<asp:Label ID="Lbl_site" runat="server" /></p>
<asp:Label ID="LblContent" runat="server" />
<p>按省份查看服务网点：</p>
<% foreach (string p in "北京 天津 河北 山西 内蒙古 辽宁 吉林 黑龙江 上海 江苏 浙江 安徽 福建 江西 山东 河南 湖北 湖南 广东 广西 海南 重庆 四川 贵州 云南 西藏 陕西 甘肃 青海 宁夏 新疆 台湾 香港 澳门".Split(' ')) { %>
<a href="/about/networklist.aspx?province=<%= Server.UrlEncode(p) %>"><%= p %></a>
<% } %>

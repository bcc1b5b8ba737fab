<%@ Control Language="C#" Inherits="WebSite.introduction" %>
<p>当前位置：<asp:Label ID="Lbl_site" runat="server" /></p>
<asp:Label ID="Lbl_content" runat="server" />

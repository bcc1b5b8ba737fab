<%@ Control Language="C#" Inherits="WebSite.articleinfo" %>
<p>当前位置：<asp:Label ID="Lbl_site" runat="server" /></p>
<h3><asp:Label ID="Lbl_Title" runat="server" /></h3>
<p>发布日期：<asp:Label ID="Lbl_Date" runat="server" /></p>
<asp:Label ID="Lbl_Content" runat="server" />

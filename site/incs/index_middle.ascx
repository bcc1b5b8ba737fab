<%@ Control Language="C#" Inherits="WebSite.index_middle" %>
<table width="100%"><tr valign="top">
<td width="30%"><b>公司简介</b><br><asp:Label ID="Lblaboutus" runat="server" /><br><b>联系方式</b><br><asp:Label ID="Lblcontact" runat="server" /></td>
<td><b>推荐新闻</b>
<asp:DataList ID="Newslist_tj" runat="server"><ItemTemplate><%# getupload(DataBinder.Eval(Container.DataItem, "upload").ToString()) %><a href="<%# GetNewsUrl(DataBinder.Eval(Container.DataItem, "id").ToString()) %>"><%# DataBinder.Eval(Container.DataItem, "title") %></a></ItemTemplate></asp:DataList>
<b>最新新闻</b>
<asp:DataList ID="Newslist" runat="server"><ItemTemplate><a href="<%# GetNewsUrl(DataBinder.Eval(Container.DataItem, "id").ToString()) %>"><%# DataBinder.Eval(Container.DataItem, "title") %></a> <%# DataBinder.Eval(Container.DataItem, "thedate", "{0:yyyy-MM-dd}") %></ItemTemplate></asp:DataList></td>
<td width="20%"><b>产品分类</b>
<asp:DataList ID="Prodmenulist" runat="server"><ItemTemplate><a href="<%# GetProdUrl(DataBinder.Eval(Container.DataItem, "id").ToString(), "") %>"><%# DataBinder.Eval(Container.DataItem, "prod1") %></a></ItemTemplate></asp:DataList></td>
</tr></table>

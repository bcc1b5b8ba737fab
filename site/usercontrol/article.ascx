<%@ Control Language="C#" Inherits="WebSite.article" %>
<p>当前位置：<asp:Label ID="Lbl_site" runat="server" /></p>
<asp:Label ID="LblContent" runat="server" />
<asp:DataList ID="DL_Information_tj" runat="server" />
<asp:DataList ID="DL_Information" Width="100%" runat="server"><ItemTemplate>
<%# getupload(DataBinder.Eval(Container.DataItem, "upload").ToString()) %>
<a href="<%# GetUrl(Request.QueryString["menuid"], DataBinder.Eval(Container.DataItem, "id").ToString()) %>"><%# DataBinder.Eval(Container.DataItem, "title") %></a>
<%# DataBinder.Eval(Container.DataItem, "thedate", "{0:yyyy-MM-dd}") %><br>
<%# FormatUbb(DataBinder.Eval(Container.DataItem, "introduction").ToString()) %>
</ItemTemplate></asp:DataList>
<asp:Panel ID="Page_panel" runat="server">
共<asp:Label ID="Lblrecordcount" runat="server" />条 第<asp:Label ID="Lblcurrentpage" runat="server" />/<asp:Label ID="LblpageCount" runat="server" />页
<asp:LinkButton ID="First" Text="首页" CommandName="First" OnCommand="Page_change" runat="server" />
<asp:LinkButton ID="Prev" Text="上一页" CommandName="Prev" OnCommand="Page_change" runat="server" />
<asp:LinkButton ID="Next" Text="下一页" CommandName="Next" OnCommand="Page_change" runat="server" />
<asp:LinkButton ID="Last" Text="尾页" CommandName="Last" OnCommand="Page_change" runat="server" />
转到<asp:DropDownList ID="Dp_page" AutoPostBack="true" OnSelectedIndexChanged="Page_select" runat="server" />页
</asp:Panel>

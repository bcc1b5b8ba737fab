<%@ Control Language="C#" Inherits="WebSite.JobListControl" %>
<p>当前位置：<asp:Label ID="Lbl_site" runat="server" /></p>
<asp:Label ID="LblContent" runat="server" />
<asp:DataList ID="JobList" Width="100%" runat="server">
<HeaderTemplate>职位 / 部门 / 人数 / 截止日期</HeaderTemplate>
<ItemTemplate><a href="<%# GetUrl(Request.QueryString["menuid"], DataBinder.Eval(Container.DataItem, "id").ToString()) %>"><%# DataBinder.Eval(Container.DataItem, "zhiwei") %></a>
/ <%# DataBinder.Eval(Container.DataItem, "bumen") %> / <%# DataBinder.Eval(Container.DataItem, "renshu") %> / <%# DataBinder.Eval(Container.DataItem, "overdate", "{0:yyyy-MM-dd}") %></ItemTemplate>
</asp:DataList>

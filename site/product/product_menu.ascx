<%@ Control Language="C#" Inherits="WebSite.product_menu" %>
<table width="180">
<tr><td><b>产品分类</b></td></tr>
<tr><td>
<asp:DataList ID="DL_Menu" OnItemDataBound="Menu_1_Bind" runat="server">
<ItemTemplate>
<asp:Label ID="Lbl_Prod1" Visible="false" Text='<%# DataBinder.Eval(Container.DataItem, "prod1") %>' runat="server" />
<a href="<%# GetUrl(DataBinder.Eval(Container.DataItem, "id").ToString(), "") %>"><b><%# DataBinder.Eval(Container.DataItem, "prod1") %></b></a>
<asp:DataList ID="dl_Menu_1" runat="server">
<ItemTemplate>&nbsp;&nbsp;<a href="<%# GetUrl(DataBinder.Eval(((DataListItem)Container.NamingContainer.NamingContainer).DataItem, "id").ToString(), DataBinder.Eval(Container.DataItem, "id").ToString()) %>"><%# DataBinder.Eval(Container.DataItem, "prod2") %></a></ItemTemplate>
</asp:DataList>
</ItemTemplate>
</asp:DataList>
</td></tr>
<tr><td><b>产品搜索</b></td></tr>
<tr><td>
<asp:DropDownList ID="SearchType" runat="server">
<asp:ListItem Value="1" Text="按产品" />
<asp:ListItem Value="2" Text="按名称" />
</asp:DropDownList><br>
<asp:TextBox ID="SearchName" Columns="15" runat="server" />
<asp:Button ID="Bt_Search" Text="搜索" OnClick="PD_Search" runat="server" /><br>
<asp:Label ID="LblError" runat="server" />
</td></tr>
<tr><td><asp:Label ID="LanmuAd" runat="server" /></td></tr>
</table>

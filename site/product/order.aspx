<%@ Page Language="C#" Inherits="WebSite.order" %>
<%@ Register TagPrefix="inc" TagName="nav" Src="/incs/nav.ascx" %>
<html>
<head><meta charset="utf-8"><%= System.IO.File.ReadAllText(Server.MapPath("/incs/head.ascx")) %></head>
<body>
<form runat="server">
<inc:nav runat="server" />
<h4>购物车</h4>
<asp:Panel ID="Panel1" runat="server"><p>购物车中暂无产品。</p></asp:Panel>
<asp:Panel ID="Panel2" runat="server">
<asp:DataList ID="DL_1" OnItemDataBound="dtl_Bind" OnUpdateCommand="Update_Number" runat="server">
<HeaderTemplate>产品名称 | 型号 | 单价 | 数量 | 小计 | 操作</HeaderTemplate>
<ItemTemplate>
<asp:Label ID="CurrentId" Visible="false" Text='<%# DataBinder.Eval(Container.DataItem, "id") %>' runat="server" />
<%# DataBinder.Eval(Container.DataItem, "pdname") %> | <%# DataBinder.Eval(Container.DataItem, "pdxinghao") %> |
<asp:Label ID="Price" Text='<%# DataBinder.Eval(Container.DataItem, "price") %>' runat="server" /> |
<asp:TextBox ID="TbPdnumber" Columns="4" Text='<%# DataBinder.Eval(Container.DataItem, "pdnumber") %>' runat="server" /> |
<%# DataBinder.Eval(Container.DataItem, "tongji") %> |
<asp:LinkButton ID="Edit" Text="修改数量" CommandName="Update" runat="server" />
<asp:LinkButton ID="Delete" Text="删除" CommandName='<%# DataBinder.Eval(Container.DataItem, "id") %>' OnCommand="Data_Delete" runat="server" />
</ItemTemplate>
</asp:DataList>
<p>合计：<asp:Label ID="LblTongji" runat="server" />元</p>
<asp:Button ID="ClearCar" Text="清空购物车" OnClick="Clear_Car" runat="server" />
<asp:Button ID="Bt_Info" Text="填写订购信息" OnClick="Show_Info" runat="server" />
</asp:Panel>
<asp:Button ID="Bt_Continue" Text="继续选购" OnClick="Continue_Buy" runat="server" />
<%= System.IO.File.ReadAllText(Server.MapPath("/incs/bottom.ascx")) %>
</form>
</body>
</html>

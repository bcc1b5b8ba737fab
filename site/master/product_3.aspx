<%@ Page Language="C#" Inherits="Master.product_3" %>
<html>
<head><meta charset="utf-8"><title>产品管理</title></head>
<body>
<form runat="server">
<p>类别：<asp:DropDownList ID="DLprod1" DataTextField="prod1" DataValueField="prod1" AutoPostBack="true" OnSelectedIndexChanged="DLprod1_Change" runat="server" />
<asp:DropDownList ID="DLprod2" DataTextField="prod2" DataValueField="prod2" AutoPostBack="true" OnSelectedIndexChanged="DLprod2_Change" runat="server" />
名称：<asp:TextBox ID="Sname" Columns="10" runat="server" /> 型号：<asp:TextBox ID="Sxinghao" Columns="10" runat="server" />
<asp:Button ID="Bt_Search" Text="搜索" OnClick="Prod_Search" runat="server" /><asp:Label ID="LblSearch" runat="server" />
<asp:TextBox ID="TBpagesize" Visible="false" runat="server" /></p>
<asp:DataList ID="dtl1" OnItemDataBound="Data_Bound" runat="server">
<HeaderTemplate>序号 | 名称 | 型号 | 类别 | 推荐 | 新品 | 操作</HeaderTemplate>
<ItemTemplate>
<%# Xuhao++ %> | <a href="product_3_1.aspx?id=<%# DataBinder.Eval(Container.DataItem, "id") %>"><%# DataBinder.Eval(Container.DataItem, "name") %></a>
| <%# DataBinder.Eval(Container.DataItem, "xinghao") %> | <%# DataBinder.Eval(Container.DataItem, "prod1") %>/<%# DataBinder.Eval(Container.DataItem, "prod2") %>
| <asp:LinkButton ID="Tuijian" CommandName='<%# Get_Bool(DataBinder.Eval(Container.DataItem, "tuijian").ToString()) ? "canceltj" : "settj" %>' CommandArgument='<%# DataBinder.Eval(Container.DataItem, "id") %>' Text='<%# Get_Bool(DataBinder.Eval(Container.DataItem, "tuijian").ToString()) ? "取消推荐" : "推荐" %>' OnCommand="prod_tj" runat="server" />
| <asp:LinkButton ID="New" CommandName='<%# Get_Bool(DataBinder.Eval(Container.DataItem, "new").ToString()) ? "cancelnew" : "setnew" %>' CommandArgument='<%# DataBinder.Eval(Container.DataItem, "id") %>' Text='<%# Get_Bool(DataBinder.Eval(Container.DataItem, "new").ToString()) ? "取消新品" : "新品" %>' OnCommand="prod_new" runat="server" />
| <asp:LinkButton ID="Delete" CommandName='<%# DataBinder.Eval(Container.DataItem, "id") %>' Text="删除" OnCommand="Data_Delete" runat="server" />
</ItemTemplate>
</asp:DataList>
<p>共<asp:Label ID="Lblrecordcount" runat="server" />条 第<asp:Label ID="Lblcurrentpage" runat="server" />/<asp:Label ID="LblpageCount" runat="server" />页
<asp:Button ID="LblPrev" Text="上一页" CommandName="Prev" OnCommand="Page_Onclick" runat="server" />
<asp:Button ID="LblNext" Text="下一页" CommandName="Next" OnCommand="Page_Onclick" runat="server" />
转到<asp:DropDownList ID="DLpage" AutoPostBack="true" OnSelectedIndexChanged="Page_Onselect" runat="server" />页</p>
</form>
</body>
</html>

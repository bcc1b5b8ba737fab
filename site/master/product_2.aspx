<%@ Page Language="C#" Inherits="Master.product_2" %>
<html>
<head><meta charset="utf-8"><title>产品小类</title></head>
<body>
<form runat="server">
<h4>产品小类</h4>
<asp:DataList ID="dtl1" OnItemDataBound="Data_Bound" runat="server">
<ItemTemplate>
<b><asp:Label ID="prodduct" Text='<%# DataBinder.Eval(Container.DataItem, "prod1") %>' runat="server" /></b>
<asp:DataList ID="dtl2" OnItemDataBound="Data_Bound1" OnDeleteCommand="Data_Delete" runat="server">
<ItemTemplate>
<asp:Label ID="Id" Text='<%# DataBinder.Eval(Container.DataItem, "id") %>' Visible="false" runat="server" />
<asp:Label ID="product1" Text='<%# DataBinder.Eval(Container.DataItem, "prod1") %>' Visible="false" runat="server" />
序号：<%# DataBinder.Eval(Container.DataItem, "xuhao") %> 小类：<asp:Label ID="product2" Text='<%# DataBinder.Eval(Container.DataItem, "prod2") %>' runat="server" />
<asp:LinkButton ID="Edit" CommandName='<%# DataBinder.Eval(Container.DataItem, "id") %>' OnCommand="Data_Edit" Text="修改" runat="server" />
<asp:LinkButton ID="Delete" CommandName="delete" Text="删除" runat="server" />
</ItemTemplate>
</asp:DataList>
</ItemTemplate>
</asp:DataList>
<asp:Panel ID="Pl_edit" Visible="false" runat="server">
<h4>修改小类 <asp:Label ID="Edit_id" runat="server" />（原：<asp:Label ID="Prod1" runat="server" /> / <asp:Label ID="Prod2" runat="server" />）</h4>
<table>
<tr><td>大类：</td><td><asp:DropDownList ID="Newproduct1" DataTextField="prod1" DataValueField="prod1" runat="server" /></td></tr>
<tr><td>小类：</td><td><asp:TextBox ID="Newproduct2" runat="server" /></td></tr>
<tr><td>序号：</td><td><asp:TextBox ID="NewXuhao" Columns="4" runat="server" /></td></tr>
<tr><td colspan="2"><asp:Button ID="Edit_confirm" Text="修改" OnClick="Data_Update" runat="server" /> <asp:Button ID="Edit_back" Text="取消" OnClick="Edit_Cancel" runat="server" /></td></tr>
</table>
</asp:Panel>
<h4>增加小类</h4>
<table>
<tr><td>大类：</td><td><asp:DropDownList ID="Addproduct1" DataTextField="prod1" DataValueField="prod1" runat="server" /></td></tr>
<tr><td>小类：</td><td><asp:TextBox ID="Addproduct2" runat="server" /></td></tr>
<tr><td>序号：</td><td><asp:TextBox ID="AddXuhao" Text="0" Columns="4" runat="server" /></td></tr>
<tr><td colspan="2"><asp:Button ID="Bt_Add" Text="增加" OnClick="Data_Add" runat="server" /> <asp:Label ID="LblErr" runat="server" /></td></tr>
</table>
</form>
</body>
</html>

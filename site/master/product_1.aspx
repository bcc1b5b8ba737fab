<%@ Page Language="C#" Inherits="Master.product_1" %>
<html>
<head><meta charset="utf-8"><title>产品大类</title></head>
<body>
<form runat="server">
<h4>产品大类</h4>
<asp:DataList ID="DL1" OnEditCommand="Data_Edit" OnUpdateCommand="Data_Update" OnCancelCommand="Data_Cancel" OnDeleteCommand="Data_Delete" OnItemDataBound="Data_Bound" runat="server">
<ItemTemplate>
<asp:Label ID="Id" Text='<%# DataBinder.Eval(Container.DataItem, "id") %>' Visible="false" runat="server" />
序号：<%# DataBinder.Eval(Container.DataItem, "xuhao") %> 类别：<asp:Label ID="LblProd1" Text='<%# DataBinder.Eval(Container.DataItem, "prod1") %>' runat="server" />
<asp:LinkButton ID="Edit" CommandName="edit" Text="修改" runat="server" />
<asp:LinkButton ID="Delete" CommandName="delete" Text="删除" runat="server" />
</ItemTemplate>
<EditItemTemplate>
<asp:Label ID="Id" Text='<%# DataBinder.Eval(Container.DataItem, "id") %>' Visible="false" runat="server" />
<asp:Label ID="ProdTypeOld" Text='<%# DataBinder.Eval(Container.DataItem, "prod1") %>' Visible="false" runat="server" />
序号：<asp:TextBox ID="Xuhao" Text='<%# DataBinder.Eval(Container.DataItem, "xuhao") %>' Columns="4" runat="server" />
类别：<asp:TextBox ID="ProdType" Text='<%# DataBinder.Eval(Container.DataItem, "prod1") %>' runat="server" />
<asp:LinkButton ID="Update" CommandName="update" Text="更新" runat="server" />
<asp:LinkButton ID="Cancel" CommandName="cancel" Text="取消" runat="server" />
</EditItemTemplate>
</asp:DataList>
<h4>增加大类</h4>
<table>
<tr><td>序号：</td><td><asp:TextBox ID="AddXuhao" Text="0" Columns="4" runat="server" /></td></tr>
<tr><td>类别：</td><td><asp:TextBox ID="AddType" runat="server" /></td></tr>
<tr><td colspan="2"><asp:Button ID="Bt_Add" Text="增加" OnClick="Data_Add" runat="server" /> <asp:Label ID="LblErr" runat="server" /></td></tr>
</table>
</form>
</body>
</html>

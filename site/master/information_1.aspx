<%@ Page Language="C#" Inherits="Master.information_1" %>
<html>
<head><meta charset="utf-8"><title>文章大类</title></head>
<body>
<form runat="server">
<asp:DataList ID="DL1" OnItemDataBound="Data_Bound" OnEditCommand="Data_Edit" OnUpdateCommand="Data_Update" OnCancelCommand="Data_Cancel" OnDeleteCommand="Data_Delete" runat="server">
<HeaderTemplate>序号 | 类别名称 | 操作</HeaderTemplate>
<ItemTemplate>
<asp:Label ID="LBid" Visible="false" Text='<%# DataBinder.Eval(Container.DataItem, "id") %>' runat="server" /><%# DataBinder.Eval(Container.DataItem, "xuhao") %> | <asp:Label ID="LBtype" Text='<%# DataBinder.Eval(Container.DataItem, "infor1") %>' runat="server" /> | <asp:LinkButton ID="Edit" CommandName="edit" Text="修改" runat="server" /> <asp:LinkButton ID="Delete" CommandName="delete" Text="删除" runat="server" />
</ItemTemplate>
<EditItemTemplate>
<asp:Label ID="LBid" Visible="false" Text='<%# DataBinder.Eval(Container.DataItem, "id") %>' runat="server" /><asp:TextBox ID="Xuhao" Columns="3" Text='<%# DataBinder.Eval(Container.DataItem, "xuhao") %>' runat="server" /> | <asp:Label ID="Lbtype" Visible="false" Text='<%# DataBinder.Eval(Container.DataItem, "infor1") %>' runat="server" /><asp:TextBox ID="TBtype" Text='<%# DataBinder.Eval(Container.DataItem, "infor1") %>' runat="server" /> | <asp:LinkButton ID="Update" CommandName="update" Text="保存" runat="server" /> <asp:LinkButton ID="Cancel" CommandName="cancel" Text="取消" runat="server" />
</EditItemTemplate>
</asp:DataList>
<h4>增加大类</h4>
<table>
<tr><td>类别名称：</td><td><asp:TextBox ID="AddType" runat="server" /></td></tr>
<tr><td>序号：</td><td><asp:TextBox ID="AddXuhao" Columns="3" runat="server" /></td></tr>
<tr><td colspan="2"><asp:Button ID="Bt_Add" Text="增加" OnClick="Data_Add" runat="server" /> <asp:Label ID="LblErr" runat="server" /></td></tr>
</table>
</form>
</body>
</html>

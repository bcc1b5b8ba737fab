<%@ Page Language="C#" Inherits="Master.information_2" %>
<html>
<head><meta charset="utf-8"><title>文章小类</title></head>
<body>
<form runat="server">
<asp:DataList ID="dtl1" OnItemDataBound="Data_Bound" runat="server">
<ItemTemplate>
<b><asp:Label ID="infor1name" Text='<%# DataBinder.Eval(Container.DataItem, "infor1") %>' runat="server" /></b>
<asp:DataList ID="dtl2" OnItemDataBound="Data_Bound1" OnDeleteCommand="Data_Delete" runat="server">
<ItemTemplate>
<asp:Label ID="Id" Visible="false" Text='<%# DataBinder.Eval(Container.DataItem, "id") %>' runat="server" /><asp:Label ID="infor1" Visible="false" Text='<%# DataBinder.Eval(Container.DataItem, "infor1") %>' runat="server" /><%# DataBinder.Eval(Container.DataItem, "xuhao") %> | <asp:Label ID="infor2" Text='<%# DataBinder.Eval(Container.DataItem, "infor2") %>' runat="server" /> | <asp:LinkButton ID="Edit" CommandName='<%# DataBinder.Eval(Container.DataItem, "id") %>' OnCommand="Data_Edit" Text="修改" runat="server" /> <asp:LinkButton ID="Delete" CommandName="delete" Text="删除" runat="server" />
</ItemTemplate>
</asp:DataList>
</ItemTemplate>
</asp:DataList>
<asp:Panel ID="Pl_edit" Visible="false" runat="server">
<h4>修改小类 <asp:Label ID="Edit_id" Visible="false" runat="server" /><asp:Label ID="Infor1" Visible="false" runat="server" /><asp:Label ID="Infor2" Visible="false" runat="server" /></h4>
<table>
<tr><td>大类：</td><td><asp:DropDownList ID="Newinfor1" DataTextField="infor1" DataValueField="infor1" runat="server" /></td></tr>
<tr><td>小类名称：</td><td><asp:TextBox ID="Newinfor2" runat="server" /></td></tr>
<tr><td>序号：</td><td><asp:TextBox ID="NewXuhao" Columns="3" runat="server" /></td></tr>
<tr><td colspan="2"><asp:Button ID="Edit_confirm" Text="修改" OnClick="Data_Update" runat="server" /> <asp:Button ID="Edit_cancel" Text="取消" OnClick="Edit_Cancel" runat="server" /></td></tr>
</table>
</asp:Panel>
<h4>增加小类</h4>
<table>
<tr><td>大类：</td><td><asp:DropDownList ID="Addinfor1" DataTextField="infor1" DataValueField="infor1" runat="server" /></td></tr>
<tr><td>小类名称：</td><td><asp:TextBox ID="Addinfor2" runat="server" /></td></tr>
<tr><td>序号：</td><td><asp:TextBox ID="AddXuhao" Columns="3" runat="server" /></td></tr>
<tr><td colspan="2"><asp:Button ID="Bt_Add" Text="增加" OnClick="Data_Add" runat="server" /> <asp:Label ID="LblErr" runat="server" /></td></tr>
</table>
</form>
</body>
</html>

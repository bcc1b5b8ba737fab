<%@ Page Language="C#" Inherits="Master.link" %>
<html>
<head><meta charset="utf-8"><title>友情链接</title></head>
<body>
<form runat="server">
<asp:DataList ID="hyperlinklist" OnItemDataBound="Data_Bound" OnEditCommand="Data_Edit" OnUpdateCommand="Data_Update" OnCancelCommand="Data_Cancel" OnDeleteCommand="Data_Delete" runat="server">
<HeaderTemplate>序号 | 网站名称 | 网址 | 操作</HeaderTemplate>
<ItemTemplate>
<asp:Label ID="delid" Visible="false" Text='<%# DataBinder.Eval(Container.DataItem, "id") %>' runat="server" /><%# DataBinder.Eval(Container.DataItem, "xuhao") %> | <%# DataBinder.Eval(Container.DataItem, "name") %> | <%# DataBinder.Eval(Container.DataItem, "url") %> | <asp:LinkButton ID="Edit" CommandName="edit" Text="修改" runat="server" /> <asp:LinkButton ID="Delete" CommandName="delete" Text="删除" runat="server" />
</ItemTemplate>
<EditItemTemplate>
<asp:Label ID="Id" Visible="false" Text='<%# DataBinder.Eval(Container.DataItem, "id") %>' runat="server" /><asp:TextBox ID="Xuhao" Columns="3" Text='<%# DataBinder.Eval(Container.DataItem, "xuhao") %>' runat="server" /> | <asp:Label ID="NameOld" Visible="false" Text='<%# DataBinder.Eval(Container.DataItem, "name") %>' runat="server" /><asp:TextBox ID="Name" Text='<%# DataBinder.Eval(Container.DataItem, "name") %>' runat="server" /> | <asp:TextBox ID="Url" Text='<%# DataBinder.Eval(Container.DataItem, "url") %>' runat="server" /> | <asp:LinkButton ID="Update" CommandName="update" Text="保存" runat="server" /> <asp:LinkButton ID="Cancel" CommandName="cancel" Text="取消" runat="server" />
</EditItemTemplate>
</asp:DataList>
<h4>增加链接</h4>
<table>
<tr><td>网站名称：</td><td><asp:TextBox ID="AddName" runat="server" /></td></tr>
<tr><td>网址：</td><td><asp:TextBox ID="AddUrl" Text="http://" runat="server" /></td></tr>
<tr><td>序号：</td><td><asp:TextBox ID="AddXuhao" Columns="3" runat="server" /></td></tr>
<tr><td colspan="2"><asp:Button ID="Bt_Add" Text="增加" OnClick="Data_Add" runat="server" /> <asp:Label ID="LblErr" runat="server" /></td></tr>
</table>
</form>
</body>
</html>

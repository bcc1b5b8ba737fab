<%@ Page Language="C#" Inherits="Master.lanmu_2" %>
<html>
<head><meta charset="utf-8"><title>子栏目管理</title></head>
<body>
<form runat="server">
<asp:DataList ID="lanmulist" OnItemDataBound="Data_Bound" OnDeleteCommand="Data_Delete" runat="server">
<HeaderTemplate>序号 | 子栏目名称 | 类型 | 显示 | 操作</HeaderTemplate>
<ItemTemplate>
<asp:Label ID="Id" Visible="false" Text='<%# DataBinder.Eval(Container.DataItem, "id") %>' runat="server" /><asp:TextBox ID="Xuhao" Columns="3" Text='<%# DataBinder.Eval(Container.DataItem, "xuhao") %>' runat="server" /> | <asp:TextBox ID="Tb_Lanmu2" Text='<%# DataBinder.Eval(Container.DataItem, "lanmu2") %>' runat="server" /> | <asp:Label ID="Lb_Type" Visible="false" Text='<%# DataBinder.Eval(Container.DataItem, "thetype") %>' runat="server" />
<asp:DropDownList ID="DL_Lanmu2Type" runat="server"><asp:ListItem Value="introduct">单页介绍</asp:ListItem><asp:ListItem Value="article">文章列表</asp:ListItem><asp:ListItem Value="feedback">留言反馈</asp:ListItem><asp:ListItem Value="network">服务网络</asp:ListItem><asp:ListItem Value="hrzp">招聘职位</asp:ListItem><asp:ListItem Value="hrjoin">在线应聘</asp:ListItem></asp:DropDownList> | <asp:Label ID="Lb_Show" Visible="false" Text='<%# DataBinder.Eval(Container.DataItem, "show") %>' runat="server" />
<asp:DropDownList ID="DL_Show" runat="server"><asp:ListItem Value="1">显示</asp:ListItem><asp:ListItem Value="0">隐藏</asp:ListItem></asp:DropDownList> | <asp:HyperLink ID="Edit" Visible="false" Text="编辑内容" NavigateUrl='<%# "lanmu2_3.aspx?id=" + DataBinder.Eval(Container.DataItem, "id") + "&lanmu1=" + Server.UrlEncode(Request.QueryString["lanmu1"]) %>' runat="server" />
<asp:HyperLink ID="Head_Edit" Visible="false" Text="编辑栏目说明" NavigateUrl='<%# "lanmu2_3.aspx?id=" + DataBinder.Eval(Container.DataItem, "id") + "&lanmu1=" + Server.UrlEncode(Request.QueryString["lanmu1"]) %>' runat="server" />
<asp:LinkButton ID="Delete" CommandName="delete" Text="删除" runat="server" />
</ItemTemplate>
</asp:DataList>
<asp:Button ID="Bt_Update" Text="修改" OnClick="Data_Update" runat="server" />
<h4>增加子栏目</h4>
<table>
<tr><td>上级栏目：</td><td><asp:Label ID="Lanmu1Id" runat="server" /></td></tr>
<tr><td>子栏目名称：</td><td><asp:TextBox ID="AddLanmu2" runat="server" /></td></tr>
<tr><td>类型：</td><td><asp:DropDownList ID="Add_Lanmu2Type" runat="server"><asp:ListItem Value="introduct">单页介绍</asp:ListItem><asp:ListItem Value="article">文章列表</asp:ListItem><asp:ListItem Value="feedback">留言反馈</asp:ListItem><asp:ListItem Value="network">服务网络</asp:ListItem><asp:ListItem Value="hrzp">招聘职位</asp:ListItem><asp:ListItem Value="hrjoin">在线应聘</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>序号：</td><td><asp:TextBox ID="AddXuhao" Columns="3" runat="server" /></td></tr>
<tr><td colspan="2"><asp:Button ID="Bt_Add" Text="增加" OnClick="Data_Add" runat="server" /> <asp:Label ID="LblErr" runat="server" /></td></tr>
</table>
</form>
</body>
</html>

<%@ Page Language="C#" Inherits="Master.information_3" %>
<html>
<head><meta charset="utf-8"><title>文章列表</title></head>
<body>
<form runat="server">
<p><asp:DropDownList ID="DLinfor1" DataTextField="lanmu2" DataValueField="id" AutoPostBack="true" OnSelectedIndexChanged="DLinfor1_Changed" runat="server" />
<asp:DropDownList ID="DLinfor2" Visible="false" runat="server" />
标题：<asp:TextBox ID="Sname" runat="server" /> <asp:Button ID="Bt_Search" Text="搜索" OnClick="Title_Search" runat="server" /> <asp:Label ID="LblSearch" runat="server" />
<a href="information_4.aspx">增加文章</a></p>
<asp:DataList ID="dtl1" OnItemDataBound="dtl1_Bind" runat="server">
<HeaderTemplate>类别 | 标题 | 日期 | 操作</HeaderTemplate>
<ItemTemplate>
<%# DataBinder.Eval(Container.DataItem, "infor1") %> | <a href='information_5.aspx?id=<%# DataBinder.Eval(Container.DataItem, "id") %>'><%# DataBinder.Eval(Container.DataItem, "title") %></a> | <%# DataBinder.Eval(Container.DataItem, "thedate", "{0:yyyy-MM-dd}") %> | <asp:LinkButton ID="Setzt" CommandName="setzt" CommandArgument='<%# DataBinder.Eval(Container.DataItem, "id") %>' OnCommand="infor_Set" Visible='<%# !Get_Bool(DataBinder.Eval(Container.DataItem, "zhuanti").ToString()) %>' Text="设为专题" runat="server" />
<asp:LinkButton ID="Qxzt" CommandName="qxzt" CommandArgument='<%# DataBinder.Eval(Container.DataItem, "id") %>' OnCommand="infor_Set" Visible='<%# Get_Bool(DataBinder.Eval(Container.DataItem, "zhuanti").ToString()) %>' Text="取消专题" runat="server" />
<asp:LinkButton ID="Settj" CommandName="settj" CommandArgument='<%# DataBinder.Eval(Container.DataItem, "id") %>' OnCommand="infor_Set" Visible='<%# !Get_Bool(DataBinder.Eval(Container.DataItem, "tuijian").ToString()) %>' Text="设为推荐" runat="server" />
<asp:LinkButton ID="Qxtj" CommandName="qxtj" CommandArgument='<%# DataBinder.Eval(Container.DataItem, "id") %>' OnCommand="infor_Set" Visible='<%# Get_Bool(DataBinder.Eval(Container.DataItem, "tuijian").ToString()) %>' Text="取消推荐" runat="server" />
<asp:LinkButton ID="Delete" CommandName='<%# DataBinder.Eval(Container.DataItem, "id") %>' OnCommand="Data_Delete" Text="删除" runat="server" />
</ItemTemplate>
</asp:DataList>
<p>共<asp:Label ID="Lblrecordcount" runat="server" />篇 第<asp:Label ID="Lblcurrentpage" runat="server" />/<asp:Label ID="LblpageCount" runat="server" />页
<asp:Button ID="LblPrev" CommandName="Prev" OnCommand="Bt_Click" Text="上一页" runat="server" />
<asp:Button ID="LblNext" CommandName="Next" OnCommand="Bt_Click" Text="下一页" runat="server" />
转到 <asp:DropDownList ID="DLpage" AutoPostBack="true" OnSelectedIndexChanged="Page_Changed" runat="server" /> 页</p>
</form>
</body>
</html>

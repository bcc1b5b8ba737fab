<%@ Page Language="C#" Inherits="Master.iplist" %>
<html>
<head><meta charset="utf-8"><title>访问地址</title></head>
<body>
<form runat="server">
<h4><asp:Label ID="TheDate" runat="server" />访问地址 <a href="tongji.aspx">返回统计</a></h4>
<asp:DataList ID="Dlist1" GridLines="Both" CellPadding="3" OnItemDataBound="Del_Bind" runat="server">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "ip") %> | <%# DataBinder.Eval(Container.DataItem, "thedate") %>
<asp:Button ID="Delete" Text="删除" CommandName='<%# DataBinder.Eval(Container.DataItem, "id") %>' OnCommand="Data_Delete" runat="server" /></ItemTemplate>
</asp:DataList>
共<asp:Label ID="LblRecordcount" runat="server" />条 第<asp:Label ID="LblCurrentPage" runat="server" />/<asp:Label ID="LblPageCount" runat="server" />页
<asp:LinkButton ID="First" Text="首页" CommandName="First" OnCommand="Page_change" runat="server" />
<asp:LinkButton ID="Prev" Text="上一页" CommandName="Prev" OnCommand="Page_change" runat="server" />
<asp:LinkButton ID="Next" Text="下一页" CommandName="Next" OnCommand="Page_change" runat="server" />
<asp:LinkButton ID="Last" Text="尾页" CommandName="Last" OnCommand="Page_change" runat="server" />
转到<asp:DropDownList ID="Dp_page" AutoPostBack="true" OnSelectedIndexChanged="Page_select" runat="server" />页
</form>
</body>
</html>

<%@ Page Language="C#" Inherits="WebSite.orderview" %>
<%@ Register TagPrefix="inc" TagName="nav" Src="/incs/nav.ascx" %>
<html>
<head><meta charset="utf-8"><%= System.IO.File.ReadAllText(Server.MapPath("/incs/head.ascx")) %></head>
<body>
<form runat="server">
<inc:nav runat="server" />
<h4>订单号：<asp:Label ID="Lblorderid" runat="server" /></h4>
<asp:DataList ID="DL_1" runat="server">
<HeaderTemplate>序号 | 产品名称 | 型号 | 单价 | 数量 | 小计 | 状态</HeaderTemplate>
<ItemTemplate><%# GetXuhao() %> | <%# DataBinder.Eval(Container.DataItem, "pdname") %> | <%# DataBinder.Eval(Container.DataItem, "pdxinghao") %> | <%# DataBinder.Eval(Container.DataItem, "price") %> | <%# DataBinder.Eval(Container.DataItem, "pdnumber") %> | <%# DataBinder.Eval(Container.DataItem, "tongji") %> | <%# Get_State(DataBinder.Eval(Container.DataItem, "state").ToString()) %></ItemTemplate>
</asp:DataList>
<table>
<tr><td>产品金额：</td><td><asp:Label ID="LblPdtongji" runat="server" />元</td></tr>
<tr><td>运费：</td><td><asp:Label ID="LblSendExpense" runat="server" />元</td></tr>
<tr><td>总金额：</td><td><asp:Label ID="LblTongji" runat="server" />元</td></tr>
<tr><td>付款状态：</td><td><asp:Label ID="PayState" runat="server" /></td></tr>
<tr><td>发货状态：</td><td><asp:Label ID="SendState" runat="server" /></td></tr>
<tr><td>经办人：</td><td><asp:Label ID="ChargeName" runat="server" /></td></tr>
<tr><td>订购日期：</td><td><asp:Label ID="Thedate" runat="server" /></td></tr>
<tr><td>姓名：</td><td><asp:Label ID="LbName" runat="server" /></td></tr>
<tr><td>联系电话：</td><td><asp:Label ID="LbTel" runat="server" /></td></tr>
<tr><td>身份证号：</td><td><asp:Label ID="LbCercode" runat="server" /></td></tr>
<tr><td>省份：</td><td><asp:Label ID="LbProvince" runat="server" /></td></tr>
<tr><td>城市：</td><td><asp:Label ID="LbCity" runat="server" /></td></tr>
<tr><td>电子邮件：</td><td><asp:Label ID="LbEmail" runat="server" /></td></tr>
<tr><td>邮编：</td><td><asp:Label ID="LbPostcode" runat="server" /></td></tr>
<tr><td>地址：</td><td><asp:Label ID="LbAddress" runat="server" /></td></tr>
<tr><td>备注：</td><td><asp:Label ID="Lbbeizhu" runat="server" /></td></tr>
</table>
<asp:Button ID="Submit" Text="刷新" runat="server" OnClientClick="location.reload();return false;" />
<%= System.IO.File.ReadAllText(Server.MapPath("/incs/bottom.ascx")) %>
</form>
</body>
</html>

<%@ Page Language="C#" Inherits="Master.order_1_1" %>
<html>
<head><meta charset="utf-8"><title>订单处理</title></head>
<body>
<form runat="server">
<h4>订单号：<asp:Label ID="Lblorderid" runat="server" /> 日期：<asp:Label ID="Thedate" runat="server" /></h4>
<asp:DataList ID="DL_1" runat="server">
<HeaderTemplate>序号 | 产品 | 型号 | 单价 | 数量 | 小计 | 状态</HeaderTemplate>
<ItemTemplate>
<asp:Label ID="PdId" Text='<%# DataBinder.Eval(Container.DataItem, "id") %>' Visible="false" runat="server" />
<%# GetXuhao() %> | <%# DataBinder.Eval(Container.DataItem, "pdname") %> | <%# DataBinder.Eval(Container.DataItem, "pdxinghao") %>
| <%# DataBinder.Eval(Container.DataItem, "price") %> | <%# DataBinder.Eval(Container.DataItem, "pdnumber") %> | <%# DataBinder.Eval(Container.DataItem, "tongji") %>
| <asp:DropDownList ID="PdState" runat="server"><asp:ListItem Value="0">未确定</asp:ListItem><asp:ListItem Value="1">正常销售</asp:ListItem><asp:ListItem Value="-1">已缺货</asp:ListItem></asp:DropDownList>
</ItemTemplate>
</asp:DataList>
<table>
<tr><td>产品合计：</td><td><asp:Label ID="ProdTongji" runat="server" /></td></tr>
<tr><td>运费：</td><td><asp:TextBox ID="SendExpense" Columns="6" runat="server" /></td></tr>
<tr><td>总计：</td><td><asp:Label ID="LblTongji" runat="server" /></td></tr>
<tr><td>付款状态：</td><td><asp:DropDownList ID="PayState" runat="server"><asp:ListItem Value="0">未确定</asp:ListItem><asp:ListItem Value="1">已付款</asp:ListItem><asp:ListItem Value="-1">未付款</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>发货状态：</td><td><asp:DropDownList ID="SendState" runat="server"><asp:ListItem Value="0">未确定</asp:ListItem><asp:ListItem Value="1">已发货</asp:ListItem><asp:ListItem Value="-1">待处理</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>经办人：</td><td><asp:TextBox ID="ChargeName" runat="server" /></td></tr>
<tr><td>姓名：</td><td><asp:Label ID="LbName" runat="server" /></td></tr>
<tr><td>电话：</td><td><asp:Label ID="LbTel" runat="server" /></td></tr>
<tr><td>证件号：</td><td><asp:Label ID="LbCercode" runat="server" /></td></tr>
<tr><td>省份：</td><td><asp:Label ID="LbProvince" runat="server" /></td></tr>
<tr><td>城市：</td><td><asp:Label ID="LbCity" runat="server" /></td></tr>
<tr><td>Email：</td><td><asp:Label ID="LbEmail" runat="server" /></td></tr>
<tr><td>邮编：</td><td><asp:Label ID="LbPostcode" runat="server" /></td></tr>
<tr><td>地址：</td><td><asp:Label ID="LbAddress" runat="server" /></td></tr>
<tr><td>备注：</td><td><asp:Label ID="LbBizhu" runat="server" /></td></tr>
<tr><td colspan="2"><asp:Button ID="Submit" Text="提交" OnClick="Update_order" runat="server" /></td></tr>
</table>
</form>
</body>
</html>

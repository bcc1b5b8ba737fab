<%@ Control Language="C#" Inherits="WebSite.feedback" %>
<p>当前位置：<asp:Label ID="Lbl_site" runat="server" /></p>
<asp:Label ID="LblContent" runat="server" />
<asp:Panel ID="FormPanel" runat="server">
<table>
<tr><td>反馈类型</td><td><asp:DropDownList ID="Dl_type" runat="server"><asp:ListItem>产品咨询</asp:ListItem><asp:ListItem>意见建议</asp:ListItem><asp:ListItem>售后服务</asp:ListItem><asp:ListItem>其他</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>联系人</td><td><asp:TextBox ID="Name" runat="server" /></td></tr>
<tr><td>E-mail</td><td><asp:TextBox ID="Email" runat="server" /><asp:Label ID="LblEmail" runat="server" /></td></tr>
<tr><td>电话</td><td><asp:TextBox ID="Tel" runat="server" /></td></tr>
<tr><td>产品型号</td><td><asp:TextBox ID="Product" runat="server" /></td></tr>
<tr><td>公司名称</td><td><asp:TextBox ID="Company" runat="server" /></td></tr>
<tr><td>反馈内容</td><td><asp:TextBox ID="Content" TextMode="MultiLine" Rows="6" Columns="50" runat="server" /></td></tr>
<tr><td colspan="2"><asp:Button ID="Bt_Submit" Text="提交" OnClick="Data_Add" runat="server" /></td></tr>
</table>
</asp:Panel>
<asp:Label ID="Lbinfo" runat="server" />

<%@ Page Language="C#" Inherits="Master.information_4" %>
<html>
<head><meta charset="utf-8"><title>增加文章</title></head>
<body>
<form runat="server">
<table>
<tr><td>类别：</td><td><asp:DropDownList ID="Infor1" DataTextField="lanmu2" DataValueField="id" runat="server" /><asp:DropDownList ID="Infor2" Visible="false" runat="server" /></td></tr>
<tr><td>标题：</td><td><asp:TextBox ID="TBtitle" Columns="50" runat="server" /></td></tr>
<tr><td>日期：</td><td><asp:TextBox ID="TBtime" runat="server" /></td></tr>
<tr><td>图片：</td><td><asp:Label ID="UploadName" runat="server" /><asp:FileUpload ID="UploadFile" runat="server" /><asp:Label ID="LbUpload" runat="server" /><asp:Label ID="LbView" runat="server" /></td></tr>
<tr><td>简介：</td><td><asp:TextBox ID="TBIntro" TextMode="MultiLine" Rows="3" Columns="60" runat="server" /></td></tr>
<tr><td>内容：</td><td><asp:TextBox ID="Content" TextMode="MultiLine" Rows="15" Columns="60" runat="server" /></td></tr>
<tr><td colspan="2"><asp:Button ID="Bt_Add" Text="增加" OnClick="Data_Add" runat="server" /></td></tr>
</table>
</form>
</body>
</html>

<%@ Page Language="C#" Inherits="Master.lanmu_3" %>
<html>
<head><meta charset="utf-8"><title>栏目内容</title></head>
<body>
<form runat="server">
<table>
<tr><td><asp:Label ID="lbl" runat="server" /> <asp:DropDownList ID="DLlanmu1" Visible="false" runat="server" /></td></tr>
<tr><td><asp:TextBox ID="Content" TextMode="MultiLine" Rows="15" Columns="80" runat="server" /></td></tr>
<tr><td><asp:Button ID="Bt_Submit" Text="提交" OnClick="Data_Update" runat="server" /></td></tr>
</table>
</form>
</body>
</html>

<%@ Page Language="C#" Inherits="Master.channel_2_1" %>
<html>
<head><meta charset="utf-8"><title>修改服务网点</title></head>
<body>
<form runat="server">
<!-- #include file="channel_form.inc" -->
<asp:Button ID="Bt_Update" Text="修改" OnClick="Data_Update" runat="server" />
</form>
</body>
</html>

<%@ Page Language="C#" Inherits="Master.hr_2_1" %>
<html>
<head><meta charset="utf-8"><title>修改职位</title></head>
<body>
<form runat="server">
<!-- #include file="hr_form.inc" -->
<asp:Button ID="Bt_Update" Text="修改" OnClick="Data_Update" runat="server" />
</form>
</body>
</html>

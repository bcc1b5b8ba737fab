<%@ Page Language="C#" Inherits="Master.hr_2" %>
<html>
<head><meta charset="utf-8"><title>添加职位</title></head>
<body>
<form runat="server">
<!-- #include file="hr_form.inc" -->
<asp:Button ID="Bt_Add" Text="添加" OnClick="Data_Add" runat="server" />
</form>
</body>
</html>

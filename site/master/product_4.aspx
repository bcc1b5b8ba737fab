<%@ Page Language="C#" Inherits="Master.product_4" %>
<html>
<head><meta charset="utf-8"><title>增加产品</title></head>
<body>
<form enctype="multipart/form-data" runat="server">
<table>
<!-- #include file="product_form.inc" -->
<tr><td colspan="2"><asp:TextBox ID="TBzdy2" Visible="false" runat="server" /><asp:Button ID="Bt_Add" Text="增加" OnClick="Prod_Add" runat="server" /></td></tr>
</table>
</form>
</body>
</html>

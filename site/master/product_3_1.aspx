<%@ Page Language="C#" Inherits="Master.product_3_1" %>
<html>
<head><meta charset="utf-8"><title>修改产品</title></head>
<body>
<form enctype="multipart/form-data" runat="server">
<table>
<tr><td>编号：</td><td><asp:Label ID="Lbid" runat="server" /><asp:Label ID="UploadName" Visible="false" runat="server" /></td></tr>
<!-- #include file="product_form.inc" -->
<tr><td colspan="2"><asp:Button ID="Bt_Update" Text="修改" OnClick="Prod_Update" runat="server" /></td></tr>
</table>
</form>
</body>
</html>

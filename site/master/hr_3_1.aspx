<%@ Page Language="C#" Inherits="Master.hr_3_1" %>
<html>
<head><meta charset="utf-8"><title>查看简历</title></head>
<body>
<asp:Label ID="Lbl_1" runat="server" />
<p><a href="hr_3.aspx">返回</a></p>
</body>
</html>

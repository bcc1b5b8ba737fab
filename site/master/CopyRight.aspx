<%@ Page Language="C#" Inherits="Master.CopyRight" %>
<html>
<head><meta charset="utf-8"></head>
<body bgcolor="#336699">
<p align="center"><asp:Label ID="LblCopyRight" runat="server" /></p>
</body>
</html>

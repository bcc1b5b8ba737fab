<%@ Page Language="C#" %>
<%@ Register TagPrefix="inc" TagName="nav" Src="/incs/nav.ascx" %>
<%@ Register TagPrefix="inc" TagName="middle" Src="/incs/index_middle.ascx" %>
<%@ Register TagPrefix="inc" TagName="links" Src="/incs/web_bottom.ascx" %>
<html>
<head><meta charset="utf-8"><%= System.IO.File.ReadAllText(Server.MapPath("/incs/head.ascx")) %></head>
<body>
<form runat="server">
<inc:nav runat="server" />
<inc:middle runat="server" />
<inc:links runat="server" />
<%= System.IO.File.ReadAllText(Server.MapPath("/incs/bottom.ascx")) %>
</form>
</body>
</html>

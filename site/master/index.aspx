<%@ Page Language="C#" %>
<html>
<head><meta charset="utf-8"><title>网站管理</title></head>
<frameset rows="50,*">
<frame name="top" src="admin_top.aspx" scrolling="no">
<frameset cols="180,*">
<frame name="left" src="left.htm">
<frame name="main" src="CopyRight.aspx">
</frameset>
</frameset>
</html>

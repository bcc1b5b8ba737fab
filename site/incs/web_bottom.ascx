<%@ Control Language="C#" Inherits="WebSite.web_bottom" %>
<asp:DropDownList ID="Hyperlink" DataTextField="name" DataValueField="url" onchange="if(this.value!='')window.open(this.value)" runat="server" />

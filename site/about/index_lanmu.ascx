<%@ Control Language="C#" Inherits="WebSite.lanmu_menu" %>
<asp:Image ID="Lanmu_Image" ImageUrl="/images/index/noimage.gif" runat="server" />
<asp:Panel ID="Panel_menu" runat="server">
<asp:DataList ID="DL_Menu" OnItemDataBound="Item_Bound" runat="server"><ItemTemplate>
<asp:Label ID="Lb_Type" Visible="false" Text='<%# DataBinder.Eval(Container.DataItem, "thetype") %>' runat="server" />
<asp:Label ID="Lb_id" Visible="false" Text='<%# DataBinder.Eval(Container.DataItem, "id") %>' runat="server" />
<asp:Label ID="Lb_lanmu1id" Visible="false" Text='<%# DataBinder.Eval(Container.DataItem, "lanmu1id") %>' runat="server" />
<asp:HyperLink ID="Link" Text='<%# DataBinder.Eval(Container.DataItem, "lanmu2") %>' runat="server" />
</ItemTemplate></asp:DataList>
</asp:Panel>
<asp:PlaceHolder ID="holder" runat="server" />
<asp:Label ID="LanmuAd" runat="server" />

<%@ Control Language="C#" Inherits="WebSite.hrjoin" %>
<script runat="server">
void Page_Init(object sender, EventArgs e) {
	for (int i = 1950; i <= 2010; i++) Year.Items.Add(i.ToString());
	for (int i = 1; i <= 31; i++) { if (i <= 12) Month.Items.Add(i.ToString()); Day.Items.Add(i.ToString()); }
	foreach (string p in "北京 天津 河北 山西 内蒙古 辽宁 吉林 黑龙江 上海 江苏 浙江 安徽 福建 江西 山东 河南 湖北 湖南 广东 广西 海南 重庆 四川 贵州 云南 西藏 陕西 甘肃 青海 宁夏 新疆 台湾 香港 澳门".Split(' ')) Province.Items.Add(p);
}
</script>
<p>当前位置：<asp:Label ID="Lbl_site" runat="server" /></p>
<asp:Label ID="LblContent" runat="server" />
<asp:Panel ID="FormPanel" runat="server">
<table>
<tr><td>应聘职位</td><td colspan="3"><asp:DropDownList ID="Post" DataTextField="zhiwei" DataValueField="zhiwei" runat="server" /></td></tr>
<tr><td>姓名</td><td><asp:TextBox ID="Name" runat="server" /></td><td>性别</td><td><asp:DropDownList ID="Xingbie" runat="server"><asp:ListItem>男</asp:ListItem><asp:ListItem>女</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>出生日期</td><td><asp:DropDownList ID="Year" runat="server" />年<asp:DropDownList ID="Month" runat="server" />月<asp:DropDownList ID="Day" runat="server" />日</td>
<td>婚姻状况</td><td><asp:DropDownList ID="Marry" runat="server"><asp:ListItem>未婚</asp:ListItem><asp:ListItem>已婚</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>籍贯</td><td><asp:DropDownList ID="Province" runat="server" /></td><td>学历</td><td><asp:DropDownList ID="Education" runat="server"><asp:ListItem>高中</asp:ListItem><asp:ListItem>中专</asp:ListItem><asp:ListItem>大专</asp:ListItem><asp:ListItem>本科</asp:ListItem><asp:ListItem>硕士</asp:ListItem><asp:ListItem>博士</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>身高(cm)</td><td><asp:TextBox ID="High" runat="server" /></td><td>体重(kg)</td><td><asp:TextBox ID="Weight" runat="server" /></td></tr>
<tr><td>联系电话</td><td><asp:TextBox ID="Phone" runat="server" /></td><td>Email</td><td><asp:TextBox ID="Email" runat="server" /><asp:Label ID="LblEmail" runat="server" /></td></tr>
<tr><td>住址</td><td colspan="3"><asp:TextBox ID="Address" Columns="50" runat="server" /></td></tr>
<tr><td>毕业学校</td><td><asp:TextBox ID="School" runat="server" /></td><td>毕业时间</td><td><asp:TextBox ID="Gradutime" runat="server" /></td></tr>
<tr><td>所学专业</td><td><asp:TextBox ID="Major" runat="server" /></td><td>工作年限</td><td><asp:TextBox ID="Workyears" runat="server" /></td></tr>
<tr><td>英语水平</td><td><asp:TextBox ID="Enlevel" runat="server" /></td><td>计算机水平</td><td><asp:TextBox ID="Computerlevel" runat="server" /></td></tr>
<tr><td>工作经历</td><td colspan="3"><asp:TextBox ID="WorkExperience" TextMode="MultiLine" Rows="5" Columns="50" runat="server" /></td></tr>
<tr><td>工作技能</td><td colspan="3"><asp:TextBox ID="WorkSkills" TextMode="MultiLine" Rows="5" Columns="50" runat="server" /></td></tr>
<tr><td colspan="4"><asp:Button ID="Bt_View" Text="预览简历" OnClick="Data_View" runat="server" /></td></tr>
</table>
</asp:Panel>
<asp:Panel ID="ResumePanel" Visible="false" runat="server">
<%= Jianli %>
<asp:Button ID="Bt_Back" Text="返回修改" OnClick="Data_Back" runat="server" />
<asp:Button ID="Bt_Add" Text="确认投递" OnClick="Data_Add" runat="server" />
</asp:Panel>
<asp:Label ID="Lblinfo" runat="server" />

/*
 * Runs an online job application form: on first load it fills the breadcrumb label, optional intro
 * text and the position list from the database, and on postbacks it builds an HTML resume preview,
 * saves it and mails it. Page_Load opens a new OleDb connection on every request but does the
 * lookups only on the first one, and it closes the connection before the click handlers run.
 * Because of that, Data_Add relies on the data adapter opening the connection, and SendMail opens
 * it itself. Data_View must run before Data_Add, because Data_Add reads the resume HTML and five
 * summary values only from ViewState, where the preview step stored them. Data_Back just swaps the
 * panels back.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Web.UI;
using System.Web.UI.WebControls;
using ServerMail;

namespace WebSite
{
	public class hrjoin : System.Web.UI.UserControl 
	{
		public TextBox Name;
		public TextBox High;
		public TextBox Weight;
		public TextBox Phone;
		public TextBox Email;
		public TextBox Address;
		public TextBox School;
		public TextBox Gradutime;
		public TextBox Enlevel;
		public TextBox Computerlevel;
		public TextBox Major;
		public TextBox Workyears;
		public TextBox WorkExperience;
		public TextBox WorkSkills;
		public DropDownList Post;
		public DropDownList Xingbie;
		public DropDownList Year;
		public DropDownList Month;
		public DropDownList Day;
		public DropDownList Marry;
		public DropDownList Province;
		public DropDownList Education;
		/// <summary>
		/// Resume HTML built by Data_View and also kept in ViewState["Jianli"] for the submit
		/// postback.
		/// </summary>
		public string Jianli;
		public Label Lbl_site;
		public Label Lblinfo;
		public Label LblEmail;
		public Label LblContent;
		public Panel FormPanel;
		public Panel ResumePanel;
		/// <summary>
		/// Opened in Page_Load and closed at its end; the methods below reuse it instead of opening
		/// their own, except SendMail, which reopens it.
		/// </summary>
		OleDbConnection conn;
		/// <summary>
		/// Scratch values for Data_View; as instance fields they are lost after each request, which
		/// is why Data_View copies the ones Data_Add needs into ViewState.
		/// </summary>
		string Str_post;
		string Str_name;
		string Str_xingbie;
		string Str_birthdaye;
		string Str_marry;
		string Str_province;
		string Str_hight;
		string Str_weight;
		string Str_tel;
		string Str_email;
		string Str_address;
		string Str_xueli;
		string Str_school;
		string Str_gradutime;
		string Str_enlevel;
		string Str_computerlevel;
		string Str_zhuanye;
		string Str_workyears;
		string Str_gzjl;
		string Str_gzjn;
		public void Page_Load(Object sender, EventArgs e)
		{
	
			// The connection string comes from NsConn.Conn.Constr(); a new connection is made for
			// every request, postbacks included.
			NsConn.Conn c = new NsConn.Conn();
			conn=new OleDbConnection(c.Constr());
			conn.Open();
			// The header, intro text and job list are loaded only once and restored by the
			// controls' view state on postbacks, so rebinding Post here would also reset the
			// chosen position.
			if (!Page.IsPostBack)
			{
				Get_Lanmu();
				Data_Bind();
			}
			// Closed before the click handlers run, since they come after Page_Load in the page
			// cycle.
			conn.Close();
		}
		
		/// <summary>
		/// Builds the breadcrumb "lanmu1 &gt; lanmu2" in Lbl_site from the menuid and optional
		/// lanmuid query values, calling Content_Bind first for the intro text.
		/// </summary>
		public void Get_Lanmu()
		{
			int id;
			string sqlstr,lanmu1="",lanmu2="";
			OleDbCommand cmd;
			OleDbDataReader dr;
			// menuid is required; a missing value or one with any non-digit sends the browser
			// back. A digit string too large for int, such as 99999999999, passes IsNum but makes
			// int.Parse throw.
			if (IsNum(Request.QueryString["menuid"]))
			{
				id=int.Parse(Request.QueryString["menuid"]);
				// Content_Bind runs its own query and closes its reader before the one below is
				// opened on the same connection.
				Content_Bind(id);
				sqlstr="select * from lanmu1 where id="+id;
				cmd = new OleDbCommand(sqlstr,conn);
				dr = cmd.ExecuteReader();
				if (dr.Read())
				{	
					lanmu1=dr["lanmu1"].ToString();			
				}	
				dr.Close();
			}
			else
			{
				Response.Write("<script>history.back()</script>");
				// Response.End stops the request by throwing, so Page_Load's own Close would be
				// skipped; the connection is closed here first.
				conn.Close();
				Response.End();
				return;
			}
			// A numeric lanmuid picks that exact lanmu2 row; otherwise the first shown row under
			// menuid, sorted by xuhao then id, is used, which is the same rule as Content_Bind, so
			// both read the same row.
			if (IsNum(Request.QueryString["lanmuid"]))
			{
				id=int.Parse(Request.QueryString["lanmuid"]);
				sqlstr="select * from lanmu2 where id="+id;
			}
			else
			{
				id=int.Parse(Request.QueryString["menuid"]);
				sqlstr = "select top 1 * from lanmu2 where lanmu1id="+id+" and show=1  order by xuhao,id";			
			}	
			cmd = new OleDbCommand(sqlstr,conn);
			dr = cmd.ExecuteReader();
			if (dr.Read())
			{	
				lanmu2=dr["lanmu2"].ToString();
				// Keeps the chosen lanmu2 row's id in view state; it is not set when no row
				// matches.
				ViewState["inforid"]= int.Parse(dr["id"].ToString());
						
			}	
			else
			{	
				// Fallback second part of the breadcrumb when no lanmu2 row matches.
				lanmu2="在线应聘";	
			}
			dr.Close();
			Lbl_site.Text=lanmu1+" > "+lanmu2;
		}
		
		/// <summary>
		/// Fills LblContent only when the chosen row has thetype "hrjoin"; blank content hides the
		/// label, and a row of another type or no row leaves the label as it was.
		/// </summary>
		public void Content_Bind(int Id)
		{
			string sql;
			OleDbCommand cmd; 
			OleDbDataReader dr;
			if (IsNum(Request.QueryString["lanmuid"]))
			{
				// The Id argument is replaced when lanmuid is numeric, so menuid then plays no
				// part in the query.
				Id=int.Parse(Request.QueryString["lanmuid"]);
				sql = "select * from lanmu2 where id="+Id;
			}
			else
			{
				sql = "select top 1 * from lanmu2  where lanmu1id="+Id+" and show=1  order by xuhao,id";
			}	
			cmd = new OleDbCommand(sql,conn);
			dr = cmd.ExecuteReader();
			if (dr.Read())
			{	
				if (dr["thetype"].ToString()=="hrjoin")
				{
					if (dr["content"].ToString()!="")
					{
						LblContent.Text=dr["content"].ToString();
					}
					else
					{
						LblContent.Visible=false;
					}	
				}
			}
			dr.Close();
		}
		
		/// <summary>
		/// Fills the Post list from the job table, ordered by xuhao and then ID descending.
		/// </summary>
		public void Data_Bind()
		{
			string str = "select * from job order by xuhao,ID desc";
			DataSet MyDataset = new DataSet();
			OleDbDataAdapter MyAdapter = new OleDbDataAdapter(str,conn);
			MyAdapter.Fill(MyDataset,"job");
			Post.DataSource = MyDataset.Tables["job"].DefaultView;
			Post.DataBind();
			// Inserted after DataBind, which rebuilds the item list; the empty value marks that no
			// position was chosen.
			Post.Items.Insert(0,new ListItem("请选择应聘的职位",""));
			if (Request.QueryString["posts"]!=null)
			{
				// Preselects the position given in the posts query value; with no match
				// FindByValue gives null, IndexOf gives -1, and the list falls back to showing its
				// first item, the prompt.
				Post.SelectedIndex=Post.Items.IndexOf(Post.Items.FindByValue(Request.QueryString["posts"]));
			}
		}
		
		/// <summary>
		/// Preview step: hides the form, reads every input, builds Jianli as an HTML table, then
		/// keeps what Data_Add will need in ViewState.
		/// </summary>
		public void Data_View(object src,System.EventArgs e)
		{
			FormPanel.Visible=false;
			ResumePanel.Visible=true;
			Str_post=Post.SelectedItem.Value;
			Str_name = Name.Text.Trim();
			Str_xingbie = Xingbie.SelectedItem.Value;
			// Joins the three list values with hyphens, e.g. 1990, 5 and 3 give "1990-5-3"; no
			// padding or date check is done.
			Str_birthdaye= Year.SelectedItem.Value+'-'+Month.SelectedItem.Value+'-'+Day.SelectedItem.Value;
			Str_marry = Marry.SelectedItem.Value;
			Str_province = Province.SelectedItem.Value;
			Str_hight = High.Text.Trim();
			Str_weight = Weight.Text.Trim();
			Str_tel = Phone.Text.Trim();
			Str_email = Email.Text.Trim();
			Str_address = Address.Text.Trim();
			// Text on a DropDownList returns its selected value.
			Str_xueli = Education.Text.Trim();
			Str_school = School.Text.Trim();
			Str_gradutime = Gradutime.Text.Trim();
			Str_enlevel = Enlevel.Text.Trim();
			Str_computerlevel = Computerlevel.Text.Trim();
			Str_zhuanye = Major.Text.Trim();
			Str_workyears = Workyears.Text.Trim();
			// The two long texts are not trimmed but are cut to their first 300 characters, e.g. a
			// 450-character entry keeps characters 0 to 299.
			if (WorkExperience.Text.Length > 300)
			{
				Str_gzjl = WorkExperience.Text.Substring(0,300);
			}
			else
			{
				Str_gzjl = WorkExperience.Text;
			}	
			if (WorkSkills.Text.Length > 300)
			{
				Str_gzjn= WorkSkills.Text.Substring(0,300);
			}
			else
			{
				Str_gzjn= WorkSkills.Text;
			}	
			// Short values go through Server.HtmlEncode; the two long texts use FormatUbb instead
			// so their line breaks become <br>.
			Jianli="<br><table border=0 cellpadding=5 cellspacing=1 width='90%' align=center bgcolor=#cccccc><tr bgcolor=#dddddd><td colspan=6 height=25 align=center><b>简历预览<b></td></tr><tr bgcolor=#ffffff><td colspan=6 height=20>应聘职位："+Server.HtmlEncode(Str_post)+"</td></tr>";
			Jianli=Jianli+"<tr bgcolor=#ffffff><td width=100 height=25 align=center bgcolor=#dddddd>姓名</td><td width=100>"+Server.HtmlEncode(Str_name)+"</td><td width=100  align=center bgcolor=#dddddd>性别</td><td width=100>"+Server.HtmlEncode(Str_xingbie)+"</td><td width=100  align=center bgcolor=#dddddd>出生年月</td><td width=100>"+Server.HtmlEncode(Str_birthdaye)+"</td></tr>";
			Jianli=Jianli+"<tr bgcolor=#ffffff><td width=100 height=25 align=center bgcolor=#dddddd>婚姻状况</td><td width=100>"+Server.HtmlEncode(Str_marry)+"</td><td width=100  align=center bgcolor=#dddddd>籍贯</td><td width=100>"+Server.HtmlEncode(Str_province)+"</td><td width=100  align=center bgcolor=#dddddd>身高</td><td width=100>"+Server.HtmlEncode(Str_hight)+"cm</td>";
			Jianli=Jianli+"</tr><tr bgcolor=#ffffff><td width=100 height=25 align=center bgcolor=#dddddd>联系电话</td><td width=100>"+Server.HtmlEncode(Str_tel)+"</td><td width=100  align=center bgcolor=#dddddd>Email</td><td width=100>"+Server.HtmlEncode(Str_email)+"</td><td width=100  align=center bgcolor=#dddddd>体重</td><td width=100>"+Server.HtmlEncode(Str_weight)+"kg</td>";
			Jianli=Jianli+"</tr><tr bgcolor=#ffffff><td width=100 height=25 align=center bgcolor=#dddddd>住址</td><td width=100 colspan=5>"+Server.HtmlEncode(Str_address)+"</td></tr>";
			Jianli=Jianli+"<tr bgcolor=#ffffff><td colspan=6 height=15></td></tr><tr bgcolor=#ffffff><td width=100 height=25 align=center bgcolor=#dddddd>毕业学校</td><td width=100>"+Server.HtmlEncode(Str_school)+"</td><td width=100 height=25 align=center bgcolor=#dddddd>学历</td><td width=100>"+Server.HtmlEncode(Str_xueli)+"</td><td width=100  align=center bgcolor=#dddddd>毕业时间</td><td width=100>"+Server.HtmlEncode(Str_gradutime)+"</td>";
			Jianli=Jianli+"</tr><tr bgcolor=#ffffff><td width=100 height=25 align=center bgcolor=#dddddd>工作年限</td><td width=100>"+Server.HtmlEncode(Str_workyears)+"年</td><td width=100  align=center bgcolor=#dddddd>英语水平</td><td width=100>"+Server.HtmlEncode(Str_enlevel)+"</td><td width=100  align=center bgcolor=#dddddd>计算机水平</td><td width=100>"+Server.HtmlEncode(Str_computerlevel)+"</td></tr>";
			Jianli=Jianli+"<tr bgcolor=#ffffff><td width=100  align=center bgcolor=#dddddd>所学专业</td><td width=100>"+Server.HtmlEncode(Str_zhuanye)+"</td><td width=100></td><td width=100></td><td width=100></td><td width=100></td></tr>";
			Jianli=Jianli+"<tr bgcolor=#ffffff><td colspan=6 height=15></td></tr><tr bgcolor=#ffffff><td width=100  align=center bgcolor=#dddddd>工作经历</td><td colspan=5>"+FormatUbb(Str_gzjl)+"</td></tr>";
			Jianli=Jianli+"<tr bgcolor=#ffffff><td width=100  align=center bgcolor=#dddddd>工作技能</td><td colspan=5>"+FormatUbb(Str_gzjn)+"</td></tr></table>";
			// Only the resume HTML and these five summary values survive to the submit postback;
			// the other Str_ fields are discarded with this request.
			ViewState["Jianli"]=Jianli;
			ViewState["Post"]=Str_post;
			ViewState["name"]=Str_name;
			ViewState["xingbie"]=Str_xingbie;
			ViewState["xueli"]=Str_xueli;
			ViewState["email"]=Str_email;
		}
		
		/// <summary>
		/// Returns to the form; inputs keep their values through view state, and the stored preview
		/// stays until Data_View runs again.
		/// </summary>
		public void Data_Back(object src,System.EventArgs e)
		{
			FormPanel.Visible=true;
			ResumePanel.Visible=false;
		}
		
		/// <summary>
		/// Submit step: inserts the previewed resume into hr, mails it, and shows a confirmation
		/// with both panels hidden.
		/// </summary>
		public void Data_Add(object src,System.EventArgs e)
		{
			FormPanel.Visible=false;
			ResumePanel.Visible=false;
			// The whole hr table is loaded to get its schema for NewRow; the connection is closed
			// at this point, so Fill and Update open and close it themselves.
			string str = "select * from hr";
			DataSet MyDataset = new DataSet();
			OleDbDataAdapter MyAdapter = new OleDbDataAdapter(str,conn);
			MyAdapter.Fill(MyDataset,"hr");
			// Generates the INSERT command from the select above when Update runs.
			OleDbCommandBuilder builder = new OleDbCommandBuilder(MyAdapter);
			DataRow myRow;
			myRow = MyDataset.Tables["hr"].NewRow();
			myRow["post"] = (string)ViewState["Post"];
			myRow["name"] = (string)ViewState["name"];
			myRow["xingbie"] = (string)ViewState["xingbie"];
			myRow["xueli"] = (string)ViewState["xueli"];
			myRow["email"] = (string)ViewState["email"];
			myRow["jianli"] = (string)ViewState["Jianli"];
			// Server local time of submission.
			myRow["thedate"] = System.DateTime.Now;
			MyDataset.Tables["hr"].Rows.Add(myRow);
			MyAdapter.Update(MyDataset,"hr");
			// The row is saved before mailing, so an exception in SendMail leaves the record
			// stored but skips the confirmation text.
			SendMail();
			Lblinfo.Text="<br><br><font color=#ff0000>您好！</font>您的简历已经投递成功。";
		}
		/// <summary>
		/// Mails the stored resume HTML to the address in the first webset row, passing the
		/// applicant's stored email and that row's mail settings.
		/// </summary>
		public void SendMail()
		{
			string sendway,emailserver,fajianemail,password,fromname,toemail,subject;
			string sqlstr="select * from webset";
			OleDbCommand cmd;
			OleDbDataReader dr;
			// Reopened here because Page_Load closed the connection before this handler ran.
			conn.Open();
			cmd = new OleDbCommand(sqlstr,conn);
			dr = cmd.ExecuteReader();
			if (dr.Read())
			{
				emailserver=dr["emailserver"].ToString();
				fajianemail=dr["fajianemail"].ToString();
				fromname=dr["fajianname"].ToString();
				password =dr["emailpassword"].ToString();
				sendway=dr["sendway"].ToString();
				toemail=dr["em_hr"].ToString();
				subject="来自"+Request.ServerVariables["SERVER_NAME"]+"网站的在线应聘简历";
			}	
			else
			{
				// With no webset row nothing is sent.
				conn.Close();
				return;
			}
			conn.Close();
			// Mail goes out only when both the recipient address and sender name are non-empty.
			if (toemail!=""&&fromname!="")
			{
				SendmailClass sendmail = new SendmailClass();
				// A sendway of "0" uses SendByJmail; any other value, empty included, uses
				// SendByNetMail with the same arguments.
				switch (sendway)
				{
					case "0":
						sendmail.SendByJmail(emailserver,fajianemail,password,fajianemail,fromname,(string)ViewState["email"],toemail,"",subject,(string)ViewState["Jianli"]);
						break;
					default:
						sendmail.SendByNetMail(emailserver,fajianemail,password,fajianemail,fromname,(string)ViewState["email"],toemail,"",subject,(string)ViewState["Jianli"]);
						break;
				}
			}	
		}
		
		/// <summary>
		/// Escapes &lt; and &gt; before adding &lt;br&gt;, so the tags it inserts stay intact; e.g.
		/// "a&lt;b\r\nc d" becomes "a&amp;lt;b&lt;br&gt;c&amp;nbsp;d". Only \r\n pairs are
		/// converted; a lone \n is left as is.
		/// </summary>
		public string FormatUbb(String str)		//ubb过滤代码函数
		{
			str = str.Replace("<","&lt;");
			str = str.Replace(">","&gt;");
			str = str.Replace("\r\n","<br>");
			str = str.Replace(" ","&nbsp;");
			return (str);
		}
		
		/// <summary>
		/// True only for a non-empty string of ASCII digits: "007" passes, while null, "", "-3",
		/// "1.5" and " 12" fail. No length limit is applied.
		/// </summary>
		public bool IsNum(String str){
			String temp="0123456789";
			if(str=="" || str == null){
				return false;
			}
			for(int n=0;n<str.Length;n++){
				if(temp.IndexOf(str[n])==-1){
					return false;
				}
			}
			return true;
		}
	}
}

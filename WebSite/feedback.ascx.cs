/*
 * Shows a feedback form under a breadcrumb, saves each submission as a new feedback row and mails
 * it to the address configured in webset. On the first request Page_Load fills the breadcrumb
 * through Get_Lanmu, which also calls Content_Bind for the column's intro text, and pre-fills
 * Product from the pdxinghao query value. Data_Add handles the submit: it opens the connection
 * itself, inserts the row, hides the form, builds an HTML table of the fields and passes it to
 * SendMail before closing the connection.
 */
namespace WebSite
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.OleDb;
	using ServerMail;

	/// <summary>
	///		feedback 的摘要说明。
	/// </summary>
	public class feedback : System.Web.UI.UserControl
	{
		public System.Web.UI.WebControls.DropDownList Dl_type;
		public System.Web.UI.WebControls.TextBox Name;
		public System.Web.UI.WebControls.TextBox Email;
		public System.Web.UI.WebControls.TextBox Tel;
		public System.Web.UI.WebControls.TextBox Product;
		public System.Web.UI.WebControls.TextBox Company;
		public System.Web.UI.WebControls.TextBox Content;
		public System.Web.UI.WebControls.Label Lbl_site;
		public System.Web.UI.WebControls.Label Lbinfo;
		public System.Web.UI.WebControls.Label LblEmail;
		public System.Web.UI.WebControls.Label LblContent;

		public System.Web.UI.WebControls.Panel FormPanel;

		private OleDbConnection conn;

		public void Page_Load(object sender, System.EventArgs e)
		{
			NsConn.Conn glcs = new NsConn.Conn();
			conn = new OleDbConnection(glcs.Constr());
			// The connection is opened here only on the first request; on a postback Data_Add
			// opens it.
			if (!Page.IsPostBack)
			{
				conn.Open();
				Get_Lanmu();
				conn.Close();
				// Set only on the first request; on postback the TextBox keeps the posted value.
				Product.Text = Request.QueryString["pdxinghao"];
			}
		}

		public void Get_Lanmu()
		{
			int id;
			string sql;
			string lanmu1="";
			string lanmu2="";

			OleDbCommand cmd;
			OleDbDataReader dr;
			// Same column lookup as in the list control, but no id is stored, since this form
			// lists no records.
			if(IsNum(Request.QueryString["menuid"]))
			{
				id=int.Parse(Request.QueryString["menuid"]);
				Content_Bind(id);
				sql="select * from lanmu1 where id=" + id;
				cmd=new OleDbCommand(sql,conn);
				dr=cmd.ExecuteReader();
				if (dr.Read())
				{
					lanmu1=dr["lanmu1"].ToString();
				}
			}
			else
			{
				Response.Write("<script>history.back()</script>");
				conn.Close();
				Response.End();
				return;
			}
			if(IsNum(Request.QueryString["lanmuid"]))
			{
				id=int.Parse(Request.QueryString["lanmuid"]);
				sql="select * from lanmu2 where id=" + id;
			}
			else
			{
				id=int.Parse(Request.QueryString["menuid"]);
				sql="select top 1 * from lanmu2 where lanmu1id="+id+" and show=1  order by xuhao,id";
			}
			cmd=new OleDbCommand(sql,conn);
			dr=cmd.ExecuteReader();
			if(dr.Read())
			{
				lanmu2=dr["lanmu2"].ToString();
			}

			Lbl_site.Text = lanmu1 + " > " + lanmu2;
		}

		public void Content_Bind(int Id)
		{
			string sql;
			if(IsNum(Request.QueryString["lanmuid"]))
			{
				Id=int.Parse(Request.QueryString["lanmuid"]);
				sql="select * from lanmu2 where id=" + Id;
			}
			else
			{
				sql="select top 1 * from lanmu2 where lanmu1id="+Id+" and show=1  order by xuhao,id";
			}
			OleDbCommand cmd=new OleDbCommand(sql,conn);
			OleDbDataReader dr=cmd.ExecuteReader();

			if (dr.Read())
			{
				// The intro text shows only for columns whose thetype is "feedback".
				if(dr["thetype"].ToString()=="feedback")
				{
					if(dr["content"].ToString()!="")
					{
						LblContent.Text = dr["content"].ToString();
					}
					else
					{
						LblContent.Visible=false;
					}
				}
			}
		}

		public void Data_Add(object src, System.EventArgs e) 
		{
			string sql = "select * from feedback";
			conn.Open();
			// The adapter is filled from select * so that OleDbCommandBuilder can derive an INSERT
			// from that query's columns. Update then sends only the row added below, as it is the
			// only one in Added state.
			OleDbDataAdapter da = new OleDbDataAdapter(sql, conn);
			OleDbCommandBuilder builder = new OleDbCommandBuilder(da);
			DataSet myDataSet = new DataSet();
			da.Fill(myDataSet, "feedback");			
			DataRow myDataRow = myDataSet.Tables["feedback"].NewRow();
			myDataRow["type"]=Dl_type.SelectedItem.Value;
			myDataRow["name"]=Name.Text;
			myDataRow["email"]=Email.Text.Trim();
			myDataRow["tel"]=Tel.Text;
			myDataRow["product"]=Product.Text;
			myDataRow["company"]=Company.Text;
			// Stored content is cut to its first 250 characters; a 300-character message keeps
			// characters 0–249. The mail body still uses the full text.
			if(Content.Text.Length>250)
			{
				myDataRow["content"]=Content.Text.Substring(0,250);
			}
			else
			{
				myDataRow["content"]=Content.Text;
			}
			myDataRow["thedate"]=DateTime.Now;
			myDataSet.Tables["feedback"].Rows.Add(myDataRow);
			da.Update(myDataSet, "feedback");
			
			FormPanel.Visible = false;
			string Body="<br><table border=0 cellpadding=5 cellspacing=1  width=90% align=center bgcolor=#cccccc><tr><td colspan=2 height=25 align=center bgcolor=#dddddd><b>留言反馈</b></td>";
			// Each field is HtmlEncoded before going into the mail table, except the content,
			// which goes through FormatUbb to keep its line breaks.
			Body=Body + "<tr bgcolor=#ffffff><td height=25 align=right bgcolor=#dddddd width=100>反馈类型</td><td height=20>"+HttpUtility.HtmlEncode(Dl_type.SelectedItem.Value)+"</td></tr>";
			Body=Body + "<tr bgcolor=#ffffff><td height=25 align=right bgcolor=#eeeeee>联系人</td><td height=20>"+ HttpUtility.HtmlEncode(Name.Text)+"</td></tr>";
			Body=Body + "<tr bgcolor=#ffffff><td height=25 align=right bgcolor=#dddddd>E_mail</td><td height=20>"+ HttpUtility.HtmlEncode(Email.Text)+"</td></tr>";
			Body=Body + "<tr bgcolor=#ffffff><td height=25 align=right bgcolor=#eeeeee>电话</td><td height=20>"+HttpUtility.HtmlEncode(Tel.Text)+"</td></tr>";
			Body=Body + "<tr bgcolor=#ffffff><td height=25 align=right bgcolor=#dddddd>产品型号</td><td height=20>"+HttpUtility.HtmlEncode(Product.Text)+"</td></tr>";
			Body=Body + "<tr bgcolor=#ffffff><td height=25 align=right bgcolor=#eeeeee>公司名称</td><td height=20>"+ HttpUtility.HtmlEncode(Company.Text)+"</td></tr>";
			Body=Body + "<tr bgcolor=#ffffff><td  align=right bgcolor=#dddddd>反馈内容</td><td height=20>"+ FormatUbb(Content.Text)+"</td></tr></table>";
			// Must run before conn.Close, since SendMail reads webset on this open connection; the
			// visitor's trimmed address goes in as ReplyTo.
			SendMail(Dl_type.SelectedItem.Value,Email.Text.Trim(),Body);
			Lbinfo.Text="<br><br><font color=#ff0000>您好！</font>您的留言已经发送成功,请等待回复。";
			conn.Close();
		}

		/// <summary>
		/// Uses the first webset row for server, sender, credentials, method and recipient. If
		/// there is no row, no mail is sent. The subject joins the server name with the feedback
		/// type.
		/// </summary>
		public void SendMail(string Type,string ReplyTo,string Body)
		{
			string sql,ServerEmail,FaJianEmail,FaJianName,EmailPassword,SendWay,toEmail,Subject;
			sql="select * from webset";
			OleDbCommand cmd=new OleDbCommand(sql,conn);
			OleDbDataReader dr=cmd.ExecuteReader();

			if (dr.Read())
			{
				ServerEmail = dr["emailserver"].ToString();
				FaJianEmail = dr["fajianemail"].ToString();
				FaJianName = dr["fajianname"].ToString();
				EmailPassword = dr["emailpassword"].ToString();
				SendWay = dr["sendway"].ToString();
				toEmail = dr["em_feedback"].ToString();
				Subject="来自"+Request.ServerVariables["SERVER_NAME"] + "网站的用户" + Type;
			}
			else
			{
				return;
			}
			// Mail goes out only when both the recipient and the sender name are set.
			if(toEmail!=""&&FaJianName!="")
			{
				SendmailClass sendmail=new SendmailClass();

				// "0" selects SendByJmail; any other value, including "", selects SendByNetMail.
				switch(SendWay)
				{
					case "0":
						sendmail.SendByJmail(ServerEmail,FaJianEmail,EmailPassword,FaJianEmail,FaJianName,ReplyTo ,toEmail,"",Subject ,Body);
						break;
					default:
						sendmail.SendByNetMail(ServerEmail,FaJianEmail,EmailPassword,FaJianEmail,FaJianName,ReplyTo ,toEmail,"",Subject ,Body);
						break;
				}
			}
		}

		/// <summary>
		/// The order matters: &lt; and &gt; are escaped before &lt;br&gt; is added, so the new tags
		/// stay live. For example, "a&lt;b\r\nc d" becomes "a&amp;lt;b&lt;br&gt;c&amp;nbsp;d".
		/// </summary>
		public  string FormatUbb (string str)
		{ 
			str=str.Replace("<","&lt;");
			str=str.Replace(">","&gt;");
			str=str.Replace("\r\n","<br>");
			str=str.Replace(" ","&nbsp;");
			return str;
		} 
		/// <summary>
		/// Same digit-only test as in the other controls.
		/// </summary>
		public bool IsNum(string str)
		{
			string strnum="0123456789";
			if(str==""||str==null)
			{
				return false;
			}
			for(int i=0;i<str.Length;i++)
			{
				if(strnum.IndexOf(str[i])==-1)
				{
					return false;
				}
			}
			return true;
		}
	}
}

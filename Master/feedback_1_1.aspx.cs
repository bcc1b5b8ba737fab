/*
 * Shows one feedback record, chosen by the numeric id in the query string, and lets a logged-in
 * administrator write a reply that is saved to the record and mailed to the submitter. Page_Load
 * checks the login, and on the first request Data_Bind fills the labels and the reply box. On
 * postback Data_update stores the reply and then calls SendMail, which runs its queries on the
 * same Conn field, so that connection must stay open until SendMail returns.
 */
using System;
using System.Data.OleDb;
using System.Web.UI.WebControls;
using NsValicate;
using NsConn;
using ServerMail;

namespace Master
{
	public class feedback_1_1 : System.Web.UI.Page
	{
		#region Page_Load
		public void Page_Load(Object src,EventArgs e)
		{
			Valicate valicate=new Valicate();
			valicate.LoginCheck();
			if (! this.Page.IsPostBack)
			{
				string adminname=valicate.ValidateCheck();//获得管理员名称
				Data_Bind();
			}
		}
		#endregion

		#region Data_Bind
		public void Data_Bind()
		{
			// IsNum rejects a missing, empty or non-digit id such as "12a", so int.Parse below
			// only ever sees ASCII digits.
			if (!(IsNum(Request.QueryString["id"])))
			{
				Response.Write("<script>history.back()</script>");
				Response.End();
				return;
			}
			Conn=new OleDbConnection(new NsConn.Conn().Constr());
			Conn.Open();
			string sql="select * from feedback where id="+int.Parse(Request.QueryString["id"]);
			OleDbCommand cmd=new OleDbCommand(sql,Conn);
			OleDbDataReader dr=cmd.ExecuteReader();
			if(dr.Read())
			{            
				Type.Text=Server.HtmlEncode(dr["type"].ToString());
				Name.Text=Server.HtmlEncode(dr["name"].ToString());
				Email.Text=Server.HtmlEncode(dr["email"].ToString());
				Tel.Text=Server.HtmlEncode(dr["tel"].ToString());
				Product.Text=Server.HtmlEncode(dr["product"].ToString());
				Company.Text=Server.HtmlEncode(dr["company"].ToString());
				// The text is encoded first and ubb runs afterwards, so the only HTML that reaches
				// the page is the <br> and &nbsp; that ubb adds.
				Content.Text=ubb(Server.HtmlEncode(dr["content"].ToString()));
				Replay.Text=dr["replay"].ToString();
				// An empty stored reply is replaced by a greeting addressed to the submitter's
				// name.
				if (dr["replay"].ToString()=="")
				{
					Replay.Text="尊敬的"+dr["name"].ToString()+":您好！\r\n\r\n    ......";
				}

			}
			else
			{
				// The connection is closed before Response.End, because End stops the request and
				// the Close further down would never run.
				Conn.Close();
				Response.Write("<script>history.back()</script>");
				Response.End();
				return;
			}
			Conn.Close();
		}
		#endregion

		#region Data_update
		public void Data_update(object src,EventArgs e)
		{
			//将数据更新到DataBase
			Conn=new OleDbConnection(new NsConn.Conn().Constr());
			Conn.Open();
			// The reply text goes in through the positional ? parameter, while the id is
			// concatenated only after int.Parse, so only an integer reaches the SQL.
			string sql="update  feedback set replay=? where id="+int.Parse(Request.QueryString["id"]);
			OleDbCommand cmd=new OleDbCommand(sql,Conn);
			cmd.Parameters.AddWithValue("replay",Replay.Text);
			cmd.ExecuteNonQuery();

			//发送EMAIL
			
			SendMail(ubb(Replay.Text));
			// Conn is closed only after SendMail, because SendMail runs both of its queries on
			// this field.
			Conn.Close();

			// The alert is shown whether or not sending succeeded; the send result is kept only in
			// ViewState["SendMail"].
			Response.Write("<script>alert('用户反馈回复成功')</script>");
		}
		#endregion

		#region SendMail
		/// <summary>
		/// Reads the submitter's address by id, then reads the mail settings from the first webset
		/// row, and sends the body with one of two SendmailClass methods, storing true or false in
		/// ViewState["SendMail"].
		/// </summary>
		public void SendMail(string Mail_Body)
		{
			string Mail_Smtp_Server,Mail_From,Mail_Password,Mail_Send_Way;
			string Mail_To="",Mail_CC,Mail_Subject;
			string Mail_FromName="";
			//连接资料库
			string sql="select email from feedback where id=?";
			OleDbCommand cmd=new OleDbCommand(sql,Conn);
			cmd.Parameters.AddWithValue("id",int.Parse(Request.QueryString["id"]));
			OleDbDataReader dr=cmd.ExecuteReader();
			if(dr.Read())
				Mail_To=dr["email"].ToString();//回复发给反馈者
			// The first reader is closed before the second command runs, because both use the same
			// connection.
			dr.Close();
			sql="select * from webset";
			cmd=new OleDbCommand(sql,Conn);
			dr=cmd.ExecuteReader();
			if(dr.Read())
			{
				Mail_Smtp_Server=dr["emailserver"].ToString();
				Mail_From=dr["fajianemail"].ToString();
				Mail_FromName=dr["fajianname"].ToString();
				Mail_CC=dr["em_feedback"].ToString();
				Mail_Password=dr["emailpassword"].ToString();
				Mail_Send_Way=dr["sendway"].ToString();
				Mail_Subject="来自于"+Mail_FromName+"的用户反馈回复。";
			}
			else
			{
				// Without a webset row nothing is sent; this return is also what lets the Mail_*
				// locals be definitely assigned below it.
				return;
			}
			// Sending is skipped when the feedback row has no address or the sender name is empty.
			if (Mail_To!="" && Mail_FromName!="")
			{
				SendmailClass sendmailclass=new SendmailClass();
				// A sendway of "0" selects SendByJmail; any other value, including an empty one,
				// falls to SendByNetMail.
				switch(Mail_Send_Way)
				{
						
					case "0":
						
						if (sendmailclass.SendByJmail(Mail_Smtp_Server,Mail_From,Mail_Password,Mail_From,Mail_FromName,Mail_CC,Mail_To,Mail_CC,Mail_Subject,Mail_Body))
							ViewState["SendMail"]=true;
						else
							ViewState["SendMail"]=false;
						break;
					default:
					{
						if (sendmailclass.SendByNetMail(Mail_Smtp_Server,Mail_From,Mail_Password,Mail_From,Mail_FromName,Mail_CC,Mail_To,Mail_CC,Mail_Subject,Mail_Body))
							ViewState["SendMail"]=true;
						else
							ViewState["SendMail"]=false;
						break;
					}
						
				}
			}
		}
		#endregion

		#region IsNum
		/// <summary>	  
		/// IsNum
		/// </summary>	  
		/// <param name="str">string</param>
		/// <returns>bool</returns>
		public bool IsNum(string str)
		{
			//是否为数字
			string ValidString="0123456789";
			// A null value becomes "", so a missing query parameter returns false; only the
			// characters 0 to 9 pass, so "-1" and "1.5" fail.
			string ts=(str==null?"":str).ToLower();
			if (ts=="")
				return false;
			for (int i=0;i<ts.Length;i++)
			{
				if (ValidString.IndexOf(ts[i])==-1)
				{
					return false;
				}
			}
			return true;
		}
		#endregion

		#region Ubb
		public string ubb(string str)
		{
			// Replacement runs left to right without overlap: three spaces become "&nbsp;&nbsp; ",
			// keeping one plain space.
			str=str.Replace("\r\n","<br>");
			str=str.Replace("  ","&nbsp;&nbsp;");
			return str;
		}
		#endregion


		public Label Type;
		public Label Name;
		public Label Email;
		public Label Tel;
		public Label Product;
		public Label Company;
		public Label Content;
		/// <summary>
		/// The same box both shows the stored reply or greeting and carries the edited reply back
		/// on postback.
		/// </summary>
		public TextBox Replay;
		/// <summary>
		/// Opened in Data_Bind or Data_update and used by SendMail while it is still open.
		/// </summary>
		OleDbConnection Conn;
	}
}

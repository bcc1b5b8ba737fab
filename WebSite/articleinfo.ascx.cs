/*
 * Shows one information record chosen by the infoid query value, with its title, content, date and
 * a breadcrumb. Page_Load calls Get_Lanmu1 first, so ViewState "Lanmu1" holds the first-level
 * column name, then calls Get_info, which reads it. A non-numeric infoid, or one with no matching
 * row, sends a history-back script and ends the response.
 */
namespace WebSite
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.OleDb;


	/// <summary>
	///		articleinfo 的摘要说明。
	/// </summary>
	public class articleinfo : System.Web.UI.UserControl
	{
		public int ClickId;
		public System.Web.UI.WebControls.Label Lbl_site;
		public System.Web.UI.WebControls.Label Lbl_Title;
		public System.Web.UI.WebControls.Label Lbl_Date;
		public System.Web.UI.WebControls.Label Lbl_Content;
		private OleDbConnection conn;


		public void Page_Load(object sender, System.EventArgs e)
		{
			NsConn.Conn glcs = new NsConn.Conn();
			conn = new OleDbConnection(glcs.Constr());
			conn.Open();
			Get_Lanmu1();
			Get_info();
			conn.Close();
		}


		public void Get_Lanmu1()
		{
			int menuid;
			string sql;

			OleDbCommand cmd;
			OleDbDataReader dr;
			if(IsNum(Request.QueryString["menuid"]))
			{
				menuid=int.Parse(Request.QueryString["menuid"]);
				sql="select * from lanmu1 where id=" + menuid;
				cmd=new OleDbCommand(sql,conn);
				dr=cmd.ExecuteReader();
				if (dr.Read())
				{
					// If menuid is not numeric or has no row, "Lanmu1" stays unset; the null then
					// concatenates as an empty string, so the breadcrumb starts with " > ".
					ViewState["Lanmu1"]=dr["lanmu1"].ToString();
				}
			}
		}

		public void Get_info()
		{
			int infoid;
			string sql;
			if(!IsNum(Request.QueryString["infoid"]))
			{
				Response.Write("<script>history.back()</script>");
				conn.Close();
				Response.End();
			}
			else
			{
				infoid=int.Parse(Request.QueryString["infoid"]);
				sql="select * from information where id=" + infoid;
				OleDbCommand cmd=new OleDbCommand(sql,conn);
				OleDbDataReader dr=cmd.ExecuteReader();
				if (dr.Read())
				{
					// The second breadcrumb part comes from the record's own infor1 column, not
					// from a lanmu2 lookup.
					string lanmu2=dr["infor1"].ToString();
					Lbl_Title.Text = dr["title"].ToString();
					Lbl_Content.Text = dr["Content"].ToString();
					// The value goes through a string and Convert.ToDateTime, so parsing follows
					// the server's culture; output is always yyyy-MM-dd.
					Lbl_Date.Text = Convert.ToDateTime(dr["thedate"].ToString()).ToString("yyyy-MM-dd");
					Lbl_site.Text = (string)ViewState["Lanmu1"] + " > " + lanmu2  ;
				}
				else
				{
					Response.Write("<script>history.back()</script>");
					dr.Close();
					conn.Close();
					Response.End();
				}
			}
		}

		public  string FormatUbb (string str)
		{ 
			str=str.Replace("\r\n","<br>");
			// Each space becomes one &nbsp;, after CRLF pairs have become <br>.
			str=str.Replace(" ","&nbsp;");
			return str;
		} 
		/// <summary>
		/// Same digit-only test as in the list control; null and "" are rejected.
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

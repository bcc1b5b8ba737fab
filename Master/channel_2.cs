/*
 * Form for adding one network entry. After the login check, Data_Add reads the seven fields,
 * inserts them with positional parameters, and redirects to channel_1 filtered on the chosen
 * province.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
using NsValicate;
using NsConn;

namespace Master
{
	/// <summary>
	/// channel_2 的摘要说明。
	/// </summary>
	public class channel_2 : System.Web.UI.Page
	{
		public DropDownList Province;
		public TextBox Name,City,Address,Contact,Tel,WorkTime;
		OleDbConnection Conn;
		//---page_load----bof
		public void Page_Load(Object src,EventArgs e)
		{
			Valicate valicate=new Valicate();
			valicate.LoginCheck();
			if(!Page.IsPostBack)
			{
				string aa;
				aa = valicate.ValidateCheck();
			}
		}
		//Page_load----eof

		
		//------事件处理------bof
		public void Data_Add(Object src,EventArgs e)
		{
			string cnname=Name.Text.Trim();
			string s_province=Province.SelectedItem.Value;
			string s_city=City.Text.Trim();
			string s_address=Address.Text.Trim();
			string s_contact=Contact.Text.Trim();
			string s_tel=Tel.Text.Trim();
			string s_worktime=WorkTime.Text.Trim();
			
			Conn=new OleDbConnection(new NsConn.Conn().Constr());
			Conn.Open();
		    // OleDb binds ? markers by position, not by name, so the parameters must be added in
		    // the column order written here.
		    string mySql="insert into network(name,province,city,address,Contact,tel,worktime) values(?,?,?,?,?,?,?)";
			OleDbCommand Mycommand=new OleDbCommand(mySql,Conn);
			Mycommand.Parameters.AddWithValue("@name",cnname);
			Mycommand.Parameters.AddWithValue("@province",s_province);
			Mycommand.Parameters.AddWithValue("@city",s_city);
			Mycommand.Parameters.AddWithValue("@address",s_address);
			Mycommand.Parameters.AddWithValue("@contact",s_contact);
			Mycommand.Parameters.AddWithValue("@tel",s_tel);
			Mycommand.Parameters.AddWithValue("@worktime",s_worktime);
			Mycommand.ExecuteNonQuery();
			Conn.Close();
			Response.Write("<script>alert('提交成功');</script>");
			// Sends the browser to the list filtered on the province just saved, through the query
			// string that channel_1 reads on its first load.
			Response.Write("<script>location.href='channel_1.aspx?province="+s_province+"'</script>");
			Response.End();
		}
		//------事件处理------eof
		public bool IsNum(string str)
		{
			string strnum="0123456789";
			string usestr=str.ToLower();
			if (usestr=="")
				return false;
			for (int i=0;i<usestr.Length;i++)
			{
				if (strnum.IndexOf(usestr[i])==-1)
					return false;
			}
			return true;
		}
		/// <summary>
		/// Turns CRLF line breaks into &lt;br&gt; and every space into &amp;nbsp; so plain text
		/// keeps its layout in HTML. A lone LF is left unchanged.
		/// </summary>
		public string ubb(string str)
		{
			str=str.Replace("\r\n","<br>");
			str=str.Replace(" ","&nbsp;");
			
			return str;
		}
	}
}

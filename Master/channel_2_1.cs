/*
 * Edit form for one network entry, chosen by the id query string. The first load fills the fields
 * from that row. Data_Update writes the fields back and returns to the list filtered on the saved
 * province. If the id is not all digits or matches no row, the browser is sent back with
 * history.back and the response ends.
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
	/// channel_2_1 的摘要说明。
	/// </summary>
	public class channel_2_1 : System.Web.UI.Page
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
			Data_Bind();
		}
	}
		//Page_load----eof
	public void Data_Bind()
	{
		// id stays 0 only on the branch that ends the response, so the select below always runs
		// with a parsed id.
		int id=0;
		if (IsNum(Request.QueryString["id"]))
		{
			id=int.Parse(Request.QueryString["id"]);
		}
		else
		{
			Response.Write("<script>history.back();</script>");
			Response.End();
		}
		Conn=new OleDbConnection(new NsConn.Conn().Constr());
		Conn.Open();
		// Only an int is joined into the SQL, so this part of the text holds digits only.
		string mySql="select * from network where id="+id;
		OleDbCommand Mycommand=new OleDbCommand(mySql,Conn);
		OleDbDataReader reaer=Mycommand.ExecuteReader();
		if (reaer.Read())
		{
			Name.Text=reaer["name"].ToString();
			// Selects the drop-down item whose value equals the stored province. If none matches,
			// IndexOf gives -1 and the selection is cleared.
			Province.SelectedIndex=Province.Items.IndexOf(Province.Items.FindByValue(reaer["province"].ToString()));
			City.Text=reaer["city"].ToString();
			Address.Text=reaer["address"].ToString();
			Contact.Text=reaer["contact"].ToString();
			Tel.Text=reaer["tel"].ToString();
			WorkTime.Text=reaer["worktime"].ToString();
			Conn.Close();
		}
		else
		{
			Conn.Close();
			Response.Write("<script>history.back();</script>");
			Response.End();
		}
	}
		//------事件处理------bof
		public void Data_Update(Object src,EventArgs e)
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
			// The id is read from the query string again on postback. The ? values are bound by
			// position, in the order of the SET list.
			string mySql="Update network set name=?,province=?,city=?,address=?,Contact=?,tel=?,worktime=? where id="+ int.Parse(Request.QueryString["id"]);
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
			Response.Write("<script>alert('修改成功');</script>");
			Response.Write("<script>location.href='channel_1.aspx?province="+s_province+"'</script>");
			Response.End();
		}
		//------事件处理------eof
		public bool IsNum(string str)
		{
			string strnum="0123456789";
			// A missing query string value is treated as empty, which gives false.
			string usestr=(str==null?"":str).ToLower();
			if (usestr=="")
				return false;
			for (int i=0;i<usestr.Length;i++)
			{
				if (strnum.IndexOf(usestr[i])==-1)
					return false;
			}
			return true;
		}
		public string ubb(string str)
		{
			str=str.Replace("\r\n","<br>");
			str=str.Replace(" ","&nbsp;");			
			return str;
		}
	}
}

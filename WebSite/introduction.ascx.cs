/*
 * Shows a content page: Page_Load looks up the lanmu1 row for menuid and, when it is found,
 * content_Bind puts the chosen lanmu2 row's title in the breadcrumb and its content in
 * Lbl_content.
 */
using System;
using System.Data.OleDb;
using System.Web.UI;
using System.Web.UI.WebControls;


namespace WebSite
{
	public class introduction : System.Web.UI.UserControl
	{
		public Label Lbl_site;
		public Label Lbl_content;
		OleDbConnection conn;

		public void Page_Load(Object sender, EventArgs e)
		{
			NsConn.Conn c = new NsConn.Conn();
			conn=new OleDbConnection(c.Constr());
			conn.Open();
			Get_Lanmu1();
			conn.Close();
		}
		public void Get_Lanmu1()
		{
			int id;
			string sql,lanmu1;
			// A missing or non-numeric menuid leaves both labels untouched; nothing is written and
			// the request is not ended.
			if (IsNum(Request.QueryString["menuid"]))
			{
				id=int.Parse(Request.QueryString["menuid"]);				
				sql="select * from lanmu1 where id="+ id;
				OleDbCommand cmd = new OleDbCommand(sql,conn);
				OleDbDataReader dr = cmd.ExecuteReader();
				if (dr.Read())
				{
					lanmu1=dr["lanmu1"].ToString();
					// The raw lanmuid query value is passed on and checked with IsNum before it is
					// put into the SQL text.
					content_Bind(id,lanmu1,Request.QueryString["lanmuid"]);
				}
				dr.Close();
			}
		}
		
		public void content_Bind(int lanmu1id,string Lanmu1,string Lanmu2Id)
		{
			string lanmu2,sql;
			if (IsNum(Lanmu2Id))
			{
				sql="select * from lanmu2 where id="+Lanmu2Id;
			}
			else
			{
				sql="select top 1 * from lanmu2 where lanmu1id=" + lanmu1id +" and show =1 order by xuhao,id";
			}
			OleDbCommand cmd = new OleDbCommand(sql,conn);
			OleDbDataReader dr= cmd.ExecuteReader();
			if (dr.Read())
			{
				lanmu2=dr["lanmu2"].ToString();
				Lbl_site.Text=Lanmu1+" > "+lanmu2;
				// Content is assigned as stored, with no encoding or FormatUbb.
				Lbl_content.Text=dr["content"].ToString();
				dr.Close();
			}
			else
			{
				// With no matching lanmu2 row, both labels stay as they were.
				conn.Close();
			}
		}
		
		public string FormatUbb(String str)		//ubb过滤代码函数
		{
			str = str.Replace("\r\n","<br>");
			str = str.Replace(" ","&nbsp;");
			return (str);
		}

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

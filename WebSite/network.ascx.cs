/*
 * Renders a content page's breadcrumb and optional intro text. Get_Lanmu requires a numeric
 * menuid, lets Content_Bind fill LblContent, then reads the lanmu1 and lanmu2 titles into
 * Lbl_site. All queries share the connection that Page_Load opens and closes.
 */
using System;
using System.Data.OleDb;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace WebSite
{
	public class network : System.Web.UI.UserControl 
	{
		public Label Lbl_site;
        public Label LblContent;
		OleDbConnection conn;
		public void Page_Load(Object sender, EventArgs e)
		{
	
			NsConn.Conn c = new NsConn.Conn();
			conn=new OleDbConnection(c.Constr());
			conn.Open();
			Get_Lanmu();
			conn.Close();
		}
		
		public void Get_Lanmu()
		{
			int id;
			string sqlstr,lanmu1="",lanmu2="";
			OleDbCommand cmd;
			OleDbDataReader dr;
			if (IsNum(Request.QueryString["menuid"]))
			{
				id=int.Parse(Request.QueryString["menuid"]);
				// Content_Bind picks the lanmu2 row by the same rule used below, so the intro text
				// and the breadcrumb refer to the same row.
				Content_Bind(id);
				sqlstr="select * from lanmu1 where id="+id;
				cmd = new OleDbCommand(sqlstr,conn);
				dr = cmd.ExecuteReader();
				if (dr.Read())
				{	
					lanmu1=dr["lanmu1"].ToString();			
				}	
			}
			else
			{
				// For a missing or non-numeric menuid the browser is sent back and the request
				// ends; the connection is closed first because Response.End skips the rest of
				// Page_Load.
				Response.Write("<script>history.back()</script>");
				conn.Close();
				Response.End();
				return;
			}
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
						
			}	
			// When no lanmu2 row matches, the second part is left empty.
			Lbl_site.Text=lanmu1+" > "+lanmu2;
		}
		
		public void Content_Bind(int Id)
		{
			string sql;
			OleDbCommand cmd; 
			OleDbDataReader dr;
			if (IsNum(Request.QueryString["lanmuid"]))
			{
				Id=int.Parse(Request.QueryString["lanmuid"]);
				sql = "select * from lanmu2 where id="+Id;
			}
			else
			{
				sql = "select top 1 * from lanmu2 where lanmu1id="+Id+" and show=1  order by xuhao,id";
			}	
			cmd = new OleDbCommand(sql,conn);
			dr = cmd.ExecuteReader();
			if (dr.Read())
			{	
				// Only rows of type "network" set the intro text; blank content hides the label.
				if (dr["thetype"].ToString()=="network")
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

		}
		
		/// <summary>
		/// True only for a non-empty string of digits 0-9; int.Parse can still overflow on a long
		/// one.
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

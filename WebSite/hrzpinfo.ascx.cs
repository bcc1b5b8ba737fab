/*
 * Shows one job's details: Get_Lanmu1 sets the breadcrumb from menuid, then Get_info loads the job
 * row named by infoid into public string fields. Both use the connection that Page_Load opens and
 * closes around them.
 */
using System;
using System.Data.OleDb;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace WebSite
{
	public class JobDetailControl : System.Web.UI.UserControl 
	{
		/// <summary>
		/// Filled by Get_info from the matching job row.
		/// </summary>
		public string Zhiwei;
		public string Bumen;
		public string Renshu;
		public string Xingzhi;
		public string Xingbie;
		public string Address;
		public string Yaoqiu;
		public string StartDate;
		public string OverDate;
		public string Beizhu;
		public Label Lbl_site;
		OleDbConnection conn;
		public void Page_Load(Object sender, EventArgs e)
		{
			NsConn.Conn c = new NsConn.Conn();
			conn=new OleDbConnection(c.Constr());
			conn.Open();
			Get_Lanmu1();
			Get_info();
			conn.Close();
		}
		
		public void Get_Lanmu1()
		{
			int id;
			string sql,lanmu1;
			OleDbCommand cmd;
			OleDbDataReader dr;
			// Without a numeric menuid or a matching row, Lbl_site is left unchanged and the
			// request goes on.
			if (IsNum(Request.QueryString["menuid"]))
			{
				id=int.Parse(Request.QueryString["menuid"]);
				sql="select * from lanmu1 where id="+ id;
				cmd = new OleDbCommand(sql,conn);
				dr = cmd.ExecuteReader();
				if (dr.Read())
				{
					lanmu1=dr["lanmu1"].ToString();
					Lbl_site.Text=lanmu1+" >  职位介绍";
				}
			}
		}
		
		public void Get_info()
		{
			int i;
			string str;
			OleDbCommand cmd;
			OleDbDataReader dr;
			// infoid is required here; a missing or non-digit value sends the browser back.
			if (IsNum(Request.QueryString["infoid"]))
			{
				i=int.Parse(Request.QueryString["infoid"]);
			}
			else
			{
				Response.Write("<script>history.back()</script>");
				conn.Close();
				Response.End();
				return;
			}	
			str="select *  from job where id="+i;
			cmd = new OleDbCommand(str,conn);
			dr = cmd.ExecuteReader();
			if (dr.Read())
			{	
				Zhiwei=dr["zhiwei"].ToString();
				Bumen=dr["bumen"].ToString();
				Renshu=dr["renshu"].ToString();
				Xingzhi=dr["xingzhi"].ToString();
				Xingbie=dr["xingbie"].ToString();
				Address=dr["address"].ToString();
				// Only these two multi-line texts get <br> and &nbsp;; the other fields are output
				// unchanged.
				Yaoqiu=FormatUbb(dr["yaoqiu"].ToString());
				Beizhu=FormatUbb(dr["beizhu"].ToString());
				// Dates are reparsed from their string form using the server culture and shown as
				// yyyy-MM-dd; a value that cannot be parsed, an empty one included, throws
				// FormatException.
				StartDate = Convert.ToDateTime(dr["startdate"].ToString()).ToString("yyyy-MM-dd");;
				OverDate = Convert.ToDateTime(dr["overdate"].ToString()).ToString("yyyy-MM-dd");
			}	
			else
			{
				// An unknown infoid also sends the browser back; the reader and connection are
				// closed first because Response.End stops the request.
				Response.Write("<script>history.back()</script>");
				dr.Close();
				conn.Close();
				Response.End();
			}
		}
		

		
		
		public string FormatUbb(String str)		//ubb过滤代码函数
		{
			str = str.Replace("\r\n","<br>");
			str = str.Replace(" ","&nbsp;");
			return (str);
		}

		/// <summary>
		/// True only for a non-empty string of digits 0-9.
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

/*
 * Shows the job list page: on every request, postbacks included, Page_Load runs Get_Lanmu for the
 * breadcrumb and intro text and Date_Bind for the job list, over one connection opened and closed
 * around them. GetUrl builds a job detail link whose form depends on the UrlRewrite app setting.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.OleDb;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace WebSite {
	public class JobListControl : System.Web.UI.UserControl
	{
		public DataList JobList;
		public Label Lbl_site;
        public Label LblContent;
		OleDbConnection conn;
		public void Page_Load(Object sender, EventArgs e)
		{

			NsConn.Conn c = new NsConn.Conn();
			conn=new OleDbConnection(c.Constr());
			conn.Open();
			// No IsPostBack check, so the list is queried and bound again on each request.
			Get_Lanmu();
			Date_Bind();
			conn.Close();
		}
					
		public void Get_Lanmu()
		{
			int id;
			string sqlstr,menu1="",menu2="";
			OleDbCommand cmd;
			OleDbDataReader dr;
			if (IsNum(Request.QueryString["menuid"]))
			{
				id=int.Parse(Request.QueryString["menuid"]);
				Content_Bind(id);
				sqlstr="select * from lanmu1 where id="+id;
				cmd = new OleDbCommand(sqlstr,conn);
				dr = cmd.ExecuteReader();
				if (dr.Read())
				{	
					menu1=dr["lanmu1"].ToString();			
				}	
			}
			else
			{
				// Closed here because Response.End ends the request by throwing and Page_Load's
				// Close would not run.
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
				menu2=dr["lanmu2"].ToString();
			}
			// If no lanmu2 row matches, the text ends in " > " with nothing after it.
			Lbl_site.Text=menu1+" > "+menu2;
		}
		
		
		public void Date_Bind()
		{
			string str;
			// Within each xuhao value, higher ids come first.
			str = "select * from job order by xuhao,id desc";
			DataSet MyDataset = new DataSet();
			OleDbDataAdapter MyAdapter = new OleDbDataAdapter(str,conn);
			MyAdapter.Fill(MyDataset,"job");
			JobList.DataSource = MyDataset.Tables["job"].DefaultView;
			JobList.DataBind();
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
				// Intro text is set only for rows of type "hrzp"; blank content hides the label.
				if (dr["thetype"].ToString()=="hrzp")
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
		/// UrlRewrite "2" gives a .html path and "1" an .aspx path, e.g. MenuId 5 and Id 12 give
		/// "/hrzpinfo/detail_5_12.html"; any other value falls back to the query-string address.
		/// </summary>
		public string GetUrl(string MenuId,string Id)
		{
			switch (ConfigurationManager.AppSettings["UrlRewrite"].ToString()) // 0 不使用伪静态,1 使用asp.net通配符 2 使用ISAPI RESEWRITE ,
			{
				case "2":
					return "/hrzpinfo/detail_"+MenuId+"_"+Id+".html";
				case "1":
					return "/hrzpinfo/detail_"+MenuId+"_"+Id+".aspx";
			}
			return "/about/index.aspx?menuid="+MenuId+"&type=hrzpinfo&infoid="+Id;
		}
		
		/// <summary>
		/// Unlike the application form's version, this one does not escape &lt; or &gt;; it only
		/// turns \r\n into &lt;br&gt; and spaces into &amp;nbsp;.
		/// </summary>
		public string FormatUbb(String str)		//ubb过滤代码函数
		{
			str = str.Replace("\r\n","<br>");
			str = str.Replace(" ","&nbsp;");
			return (str);
		}

		/// <summary>
		/// Accepts only non-empty strings made of the digits 0-9.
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

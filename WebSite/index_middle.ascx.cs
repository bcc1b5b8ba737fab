/*
 * Fills the home page's middle area through one shared OleDb connection. Page_Load reads the
 * NewsId and News_Num settings and opens the connection. It then fills the introduction and
 * contact labels, the product category list, and the ordinary and recommended news lists, and
 * closes the connection afterwards. The other public helpers return image tags and news or product
 * URLs chosen by the UrlRewrite setting. GetNewsUrl runs its own query on conn, so it needs the
 * connection open when it is called.
 */
namespace WebSite
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Web.Mail;
	using System.Configuration;

	public class index_middle : System.Web.UI.UserControl
	{
		#region 控件
		public System.Web.UI.WebControls.Label Lblaboutus;
		public System.Web.UI.WebControls.Label Lblcontact;
		public System.Web.UI.WebControls.DataList Prodmenulist;
		public System.Web.UI.WebControls.DataList Newslist;
		public System.Web.UI.WebControls.DataList Newslist_tj;
		#endregion
		private System.Data.OleDb.OleDbConnection conn;

		#region 加载数据
		public void Page_Load(object sender, System.EventArgs e)
		{ 
			NsConn.Conn Myconn=new NsConn.Conn();
			conn=new System.Data.OleDb.OleDbConnection(Myconn.Constr());
			
			// Both settings must be integer strings. A missing or non-numeric value throws before
			// the connection is opened.
			int NewsId=int.Parse(System.Configuration.ConfigurationManager.AppSettings["NewsId"].ToString());
			int News_Num=int.Parse(System.Configuration.ConfigurationManager.AppSettings["News_Num"].ToString());
			conn.Open();
			Get_Aboutus();
			Menu_Bind();
			News_Bind(NewsId,News_Num);
            News_Tj_Bind(NewsId);
			
			conn.Close(); 
		}

		#region 获取公司简介
		public void Get_Aboutus()
		{ 
			string SqlStr="select * from webset";
			System.Data.OleDb.OleDbCommand cmd=new System.Data.OleDb.OleDbCommand(SqlStr,conn);
			System.Data.OleDb.OleDbDataReader dr=cmd.ExecuteReader();
			// Only the first webset row is used. With none, both labels keep their markup text.
			if(dr.Read())
			{
				Lblaboutus.Text=ubb(dr["wzintroduct"].ToString());
                Lblcontact.Text=ubb(dr["wzcontact"].ToString());
			}
		}
		#endregion
		
		#region 产品栏目绑定
		public void Menu_Bind()  
		{
			// Sorted by xuhao ascending, then by newest id among rows with the same xuhao.
			string SqlStr="select  * from prod1  order by xuhao,id desc";
			DataSet Ds=new DataSet();
			System.Data.OleDb.OleDbDataAdapter Adp=new System.Data.OleDb.OleDbDataAdapter( SqlStr,conn);
			Adp.Fill(Ds,"prod1");
			Prodmenulist.DataSource=Ds.Tables["prod1"].DefaultView;
			Prodmenulist.DataBind();

		}
		#endregion

		#region 新闻信息
		public void News_Bind(int InforId,int News_Num)
		{
			// A News_Num of zero or less skips the query, so Newslist stays unbound and shows
			// nothing.
			if(News_Num>0)
			{
				// NewsId selects the information category. Only non-recommended rows are capped at
				// News_Num, newest date first, while News_Tj_Bind takes every recommended row with
				// no limit.
				string SqlStr="select top "+News_Num+" * from information where inforid="+InforId+" and  tuijian=false  order by thedate desc,id desc";	
				DataSet Ds=new DataSet();
				System.Data.OleDb.OleDbDataAdapter Adp=new System.Data.OleDb.OleDbDataAdapter( SqlStr,conn);
				Adp.Fill(Ds,"infromation1");
				Newslist.DataSource=(Ds.Tables["infromation1"].DefaultView);
				Newslist.DataBind();
			}
		}
        #endregion

		#region 推荐信息
		public void News_Tj_Bind(int InforId)
		{
			string SqlStr="select  * from information where inforid="+InforId+" and  tuijian=true order by thedate desc,id desc";	
			DataSet Ds=new DataSet();
			System.Data.OleDb.OleDbDataAdapter Adp=new System.Data.OleDb.OleDbDataAdapter( SqlStr,conn);
		    Adp.Fill(Ds,"infromation1");
			Newslist_tj.DataSource=(Ds.Tables["infromation1"].DefaultView);
			Newslist_tj.DataBind();
		}
        #endregion 
		#endregion

		#region 获取图片
		public string getupload(string str)
		{
			// Both tags are 140 pixels wide. A real image gets wider horizontal spacing than the
			// placeholder.
			if(str=="")
			{
				return "<img src=/images/index/noimage.gif width=140 border=0 hspace=5 vspace=1 align=left>";
			}
			else
			{
				return "<img src="+str+" border=0 width=140 hspace=15 vspace=1 align=left valign=middle>";
			}
		}
		#endregion

		#region 获取新闻链接
		public string GetNewsUrl(string Id)
		{
			string urlrewrite=System.Configuration.ConfigurationManager.AppSettings["UrlRewrite"].ToString();
			int NewsId=int.Parse(System.Configuration.ConfigurationManager.AppSettings["NewsId"].ToString());
			// Looks up the section that owns the configured news list to get its lanmu1id. Without
			// that row the link is empty. The query runs again on every call.
			string SqlStr="select * from lanmu2 where id="+NewsId;
			string Lanmu1id;
			System.Data.OleDb.OleDbCommand cmd=new System.Data.OleDb.OleDbCommand(SqlStr,conn);
			System.Data.OleDb.OleDbDataReader dr=cmd.ExecuteReader();
			if(dr.Read())
			{
				Lanmu1id=dr["lanmu1id"].ToString();
			}
			else
			{
				return "";
			}
			// For example, lanmu1id 4 and Id 25 give /articleinfo/detail_4_25.html under "2", the
			// .aspx form under "1", and otherwise
			// /about/index.aspx?menuid=4&type=articleinfo&infoid=25.
			switch(urlrewrite)
			{
				case "2":
					return "/articleinfo/detail_"+Lanmu1id+"_"+Id+".html";
				case "1":
					return "/articleinfo/detail_"+Lanmu1id+"_"+Id+".aspx";
				default:
					return "/about/index.aspx?menuid="+Lanmu1id+"&type=articleinfo&infoid="+Id;
			}
		}
		#endregion

		#region 获取产品链接
		public string GetProdUrl(string Prod1Id,string Prod2Id)
		{
			string urlrewrite=System.Configuration.ConfigurationManager.AppSettings["UrlRewrite"].ToString();
			switch(urlrewrite)
			{
				case "2":
					return "/product"+Prod1Id+"/list"+Prod2Id+".html";
				case "1":
					return "/product"+Prod1Id+"/list"+Prod2Id+".aspx";
				default:
					// Only the query-string form checks Prod2Id. An empty value links to the
					// category and anything else links to the subcategory. The rewritten forms
					// always use both ids, so "3" and "" give /product3/list.html.
					if(Prod2Id=="")
					{
						return "/product/index.aspx?prod1id="+Prod1Id;
					}
					else
					{
						return "/product/index.aspx?prod2id="+Prod2Id;
					}
			}
		}
		#endregion

		#region Ubb处理
		public string ubb(string str)
		{
			// Line breaks become br tags, and each pair of spaces becomes two non-breaking
			// entities so the spacing survives. The text is not HTML-encoded, so markup stored in
			// webset renders as markup.
			str=str.Replace("\r\n","<br>");
			str=str.Replace(" "," ");
			str=str.Replace("  ","&nbsp;&nbsp;");
            return str;

		}

		#endregion
	}

}

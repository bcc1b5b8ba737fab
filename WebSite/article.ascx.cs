/*
 * Renders a paged list of information records for one second-level column chosen from the query
 * string, under a breadcrumb and the column's own intro text. Page_Load opens one connection per
 * request and, on the first request only, calls Get_Lanmu, Tongji and Data_Bind in that order,
 * because each reads ViewState keys the one before it writes ("inforid", then "PageCount"). Pager
 * postbacks reach Page_change or Page_select, which store a new "CurrentPage" and rebind. That
 * rebind runs after Page_Load has closed the connection, which works because OleDbDataAdapter.Fill
 * opens and closes a closed connection itself.
 */
namespace WebSite
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.OleDb;
	using System.Configuration;

	/// <summary>
	///		article 的摘要说明。
	/// </summary>
	public class article : System.Web.UI.UserControl
	{
		public string Article;
		/// <summary>
		/// Rows per page, read from the News_List app setting on every request, including
		/// postbacks, since it is not kept in ViewState.
		/// </summary>
		int PageSize;

		public System.Web.UI.WebControls.DataList DL_Information;
		public System.Web.UI.WebControls.DataList DL_Information_tj;
		public System.Web.UI.WebControls.Label Lbl_site;
		public System.Web.UI.WebControls.Label Lblrecordcount;
		public System.Web.UI.WebControls.Label Lblcurrentpage;
		public System.Web.UI.WebControls.Label LblpageCount;
		public System.Web.UI.WebControls.Label LblContent;
		public System.Web.UI.WebControls.Panel Page_panel;
		public System.Web.UI.WebControls.LinkButton First;
		public System.Web.UI.WebControls.LinkButton Prev;
		public System.Web.UI.WebControls.LinkButton Next;
		public System.Web.UI.WebControls.LinkButton Last;
		public System.Web.UI.WebControls.DropDownList Dp_page;

		private OleDbConnection conn;

		public void Page_Load(object sender, System.EventArgs e)
		{
			NsConn.Conn glcs = new NsConn.Conn();
			conn = new OleDbConnection(glcs.Constr());
			// A missing setting makes ToString throw, and a value of 0 would make the modulo in
			// Tongji divide by zero.
			PageSize = int.Parse(ConfigurationManager.AppSettings["News_List"].ToString());
			conn.Open();
			if (!Page.IsPostBack)
			{
				// The page index is zero-based; Data_Bind shows it plus one.
				this.ViewState["CurrentPage"]=0;
				Get_Lanmu();
				Tongji();
				Data_Bind();
			}
			conn.Close();
		}

		public void Get_Lanmu()
		{
			int id;
			string sql;
			string lanmu1="";
			string lanmu2="";
			// Defaults to 0 so that Tongji and Data_Bind find no rows when no second-level column
			// matches.
			this.ViewState["inforid"]=0;

			OleDbCommand cmd;
			OleDbDataReader dr;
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
				// Response.End stops the request here, so Tongji and Data_Bind never run without a
				// numeric menuid.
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
				// Without lanmuid, the first visible second-level column under menuid is used,
				// ordered by xuhao then id, which is the same row Content_Bind picks.
				sql="select top 1 * from lanmu2 where lanmu1id="+id+" and show=1  order by xuhao,id";
			}
			cmd=new OleDbCommand(sql,conn);
			dr=cmd.ExecuteReader();
			if(dr.Read())
			{
				lanmu2=dr["lanmu2"].ToString();
				// This id becomes the inforid filter for counting and listing records.
				this.ViewState["inforid"]=int.Parse(dr["id"].ToString());
			}

			Lbl_site.Text = lanmu1 + " > " + lanmu2;
		}

		/// <summary>
		/// Shows the chosen column's content only when its thetype is "article". An empty content
		/// hides the label, and any other type leaves the label untouched. A numeric lanmuid
		/// replaces the passed Id.
		/// </summary>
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
				if(dr["thetype"].ToString()=="article")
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

		public void Tongji()
		{
			// Holds the id set by Get_Lanmu, so this method must run after it.
			int Inforid = (int)this.ViewState["inforid"];
			int recordCount;
			int pageCount;
			string sql = "select count(*) as co from information where inforid="+Inforid;
			OleDbCommand cmd=new OleDbCommand(sql,conn);
			OleDbDataReader dr=cmd.ExecuteReader();
			if (dr.Read())
			{
				recordCount=int.Parse(dr["co"].ToString());
			}
			else
			{
				recordCount=0;
			}
			// Ceiling division: 23 records at 10 per page gives 23%10=3, so 2+1=3 pages, while 20
			// gives 2. With 0 records there are 0 pages, the drop-down stays empty and the pager
			// panel is hidden.
			if(recordCount%PageSize==0)
			{
				pageCount=recordCount/PageSize;
			}
			else
			{
				pageCount=recordCount/PageSize+1;
			}

			Dp_page.Items.Clear();
			for(int i=1;i<=pageCount;i++)
			{
				Dp_page.Items.Add(i.ToString());
			}

			this.ViewState["PageCount"]=pageCount;
			this.ViewState["RecordCount"]=recordCount;
			if(pageCount<=1)
			{
				Page_panel.Visible=false;
			}
			Lblrecordcount.Text = recordCount.ToString();
			LblpageCount.Text = pageCount.ToString();
		}

		public void Data_Bind()
		{
			int Inforid = (int)this.ViewState["inforid"];
			int CurrentPage = (int)this.ViewState["CurrentPage"];
			int PageCount = (int)this.ViewState["PageCount"];
			Lblcurrentpage.Text = (CurrentPage+1).ToString();
			// Fill skips startID rows and keeps PageSize of them. Page index 2 at 10 per page
			// returns rows 21–30 in newest-first order.
			int startID = CurrentPage*PageSize;
			string sql="select * from information where inforid="+Inforid+" order by thedate desc";
			DataSet ds = new DataSet();
			OleDbDataAdapter da=new OleDbDataAdapter(sql,conn);
			da.Fill(ds,startID,PageSize,"information");

			DL_Information.DataSource=ds.Tables["information"].DefaultView;
			DL_Information.DataBind();

			First.Enabled =true;
			Prev.Enabled  =true;
			Next.Enabled  =true;
			Last.Enabled  =true;
			// With PageCount 0 or 1 and CurrentPage 0, both checks fire and all four buttons are
			// disabled.
			if(CurrentPage >= PageCount-1)
			{
				Next.Enabled  =false;
				Last.Enabled  =false;
			}
			if(CurrentPage <= 0)
			{
				First.Enabled =false;
				Prev.Enabled  =false;
			}
		}

		/// <summary>
		/// The index is not clamped here; it stays in range only because Data_Bind disables the
		/// buttons at either end.
		/// </summary>
		public void  Page_change(object src,CommandEventArgs e)
		{
			int CurrentPage = (int)this.ViewState["CurrentPage"];
			int PageCount = (int)this.ViewState["PageCount"];
			switch(e.CommandName)
			{
				case "First":
					CurrentPage = 0;break;
				case "Prev":
					CurrentPage--;break;
				case "Next":
					CurrentPage++;break;
				case "Last": 
					CurrentPage = PageCount-1;break;
			}
			// Moves the drop-down to the new 1-based page number so it matches the list.
			Dp_page.SelectedIndex =Dp_page.Items.IndexOf(Dp_page.Items.FindByValue((CurrentPage+1).ToString()));
			this.ViewState["CurrentPage"]=CurrentPage;
			this.Data_Bind();
		}
		public void Page_select(object src, System.EventArgs e)
		{
			// Drop-down values are the 1-based page numbers Tongji added, so one is subtracted.
			int CurrentPage = int.Parse(Dp_page.SelectedItem.Value)-1;
			this.ViewState["CurrentPage"]=CurrentPage;
			this.Data_Bind();
		}
		public string getupload(String str)
		{
			if(str=="")
			{
				return "";
			}
			else
			{
				// A non-empty path becomes a left-floated image 140 pixels wide.
				return "<img src="+str+" border=0 width=140 hspace=10 vspace=1 align=left valign=middle>";
			}
		}
		
		public string GetUrl(string MenuId,string Id)
		{
			// "2" gives .html links and "1" gives .aspx links. For example, MenuId "5" and Id "12"
			// under "2" give /articleinfo/detail_5_12.html. Any other value falls through to the
			// query-string URL.
			switch (ConfigurationManager.AppSettings["UrlRewrite"].ToString())
			{
			case "2":
				return "/articleinfo/detail_" + MenuId + "_" + Id + ".html";
			case "1":
				return "/articleinfo/detail_" + MenuId + "_" + Id + ".aspx";
			}
			return "/about/index.aspx?menuid="+MenuId+"&type=articleinfo&infoid="+Id;
		}
		public bool GetBool(String Str)
		{
			// Only the exact string "0" is false, so "", null or "00" return true.
			if(Str=="0")
			{
				return false;
			}
			else
			{
				return true;
			}
		}
		public string FormatUbb(string str)
		{
			str=str.Replace("\r\n","<br>");
      str=str.Replace(" "," ");
			// Each space becomes two &nbsp; entities, after CRLF pairs have become <br>.
			str=str.Replace(" ","&nbsp;&nbsp;");
			return str;
		}
		/// <summary>
		/// Accepts only non-empty runs of ASCII digits: "12" passes, while "-1", "1.5" and " 3"
		/// fail. A very long digit string still passes and then makes int.Parse throw.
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

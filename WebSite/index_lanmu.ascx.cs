/*
 * Builds the side menu for a section page. Page_Load opens one OleDb connection, and menu_Bind,
 * Show_LanmuImage and Get_LanmuAd all use it before Page_Load closes it, so those helpers only
 * work while it is open. menu_Bind binds the visible sub-items of the section named by the numeric
 * menuid query value. When there are too few, it falls back to a configured public section or to a
 * product menu control. Item_Bound then builds each item's link from the UrlRewrite setting.
 */
namespace WebSite
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Web.Mail;

	public class lanmu_menu : System.Web.UI.UserControl
	{
		public System.Web.UI.WebControls.DataList DL_Menu;
		public System.Web.UI.WebControls.Panel Panel_menu;
		public System.Web.UI.WebControls.PlaceHolder holder;
		public System.Web.UI.WebControls.Image Lanmu_Image;
		public System.Web.UI.WebControls.Label LanmuAd;


		private System.Data.OleDb.OleDbConnection conn;

		public void Page_Load(object sender, System.EventArgs e)
		{ 
			NsConn.Conn Myconn=new NsConn.Conn();
			conn=new System.Data.OleDb.OleDbConnection(Myconn.Constr());
			conn.Open();
			menu_Bind();

			conn.Close(); 
		}
		public void menu_Bind()  
		{
			// IsNum accepts only non-empty runs of ASCII digits, so a missing or non-numeric
			// menuid renders no menu, image or ad at all. A digit string too long for int still
			// makes int.Parse throw.
			if(IsNum(Request.QueryString["menuid"]))
			{
				int menuid=int.Parse(Request.QueryString["menuid"]);
				string SqlStr="select * from lanmu2 where lanmu1id="+menuid+" and show=1 order by xuhao,id";

				DataSet Ds=new DataSet();
				System.Data.OleDb.OleDbDataAdapter Adp=new System.Data.OleDb.OleDbDataAdapter( SqlStr,conn);
				Adp.Fill(Ds,"lanmu2");

				// Only more than one row counts as a real submenu. With zero or one visible
				// sub-item the fallback below runs instead.
				if(Ds.Tables["lanmu2"].Rows.Count>1)
				{	
					DL_Menu.DataSource=Ds.Tables["lanmu2"].DefaultView;
					DL_Menu.DataBind();
				}
				else if(System.Configuration.ConfigurationManager.AppSettings["Public_Lanmu"].ToString()!="")
				{
					switch(System.Configuration.ConfigurationManager.AppSettings["Public_Lanmu_Type"].ToString())
					{
						case "normal":
							// menuid is overwritten here, so Show_LanmuImage below shows the
							// public section's image, not the requested one.
							menuid=int.Parse(System.Configuration.ConfigurationManager.AppSettings["Public_Lanmu"].ToString());
							SqlStr="select * from lanmu2 where lanmu1id="+menuid+" and show=1 order by xuhao,id";
							Adp=new System.Data.OleDb.OleDbDataAdapter( SqlStr,conn);
							// The old table is removed first, because a second Fill into the same
							// "lanmu2" table would add the new rows to the old ones.
							Ds.Tables.Remove("lanmu2");
							Adp.Fill(Ds,"lanmu2");
							DL_Menu.DataSource=Ds.Tables["lanmu2"].DefaultView;
							DL_Menu.DataBind();
							break;
						case "product":
							// Hides the normal menu and adds the product menu user control to the
							// placeholder instead. In this branch menuid stays the requested
							// section.
							Panel_menu.Visible=false;
							System.Web.UI.UserControl uc=(System.Web.UI.UserControl)this.Page.LoadControl("/product/product_menu.ascx");
							this.holder.Controls.Add(uc);
							break;
					}
				}
				Show_LanmuImage(menuid);//显示栏目图片
				Get_LanmuAd();//栏目广告
			}
		}
		public void Show_LanmuImage(int Menuid)
		{ 
			string SqlStr="select * from lanmu1 where id="+Menuid;
			System.Data.OleDb.OleDbCommand cmd=new System.Data.OleDb.OleDbCommand(SqlStr,conn);
			System.Data.OleDb.OleDbDataReader dr=cmd.ExecuteReader();
			if(dr.Read())
			{
				// An empty lanmu_image leaves the Image URL as the markup set it.
				if(dr["lanmu_image"].ToString()!="")
				{
					this.Lanmu_Image.ImageUrl="/images/lanmu/"+dr["lanmu_image"].ToString();
				}
			}
			dr.Close();
		}
		public void Get_LanmuAd()
		{
			string SqlStr="select top 1 * from webset";
			System.Data.OleDb.OleDbCommand cmd=new System.Data.OleDb.OleDbCommand(SqlStr,conn);
			System.Data.OleDb.OleDbDataReader dr=cmd.ExecuteReader();
			if(dr.Read())
			{
				// An empty ad text hides the label. With no webset row at all, the label is left
				// untouched.
				if(dr["lanmuad"].ToString()!="")
				{
					LanmuAd.Text=dr["lanmuad"].ToString();
				}
				else
				{
					LanmuAd.Visible=false;
				}
			}
			dr.Close();
		}
		public void Item_Bound(object src,DataListItemEventArgs e)
		{
			// Only data rows carry the link labels, so header, footer and separator items are
			// skipped.
			if(e.Item.ItemType==ListItemType.Item || e.Item.ItemType==ListItemType.AlternatingItem)
			{
				string urlrewrite=System.Configuration.ConfigurationManager.AppSettings["UrlRewrite"].ToString();
				Label Lb_Type=(Label) e.Item.FindControl("Lb_Type");
				Label Lb_id=(Label) e.Item.FindControl("Lb_id");
				Label Lb_lanmu1id=(Label) e.Item.FindControl("Lb_lanmu1id");
				HyperLink Link=(HyperLink) e.Item.FindControl("Link");
				// For example, type x, lanmu1id 3 and id 7 give /x/about_3_7.html under "2", the
				// same path ending .aspx under "1", and the query-string form otherwise.
				switch(urlrewrite)
				{
					case "2":
						Link.NavigateUrl="/"+Lb_Type.Text+"/about_"+Lb_lanmu1id.Text+"_"+Lb_id.Text+".html";
						break;
					case "1":
						Link.NavigateUrl="/"+Lb_Type.Text+"/about_"+Lb_lanmu1id.Text+"_"+Lb_id.Text+".aspx";
						break;
					default:
						Link.NavigateUrl="/about/index.aspx?menuid="+Lb_lanmu1id.Text+"&type="+Lb_Type.Text+"&lanmuid="+Lb_id.Text;
						break;
				}

			}
		}
		/// <summary>
		/// Null and empty strings return false, as does any sign, space or decimal point. For
		/// example, "12" is true while "-1" and "1 " are false.
		/// </summary>
		public bool IsNum(string str)
		{
			string txt="0123456789";
			if(str==""|| str==null)
				return false;
			for(int i=0;i<str.Length;i++)
			{
				if(txt.IndexOf(str[i])==-1)
				{
					return false;
				}
			}
			return true;
		}
	}

}

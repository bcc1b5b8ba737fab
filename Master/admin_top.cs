/*
 * Top bar of the admin frames. It shows the signed-in administrator's name from the admin cookie.
 * Logging out expires that cookie and sends the whole parent frame set back to login.aspx.
 */
using System; 
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Master
{
	/// <summary>
	/// admin_top 的摘要说明。
	/// </summary>
	public class admin_top : System.Web.UI.Page
	{
		public Label LblCopyRight;
	    public System.Web.UI.WebControls.Label AdminName;
		public void Page_Load(Object src, EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				// On first load the master value of the admin cookie fills AdminName. Without the
				// cookie the label is left as it is.
				if (Request.Cookies["selnoliaadmin"]!=null)
				{
					AdminName.Text=Request.Cookies["selnoliaadmin"].Values["master"].ToString();
				}
			}
		}
		
		public void lbt_Click(Object src, EventArgs e)
		{
			HttpCookie myCookie=new HttpCookie("selnoliaadmin");
			// An expiry date in the past makes the browser drop the cookie, which ends the admin
			// login.
			myCookie.Expires=DateTime.Now.AddDays(-5);
			Response.AppendCookie(myCookie);
			Response.Write("<script language=javascript>parent.location.href='login.aspx'</script>");
			Response.End();
		}

	}
}

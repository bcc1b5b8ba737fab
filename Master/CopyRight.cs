/*
 * Puts a fixed footer into the label on the first request only: a bold white HTML link carrying
 * the version caption, followed by a line break.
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
	/// CopyRight 的摘要说明。
	/// </summary>
	public class CopyRight : System.Web.UI.Page
	{
		public Label LblCopyRight,AdminName;
		public void Page_Load(Object src, EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				LblCopyRight.Text="<a href=http://www.valsalia.example  target=blank style='color:#ffffff;font-size:12px;font-weight:bold;text-decoration:none'>valsalia 2.0系统</a><BR>";
			}
		}
		
	}
}

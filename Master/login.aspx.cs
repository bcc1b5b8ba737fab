/*
 * Handles the admin login form. validate_login calls Check_User, which first checks the typed
 * verification code against Session["code"], then looks up the login table using the lowercased
 * username and the password passed through JiaMi.Jiami. A match writes the "selnoliaadmin" cookie
 * and redirects to index.aspx. A failed code or credential check alerts and returns to the login
 * page, each time ending the response.
 */
using System;
using System.Data.OleDb;
using System.Web;
using System.Web.Security;
using System.Web.Caching;
using NsConn;
using NsJiaMi;

namespace Master
{
	#region 选项登陆-master/login.aspx
	
	public class login : System.Web.UI.Page
	{
		public System.Web.UI.WebControls.TextBox Strusername;
		public System.Web.UI.WebControls.TextBox Strpassword;
		public System.Web.UI.WebControls.TextBox Strvalidatecode;
	
		public void Page_Load(Object src,EventArgs e)
		{
			if ( ! this.Page.IsPostBack)
			{
			}
		}
		public void validate_login(Object Src,EventArgs e)
		{
			Check_User();
		}
		public void Check_User()
		{
			JiaMi jiami=new JiaMi();
			string admin=(Strusername.Text).ToLower();
			string password=jiami.Jiami(Strpassword.Text);
			// The input is lowercased before the comparison, so a code stored in Session with
			// uppercase letters could never match.
			string yzm=Strvalidatecode.Text.ToLower();
			if(Session["code"]!=null)
			{
				if(yzm!=Session["code"].ToString())
				{
					// The code is removed both on a mismatch and before the lookup, so each code
					// serves at most one attempt.
					Session.Remove("code");
					Response.Write("<script language=javascript>alert('验证码错误!');</script>");
					Response.Write("<script language=javascript>location.href='/master/login.aspx';</script>");
					Response.End();
				}
			}
			else
			{
				// With no code in Session, for example after the session has expired, the user
				// goes straight back to the login form.
				Response.Redirect("/master/login.aspx" );
				Response.End();
			}
			Session.Remove("code");
			string strSQL="select *  from  login where username=? and loginpass=?";
			OleDbConnection Connection = new OleDbConnection(new NsConn.Conn().Constr());
			Connection.Open();
			OleDbCommand myComm = new OleDbCommand(strSQL,Connection);
			myComm.Parameters.AddWithValue("?",admin);
			myComm.Parameters.AddWithValue("?",password==null?"":password);
			OleDbDataReader myread=myComm.ExecuteReader();
			if (myread.Read())
			{
				// The cookie carries the name and Jiami(admin). It sets no Expires, so the browser
				// keeps it only for its session.
				HttpCookie myCookie = new HttpCookie("selnoliaadmin");
				myCookie.Values.Add("master",admin);
				myCookie.Values.Add("login",jiami.Jiami(admin));
				Response.AppendCookie( myCookie );
				myread.Close();
				Connection.Close();
				Response.Redirect("/master/index.aspx");
				Response.End();
			}
			else
			{
				myread.Close();
				Connection.Close();
				Response.Write("<script language=javascript>alert('用户名或密码错误!');location.href='/master/login.aspx';</script>");
				Response.End();

			}
			myread.Close();
			Connection.Close();						
		}		
	}

	#endregion
}

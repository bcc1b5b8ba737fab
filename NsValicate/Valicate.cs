using System;
using System.Configuration;
using System.Web;
using NsJiaMi;

namespace NsValicate
{
	/// <summary>
	/// 管理员登录验证与授权验证
	/// </summary>
	public class Valicate
	{
		/// <summary>
		/// Passes when the cookie that login.aspx sets holds master and a login equal to
		/// Jiami(master); otherwise the top window (admin pages run in frames) goes to the login page.
		/// </summary>
		public void LoginCheck()
		{
			HttpContext context = HttpContext.Current;
			HttpCookie cookie = context.Request.Cookies["selnoliaadmin"];
			if (cookie == null || cookie.Values["master"] == null || cookie.Values["login"] == null
				|| cookie.Values["login"] != new JiaMi().Jiami(cookie.Values["master"]))
			{
				context.Response.Write("<script language=javascript>top.location.href='/master/login.aspx';</script>");
				context.Response.End();
			}
		}

		/// <summary>
		/// The licence check: the WebVersion's token while ValicateCode equals
		/// Jiami(KeyCode + WebVersion) and today is not after the date Valicate; otherwise "".
		/// </summary>
		public string ValidateCheck()
		{
			string version = ConfigurationManager.AppSettings["WebVersion"];
			string token;
			switch (version)
			{
				case "0":
					token = "cf1031391588de1e5de3e7d1069212097dc81";
					break;
				case "1":
					token = "968b147d5cf110d5117e74f8b41da964e85";
					break;
				default:
					return "";
			}
			DateTime until;
			if (ConfigurationManager.AppSettings["ValicateCode"] == new JiaMi().Jiami(ConfigurationManager.AppSettings["KeyCode"] + version)
				&& DateTime.TryParse(ConfigurationManager.AppSettings["Valicate"], out until) && DateTime.Today <= until)
			{
				return token;
			}
			return "";
		}
	}
}

using System.Web.Security;

namespace NsJiaMi
{
	/// <summary>
	/// 加密：the one-way hash of stored passwords and of the admin cookie's login value.
	/// </summary>
	public class JiaMi
	{
		public string Jiami(string str)
		{
			return FormsAuthentication.HashPasswordForStoringInConfigFile(str, "MD5");
		}
	}
}

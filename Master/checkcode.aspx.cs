using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Master
{
	/// <summary>
	/// 验证码：draws a random code into a PNG for the login form and keeps it, lower-case, in
	/// Session["code"], which login.aspx compares.
	/// </summary>
	public class checkcode : System.Web.UI.Page
	{
		public void Page_Load(Object src, EventArgs e)
		{
			string chars = "ABCDEFGHJKLMNPQRSTUVWXYZ23456789";
			Random random = new Random();
			string code = "";
			for (int i = 0; i < 4; i++)
			{
				code += chars[random.Next(chars.Length)];
			}
			Session["code"] = code.ToLower();

			using (Bitmap image = new Bitmap(60, 22))
			using (Graphics g = Graphics.FromImage(image))
			using (Font font = new Font(FontFamily.GenericSansSerif, 12, FontStyle.Bold))
			using (MemoryStream stream = new MemoryStream())
			{
				g.Clear(Color.White);
				g.DrawString(code, font, Brushes.DarkBlue, 4, 2);
				image.Save(stream, ImageFormat.Png);
				Response.ContentType = "image/png";
				Response.BinaryWrite(stream.ToArray());
			}
		}
	}
}

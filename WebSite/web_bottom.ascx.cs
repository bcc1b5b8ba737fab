/*
 * Fills the footer's link dropdown from the Hyperlink table on every request, postbacks included,
 * and puts a fixed prompt item at the top.
 */
namespace WebSite
{
	using System;
	using System.Data;
	using System.Data.OleDb;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;

	/// <summary>
	///		web_bottom 的摘要说明。
	/// </summary>
	public class web_bottom : System.Web.UI.UserControl
	{
		public DropDownList Hyperlink;
		private OleDbConnection conn;

		public void Page_Load(object sender, System.EventArgs e)
		{
            NsConn.Conn c = new NsConn.Conn();

            conn = new OleDbConnection(c.Constr());
            conn.Open();

            Data_Bind();

            conn.Close();

		}

		/// <summary>
		/// Rows are listed by xuhao, highest first.
		/// </summary>
		public void Data_Bind() 
		{
			DataSet MyDs = new DataSet();
			string sql = "select * from Hyperlink order by xuhao desc";
			OleDbDataAdapter MyDa = new OleDbDataAdapter(sql, conn);
			MyDa.Fill(MyDs,"Hyperlink");
			Hyperlink.DataSource = MyDs.Tables["Hyperlink"].DefaultView;
			Hyperlink.DataBind();
            // Inserted after DataBind, because binding replaces the item list. The empty value
            // lets a choice of the prompt be told apart from a real link.
            Hyperlink.Items.Insert(0, new ListItem("===友情链接===", ""));
		}

		/// <summary>
		/// Converts CRLF to &lt;br&gt; and the marked space character to &amp;nbsp; for HTML
		/// display.
		/// </summary>
		public string ubb(string str)
		{
			str = str.Replace( "\r\n","<br>");
			str = str.Replace( " ","&nbsp;");//这里是全角数字空格
			return str;
		}

		#region 是否为数字型
		/// <summary>
		/// True only for a non-empty string of the digits 0–9.
		/// </summary>
		public bool IsNum(string str)
		{
			string tmp="0123456789";
			int i;
			if (str==""||str==null) return false;
			for (i=0;i<str.Length;i++)
			{
				if (tmp.IndexOf(str[i])==-1)
				{
					return false;
				}
			}
			return true;
		}
		#endregion
	}
}

/*
 * Edits the content text of one lanmu2 row, chosen by the id query value. Data_Bind fills the
 * heading label and the text box on first load, and Data_Update writes the text box back to the
 * row.
 */
namespace Master
{
	using System;
	using System.Data.OleDb;
	using NsValicate;

	public class lanmu_3 : System.Web.UI.Page
	{

		public System.Web.UI.WebControls.TextBox Content;
		public System.Web.UI.WebControls.Label lbl;
		public System.Web.UI.WebControls.DropDownList DLlanmu1;

		public void Page_Load(object src, EventArgs e)
		{
			//验证与登陆信息
			NsValicate.Valicate cls_open = new NsValicate.Valicate();
			cls_open.LoginCheck();
			if (!Page.IsPostBack)
			{
				string Open_Str = cls_open.ValidateCheck();

				Data_Bind();
			}
		}
		public void Data_Update(object src, EventArgs e)
		{
			OleDbConnection conn = new OleDbConnection(new NsConn.Conn().Constr());
			// The id is parsed from the query string on each submit, and int.Parse throws on a
			// missing or non-numeric value.
			int id = int.Parse(Request.QueryString["id"]);
			string content = Content.Text;

			string strSql;
			// OleDb binds "?" placeholders by position. The parameter name given below plays no
			// part in binding.
			strSql = "update  lanmu2  set content=? where id=" + id;
			OleDbCommand comm = new OleDbCommand(strSql, conn);
			comm.Parameters.AddWithValue("@content", content);
			comm.Connection.Open();
			comm.ExecuteNonQuery();
			comm.Connection.Close();
			conn.Close();

			Response.Write("<script language=javascript>alert('提交成功')</script>");

		}

		public void Data_Bind()
		{
			OleDbConnection conn = new OleDbConnection(new NsConn.Conn().Constr());
			int id = int.Parse(Request.QueryString["id"]);
			string strSql;
			strSql = "select * from lanmu2 where id=" + id;

			OleDbCommand comm = new OleDbCommand(strSql, conn);
			comm.Connection.Open();
			OleDbDataReader dr_read = comm.ExecuteReader();

			if (dr_read.Read())
			{
				// The lanmu1 name comes from the query string and the lanmu2 name from the row.
				// Both are HTML-encoded before going into the label.
				lbl.Text = "当前栏目:" + System.Web.HttpUtility.HtmlEncode(Request.QueryString["lanmu1"]) + " &gt;&gt; " + System.Web.HttpUtility.HtmlEncode(dr_read["lanmu2"].ToString());
				Content.Text = dr_read["content"].ToString();
			}
			comm.Connection.Close();
			conn.Close();
		}

	}

}

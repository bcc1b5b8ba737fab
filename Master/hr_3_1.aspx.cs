/*
 * Shows the jianli field of one hr row, chosen by the query-string id, in Lbl_1 for a logged-in
 * administrator; a non-numeric id or a missing row sends the browser back.
 */
using System;
using System.Data.OleDb;
using NsValicate;
using NsConn;
using System.Web.UI.WebControls;
namespace Master
{
	public class hr_3_1 : System.Web.UI.Page
	{
		private OleDbConnection conn;
		#region Page_Load
		public void Page_Load(Object src,EventArgs e)
		{
			Valicate valicate=new Valicate();
			valicate.LoginCheck();
			if (! this.Page.IsPostBack)
			{
				string adminname=valicate.ValidateCheck();//获得管理员名称
				Data_Bind();
			}
		}
		#endregion

		#region Data_Bind
		public void Data_Bind()
		{
			//将数据显示到表单中
			int id;
			// Only an all-digit id is parsed and put into the SQL.
			if (IsNum(Request.QueryString["id"]))
			{
				id=int.Parse(Request.QueryString["id"]);
			}
			else
			{
				Response.Write("<script>history.back()</script>");
				Response.End();
				return;
			}
			string sql="select * from hr where id="+id;
			//连接数据库
			conn=new OleDbConnection(new NsConn.Conn().Constr());
			conn.Open();
			OleDbCommand cmd=new OleDbCommand(sql,conn);
			OleDbDataReader dr=cmd.ExecuteReader();
			if (dr.Read())
			{
				Lbl_1.Text=dr["jianli"].ToString();				
				// The connection is closed in both branches, because Response.End in the else
				// branch stops the request.
				conn.Close();
			}
			else
			{
				conn.Close();
				Response.Write("<script>history.back()</script>");
				Response.End();
			}
		}
		#endregion

		#region IsNum
		public bool IsNum(string str)
		{
			//是否为数字
			string ValidString="0123456789";
			// A null or missing id becomes "" and returns false.
			string ts=(str==null?"":str).ToLower();
			if (ts=="")
				return false;
			for (int i=0;i<ts.Length;i++)
			{
				if (ValidString.IndexOf(ts[i])==-1)
				{
					return false;
				}
			}
			return true;

		}
		#endregion



		public Label Lbl_1;
	}
}

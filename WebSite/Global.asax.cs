/*
 * Opens its own OleDb connection once per new session, inserts the client address and the current
 * server time, and closes the connection.
 */
namespace WebSite
{
	using System;
	using System.Data.OleDb;
	using System.Web;

	/// <summary>
	/// 访问记录：每个访客的会话开始时，把访客地址和时间写入 ip 表（后台 tongji、iplist 统计此表）。
	/// </summary>
	public class Global : System.Web.HttpApplication
	{
		public void Session_Start(object sender, EventArgs e)
		{
			NsConn.Conn c = new NsConn.Conn();
			OleDbConnection conn = new OleDbConnection(c.Constr());
			conn.Open();
			// OleDb binds ? placeholders by position, so the AddWithValue calls must stay in
			// column order; the @ names are ignored.
			OleDbCommand cmd = new OleDbCommand("insert into ip(ip,thedate) values(?,?)", conn);
			cmd.Parameters.AddWithValue("@ip", Request.UserHostAddress);
			cmd.Parameters.AddWithValue("@thedate", DateTime.Now);
			cmd.ExecuteNonQuery();
			conn.Close();
		}
	}
}

/*
 * Turns the cart named by the order cookie into a placed order. Page_Load sends visitors without
 * that cookie back to order.aspx. On submit, the page requires a name and phone number, inserts an
 * orders row built from the form fields, and marks the cart's orderlist rows valid. It then
 * expires the cookie and redirects to the view of that order id.
 */
namespace WebSite
{
	using System;
	using System.Web.UI.WebControls;

	//填写订购人信息-product/order_1.aspx
	public class order_checkout : System.Web.UI.Page
	{
		#region 控件
		public System.Web.UI.WebControls.TextBox name;
		public System.Web.UI.WebControls.TextBox tel;
		public System.Web.UI.WebControls.TextBox cercode;
		public System.Web.UI.WebControls.TextBox province;
		public System.Web.UI.WebControls.TextBox city;
		public System.Web.UI.WebControls.TextBox email;
		public System.Web.UI.WebControls.TextBox postcode;
		public System.Web.UI.WebControls.TextBox address;
		public System.Web.UI.WebControls.TextBox beizhu;
		public System.Web.UI.WebControls.Label LblError;
		public System.Web.UI.WebControls.Button Submit;
		#endregion

		#region 加载数据
		public void Page_Load(object sender, System.EventArgs e)
		{
			//没有购物车时返回购物车
			if(Request.Cookies["order"]==null)
			{
				Response.Redirect("order.aspx");
			}
		}
		#endregion

		#region 提交订单
		public void Submit_Order(object src,EventArgs e)
		{
			// Trim makes input that is only whitespace count as empty.
			if(name.Text.Trim()=="" || tel.Text.Trim()=="")
			{
				LblError.Text="<font color=#ff0000>提示：</font>请填写姓名和联系电话";
				return;
			}
			// The cookie value is the order id for both the orders insert and the orderlist
			// update, and it becomes the query string of the redirect.
			string orderid=Request.Cookies["order"].Value;
			NsConn.Conn Myconn=new NsConn.Conn();
			System.Data.OleDb.OleDbConnection conn=new System.Data.OleDb.OleDbConnection(Myconn.Constr());
			conn.Open();
			string SqlStr="insert into orders(orderid,name,tel,cercode,province,city,email,postcode,address,beizhu,sendexpense,thedate) values(?,?,?,?,?,?,?,?,?,?,0,?)";
			System.Data.OleDb.OleDbCommand MyCmd=new System.Data.OleDb.OleDbCommand(SqlStr,conn);
			MyCmd.Parameters.AddWithValue("@orderid",orderid);
			// The ? markers bind by position, so this array must list the boxes in the same order
			// as the columns in SqlStr. The names built from tb.ID are only labels. sendexpense is
			// always 0 in the SQL.
			foreach(TextBox tb in new TextBox[]{name,tel,cercode,province,city,email,postcode,address,beizhu})
			{
				MyCmd.Parameters.AddWithValue("@"+tb.ID,tb.Text.Trim());
			}
			MyCmd.Parameters.AddWithValue("@thedate",DateTime.Now);
			MyCmd.ExecuteNonQuery();

			//确认后的订购项不再被清除
			MyCmd=new System.Data.OleDb.OleDbCommand("update orderlist set validate=true where orderid=?",conn);
			MyCmd.Parameters.AddWithValue("@orderid",orderid);
			MyCmd.ExecuteNonQuery();
			conn.Close();

			// An expiry date in the past makes the browser drop the cookie, so a later visit to
			// this page is sent back to order.aspx.
			Response.Cookies["order"].Expires=DateTime.Now.AddDays(-1);
			Response.Redirect("orderview.aspx?orderid="+orderid);
		}
		#endregion
	}

}

/*
 * Runs the shopping cart page. On first load it purges stale unconfirmed lines and makes sure the
 * browser holds an "order" cookie whose value identifies the cart. It then adds the product from
 * the prodid query value, if present, and binds the cart lines and total. Every cart query filters
 * orderlist by that cookie value, so the cookie must exist before Data_Bind, Add_orderlist or
 * Clear_Car run. Each method opens and closes the connection itself, except Add_orderlist, which
 * runs on the connection Get_Prod opened. The delete, quantity and clear handlers change rows,
 * then reload order.aspx by script and end the response.
 */
namespace WebSite
{
	using System;
	using System.Collections;
	using System.Configuration;
	using System.Data;
	using System.Linq;
	using System.Web;
	using System.Web.Security;
	using System.Web.UI;
	using System.Web.UI.HtmlControls;
	using System.Web.UI.WebControls;
	using System.Web.UI.WebControls.WebParts;

	public class order : System.Web.UI.Page
	{
		#region 控件
		public System.Web.UI.WebControls.Label LblTongji;
		public System.Web.UI.WebControls.Panel Panel1;
		public System.Web.UI.WebControls.Panel Panel2;
		public System.Web.UI.WebControls.DataList DL_1;
		public System.Web.UI.WebControls.Button ClearCar;
		#endregion


		#region 参数

		private System.Data.OleDb.OleDbConnection conn;
		/// <summary>
		/// One counter is shared by all requests in the process and starts again at 10 when the
		/// application restarts. It is appended to the cookie timestamp so that two carts created
		/// in the same second get different ids.
		/// </summary>
		public static int OrderId_hz=10;

		#endregion

		#region 加载数据
		public void Page_Load(object sender, System.EventArgs e)
		{ 
			NsConn.Conn Myconn=new NsConn.Conn();
			conn=new System.Data.OleDb.OleDbConnection(Myconn.Constr());

			// DbType "0" selects the Access form of the purge, and any other value selects the SQL
			// Server form.
			string dbtype=System.Configuration.ConfigurationManager.AppSettings["DbType"].ToString();
			if(!IsPostBack)
			{
				if(dbtype=="0")
				{
					Access_Delte();
				}
				else
				{
				    Mssql_Delte();
				}
				#region 判断cookie是否存在，如不存在，建立
				// A new cart id is made only when the request carries no order cookie. An existing
				// cart keeps its id until the cookie expires.
				if(Request.Cookies["order"]==null)
				{
					//每次访问加一个
					int hz=System.Threading.Interlocked.Increment(ref OrderId_hz);

					//判断是否支持Cookie功能
					if(Request.Browser.Cookies==false)
					{
						Response.Write("<script>alert('对不起，此功能需要浏览器开启Cookie功能')</script>");
						// Response.End stops the page here, so nothing below runs for a browser
						// without cookie support.
						Response.End();
					}
					else
					{
						//定义cookie
						HttpCookie MyCookie=new HttpCookie("order");
						//设定cookie的生存时间
						TimeSpan MyTime=new TimeSpan(0,1,0,0);//一小时
						// The cookie lasts one hour, after which the next visit starts a new,
						// empty cart. Its value is the 14-digit yyyyMMddHHmmss time followed by
						// the counter, so counter 11 gives a 16-digit id.
						MyCookie.Expires=DateTime.Now.Add(MyTime);

						//设定cookie
						MyCookie.Value=System.DateTime.Now.ToString("yyyyMMddHHmmss")+hz.ToString();
						//发送cookie
						Response.AppendCookie(MyCookie);
						// Adding the cookie to Request.Cookies too lets the methods below read
						// Request.Cookies["order"] during this same request. Without it, the first
						// visit would find no cookie.
						Request.Cookies.Add(MyCookie);
					}
				}
				#endregion
				// Get_Prod runs before Data_Bind, so a newly added line already appears in the
				// listed rows and in the total.
				if(IsNum(Request.QueryString["prodid"]))
				{
					Get_Prod();	
				}
				Data_Bind();
			}

			
		}
		#endregion
		//绑定数据
		#region 数据绑定
		public void Data_Bind()
		{
			// Get_Total fills LblTongji first. A sum over no rows comes back as null and shows as
			// empty text, so CreateTable overwrites it with "0" for an empty cart.
			Get_Total();
			DL_1.DataSource = CreateTable();
			DL_1.DataBind();
		}

		private ICollection CreateTable()
		{
			// These are the settings for a non-empty cart. Panel1 appears, and Panel2 is hidden,
			// only when no rows are found.
			Panel1.Visible=false;
			ClearCar.Attributes.Add("onclick","return confirm('确定清除所有订购产品吗？')");
			string orderid=Request.Cookies["order"].Value;
			// OleDb binds by position, so each ? takes the parameter values in the order they are
			// added, whatever their names. Only lines with state false are listed.
			string SqlStr="select * from orderlist where orderid=? and state=false";
			conn.Open();
			System.Data.OleDb.OleDbCommand MyCmd=new System.Data.OleDb.OleDbCommand(SqlStr,conn);
			MyCmd.Parameters.AddWithValue("@orderid",orderid);

			DataSet ds = new DataSet();
			System.Data.OleDb.OleDbDataAdapter da=new System.Data.OleDb.OleDbDataAdapter(MyCmd);
			da.Fill(ds, "orderlist");
			conn.Close();
			if(ds.Tables["orderlist"].Rows.Count==0)
			{
				Panel1.Visible=true;
				Panel2.Visible=false;
				LblTongji.Text="0";
			}
            return ds.Tables["orderlist"].DefaultView;
		}
		#endregion
		#region 获取总金额
		public void Get_Total()
		{
			string orderid=Request.Cookies["order"].Value;
			string SqlStr="select sum(tongji) as Tj from orderlist where orderid=? and state=false";
			conn.Open();
			System.Data.OleDb.OleDbCommand MyCmd=new System.Data.OleDb.OleDbCommand(SqlStr,conn);
			MyCmd.Parameters.AddWithValue("@orderid",orderid);

			System.Data.OleDb.OleDbDataReader dr=MyCmd.ExecuteReader();
			if(dr.Read())
			{
				LblTongji.Text=dr["Tj"].ToString();
			}
			else
			{
				LblTongji.Text="无记录";
			}
			conn.Close();

		}
		#endregion
		#region 获取购物信息
		public void Get_Prod()
		{
			// Page_Load has already checked that the value is all digits, but a value too large
			// for int still throws here.
			int pid=int.Parse(Request.QueryString["prodid"]);
			string SqlStr="select * from product where id="+pid+"";
			conn.Open();
			System.Data.OleDb.OleDbCommand MyCmd=new System.Data.OleDb.OleDbCommand(SqlStr,conn);

			System.Data.OleDb.OleDbDataReader dr=MyCmd.ExecuteReader();
			if(dr.Read())
			{
				int PdId=int.Parse(dr["id"].ToString());
				string Pdname=dr["name"].ToString();
				string Pdxinghao=dr["xinghao"].ToString(); 
				// The price is parsed as an int, so a stored price with a fractional part throws,
				// and every total on this page is a whole number.
				int price=int.Parse(dr["price"].ToString());
				int Number=1;
				// Add_orderlist runs on the connection opened above.
				Add_orderlist(PdId,Pdname,Pdxinghao,Number,price);
			}
			conn.Close();
		}
		#endregion
		#region 添加购买清单
		public void Add_orderlist(int PdId,string Pdname,string Pdxinghao,int Number,int Price)
		{
			string orderid=Request.Cookies["order"].Value;
			string SqlStr;
			// A product already among this cart's validate=false lines is not added again. The
			// user is told to change the quantity instead.
			SqlStr="select * from orderlist where orderid=? and pdid="+PdId+" and validate=false";
			System.Data.OleDb.OleDbCommand cmd=new System.Data.OleDb.OleDbCommand(SqlStr,conn);
			cmd.Parameters.AddWithValue("@orderid",orderid);
			System.Data.OleDb.OleDbDataReader dr=cmd.ExecuteReader();
			if(dr.Read())
			{
				Response.Write("<script>alert('该型号已经存在购物车中，如需购买多个，请在购物车中直接修改订购数量')</script>");
			}
			else
			{
				//添加清单到数据库
				SqlStr="insert into orderlist(orderid,pdid,pdname,pdxinghao,pdnumber,price,tongji,state) values(?,"+PdId+",?,?,"+Number+","+Price+","+Price+",'0')";

				// The ? values bind in order: orderid, pdname, pdxinghao. The id, quantity, price
				// and total are inlined as integers, and the total equals Price because Number is
				// 1 here.
				cmd=new System.Data.OleDb.OleDbCommand(SqlStr,conn);
				cmd.Parameters.AddWithValue("@orderid",orderid);
				cmd.Parameters.AddWithValue("@pdname",Pdname);
				cmd.Parameters.AddWithValue("@pdxinghao",Pdxinghao);
				cmd.ExecuteNonQuery();
			}
			conn.Close();                        
		}
		#endregion
		#region 订购项绑定
		public void dtl_Bind(object src,DataListItemEventArgs e)
		{
			if(e.Item.ItemType==ListItemType.Item || e.Item.ItemType==ListItemType.AlternatingItem)
			{
				LinkButton Delete=(LinkButton) e.Item.FindControl("Delete");
				LinkButton Edit=(LinkButton) e.Item.FindControl("Edit");
				// Returning false from a confirm dialog cancels the postback, so nothing changes
				// on the server.
				Delete.Attributes.Add("onclick","return confirm('确定删除吗？')");
				Edit.Attributes.Add("onclick","return confirm('确定修改订购数量吗？')");
			}
		}
		#endregion
		#region 删除订购数据
		public void Data_Delete(object src,CommandEventArgs e)
		{
			// The row id comes from the button's CommandName, so "42" deletes orderlist row 42.
			int chid=int.Parse(e.CommandName);
			string SqlStr="delete * from orderlist where id="+chid;
			conn.Open();
			System.Data.OleDb.OleDbCommand MyCmd=new System.Data.OleDb.OleDbCommand(SqlStr,conn);
			MyCmd.ExecuteNonQuery();
			conn.Close();  
			// The script reload makes a fresh request, so Page_Load's first-load branch rebinds
			// the changed cart. Response.End stops the rest of this postback.
			Response.Write("<script>location.href='order.aspx'</script>");
			Response.End();
		}
		#endregion

		#region 修改订购数量
		public void Update_Number(object src,System.Web.UI.WebControls.DataListCommandEventArgs e)
		{ 	Label CurrentId=(Label) e.Item.FindControl("CurrentId");
			Label Price=(Label) e.Item.FindControl("Price");
			TextBox TbPdnumber=(TextBox) e.Item.FindControl("TbPdnumber");

			int Id=int.Parse(CurrentId.Text);
			// The unit price is read back from the item's Price label, which must therefore hold
			// an integer string.
			int PdPrice=int.Parse(Price.Text);
			int num=1;
			// A non-digit quantity shows an alert and goes back, and Response.End stops before the
			// update. "0" is accepted and sets the line total to 0.
			if(IsNum(TbPdnumber.Text))
			{
				num=int.Parse(TbPdnumber.Text);
			}
			else
			{
				Response.Write("<script>alert('请输入有效的订购数')</script>");
				Response.Write("<script>history.back()</script>");
				Response.End();
			}
			// For example, a unit price of 30 and a quantity of 3 store a tongji of 90.
			int Tongji=PdPrice*num;
		
			string SqlStr="update  orderlist set pdnumber="+num+",tongji="+Tongji+"  where id="+Id;
			conn.Open();
			System.Data.OleDb.OleDbCommand MyCmd=new System.Data.OleDb.OleDbCommand(SqlStr,conn);
			MyCmd.ExecuteNonQuery();
			conn.Close();  
			Response.Write("<script>location.href='order.aspx'</script>");
			Response.End();

		}
		#endregion
		#region 清空购物车
		public void Clear_Car(object src,EventArgs e)
		{
			string orderid=Request.Cookies["order"].Value;
			// Removes every line of this cart, whatever its state.
			string SqlStr="delete from orderlist where orderid=?";
			conn.Open();
			System.Data.OleDb.OleDbCommand MyCmd=new System.Data.OleDb.OleDbCommand(SqlStr,conn);
			MyCmd.Parameters.AddWithValue("@orderid",orderid);
			MyCmd.ExecuteNonQuery();
			conn.Close();  
			Response.Write("<script>location.href='order.aspx'</script>");
			Response.End();

		}
		#endregion

		#region 继续选择产品
		public void Continue_Buy(object src,EventArgs e)
		{
			Response.Redirect("/product/");
		}
		#endregion

		#region 显示订购人信息
		public void Show_Info(object src,EventArgs e)
		{
			Response.Redirect("order_1.aspx");
		}
		#endregion

		#region 删除2天没有确认的订购项
		//access数据库删除
		public void Access_Delte()
		{ 
			// Runs on every first load and removes unvalidated lines older than two days from all
			// carts, not only this visitor's. Mssql_Delte applies the same rule in SQL Server
			// syntax.
			string SqlStr="delete from orderlist where validate=false and  datediff('d',thedate,Now())>2";
			conn.Open();
			System.Data.OleDb.OleDbCommand MyCmd=new System.Data.OleDb.OleDbCommand(SqlStr,conn);
			MyCmd.ExecuteNonQuery();
			conn.Close();  
		}
		//sqlserver数据库删除
		public void Mssql_Delte()
		{ 
			string SqlStr="delete from orderlist where  validate=0 and   datediff(d,thedate,getdate())>2";
			conn.Open();
			System.Data.OleDb.OleDbCommand MyCmd=new System.Data.OleDb.OleDbCommand(SqlStr,conn);
			MyCmd.ExecuteNonQuery();
			conn.Close();  
		}

		#endregion
		#region 判断数字
		/// <summary>
		/// Null and empty strings return false, as does any non-digit character.
		/// </summary>
		public bool IsNum(string str)
		{
			string txt="1234567890";
			if(str==""|| str==null)
				return false;
			for(int i=0;i<str.Length;i++)
			{
				if(txt.IndexOf(str[i])==-1)
				{
					return false;
				}
			}
			return true;
		}
		#endregion
	}

}

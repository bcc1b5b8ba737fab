/*
 * Shows one saved order without editing. When the orderid query value is all digits, Page_Load
 * binds the order's lines and sums their totals. It then loads the buyer and status row from
 * orders and shows the grand total including shipping. Get_Total must run before Info_Bind,
 * because Info_Bind adds the shipping fee to the figure Get_Total left in LblPdtongji. The Get_
 * helpers map stored status codes to display text, and GetXuhao returns 1, 2, 3 on successive
 * calls.
 */
namespace WebSite
{
	using System;
	using System.Collections;
	using System.Data;
	using System.Web;
	using System.Web.Mail;
	using System.Web.UI;
	using System.Web.UI.HtmlControls;
	using System.Web.UI.WebControls;
	using System.Web.UI.WebControls.WebParts;


	public class orderview : System.Web.UI.Page
	{
		#region 控件
		public System.Web.UI.WebControls.Label LblPdtongji;
		public System.Web.UI.WebControls.Label LblSendExpense;
		public System.Web.UI.WebControls.Label LblTongji;
		public System.Web.UI.WebControls.Label Lblorderid;
		public System.Web.UI.WebControls.Label LbName;
		public System.Web.UI.WebControls.Label LbTel;
		public System.Web.UI.WebControls.Label LbCercode;
		public System.Web.UI.WebControls.Label LbProvince;
		public System.Web.UI.WebControls.Label LbCity;
		public System.Web.UI.WebControls.Label LbEmail;
		public System.Web.UI.WebControls.Label LbPostcode;
		public System.Web.UI.WebControls.Label LbAddress;
		public System.Web.UI.WebControls.Label Lbbeizhu;
		public System.Web.UI.WebControls.Label PayState;
		public System.Web.UI.WebControls.Label SendState;
		public System.Web.UI.WebControls.Label ChargeName;
		public System.Web.UI.WebControls.Label Thedate;
		public System.Web.UI.WebControls.DataList DL_1;
		public System.Web.UI.WebControls.Button Submit;
		#endregion

		#region 参数
        /// <summary>
        /// A page instance is created per request, so the count starts at 0 each time and the first
        /// GetXuhao call returns 1.
        /// </summary>
        private int Xuhao=0;  
		private System.Data.OleDb.OleDbConnection conn;
		#endregion

		#region 加载数据
		public void Page_Load(object sender, System.EventArgs e)
		{ 
			NsConn.Conn Myconn=new NsConn.Conn();
			conn=new System.Data.OleDb.OleDbConnection(Myconn.Constr());
			if(!IsPostBack)
			{
				// Only an all-digit orderid loads anything; otherwise every label keeps its markup
				// text. This check also means only digits ever reach the quoted SQL below.
				if(IsNum(Request.QueryString["orderid"]))
				{
                    // Data_Bind fills LblPdtongji through Get_Total, which Info_Bind then parses.
                    Data_Bind();
					Info_Bind();
					Lblorderid.Text=Request.QueryString["orderid"];
				}
			}
			
		}
		#endregion
        //绑定数据
		#region 数据绑定
		public void Data_Bind()
		{
			Get_Total();
			DL_1.DataSource = CreateTable();
			DL_1.DataBind();
		}

		private ICollection CreateTable()
		{
			string orderid=Request.QueryString["orderid"];
			// Lists every line of the order whatever its state, unlike the total below.
			string SqlStr="select * from orderlist where orderid='"+orderid+"'";
			conn.Open();
			DataSet ds = new DataSet();
			System.Data.OleDb.OleDbDataAdapter da=new System.Data.OleDb.OleDbDataAdapter(SqlStr,conn);
			da.Fill(ds, "orderlist"); 
			conn.Close();
            return ds.Tables["orderlist"].DefaultView;

		}
        #endregion
		#region 获取总金额
		public void Get_Total()
		{
			string orderid=Request.QueryString["orderid"];
			// Lines with state '-1' are left out of the sum, and Get_State shows that state as out
			// of stock. Lines of 50, 30 and a '-1' line of 20 give 80.
			string SqlStr="select sum(tongji) as Tj from orderlist where orderid='"+orderid+"' and state<>'-1'";
			conn.Open();
			System.Data.OleDb.OleDbCommand MyCmd=new System.Data.OleDb.OleDbCommand(SqlStr,conn);

			System.Data.OleDb.OleDbDataReader dr=MyCmd.ExecuteReader();
			if(dr.Read())
			{
				LblPdtongji.Text=dr["Tj"].ToString() ;
				// A sum over no matching rows is null and shows as empty text, so it becomes "0"
				// for the parse in Info_Bind.
				if(dr["Tj"].ToString()=="")
				{
					LblPdtongji.Text="0";
				}
			}
			conn.Close();

		}
		#endregion

		#region 获取订购人信息
		public void Info_Bind()
		{ 
			string orderid=Request.QueryString["orderid"];
			string SqlStr="select * from orders where orderid='"+orderid+"'";
			conn.Open();
			System.Data.OleDb.OleDbCommand MyCmd=new System.Data.OleDb.OleDbCommand(SqlStr,conn);
			System.Data.OleDb.OleDbDataReader dr=MyCmd.ExecuteReader();

			if(dr.Read())
			{
				// An empty pay state, send state or charge name each shows the same pending text.
				if(dr["paystate"].ToString()=="")
				{
                    PayState.Text="待确定";
				}
				else
				{
				    PayState.Text=Get_PayState(dr["paystate"].ToString());
				}

				if(dr["sendstate"].ToString()=="")
				{
					SendState.Text="待确定";
				}
				else
				{
					SendState.Text=Get_SendState(dr["sendstate"].ToString());
				}
                
				if(dr["chargename"].ToString()=="")
				{
					ChargeName.Text="待确定";
				}
				else
				{
					ChargeName.Text=dr["chargename"].ToString();
				}

				// thedate must hold a date, or Convert.ToDateTime throws.
				Thedate.Text=System.Convert.ToDateTime(dr["thedate"]).ToString("yyyy年MM月dd日");
				// Buyer fields are HTML-encoded before display. The status texts are not encoded,
				// because they carry font tags.
				LbName.Text=Server.HtmlEncode(dr["name"].ToString());
				LbTel.Text=Server.HtmlEncode(dr["tel"].ToString());
				LbCercode.Text=Server.HtmlEncode(dr["cercode"].ToString());
			    LbProvince.Text=Server.HtmlEncode(dr["province"].ToString());
				LbCity.Text=Server.HtmlEncode(dr["city"].ToString());
				LbEmail.Text=Server.HtmlEncode(dr["email"].ToString());
				LbPostcode.Text=Server.HtmlEncode(dr["postcode"].ToString());
				LbAddress.Text=Server.HtmlEncode(dr["address"].ToString());
				Lbbeizhu.Text=Server.HtmlEncode(dr["beizhu"].ToString());
                LblSendExpense.Text=dr["sendexpense"].ToString();
				// The grand total is the shipping fee plus the goods total, both parsed as int. A
				// fee of 10 and goods of 80 show 90, and a non-integer fee throws.
				LblTongji.Text=(int.Parse(dr["sendexpense"].ToString())+int.Parse(LblPdtongji.Text)).ToString();
			}
			conn.Close();
		}
		#endregion

		#region 返回产品购买状态
		/// <summary>
		/// Line state "1" maps to on sale and "-1" to out of stock in red. Any other value shows as
		/// undecided.
		/// </summary>
		public string Get_State(string Str)
		{
			switch(Str)
			{
				case "1":
					return "正常销售";
				case "-1":
				    return "<font color=#ff0000>已缺货</font>";
				default:
					return "未确定";
			}
		}
		#endregion

		#region 返回产品付款状态
		/// <summary>
		/// "1" maps to paid in red and "-1" to unpaid in blue. Other values show as undecided.
		/// </summary>
		public string Get_PayState(string Str)
		{
			switch(Str)
			{
				case "1":
					return "<font color=#ff0000>已付款</font>";
				case "-1":
					return "<font color=#0066FF>未付款</font>";
				default:
					return "未确定";
			}
		}
		#endregion

		#region 返回产品发货状态
		/// <summary>
		/// "1" maps to shipped in red and "-1" to pending in blue. Other values show as undecided.
		/// </summary>
		public string Get_SendState(string Str)
		{
			switch(Str)
			{
				case "1":
					return "<font color=#ff0000>已发货</font>";
				case "-1":
					return "<font color=#0066FF>待处理</font>";
				default:
					return "未确定";
			}
		}
		#endregion

        #region 返回产品序号
		/// <summary>
		/// The count goes up before it is returned and is never reset within the request, so a
		/// second binding would continue from the last number.
		/// </summary>
		public int GetXuhao()
		{
			Xuhao++;
			return Xuhao;
		}
		#endregion

		#region 判断数字
		/// <summary>
		/// Null and empty strings return false, as does any non-digit character.
		/// </summary>
		public bool IsNum(string str)
		{
			string txt="0123456789";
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

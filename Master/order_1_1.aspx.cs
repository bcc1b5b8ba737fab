/*
 * Shows one order chosen by the query-string orderid: its item rows from orderlist, its customer
 * and status fields from orders, and the totals. It also saves new payment and shipping states,
 * chargename, shipping cost and a state for each item. Data_Bind relies on its order: Get_Total
 * fills ProdTongji before Info_Bind adds the shipping cost to it, and DL_1 must be bound before
 * PdState_Bind walks its rows. Update_order writes orders, then lets Update_OrderList reuse the
 * still-open conn field, and finally rebinds everything.
 */
using System;
using System.Data.OleDb;
using System.Data;
using System.Collections;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using NsConn;
using System.Collections.Generic;

namespace Master
{
	#region 订单状态管理操作类-master/order_1_1.aspx
	
	
	public class order_1_1 : System.Web.UI.Page
	{
		/// <summary>
		/// Each method assigns a fresh connection here. Update_OrderList uses the one Update_order
		/// left open.
		/// </summary>
		private OleDbConnection conn;
		public Label LblTongji;
		public Label ProdTongji;
		public Label Lblorderid;
		public Label LbName;
		public Label LbTel;
		public Label LbCercode;
		public Label LbProvince;
		public Label LbCity;
		public Label LbEmail;
		public Label LbPostcode;
		public Label LbAddress;
		public Label Thedate;
		public Label LbBizhu;
		/// <summary>
		/// GetXuhao's counter starts at 0, so its first call returns 1. A new page instance per
		/// request restarts it.
		/// </summary>
		private int Xuhao=0;
		public DataList DL_1;
		public Button Submit;
		public DropDownList PayState;
		public DropDownList SendState;
		public TextBox SendExpense;
		public TextBox ChargeName;
		
		public void Page_Load(Object sender,EventArgs e)
		{
			NsValicate.Valicate v=new NsValicate.Valicate();
			v.LoginCheck();
			if(!this.Page.IsPostBack)
			{
				string s=v.ValidateCheck();
				// Binding happens only for an all-digit orderid. Otherwise the page renders with
				// empty labels and lists.
				if(IsNum(Request.QueryString["orderid"]))
				{
					Data_Bind();
					Lblorderid.Text=Request.QueryString["orderid"];
				}
			}
		}
		public void Data_Bind()
		{
			Get_Total();
			this.DL_1.DataSource = CreateTable();
			this.DL_1.DataBind();
			Info_Bind();
			PdState_Bind();
		}
		private ICollection CreateTable()
		{
			string id=Request.QueryString["orderid"];
			string strSQL="select * from orderlist where orderid=?";
			conn = new OleDbConnection(new NsConn.Conn().Constr());
			conn.Open();
			OleDbCommand myComm=new OleDbCommand(strSQL,conn);
			myComm.Parameters.AddWithValue("?",id==null?"":id);
			DataSet ds=new DataSet();
			OleDbDataAdapter myAdapter = new OleDbDataAdapter(myComm);
			myAdapter.Fill(ds,"orderlist");
			conn.Close();
			return ds.Tables["orderlist"].DefaultView;
		}
		
		public void Get_Total()
		{
			string id=Request.QueryString["orderid"];
			// Item rows with state '-1' are excluded from the sum. A sum over no rows comes back
			// empty, which is shown as "0".
			string strSQL="select sum(tongji) as Tj from orderlist where orderid=? and state<>'-1' ";
			conn = new OleDbConnection(new NsConn.Conn().Constr());
			conn.Open();
			OleDbCommand myComm=new OleDbCommand(strSQL,conn);
			myComm.Parameters.AddWithValue("?",id==null?"":id);
			OleDbDataReader myreader=myComm.ExecuteReader();
			if(myreader.Read())
			{
				if(myreader["Tj"].ToString()=="")
				{
					ProdTongji.Text="0";
				}
				else
				{
					ProdTongji.Text=myreader["Tj"].ToString();
				} 
			}
			conn.Close();
		}
		public void Info_Bind()
		{
			string id=Request.QueryString["orderid"];
			string strSQL="select * from orders where orderid=?";
			conn = new OleDbConnection(new NsConn.Conn().Constr());
			conn.Open();
			
			OleDbCommand myComm=new OleDbCommand(strSQL,conn);
			myComm.Parameters.AddWithValue("?",id==null?"":id);
			OleDbDataReader myreader=myComm.ExecuteReader();
			if(myreader.Read())
			{
				PayState.SelectedIndex=PayState.Items.IndexOf(PayState.Items.FindByValue(myreader["paystate"].ToString()));
				SendState.SelectedIndex=SendState.Items.IndexOf(SendState.Items.FindByValue(myreader["sendstate"].ToString()));
				ChargeName.Text=myreader["chargename"].ToString();
				Thedate.Text=Convert.ToDateTime(myreader["thedate"]).ToString("yyyy年MM月dd日");
				LbName.Text=myreader["name"].ToString();
				LbTel.Text=myreader["tel"].ToString();
				LbCercode.Text=myreader["cercode"].ToString();
				LbProvince.Text=myreader["province"].ToString();
				LbCity.Text=myreader["city"].ToString();
				LbEmail.Text=myreader["email"].ToString();
				LbPostcode.Text=myreader["postcode"].ToString();
				LbAddress.Text=myreader["address"].ToString();
				LbBizhu.Text=myreader["beizhu"].ToString();
				SendExpense.Text=myreader["Sendexpense"].ToString();
				// The grand total is the shipping cost plus the item total. For example, "10" plus
				// "250" gives "260". Either parse throws if its text is not integer digits, such
				// as an empty Sendexpense.
				LblTongji.Text=(int.Parse(myreader["Sendexpense"].ToString())+int.Parse(ProdTongji.Text)).ToString();
			}
			
			conn.Close();
		}

		public void Update_order(Object src,EventArgs e)
		{
			string id=Request.QueryString["orderid"];
			string paystat=PayState.SelectedItem.Value;
			string sendstat=SendState.SelectedItem.Value;
			string cname=ChargeName.Text.Trim();
			// A blank shipping cost saves as 0. A value like "1.5" only alerts and returns, so
			// nothing is written.
			int  expen=0;
			if(IsNum(SendExpense.Text.Trim()))
			{
				expen=int.Parse(SendExpense.Text.Trim());
			}
			else if(SendExpense.Text.Trim()!="")
			{
				Response.Write("<script>alert('运费只能填写整数')</script>");
				return;
			}
			// expen is an int, so it goes into the text as a number. The four markers bind, in
			// order, to paystat, sendstat, cname and the order id.
			string strSQL="update orders set paystate=?,"+"sendstate=?,"+"chargename=?,"+"sendexpense="+expen+" where orderid=?";
			conn = new OleDbConnection(new NsConn.Conn().Constr());
			conn.Open();
			OleDbCommand myComm=new OleDbCommand(strSQL,conn);
			myComm.Parameters.AddWithValue("?",paystat);
			myComm.Parameters.AddWithValue("?",sendstat);
			myComm.Parameters.AddWithValue("?",cname);
			myComm.Parameters.AddWithValue("?",id==null?"":id);
			myComm.ExecuteNonQuery();
			// This has to run before conn.Close, because Update_OrderList runs its commands on
			// this same open connection.
			Update_OrderList();
			conn.Close();			
			Response.Write("<script>alert('修改成功')</script>");
			// Rebinding re-reads the database, so labels, totals and drop-downs show the saved
			// values.
			Data_Bind();
		}
		public void Update_OrderList()
		{
			OleDbCommand myComm;
			string strSQL;
			string strstate;
			int sid;

			for(int i=0;i<DL_1.Items.Count;i++)
			{
				// Each DL_1 row's PdState selection is written to the orderlist row whose id is in
				// its PdId label. On a postback those rows come from view state.
				strstate=((DropDownList)DL_1.Items[i].FindControl("PdState")).SelectedItem.Value;
				sid=int.Parse(((Label)DL_1.Items[i].FindControl("PdId")).Text);
				strSQL="update orderlist set state=? where id="+sid;
				myComm=new OleDbCommand(strSQL,conn);
				myComm.Parameters.AddWithValue("?",strstate);
				myComm.ExecuteNonQuery();
			}
		}
		public void PdState_Bind()
		{
			OleDbCommand myComm;
			string sql;
			string state;
			DropDownList dl1;
			int sid;
			OleDbDataReader myreader;


			for(int i=0;i<DL_1.Items.Count;i++)
			{
				dl1=(DropDownList)DL_1.Items[i].FindControl("PdState");
				sid=int.Parse(((Label)DL_1.Items[i].FindControl("PdId")).Text);
				// Each row opens its own connection and reads its state, then selects the
				// drop-down item whose value equals that state.
				sql="select  * from orderlist  where id="+sid;
				conn = new OleDbConnection(new NsConn.Conn().Constr());
				conn.Open();
				myComm=new OleDbCommand(sql,conn);
				myreader=myComm.ExecuteReader();
				if(myreader.Read())
				{
					state=myreader["state"].ToString();
					dl1.SelectedIndex=dl1.Items.IndexOf(dl1.Items.FindByValue(state));
				}
				myreader.Close();
				conn.Close();
			}
		} 
		
		public int  GetXuhao()
		{
			Xuhao++;
			return Xuhao;
		}
		/// <summary>
		/// Unlike link's IsNum, this one returns false for null as well as for the empty string.
		/// Any other input passes only if every character is one of 0 to 9.
		/// </summary>
		public bool IsNum(string str)
		{
			string num="0123456789";
			if(str==""||str==null)
			{
				return false;
			}
			else
			{         
				for(int i=0;i<str.Length;i++)                        
				{
					if(num.IndexOf(str[i])==-1)                  
						return false;									
				}
				return true;						
			}			
		}		
	}
	
	
	#endregion
}

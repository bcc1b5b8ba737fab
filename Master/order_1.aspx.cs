/*
 * Lists the orders table 15 rows per page in dtl1, with Prev/Next buttons, a page drop-down,
 * delete, and a search by order id or customer name. The data query, its count query, the search
 * key, the current page and the page count live in ViewState so they survive postbacks. Whenever
 * the query changes, CaculateRecord must run before Data_Bind, because CreateTable and Data_Bind
 * read the PageCount it stores.
 */
using System;
using System.Data.OleDb;
using System.Data;
using System.Collections;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using NsValicate;
using NsConn;

namespace Master
{
	#region 订单管理-master/order_1.aspx
	
	public class order_1 : System.Web.UI.Page
	{
		public DataList dtl1;
		public Label Lblrecordcount;
		public Label Lblcurrentpage;
		public Label LblpageCount;
		public Label S_error;
		public Button LblPrev;
		public Button LblNext;
		public int Xuhao=1;
		public TextBox S_orderid;
		public TextBox S_name;
		public DropDownList DLpage;
		public DropDownList DLtype;
		
		private int PageSize;	
		
		public void Page_Load(Object src,EventArgs e)
		{
			// PageSize is not persisted, so it is set on every request before any paging math.
			PageSize=15;
			Valicate v=new Valicate();
			v.LoginCheck();
			if (!this.Page.IsPostBack)
			{
				string s=v.ValidateCheck();
				
				// The default view shows all orders, newest id first, with no search key.
				ViewState["sql"]="select * from orders order by id desc";
				ViewState["Calculatesql"]="select count(*) as co from orders";
				ViewState["CurrentPage"]=0;
				CaculateRecord();
				Data_Bind();
			}
		}
		public void CaculateRecord()
		{				
			OleDbConnection connection=new OleDbConnection(new NsConn.Conn().Constr());
			string str=(string)ViewState["Calculatesql"];
			OleDbCommand myCommand=new OleDbCommand(str,connection);
			if(ViewState["searchkey"]!=null)
			{
				// The count query has a ? marker only while a search is active, so the key is
				// added only then.
				myCommand.Parameters.AddWithValue("?",(string)ViewState["searchkey"]);
			}
			myCommand.Connection.Open();
			OleDbDataReader reader=myCommand.ExecuteReader();
			int co;
			if(reader.Read())
			{
				co=(int)reader["co"];
			}
			else
			{
				co=0;
			}
			myCommand.Connection.Close();
			connection.Close();
			Lblrecordcount.Text = co.ToString();
			int pagecount;
			// The page count rounds up: 31 rows give 31/15 = 2 plus 1 = 3 pages, 30 rows give 2,
			// and 0 rows give 0 pages and an empty DLpage.
			if((co%PageSize)==0)
			{
				pagecount=co/(PageSize);
			}
			else
			{
				pagecount=(co/(PageSize))+1;
			}
			
			DLpage.Items.Clear();
			for(int i=0;i<pagecount;i++)
			{
				// The item text is 1-based for display, while the value is the 0-based page index
				// that Page_Changed stores directly.
				DLpage.Items.Add(new ListItem((i+1).ToString(),i.ToString()));
			}			
			ViewState["PageCount"]= pagecount;
		}
		private ICollection CreateTable()
		{
			string strSQL=(string)ViewState["sql"];
			int CurrentPage=(int)ViewState["CurrentPage"];			
			
			LblPrev.Enabled = true;
			LblNext.Enabled = true;
			// With 3 pages, page 0 disables Prev and page 2 disables Next. With 0 pages,
			// PageCount-1 is -1, so both buttons are disabled.
			if (CurrentPage <= 0) LblPrev.Enabled = false;
			if (CurrentPage >= ((int)ViewState["PageCount"]-1)) LblNext.Enabled = false;
			DLpage.SelectedIndex=DLpage.Items.IndexOf(DLpage.Items.FindByValue(CurrentPage.ToString()));
			int startrecord = CurrentPage * PageSize;

			OleDbConnection conn = new OleDbConnection( new NsConn.Conn().Constr());
			DataSet ds=new DataSet();
			OleDbDataAdapter myAdapter = new OleDbDataAdapter(strSQL,conn);
			if(ViewState["searchkey"]!=null)
			{
				myAdapter.SelectCommand.Parameters.AddWithValue("?",(string)ViewState["searchkey"]);
			}
			// Fill skips startrecord rows and keeps up to PageSize. For page index 2, that means
			// rows 30 to 44.
			myAdapter.Fill(ds,startrecord,PageSize,"feedback");
			conn.Close();
			return ds.Tables["feedback"].DefaultView;
		}
		public void Data_Bind()
		{
			Lblcurrentpage.Text=((int)ViewState["CurrentPage"]+1).ToString();
			LblpageCount.Text=ViewState["PageCount"].ToString();
			this.dtl1.DataSource = CreateTable();
			this.dtl1.DataBind();
		}
		public void Bt_Click(Object sender, CommandEventArgs e)
		{
			switch (e.CommandName)
			{
				case "Prev":
				// The guards keep CurrentPage within 0 to PageCount-1, so clicking at either end
				// just rebinds the same page.
				if((int)ViewState["CurrentPage"]>0)
				{
					ViewState["CurrentPage"]=(int)ViewState["CurrentPage"]-1;	
				}
				break;
				case "Next":
				if((int)(ViewState["CurrentPage"])<((int)ViewState["PageCount"]-1))
				{
					ViewState["CurrentPage"]=(int)ViewState["CurrentPage"]+1;
				}
				break;
			}
			Data_Bind();
		}
		public void Page_Changed(Object sender,EventArgs e)
		{
			ViewState["CurrentPage"]=int.Parse(DLpage.SelectedItem.Value);
			Data_Bind();
		}
		public void dtl1_Bind(Object src,DataListItemEventArgs e)
		{
			if((e.Item.ItemType == ListItemType.Item) || (e.Item.ItemType == ListItemType.AlternatingItem))
			{
				LinkButton linkbutton;
				linkbutton=(LinkButton)e.Item.FindControl("Delete");
				linkbutton.Attributes.Add("onclick","return confirm('确定删除吗？');");
			}
		}
		
		public void Data_Delete(Object sender,CommandEventArgs e)
		{
			// The order id travels in CommandName, not CommandArgument.
			int id=int.Parse(e.CommandName);
			OleDbConnection conn = new OleDbConnection(new NsConn.Conn().Constr());
			conn.Open();
			string sql="delete from orders where id="+id;
			OleDbCommand comm=new OleDbCommand(sql,conn);
			comm.ExecuteNonQuery();
			conn.Close();
			// The records are recounted because the page count can shrink. CurrentPage is kept as
			// it was.
			CaculateRecord();
			Data_Bind();
		}
		/*
	作用于：搜索订单
	使用方法：以客户名字或者订单号为参数，进行搜索
	*/
		public void Order_Search(Object sender,EventArgs e)
		{
			string Orderid=S_orderid.Text.Trim();
			string Name=S_name.Text.Trim();
			// An empty search leaves the current query untouched and only shows S_error.
			if(Orderid==""&&Name=="")
			{
				S_error.Text="<font color=#ff0000>提示:</font>请至少输入一项搜索内容";
			}
			else
			{
				if(Orderid!="")
				{
					ViewState["sql"]="select * from orders where orderid like ?";
					ViewState["Calculatesql"]="select count(*) as co from orders where orderid like ?";
					// Wrapping the key in % makes LIKE match anywhere, so "A12" becomes "%A12%".
					ViewState["searchkey"]="%"+Orderid+"%";
				}
				// When both boxes are filled, this branch runs second and overwrites all three
				// values, so the name search wins.
				if(Name!="")
				{
					ViewState["sql"]="select * from orders where name like ?";
					ViewState["Calculatesql"]="select count(*) as co from orders where name like ?";
					ViewState["searchkey"]="%"+Name+"%";
				}
				// A new search always starts from the first page.
				ViewState["CurrentPage"]=0;
				CaculateRecord();
				Data_Bind();	
			}
		}
		/*
	作用于：获得付款状态
	*/
		public string Get_PayState(string Str)
		{
			// Maps the stored paystate text to HTML: red for "1", blue for "-1", and plain text
			// for anything else, including an empty value.
			switch (Str)
			{
				case "1":
				return "<font color=#ff0000>已付款</font>";

				case "-1":
				return "<font color=#0066FF>未付款</font>";

				default:
				return "未确定";
			}
		}
	
		/*
	作用于：得到发货状态
	*/
		public string Get_SendState(string Str)
		{
			// Maps sendstate the same way, with "1" in red and "-1" in blue.
			switch (Str)
			{
				case "1":
				return  "<font color=#ff0000>已发货</font>";

				case "-1":
				return  "<font color=#0066FF>待处理</font>";

				default:
				return  "未确定";
			}
		}
		
	}
	#endregion
}

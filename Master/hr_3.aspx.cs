/*
 * Lists rows of the hr table fifteen per page, newest thedate first, for a logged-in
 * administrator, with Prev and Next buttons, a page drop-down and a delete link on each row. The
 * first load stores the list and count SQL and page 0 in ViewState. CaculateRecord counts the rows
 * and rebuilds the drop-down and PageCount, and Data_Bind then fetches the current page through
 * CreateTable. Every handler updates ViewState["CurrentPage"] and then rebinds, so PageCount must
 * be set before Data_Bind runs.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Web.UI;
using System.Web.UI.WebControls;
using NsValicate;
using NsConn;

namespace Master
{
	public class hr_3 : System.Web.UI.Page
	{
		public DataList dtl1;
		public Label Lblrecordcount;
		public Label Lblcurrentpage;
		public Label LblpageCount;
		public Button LblPrev;
		public Button LblNext;
		public DropDownList DLpage;

		/// <summary>
		/// Assigned in Page_Load on every request, because field values are not kept across
		/// postbacks.
		/// </summary>
		private int PageSize;

		#region Page_Load
		public void Page_Load(Object src,EventArgs e)
		{
			//每页显示15条记录
			PageSize=15;
			//权限检察
			Valicate valicate=new Valicate();
			valicate.LoginCheck();
			if (! this.Page.IsPostBack)
			{
				string adminname=valicate.ValidateCheck();//获得管理员名称
				//初始化SqlString
				ViewState["sql"]="select * from hr order by thedate desc";
				ViewState["Calculatesql"]="select count(*) as co from hr";
				ViewState["CurrentPage"]=0;
				//计算记录数
				CaculateRecord();
				Data_Bind();
			}
		}
		#endregion

		#region CaculatRecord
		public void CaculateRecord()
		{
			//计算记录总数
			OleDbConnection Conn=new OleDbConnection(new NsConn.Conn().Constr());
			string Pm_CalculateSql=(string)ViewState["Calculatesql"];
			OleDbCommand cmd=new OleDbCommand(Pm_CalculateSql,Conn);
			cmd.Connection.Open();
			OleDbDataReader dr=cmd.ExecuteReader();
			int RecordCount;
			if(dr.Read())
			{
				RecordCount=(int) dr["co"];
			}
			else
			{
				RecordCount=0;
			}
			cmd.Connection.Close();
			Conn.Close();
			Lblrecordcount.Text=RecordCount.ToString();
			// Rounded-up division: 46 rows gives 3 + 1 = 4 pages, 45 rows gives 3 pages, and 0
			// rows gives 0 pages with an empty drop-down.
			int pageCount;
			//计算页数
			if(RecordCount%PageSize==0)
				pageCount=RecordCount/PageSize;
			else
				pageCount=RecordCount/PageSize+1;
			//页码数
			DLpage.Items.Clear();
			for (int i=0;i<pageCount;i++)
			{
				// The shown text is 1-based and the value is the 0-based index that Page_Changed
				// parses back.
				DLpage.Items.Add(new ListItem((i+1).ToString(),i.ToString()));
			}
			//保留
			ViewState["PageCount"]=pageCount;
		}
		#endregion

		#region CreateTable
		private System.Collections.ICollection CreateTable()
		{
			string Sql=(string)ViewState["sql"];
			int currentPage=(int)ViewState["CurrentPage"];
			LblPrev.Enabled=true;
			LblNext.Enabled=true;
			// On the first page Prev is disabled; on the last page, or when there are no pages,
			// Next is disabled as well.
			if(!(currentPage>0))
				LblPrev.Enabled=false;
			if(!(currentPage< ((int)ViewState["PageCount"]-1) ))
				LblNext.Enabled=false;
			// A value with no matching item makes IndexOf return -1 and clears the selection, for
			// example when the table is empty.
			DLpage.SelectedIndex=DLpage.Items.IndexOf(DLpage.Items.FindByValue(currentPage.ToString()));  
			//计算绝对位置
			int StartRecord=currentPage*PageSize;
			OleDbConnection conn=new OleDbConnection(new NsConn.Conn().Constr());
			DataSet DS=new DataSet();  
			OleDbDataAdapter da=new OleDbDataAdapter(Sql,conn);
			// The full query runs and the adapter skips StartRecord rows before keeping up to
			// PageSize rows in the "hr" table.
			da.Fill(DS,StartRecord,PageSize,"hr");
			conn.Close();
			return DS.Tables["hr"].DefaultView;
		}
		#endregion

		#region Data_Bind
		public void Data_Bind()
		{
			// Displayed 1-based, so index 0 is shown as page 1.
			Lblcurrentpage.Text=((int)ViewState["CurrentPage"]+1).ToString();
			LblpageCount.Text=ViewState["PageCount"].ToString();
			dtl1.DataSource=CreateTable();
			dtl1.DataBind();
		}
		#endregion

		#region Bt_Click
		public void Bt_Click(object sender,CommandEventArgs e)
		{
			switch(e.CommandName)
			{
				case "Prev":
					// Prev never moves below index 0.
					if ((int)ViewState["CurrentPage"]>0)
					{
						ViewState["CurrentPage"]=(int) ViewState["CurrentPage"]-1;
					}
					break;

				case "Next":
					// Next never moves past index PageCount - 1.
					if ((int) ViewState["CurrentPage"]<((int)ViewState["PageCount"]-1) )
					{
						ViewState["CurrentPage"]=(int)ViewState["CurrentPage"]+1;
					}
					break;
			}
			Data_Bind();
		}
		#endregion

		#region Page_Changed
		public void Page_Changed(object sender,EventArgs e)
		{
			// The drop-down value is the 0-based page index.
			ViewState["CurrentPage"]=int.Parse(DLpage.SelectedItem.Value);
			Data_Bind();
		}
		#endregion

		#region dtl1_Bind
		public void dtl1_Bind(object src,DataListItemEventArgs e)
		{
			if (e.Item.ItemType ==ListItemType.Item || e.Item.ItemType ==ListItemType.AlternatingItem)
			{
				LinkButton del=(LinkButton)e.Item.FindControl("Delete");
				// The delete postback goes ahead only if the user accepts the confirm box.
				del.Attributes.Add("onclick","return confirm('确定删除吗？');");
			}
		}
		#endregion

		#region Data_Delete
		public void Data_Delete(Object sender,CommandEventArgs e)
		{
			// The row id comes from CommandName; parsing it as int keeps anything other than a
			// number out of the SQL.
			int id=int.Parse(e.CommandName);
			string sql="delete from hr where id="+id;
			OleDbConnection conn=new OleDbConnection(new NsConn.Conn().Constr());
			OleDbCommand cmd=new OleDbCommand(sql,conn);
			cmd.Connection.Open();
			cmd.ExecuteNonQuery();
			cmd.Connection.Close();
			conn.Close();
			// After a recount, a page index that is now past the end moves to the last page; for
			// example, 31 rows becoming 30 changes PageCount from 3 to 2 and moves index 2 back to
			// 1.
			CaculateRecord();
			if ((int)ViewState["CurrentPage"]>=(int)ViewState["PageCount"] && (int)ViewState["PageCount"]>0)
				ViewState["CurrentPage"]=(int)ViewState["PageCount"]-1;
			Data_Bind();  
		}
		#endregion

		#region IsNum
		public bool IsNum(string str)
		{
			//是否为数字
			string ValidString="0123456789";
			// A null argument throws here, since ToLower is called on it directly.
			string ts=str.ToLower();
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
	}
}

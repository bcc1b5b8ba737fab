/*
 * Lists the ip table rows for one day of the current year, with the day given by month and day
 * query values, 30 rows per page. The two SQL strings, CurrentPage and PageCount are kept in
 * ViewState, so paging and delete postbacks reuse them. Tongji counts the rows, computes PageCount
 * and fills the page drop-down. It must run before Data_Bind, which reads ViewState["PageCount"].
 * Data_Bind sets the navigation buttons and binds the page that CreateTable fetches.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.OleDb;
using NsConn;
using NsValicate;

namespace Master
{
	public class iplist : System.Web.UI.Page
	{
		public DataList Dlist1;
		public Label TheDate;
		public Label LblRecordcount;
		public Label LblPageCount;
		public Label LblCurrentPage;
		public DropDownList Dp_page;
		public LinkButton First;
		public LinkButton Prev;
		public LinkButton Next;
		public LinkButton Last;

		private int PageSize;
		private int PageCount;
		private int RecordCount;
		private int CurrentPage;

		public void Page_Load(object src, EventArgs e)
		{

			// PageSize is set on every request, because instance fields do not survive between
			// requests.
			PageSize = 30;
			NsValicate.Valicate cls_open = new NsValicate.Valicate();
			cls_open.LoginCheck();
			if (!Page.IsPostBack)
			{


				ViewState["CurrentPage"] = 0;


				if (Request.QueryString["month"] == null || Request.QueryString["day"] == null)
				{
					Response.Redirect("tongji.aspx");

				}
				else
				{
					// A non-numeric month or day leaves the list unbound and shows no message.
					if (IsNum(Request.QueryString["month"]) && IsNum(Request.QueryString["day"]))
					{
						// The year is always the current one, so days from other years cannot be
						// listed.
						int year = DateTime.Now.Year;
						int month = int.Parse(Request.QueryString["month"]);
						int day = int.Parse(Request.QueryString["day"]);

						ViewState["sql"] = "select * from ip where year([thedate])=" + year + " and month([thedate])=" + month + " and day([thedate])=" + day + " order by id desc";

						ViewState["sql_tj"] = "select count(*) as co from ip where year([thedate])=" + year + " and month([thedate])=" + month + " and day([thedate])=" + day + "";


						Tongji();
						Data_Bind();
						TheDate.Text = year + "年" + month + "月" + day + "日";
					}

				}
			}
		}

		private ICollection CreateTable()
		{

			// Syncs the drop-down and the 1-based page label with the stored zero-based index.
			CurrentPage = (int) ViewState["CurrentPage"];
			Dp_page.SelectedIndex = Dp_page.Items.IndexOf(Dp_page.Items.FindByValue(CurrentPage.ToString()));
			LblCurrentPage.Text = Convert.ToString(CurrentPage + 1);

			int startindex;
			// For example, page index 2 with PageSize 30 gives startindex 60, so rows 61 to 90 are
			// shown.
			startindex = CurrentPage * PageSize;

			OleDbConnection conn = new OleDbConnection(new NsConn.Conn().Constr());
			conn.Open();
			string sqlQuery = (string) ViewState["sql"];
			DataSet ds = new DataSet();
			OleDbDataAdapter adp = new OleDbDataAdapter(sqlQuery, conn);

			// This Fill overload runs the whole query, skips the first startindex rows and keeps at
			// most PageSize rows.
			adp.Fill(ds, startindex, PageSize, "ip");
			conn.Close();
			return (ds.Tables["ip"].DefaultView);
		}

		public void Data_Bind()
		{

			CurrentPage = (int) ViewState["CurrentPage"];
			PageCount = (int) ViewState["PageCount"];

			First.Enabled = true;
			Prev.Enabled = true;
			Next.Enabled = true;
			Last.Enabled = true;

			// With 0 records PageCount is 0, so index 0 ≥ -1 disables Next and Last, and the next
			// test disables First and Prev.
			if (CurrentPage >= PageCount - 1)
			{
				Next.Enabled = false;
				Last.Enabled = false;
			}
			if (CurrentPage <= 0)
			{
				First.Enabled = false;
				Prev.Enabled = false;
			}
			Dlist1.DataSource = CreateTable();
			Dlist1.DataBind();
		}

		//显示统计数量
		public void Tongji()
		{
			OleDbConnection conn = new OleDbConnection(new NsConn.Conn().Constr());
			conn.Open();
			string strSql = (string) ViewState["sql_tj"];
			OleDbCommand comm = new OleDbCommand(strSql, conn);
			OleDbDataReader dr_read = comm.ExecuteReader();
			if (dr_read.Read())
			{
				RecordCount = int.Parse(dr_read["co"].ToString());
			}
			else
			{
				RecordCount = 0;
			}

			LblRecordcount.Text = RecordCount.ToString();
			// This is a ceiling division. 61 records give 61/30 = 2 with remainder 1, so 3 pages.
			// 60 records give 2 pages, and 0 records give 0 pages and an empty drop-down.
			if (RecordCount % PageSize == 0)
			{
				PageCount = RecordCount / PageSize;
			}
			else
			{
				PageCount = RecordCount / PageSize + 1;
			}
			ViewState["PageCount"] = PageCount;
			Dp_page.Items.Clear();
			for (int i = 0; i < PageCount; i++)
			{
				// The item text is the 1-based page number and the value is the zero-based index
				// that CurrentPage uses.
				Dp_page.Items.Add(new ListItem(Convert.ToString(i + 1), Convert.ToString(i)));
			}
			LblPageCount.Text = PageCount.ToString();
			conn.Close();
		}

		public void Page_change(Object src, CommandEventArgs e)
		{


			CurrentPage = (int) ViewState["CurrentPage"];
			PageCount = (int) ViewState["PageCount"];


			// Nothing here clamps the result. Keeping it in range relies on Data_Bind disabling
			// the buttons at either end.
			switch (e.CommandName)
			{
				case "First":
					CurrentPage = 0;
					break;
				case "Prev":
					CurrentPage = CurrentPage - 1;
					break;
				case "Next":
					CurrentPage = CurrentPage + 1;
					break;
				case "Last":
					CurrentPage = PageCount - 1;
					break;
			}

			Dp_page.SelectedIndex = Dp_page.Items.IndexOf(Dp_page.Items.FindByValue(CurrentPage.ToString()));
			ViewState["CurrentPage"] = CurrentPage;
			Data_Bind();
		}

		public void Page_select(object src, System.EventArgs e)
		{


			// The selected value is the zero-based page index set in Tongji.
			CurrentPage = int.Parse(Dp_page.SelectedItem.Value);
			ViewState["CurrentPage"] = CurrentPage;
			Data_Bind();
		}

		public void Data_Delete(object src, CommandEventArgs e)
		{
			OleDbConnection conn = new OleDbConnection(new NsConn.Conn().Constr());
			conn.Open();
			int id;
			// The row id arrives as the command name of the clicked button.
			id = int.Parse(e.CommandName);
			string strSql;
			strSql = "delete from ip where id=" + id;
			OleDbCommand comm = new OleDbCommand(strSql, conn);
			comm.ExecuteNonQuery();
			conn.Close();

			// The count is redone after the delete. For example, with 31 records, deleting the
			// only row on page index 1 leaves PageCount 1, so CurrentPage moves to 0. With
			// PageCount 0, the index is left as it is.
			Tongji();
			if ((int) ViewState["CurrentPage"] >= PageCount && PageCount > 0)
			{
				ViewState["CurrentPage"] = PageCount - 1;
			}
			Data_Bind();
		}

		public void Del_Bind(object src, DataListItemEventArgs e)
		{
			if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
			{
				Button D_del = (Button) e.Item.FindControl("Delete");
				// The browser asks for confirmation, and choosing cancel stops the postback.
				D_del.Attributes.Add("onclick", "return confirm('确定删除吗？');");
			}
		}

		/// <summary>
		/// Returns true only for a non-empty string of the digits 0–9.
		/// </summary>
		public bool IsNum(string str)
		{
			string numSet = "0123456789"; // 白名单，只允许输入该集合中的的字符
			string s = str.ToLower();
			if (s == "")
			{
				return false;
			}

			for (int i = 0; i < s.Length; i++)
			{
				if (numSet.IndexOf(s[i]) == -1)
				{
					return false;
				}
			}
			return true;
		}
	}
}

/*
 * Admin list of the network table, shown in pages, with a province filter, a name search and
 * delete. The current query is kept in ViewState under three keys: sql for the page rows,
 * Calculatesql for the count, and sqlparam for the single ? value, or null when there is none.
 * Paging postbacks therefore reuse whichever filter was chosen last. Every filter change sets
 * CurrentPage to 0 and calls CaculateRecord before Data_Bind, because CreateTable reads the
 * PageCount that CaculateRecord stores.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
using NsConn;
using NsValicate;


namespace Master
{
	/// <summary>
	/// channel_1 的摘要说明。 
	/// </summary>
	public class channel_1 : System.Web.UI.Page
	{
		public System.Web.UI.WebControls.DataList dtl1;
		public Label LblSearch;
		public Label Lblrecordcount;
		public Label Lblcurrentpage;
		public Label LblpageCount;
		public Button LblPrev;
		public Button LblNext;
		public TextBox Sname;
		public DropDownList DLpage;
		public DropDownList Province;
		
		/// <summary>
		/// Set to 15 on every request instead of being kept in ViewState. It is the rows per page
		/// for both the page count and the fill offset.
		/// </summary>
		private int PageSize;
		public void Page_Load(Object src,EventArgs e)
		{
			PageSize=15;
			Valicate valicate=new Valicate();
			valicate.LoginCheck();
			if(!Page.IsPostBack)
			{
				string aa;
				aa = valicate.ValidateCheck();
				// A province in the query string starts the list filtered to that province.
				// channel_2 and channel_2_1 redirect back with one. An empty or missing value
				// lists every row.
				if ((Request.QueryString["province"]!="") && (Request.QueryString["province"]!=null))
				{
					ViewState["sql"]="select * from network where province=? order by province,thedate  desc";
					ViewState["Calculatesql"]="select count(*) as co from  network where province=?";
					ViewState["sqlparam"]=Request.QueryString["province"];
				}
				else
				{
					ViewState["sql"]="select * from network order by province,thedate  desc";
					ViewState["Calculatesql"]="select count(*) as co from  network";
					ViewState["sqlparam"]=null;
				}
				ViewState["CurrentPage"]=0;
				CaculateRecord();
				Data_Bind();
			}
		}
		
		/// <summary>
		/// Counts the rows that match the current filter and rounds up to get the page count. For
		/// example, 31 rows at 15 per page gives 31/15=2 plus 1 for the remainder, so 3 pages. Then
		/// it rebuilds the page drop-down with texts 1..n and zero-based values 0..n-1. With 0 rows
		/// the list is left empty.
		/// </summary>
		public void CaculateRecord()
		{
			OleDbConnection myconn=new OleDbConnection(new NsConn.Conn().Constr());
			string sql=ViewState["Calculatesql"].ToString();
			OleDbCommand myCommand=new OleDbCommand(sql,myconn);
			if (ViewState["sqlparam"]!=null)
				myCommand.Parameters.AddWithValue("@param",ViewState["sqlparam"].ToString());
			myCommand.Connection.Open();
			OleDbDataReader dr=myCommand.ExecuteReader();
			int recordCount;
			if (dr.Read())
			{
				// The cast requires the provider to return the count as a 32-bit integer.
				recordCount=(int)dr["co"];
			}
			else
			{
				recordCount=0;
			}
			myCommand.Connection.Close();			
			myconn.Close();
			Lblrecordcount.Text=recordCount.ToString();
			int pagecount;
			if (recordCount%PageSize==0)
			{
				pagecount=recordCount/PageSize;
			}
			else
			{
				pagecount=recordCount/PageSize+1;
			}
			DLpage.Items.Clear();
			for (int i=0;i<pagecount;i++)
				DLpage.Items.Add(new ListItem((i+1).ToString(),i.ToString()));
			ViewState["PageCount"]=pagecount;
			LblpageCount.Text =pagecount.ToString();
		}
		//-------数据库有关操作---bof
		private ICollection CreateTable()
		{
			// Clears any earlier search message and shows the one-based page number. Prev is
			// disabled on the first page and Next on the last. With 0 pages both are disabled,
			// because 0 >= 0-1.
			LblSearch.Text="";
			string sql=ViewState["sql"].ToString();
			int currentpage=(int)ViewState["CurrentPage"];
			Lblcurrentpage.Text=(currentpage+1).ToString();
			LblPrev.Enabled =true;
			LblNext.Enabled =true;
			if (currentpage<=0) 
			{
				LblPrev.Enabled =false;
			}
			if (currentpage>=(int)ViewState["PageCount"]-1) 
			{
				LblNext.Enabled=false;
			}
			DLpage.SelectedIndex=DLpage.Items.IndexOf(DLpage.Items.FindByValue(currentpage.ToString()));
			// Offset of the first row on the page; page index 2 starts at row 30. Fill skips that
			// many rows and keeps at most PageSize, so the ordered result is read from the start
			// up to the end of the page.
			int startr=currentpage*PageSize;
			OleDbConnection myconn=new OleDbConnection(new NsConn.Conn().Constr());
			DataSet myds=new DataSet();
			OleDbDataAdapter myda=new OleDbDataAdapter(sql,myconn);
			if (ViewState["sqlparam"]!=null)
				myda.SelectCommand.Parameters.AddWithValue("@param",ViewState["sqlparam"].ToString());
			myda.Fill(myds,startr,PageSize,"network");
			myconn.Close();
			return myds.Tables["network"].DefaultView;
		}
		public void Data_Bind()
		{
			dtl1.DataSource=CreateTable();
			dtl1.DataBind();
		}
		//------数据库有关操作---eof
		public void Bt_Click(Object sender,CommandEventArgs e)
		{
			// Prev and Next move by one page and stay within 0..PageCount-1. Any other command
			// name just binds the current page again.
			switch(e.CommandName)
			{
				case "Prev":
					if ((int)ViewState["CurrentPage"]>0) 
					{
						ViewState["CurrentPage"]=(int)ViewState["CurrentPage"]-1;
					}
					break;
				case "Next":
					if ((int)ViewState["CurrentPage"]<(int)ViewState["PageCount"]-1) 
					{
						ViewState["CurrentPage"]=(int)ViewState["CurrentPage"]+1;
					}
					break;
			}
			Data_Bind();
		}
		//分页
		public void Page_Changed(Object sender,EventArgs e)
		{
			// The selected value is the zero-based page index stored by CaculateRecord.
			ViewState["CurrentPage"]=int.Parse(DLpage.SelectedItem.Value);
		    Data_Bind();
		}
		public void List1_Changed(Object sender,EventArgs e)
		{
			// Choosing a province goes back to the first page and swaps the stored queries. An
			// empty value means all provinces.
			ViewState["CurrentPage"]=0;
			string s_ch=Province.SelectedItem.Value;
			if (s_ch!="")
			{
				ViewState["sql"]="select * from network where province=? order by province,thedate desc";
				ViewState["Calculatesql"]="select count(*) as co from network where province=?";
				ViewState["sqlparam"]=s_ch;
			}
				else
			{
				ViewState["sql"]="select * from network order by province,thedate desc";
				ViewState["Calculatesql"]="select count(*) as co from network ";
				ViewState["sqlparam"]=null;
			}
			CaculateRecord();
			Data_Bind();
		}
		public void dtl1_Bind(Object src,System.Web.UI.WebControls.DataListItemEventArgs e)
		{
					// Only data rows carry the Delete button, so header, footer and separator
					// items are skipped before FindControl.
					if ((e.Item.ItemType==ListItemType.Item)||(e.Item.ItemType==ListItemType.AlternatingItem))
					{
						 LinkButton lbt_del=(LinkButton)e.Item.FindControl("Delete");
						lbt_del.Attributes.Add("onclick","return confirm('确定删除吗？');");
					}
		}
		public void Data_Delete(Object sender,System.Web.UI.WebControls.CommandEventArgs e)
		{
			// The row id travels as the command name. int.Parse makes it a number, so only digits
			// are joined into the SQL.
			int id=int.Parse(e.CommandName);
			OleDbConnection myconn=new OleDbConnection(new NsConn.Conn().Constr());
			myconn.Open();
			string sql="delete from network where id="+id;
			OleDbCommand mycommand=new OleDbCommand(sql,myconn);
			mycommand.ExecuteNonQuery();
			myconn.Close();
			CaculateRecord();
			// After the recount the current page may lie past the end. For example, deleting the
			// only row on the last of 3 pages leaves 2 pages, so the index drops to 1. With 0
			// pages the index is kept.
			if ((int)ViewState["CurrentPage"]>=(int)ViewState["PageCount"] && (int)ViewState["PageCount"]>0)
				ViewState["CurrentPage"]=(int)ViewState["PageCount"]-1;
			Data_Bind();
		}
		public void OnSearch(Object sender,EventArgs e)
		{
			string  keyword;
			keyword=Sname.Text;
			// An empty keyword only shows an error and keeps the previous filter. Otherwise the
			// keyword is wrapped in % signs for a substring LIKE match on name, and this replaces
			// any province filter.
			if (keyword=="")
			{
				LblSearch.Text="<font color=#ff0000> 错误:</font>&nbsp;&nbsp;请输入搜索内容";
	            }
			else
			{	
				ViewState["CurrentPage"]=0;
				ViewState["sql"]="select * from network where name like ? order by province,thedate desc";
				ViewState["Calculatesql"]="select count(*) as co from network where name  like ?";
				ViewState["sqlparam"]="%"+keyword+"%";
				CaculateRecord();
				Data_Bind();
			}
		}
		
		/// <summary>
		/// Returns true only for a non-empty string made of the ASCII digits 0-9. Signs and spaces
		/// are rejected.
		/// </summary>
		public bool IsNum(string str)
		{
			string strnum="0123456789";
			string usestr=str.ToLower();
			if (usestr=="")
				return false;
			for (int i=0;i<usestr.Length;i++)
			{
				if (strnum.IndexOf(usestr[i])==-1)
					return false;
			}
			return true;
		}
		/// <summary>
		/// Returns true only when the text is false in any letter case, so it inverts a boolean
		/// written as text. Any other text, true included, gives false.
		/// </summary>
		public bool Bool_change(string str)
		{
			if (str.ToLower()=="false")
				return true;
			else
				return false;
		}
	}
}

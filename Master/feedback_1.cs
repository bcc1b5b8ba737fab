/*
 * Admin list of the feedback table, shown in pages, with a type filter and delete. It uses the
 * same ViewState keys as the network list: sql, Calculatesql, an optional sqlparam, CurrentPage
 * and PageCount. The first load shows every entry, newest id first. Any filter change goes back to
 * page 0 and recounts before binding. Data_Bind fills the page labels, and Get_state turns a reply
 * text into the status shown on each row.
 */
using System; 
using System.Collections;
using System.Data;
using System.Data.OleDb; 
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using NsValicate;
using NsConn;

namespace Master
{
	/// <summary>
	/// feedback_1 的摘要说明。
	/// </summary>
	public class feedback_1 : System.Web.UI.Page
	{
		public DataList dtl1;
		public Label Lblrecordcount;
		public Label Lblcurrentpage;
		public Label LblpageCount;
		public Button LblPrev;
		public Button LblNext;
		public TextBox Sname;
		public DropDownList DLpage;
		public DropDownList DLtype;
		
		private int PageSize;
		public void Page_Load(Object src,EventArgs e)
		{
			// Set to 15 on every request; it is used for both the page count and the fill offset.
			PageSize=15;
			Valicate valicate=new Valicate();
			valicate.LoginCheck();
			if(!Page.IsPostBack)
			{
				string aa;
				aa = valicate.ValidateCheck();
				ViewState["sql"]="select * from feedback order by id desc";
				ViewState["Calculatesql"]="select count(*) as co from feedback";
				ViewState["CurrentPage"]=0;
				CaculateRecord();
				Data_Bind();
			}
		}
		public int Xuhao=1;
		/// <summary>
		/// Counts and rounds up in the same way as the network list; for example, 16 rows give 2
		/// pages. It refills the drop-down with values 0..pagecount-1. It does not write the page
		/// labels, because Data_Bind does that.
		/// </summary>
		public void CaculateRecord()
		{
			OleDbConnection myconn=new OleDbConnection(new NsConn.Conn().Constr());
			string sql=ViewState["Calculatesql"].ToString();
			OleDbCommand myCommand=new OleDbCommand(sql,myconn);
			// sqlparam is not set on first load, so it reads as null and the count runs without a
			// filter.
			if (ViewState["sqlparam"]!=null)
				myCommand.Parameters.AddWithValue("@param",ViewState["sqlparam"].ToString());
			myCommand.Connection.Open();
			OleDbDataReader dr=myCommand.ExecuteReader();
			int recordCount;
			if (dr.Read())
			{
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
		}
		//-------数据库有关操作---bof
		private ICollection CreateTable()
		{
			string sql=ViewState["sql"].ToString();
			int currentpage=(int)ViewState["CurrentPage"];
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
			// Selects the drop-down entry for the current page again, since CaculateRecord may
			// have just rebuilt the list.
			DLpage.SelectedIndex=DLpage.Items.IndexOf(DLpage.Items.FindByValue(currentpage.ToString()));
			int startr=currentpage*PageSize;
			OleDbConnection myconn=new OleDbConnection(new NsConn.Conn().Constr());
			DataSet myds=new DataSet();
			OleDbDataAdapter myda=new OleDbDataAdapter(sql,myconn);
			if (ViewState["sqlparam"]!=null)
				myda.SelectCommand.Parameters.AddWithValue("@param",ViewState["sqlparam"].ToString());
			// Skips startr rows and keeps up to PageSize rows; page index 1 keeps rows 15 to 29.
			myda.Fill(myds,startr,PageSize,"feedback");
			myconn.Close();
			return myds.Tables["feedback"].DefaultView;
		}
		public void Data_Bind()
		{
			// The labels come from ViewState, so PageCount must already be stored by
			// CaculateRecord before this runs.
			Lblcurrentpage.Text=((int)ViewState["CurrentPage"]+1).ToString();
			LblpageCount.Text =ViewState["PageCount"].ToString();
			dtl1.DataSource=CreateTable();
			dtl1.DataBind();
		}
		//------数据库有关操作---eof
		public void Bt_Click(Object sender,CommandEventArgs e)
		{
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
			ViewState["CurrentPage"]=int.Parse(DLpage.SelectedItem.Value);
			Data_Bind();
		}
		public void dtl1_Bind(Object src,System.Web.UI.WebControls.DataListItemEventArgs e)
		{
					if ((e.Item.ItemType==ListItemType.Item)||(e.Item.ItemType==ListItemType.AlternatingItem))
					{
						LinkButton lbt_del=(LinkButton)e.Item.FindControl("Delete");
						lbt_del.Attributes.Add("onclick","return confirm('确定删除吗？');");
					}
		}
		public void Data_Delete(Object sender,System.Web.UI.WebControls.CommandEventArgs e)
		{
			// The row id is carried as the command name and parsed to an int before it is joined
			// into the SQL. After the delete, the count and the page list are rebuilt before
			// binding again.
			int id=int.Parse(e.CommandName);
			OleDbConnection myconn=new OleDbConnection(new NsConn.Conn().Constr());
			myconn.Open();
			string sql="delete from feedback where id="+id;
			OleDbCommand mycommand=new OleDbCommand(sql,myconn);
			mycommand.ExecuteNonQuery();
			myconn.Close();
			CaculateRecord();
			Data_Bind();
		}

		public void DL_Changed(Object sender,EventArgs e)
		{
			ViewState["CurrentPage"]=0;
			string s_ch=DLtype.SelectedItem.Value;
			// A non-empty type filters on that type and keeps the id order. The empty choice lists
			// every entry ordered by thedate instead.
			if (s_ch!="")
			{
				ViewState["sql"]="select * from feedback where type=? order by id desc";
				ViewState["Calculatesql"]="select count(*) as co from feedback where type=?";
				ViewState["sqlparam"]=s_ch;
				}
				else
			{
				ViewState["sql"]="select * from feedback order by thedate desc";
				ViewState["Calculatesql"]="select count(*) as co from feedback ";
				ViewState["sqlparam"]=null;
			}
			CaculateRecord();
			Data_Bind();
		}
		
		/// <summary>
		/// Reply text that is blank or only whitespace gives the not-replied label. Any other text
		/// gives the replied label as blue HTML.
		/// </summary>
		public string Get_state(string str)
		{
			if (str.Trim()=="")
				return "未复";
			else
				return "<font color=#0066FF>已回复</font>";
		}
	}
}

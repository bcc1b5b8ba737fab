/*
 * Lists products a page at a time in the DataList, filtered by category or by a search. The
 * listing query and its matching count query are both kept in ViewState, so every postback pages
 * over the same filter. Any change of filter rewrites both strings, resets CurrentPage to 0, and
 * calls CalculateRecord before Data_Bind, because CreateTable reads the PageCount that
 * CalculateRecord stores. The paging buttons and the page dropdown only move CurrentPage and
 * rebind. Row commands delete a product together with its uploaded file, or set its tuijian or new
 * flag.
 */
using System;
using System.Data;
using System.Collections;
using System.Web.UI.WebControls;
using System.Data.OleDb;
namespace Master
{
	public class product_3 :System.Web.UI.Page {
		/// <summary>
		/// Every method that touches the database assigns a new connection here, so nothing is
		/// carried between calls.
		/// </summary>
		private OleDbConnection conn;

		//前台控件声明

		public DataList dtl1;

		public Label Lblrecordcount,LblSearch,Lblcurrentpage,LblpageCount;

		public Button  LblPrev,LblNext;

		public DropDownList DLpage;

		public DropDownList DLprod1,DLprod2;

		public TextBox TBpagesize;

		public TextBox Sname,Sxinghao;

		/// <summary>
		/// PageSize, RecordCount, PageCount and CurrentPage are plain fields, so they are lost
		/// between requests; the lasting values live in ViewState.
		/// </summary>
		private int PageSize;

		private int  RecordCount;

		private int  PageCount;

		private int  CurrentPage;

		public int Xuhao = 1;

		public void Page_Load(Object src, EventArgs e) 
		{
			// Set on every request, postbacks included, because CreateTable multiplies by it to
			// get the first row to fetch.
			PageSize = 15;
			NsValicate.Valicate user=new NsValicate.Valicate();//实例化
			// The login check runs on every request before any data is loaded.
			user.LoginCheck();
			if (!this.Page.IsPostBack)
			{
				string pagename=user.ValidateCheck();


				// With no prod1 in the query string, all products are listed. Otherwise prod1 and
				// prod2 both filter; a missing prod2 becomes an empty literal through SqlStr.
				if(Request.QueryString["prod1"]==null)
				{
					this.ViewState["sql"]="select  * from product order by xuhao,id desc";
					this.ViewState["Calculatesql"]="select count(*) as co from product";
				}
				else
				{
					this.ViewState["sql"]="select  * from product where prod1='"+SqlStr(Request.QueryString["prod1"])+"' and  prod2='"+SqlStr(Request.QueryString["prod2"])+"' order by xuhao,id desc";
					this.ViewState["Calculatesql"]="select count(*) as co from product where prod1='"+SqlStr(Request.QueryString["prod1"])+"' and  prod2='"+SqlStr(Request.QueryString["prod2"])+"'";
				}
				// CurrentPage is zero-based; CreateTable shows it plus one.
				this.ViewState["CurrentPage"]=0;
				CalculateRecord();
				Data_Bind();
				DLprod1_Bind();
			}
		}

		/// <summary>
		/// Runs the stored count query, derives the page count by rounding up, refills DLpage with
		/// the page numbers, and saves PageCount in ViewState for CreateTable and Page_Onclick.
		/// </summary>
		public void CalculateRecord() 
		{
			string strSQL=this.ViewState["Calculatesql"].ToString();

			conn=new OleDbConnection(new NsConn.Conn().Constr());
			conn.Open();

			OleDbCommand comm=new OleDbCommand(strSQL,conn);
			OleDbDataReader reader=comm.ExecuteReader();
			if(reader.Read()) 
				RecordCount=int.Parse(reader["co"].ToString());
			else 
				RecordCount=0;

			conn.Close();

			// Rounds up, for example 31 records at 15 per page give 31/15+1 = 3 pages, while 30
			// give exactly 2. Zero records give 0 pages and an empty page dropdown.
			if (RecordCount%PageSize==0) PageCount=RecordCount/PageSize; else PageCount=RecordCount/PageSize+1;

			DLpage.Items.Clear();

			for (int i=1; i<=PageCount; i++) DLpage.Items.Add(i.ToString());

			Lblrecordcount.Text=RecordCount.ToString();
			LblpageCount.Text=PageCount.ToString();

			ViewState["PageCount"]=PageCount;

		}  
		/// <summary>
		/// Reads the page position from ViewState, sets the navigation controls, and loads only
		/// that page's rows. For example, CurrentPage 2 gives startrecord 30, so rows 31 to 45 of
		/// the query order are returned.
		/// </summary>
		private ICollection CreateTable() 
		{

			CurrentPage=(int)ViewState["CurrentPage"];
			Lblcurrentpage.Text=(CurrentPage+1).ToString();

			PageCount = (int) ViewState["PageCount"];

			int startrecord=CurrentPage*PageSize;

			LblPrev.Enabled=true;
			LblNext.Enabled=true;
			// With 0 pages, CurrentPage 0 is not below -1, so both Next and Prev end up disabled.
			if (CurrentPage >= PageCount - 1) LblNext.Enabled=false;
			if (CurrentPage <= 0) LblPrev.Enabled=false;

			// The dropdown items were added with text and value equal to the 1-based page number,
			// so the value lookup uses CurrentPage+1.
			DLpage.SelectedIndex=DLpage.Items.IndexOf( DLpage.Items.FindByValue((CurrentPage+1).ToString()));
			conn=new OleDbConnection(new NsConn.Conn().Constr());
			DataSet ds=new DataSet();
        
			string strSQL=(string) ViewState["sql"];
        
			OleDbDataAdapter myAdapter=new OleDbDataAdapter(strSQL,conn);
			// This Fill overload skips the first startrecord rows and keeps at most PageSize,
			// opening and closing the closed connection itself.
			myAdapter.Fill(ds,startrecord,PageSize,"Product");

			conn.Close();

			return ds.Tables["Product"].DefaultView;
		}

		public void Data_Bind() 
		{
			dtl1.DataSource=CreateTable();
			dtl1.DataBind();
		}
    
		/// <summary>
		/// The blank-valued prompt is inserted after DataBind, since binding would replace any item
		/// added earlier. Its empty value is what DLprod1_Change treats as "no category".
		/// </summary>
		public void DLprod1_Bind() 
		{
			conn=new OleDbConnection(new NsConn.Conn().Constr());
			DataSet ds=new DataSet();
			string strSQL="select  * from prod1 order by xuhao";
			OleDbDataAdapter myAdapter=new OleDbDataAdapter(strSQL,conn);
			myAdapter.Fill(ds,"prod1");
			conn.Close();
			DLprod1.DataSource=ds.Tables["prod1"].DefaultView;
			DLprod1.DataBind();

			DLprod1.Items.Insert(0,new ListItem("请选择类别",""));
		}
    
		public void DLprod2_Bind(string prod1) 
		{
			// An empty prod1 clears the sub-list completely, prompt included.
			if(prod1!="")
			{
				conn=new OleDbConnection(new NsConn.Conn().Constr());
				DataSet ds=new DataSet();
				string strSQL="select  * from prod2 where prod1='"+SqlStr(prod1)+"' order by xuhao,id desc";
				OleDbDataAdapter myAdapter=new OleDbDataAdapter(strSQL,conn);
				myAdapter.Fill(ds,"prod2");
				conn.Close();
				DLprod2.DataSource=ds.Tables["prod2"].DefaultView;
				DLprod2.DataBind();
				DLprod2.Items.Insert(0,new ListItem("请选择产品小类",""));
			}
			else
			{
				DLprod2.Items.Clear();
			}
		}
     
		/// <summary>
		/// Selecting the prompt clears the sub-list and shows every product. Either way, the counts
		/// are recomputed before the rows are rebound.
		/// </summary>
		public void DLprod1_Change(object sender,EventArgs e) 
		{
			this.ViewState["CurrentPage"] = 0;

			string prod1=DLprod1.SelectedItem.Value;
			DLprod2_Bind(prod1);

			if(prod1!="")
			{
				this.ViewState["sql"]="select * from product where prod1='"+SqlStr(prod1)+"' order by xuhao,id desc";
				this.ViewState["Calculatesql"]="select count(*) as co from product where prod1='"+SqlStr(prod1)+"'";
				CalculateRecord();
				Data_Bind();
			}
			else
			{
				this.ViewState["sql"]="select * from product  order by xuhao,id desc";
				this.ViewState["Calculatesql"]="select count(*) as co from product";
				CalculateRecord();
				Data_Bind();
			}
		}

		public void DLprod2_Change(object sender,EventArgs e) 
		{
		    this.ViewState["CurrentPage"] = 0;

			// The top-level category comes from DLprod1's current selection. When the sub-list
			// prompt is chosen, the filter falls back to prod1 alone.
			string prod1=DLprod1.SelectedItem.Value;
			string prod2=DLprod2.SelectedItem.Value;

			if(prod2!="")
			{
				this.ViewState["sql"]="select * from product where prod1='" +SqlStr(prod1)+ "' and prod2='" +SqlStr(prod2)+ "' order by xuhao,id desc";
				this.ViewState["Calculatesql"]="select count(*) as co from product where prod1='" +SqlStr(prod1)+ "' and prod2='" +SqlStr(prod2)+ "'";
				CalculateRecord();
				Data_Bind();
			}
			else
			{
				this.ViewState["sql"]="select * from product where prod1='" +SqlStr(prod1)+ "' order by xuhao,id desc";
				this.ViewState["Calculatesql"]="select count(*) as co from product where prod1='" + SqlStr(prod1)+ "'";
				CalculateRecord();
				Data_Bind();
			}
		}


		/// <summary>
		/// Moves one page within 0 to PageCount-1, using the PageCount saved in ViewState rather
		/// than recounting. Any other command name leaves the page unchanged but still rebinds.
		/// </summary>
		public void Page_Onclick(Object sender, CommandEventArgs e) 
		{
			CurrentPage=(int)ViewState["CurrentPage"];
			PageCount=(int)ViewState["PageCount"];

			switch (e.CommandName) 
			{
				case "Prev": 
					if (CurrentPage > 0) CurrentPage-=1;

					break;

				case "Next":
					if (CurrentPage < PageCount-1) CurrentPage+=1;

					break;

			}
			ViewState["CurrentPage"] = CurrentPage;
	     
			Data_Bind();
		}

		public void Page_Onselect(Object sender, EventArgs e) 
		{
			// The item text is the 1-based page number.
			CurrentPage = int.Parse(DLpage.SelectedItem.Text)-1;
			ViewState["CurrentPage"] = CurrentPage;
			Data_Bind();
		}

		public void Data_Delete(Object sender, CommandEventArgs e) 
		{
			// The product id arrives in CommandName, not CommandArgument.
			int ID=int.Parse(e.CommandName);

			conn=new OleDbConnection(new NsConn.Conn().Constr());
			conn.Open();

			string strSQL="select * from product where id="+ID;
			OleDbCommand command=new OleDbCommand(strSQL,conn);
			OleDbDataReader reader=command.ExecuteReader();
			if(reader.Read())
			{
				// The stored upload path is mapped to disk, and the file is removed only if it
				// exists.
				string filepath=Server.MapPath(reader["upload"].ToString());
				if(System.IO.File.Exists(filepath))
				{
					System.IO.File.Delete(filepath);
				}
			}
			// The reader is closed first because the delete runs on the same open connection.
			reader.Close();

			strSQL="delete from product where id="+ID;
			command=new OleDbCommand(strSQL,conn);
			command.ExecuteNonQuery();

			conn.Close();

			// The record count has changed, so the page count and dropdown are rebuilt before
			// rebinding.
			CalculateRecord();
			Data_Bind();
		}

		//产品推荐
		public void prod_tj(Object sender,CommandEventArgs e) 
		{
			// CommandName "settj" sets tuijian to 1; any other name sets it to 0. The count is
			// unchanged, so only Data_Bind runs.
			int id=int.Parse(e.CommandArgument.ToString());

			conn=new OleDbConnection(new NsConn.Conn().Constr());

			string strSQL;
			if(e.CommandName=="settj")
			{
				strSQL="update  product set tuijian=1 where id="+id;
			}
			else
			{
				strSQL="update  product set tuijian=0 where id="+id;
			}

			OleDbCommand comm=new OleDbCommand(strSQL,conn);
			// comm.Connection is conn, so conn is opened here and closed again below.
			comm.Connection.Open();
			comm.ExecuteNonQuery();
			comm.Connection.Close();

			conn.Close();
			Data_Bind();
			return;
		}

		//产品新品
		public void prod_new(Object sender,CommandEventArgs e) 
		{
			// CommandName "setnew" sets new to 1; any other name clears it.
			int id=int.Parse(e.CommandArgument.ToString());

			conn=new OleDbConnection(new NsConn.Conn().Constr());

			string strSQL;
			if(e.CommandName=="setnew")
			{
				strSQL="update  product set new=1 where id="+id;
			}
			else
			{
				strSQL="update  product set new=0 where id="+id;
			}

			OleDbCommand comm=new OleDbCommand(strSQL,conn);
			comm.Connection.Open();
			comm.ExecuteNonQuery();
			comm.Connection.Close();

			conn.Close();
			Data_Bind();
			return;
		}

		//搜索
		public void Prod_Search(Object sender,EventArgs e)
		{
			// At least one field is required. When both are filled, the xinghao query replaces the
			// name query, so only that filter applies. These queries have no ORDER BY.
			string name=Sname.Text;
			string xinghao=Sxinghao.Text;

			if(name=="" && xinghao=="")
			{
				// The current listing and page are left as they were.
				LblSearch.Text="&nbsp;&nbsp;至少输入一项";
			}
			else
			{
				this.ViewState["CurrentPage"] = 0;
				if(name!="")
				{
					this.ViewState["sql"]="select * from product where name like '%"+SqlStr(name)+"%'";
					this.ViewState["Calculatesql"]="select count(*) as co from product  where name like '%"+SqlStr(name)+"%'";
				}
				if(xinghao!="")
				{
					this.ViewState["sql"]="select * from product where xinghao like '%" +SqlStr(xinghao)+ "%'";
					this.ViewState["Calculatesql"]="select count(*) as co from product where xinghao like '%" + SqlStr(xinghao)+ "%'";
				}

				CalculateRecord();
				Data_Bind();
			}
		}

		public void Data_Bound(Object sender, DataListItemEventArgs e) 
		{
			// Header, footer and separator rows have no delete button. The confirm returns false
			// on cancel, which stops the postback. The template must contain a LinkButton with id
			// "Delete".
			if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
			{
				LinkButton btnDelete = (LinkButton)e.Item.FindControl("Delete");
				btnDelete.Attributes.Add("onclick","return confirm('确定删除吗?');");
			}
		}

		/// <summary>
		/// True only for a non-empty run of the digits 0 to 9. Signs, spaces and decimal points
		/// give false, for example "12" is true while "-3" and "1.5" are false. A null argument
		/// throws at ToLower.
		/// </summary>
		public bool IsNum(string str) 
		{
			string strMini="0123456789";
			string s=str.ToLower();
			if(s=="") return false;
			else 
			{
				for(int i=0;i<s.Length;i++)
				{
					if(strMini.IndexOf(s[i])==-1)
					{
						return false;	
					}
				}

				return true;
			}
		}

		public bool Get_Bool(string str) 
		{
			// Only the exact string "1" counts as true.
			if(str.ToLower()=="1")
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Null becomes an empty string, and each single quote is doubled, so O'Neil becomes
		/// O''Neil and stays inside the quoted SQL literal.
		/// </summary>
		private string SqlStr(string str) 
		{
			if(str==null) return "";
			return str.Replace("'","''");
		}

	}
}

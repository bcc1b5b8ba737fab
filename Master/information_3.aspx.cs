/*
 * Lists information rows page by page in dtl1, fifteen to a page. It supports a category filter, a
 * title search, deleting rows and toggling two flags. The current list query, its matching count
 * query, the optional search text, the page index and the page count all live in ViewState, and
 * every postback rebuilds the page from them. Whenever the filter changes, the code first rewrites
 * those queries and resets CurrentPage. CaculateRecord then recounts the rows and refills DLpage,
 * and Data_Bind fetches only the rows of the current page.
 */
using System; 
using System.Data; 
using System.Data.OleDb; 
using System.Collections; 
using System.Web; 
using System.Web.UI; 
using System.Web.UI.WebControls;
using NsValicate;
using NsConn;


namespace Master
{
	public class information_3 : System.Web.UI.Page
	{

	 public DataList  dtl1;  

     public Label  Lblrecordcount; 
     public Label LblSearch;
     public Label Lblcurrentpage; 
     public Label LblpageCount; 

     public Button LblPrev; 
     public Button LblNext; 


     public TextBox Sname ;

     public DropDownList DLpage; 
     public DropDownList DLinfor1; 
     public DropDownList DLinfor2; 

     /// <summary>
     /// Not kept in ViewState. Page_Load sets it on every request, which happens before any event
     /// handler reads it.
     /// </summary>
     private int PageSize; 
     public int Xuhao=1;

	  public void Page_Load(object src, EventArgs e)
        {
            PageSize =15; 
            Valicate  valicate = new Valicate();
            valicate.LoginCheck();
            if(!Page.IsPostBack)
            {
               string type;
               type = valicate.ValidateCheck();        



                // For example ?inforid=3 limits both the list and the count to rows with inforid
                // 3. A value that is not an int makes int.Parse throw.
                if(Request.QueryString["inforid"]!=null)
                {
                    int inforid =int.Parse(Request.QueryString["inforid"]);
                    ViewState["sql"] = "select * from information where inforid=" +inforid+	" order by thedate desc"; 
		            ViewState["Calculatesql"] = "select count(*) as co from information where inforid=" +inforid;
                }
                else
                {
                    ViewState["sql"] = "select * from information  order by infor1,thedate desc"; 
		            ViewState["Calculatesql"] = "select count(*) as co from information";
                }
		      
	  	      // CaculateRecord must run before Data_Bind, because CreateTable reads the PageCount
	  	      // it stores.
	  	      ViewState["CurrentPage"] = 0; 
 		      CaculateRecord(); 
		      Data_Bind();

              DLinfor1_DataBind();
              

            }
              
    
        }

     /// <summary>
     /// The page count is rounded up. For example 31 rows give 31/15 = 2 with remainder 1, so 3
     /// pages, and DLpage gets texts 1 to 3 with values 0 to 2. Zero rows give zero pages and an
     /// empty DLpage.
     /// </summary>
     public void CaculateRecord()
        {
           
            
            OleDbConnection conn = new OleDbConnection(new NsConn.Conn().Constr());

          string strsql = (string)ViewState["Calculatesql"];
          OleDbCommand cmd = new OleDbCommand(strsql,conn); 
          // Only the title-search queries contain a ?, and search is cleared whenever another
          // query is chosen, so the parameter is added exactly when the SQL expects one.
          if(ViewState["search"] != null)
              cmd.Parameters.AddWithValue("?", "%" + (string)ViewState["search"] + "%");
		  cmd.Connection.Open(); 
	      OleDbDataReader dr  = cmd.ExecuteReader(); 
           int result;
           if (dr.Read()) 
		   { 
			   result = (int)dr["co"]; 
		   } 
		   else 
		   { 
			   result = 0; 
		   } 
           cmd.Connection.Close();

           conn.Close();


           Lblrecordcount.Text = result.ToString();

		   int totalpage; 
		   if (result%PageSize ==0) 
		   { 
			 totalpage = result/PageSize; 
		   } 
		   else 
		   { 
			 totalpage = result/PageSize+1; 
		   } 
           DLpage.Items.Clear();
           for (int i=0;i<totalpage;i++) 
		   { 
			 DLpage.Items.Add(new ListItem((i+1).ToString(), i.ToString())); 
		   } 


		   ViewState["PageCount"] = totalpage; 
            
         }

  		/// <summary>
  		/// Prev and Next are enabled first, then Prev is disabled on the first page and Next on the
  		/// last. With zero pages, PageCount-1 is -1, so Next is disabled as well.
  		/// </summary>
  		private ICollection CreateTable() 
 		{ 
          LblSearch.Text = "";           
  
		  string strsql;
		  strsql = (string)ViewState["sql"]; 
		  int currentpage = (int)ViewState["CurrentPage"]; 

           LblPrev.Enabled = true; 
		   LblNext.Enabled = true; 

 		   if (currentpage<1) 
 		   { 
		    LblPrev.Enabled = false; 
 		   } 		
		   if (currentpage >= ((int)ViewState["PageCount"]-1)) 
 		   { 
		     LblNext.Enabled = false; 
 		   } 		


           // Keeps the DLpage selection matching CurrentPage after Prev, Next, a reset or a
           // delete.
           DLpage.SelectedIndex = DLpage.Items.IndexOf(DLpage.Items.FindByValue(currentpage.ToString()));
           
           int startrecord = currentpage * PageSize; 
		         
            OleDbConnection conn = new OleDbConnection(new NsConn.Conn().Constr());

            DataSet ds = new DataSet(); 

            OleDbDataAdapter myDataAdapter = new OleDbDataAdapter(strsql, conn); 
            if(ViewState["search"] != null)
                myDataAdapter.SelectCommand.Parameters.AddWithValue("?", "%" + (string)ViewState["search"] + "%");
            // Fill skips the first startrecord rows of the full result and keeps at most PageSize.
            // For example CurrentPage 2 gives startrecord 30, so zero-based rows 30 to 44 are
            // kept.
            myDataAdapter.Fill(ds,startrecord, PageSize, "inforlist"); 
             
            conn.Close();


 		   return ds.Tables["inforlist"].DefaultView; 
 		}

   public void Data_Bind()
        {
     
          // CurrentPage is zero-based, so one is added for display.
          Lblcurrentpage.Text = ((int)ViewState["CurrentPage"]+1).ToString();
          LblpageCount.Text = ViewState["PageCount"].ToString(); 

          dtl1.DataSource = CreateTable(); 
          dtl1.DataBind(); 
     

     }

	/// <summary>
	/// Prev and Next move CurrentPage by one only while it stays between 0 and PageCount-1. Any
	/// other command just rebinds the current page.
	/// </summary>
	public void Bt_Click(object sender, CommandEventArgs e) 
		{ 
		  switch(e.CommandName) 
		  {	 
			 case "Prev":
			   if ((int)ViewState["CurrentPage"] > 0) 
			    { 
				   ViewState["CurrentPage"] = (int)ViewState["CurrentPage"]-1; 
			    } 
				Data_Bind();

				break;
			 case "Next":
			   if ((int)ViewState["CurrentPage"] <(int)ViewState["PageCount"]-1) 
			    { 
				 ViewState["CurrentPage"] = (int)ViewState["CurrentPage"]+1; 
			    } 
				Data_Bind();
				break; 
			 default:
				Data_Bind();
				break;
		   }//switch 
       
			
		}

	/// <summary>
	/// DLpage item values are the zero-based page indexes set by CaculateRecord, so the selected
	/// value goes straight into CurrentPage.
	/// </summary>
	public void Page_Changed (Object sender, EventArgs e) 
	{ 
		ViewState["CurrentPage"] = int.Parse(DLpage.SelectedItem.Value); 
		Data_Bind();		

	} 

	/// <summary>
	/// Loads the lanmu2 rows of type article and puts an empty-valued prompt item first.
	/// DLinfor1_Changed treats that empty value as showing all rows.
	/// </summary>
	public void DLinfor1_DataBind()
	{ 
       OleDbConnection conn = new OleDbConnection(new NsConn.Conn().Constr());

        DataSet ds = new DataSet(); 
         string   strsql="select * from lanmu2 where thetype='article' order by xuhao,id"; 

        OleDbDataAdapter myDataAdapter = new OleDbDataAdapter(strsql, conn); 
        myDataAdapter.Fill(ds, "lanmu2"); 

        DLinfor1.DataSource = ds.Tables["lanmu2"].DefaultView; 
        DLinfor1.DataBind();
        DLinfor1.Items.Insert(0,new ListItem("请选择类别","")); 


       conn.Close();


	} 
	/// <summary>
	/// Clears any title search and returns to the first page. A numeric selected value filters by
	/// inforid; the empty prompt value fails IsNum and restores the unfiltered query.
	/// </summary>
	public void DLinfor1_Changed (Object sender, EventArgs e) 
	{ 


		ViewState["CurrentPage"] =0; 
        string strinfor1Id = DLinfor1.SelectedItem.Value;
        ViewState["search"] = null;



        if(IsNum(strinfor1Id))
        {
            ViewState["sql"] = "select * from information where inforid="+strinfor1Id+	" order by thedate desc"; 
            ViewState["Calculatesql"] = "select count(*) as co from information where inforid="+strinfor1Id;
        }
        else
        {
            ViewState["sql"] = "select * from information  order by infor1,thedate desc"; 
            ViewState["Calculatesql"] = "select count(*) as co from information";
        }

        CaculateRecord(); 
        Data_Bind();

  
	}

    public void dtl1_Bind( Object  src,DataListItemEventArgs e)
    {
       if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem) 
  { 
   LinkButton lbdelete =(LinkButton) e.Item.FindControl("Delete"); 
   lbdelete.Attributes.Add("onclick", "return confirm('确定删除吗？');"); 
  } 

    }



   /// <summary>
   /// The row id comes in CommandName. Before the row is deleted, the path in its upload column is
   /// mapped to a server path and that file is removed if it exists.
   /// </summary>
   public void Data_Delete(object sender, CommandEventArgs e) 
   {
        int intid = int.Parse(e.CommandName);

        string strsql;
		strsql = "select * from  information where id=" +intid;

        OleDbConnection conn = new OleDbConnection(new NsConn.Conn().Constr());
        conn.Open();


          OleDbCommand  cmd = new OleDbCommand(strsql,conn); 

          OleDbDataReader dr  = cmd.ExecuteReader(); 
          if(dr.Read())
          { 
            string uploadfile = dr["upload"].ToString();
            if (System.IO.File.Exists(Server.MapPath(uploadfile)))
            {
                System.IO.File.Delete(Server.MapPath(uploadfile));
            }
          }
          dr.Close();

      

		strsql = "delete from information where id=" +intid; 

		cmd = new OleDbCommand(strsql,conn); 
		cmd.ExecuteNonQuery(); 

        conn.Close();

		CaculateRecord(); 
		// A delete can shrink the page count. For example 31 rows viewed at page index 2: after
		// one delete, 30 rows make 2 pages, so CurrentPage moves to 1. When no pages remain,
		// CurrentPage is left as it is.
		if ((int)ViewState["CurrentPage"] >= (int)ViewState["PageCount"] && (int)ViewState["PageCount"] > 0)
			ViewState["CurrentPage"] = (int)ViewState["PageCount"]-1;

        Data_Bind();

      

   
   } 

  /// <summary>
  /// The row id comes from CommandArgument. The command name picks the change: setzt and qxzt set
  /// zhuanti to 1 or 0, settj sets tuijian to 1, and any other name sets tuijian to 0.
  /// </summary>
  public void infor_Set (Object sender, CommandEventArgs e)
  {
      int intid = int.Parse(e.CommandArgument.ToString());

      string strsql;
      OleDbCommand  cmd;

      OleDbConnection conn = new OleDbConnection(new NsConn.Conn().Constr());

      switch(e.CommandName)
      {
          case "setzt":
              strsql = "update  information set zhuanti=1 where id=" +intid;
              break;
          case "qxzt":
              strsql = "update  information set zhuanti=0 where id=" +intid;
              break;
          case "settj":
              strsql = "update  information set tuijian=1 where id=" + intid;
              break ;
          default :    
              strsql = "update  information set tuijian=0 where id=" + intid;
              break;
      
      }

      cmd= new OleDbCommand(strsql,conn); 
      cmd.Connection.Open(); 
      cmd.ExecuteNonQuery(); 

      cmd.Connection.Close();
      conn.Close();

      // Only rebinds. The row count is unchanged, so CaculateRecord is not rerun.
      Data_Bind();
  }


    public void Title_Search(Object sender, EventArgs e) 
    {

        string strtitle = Sname.Text;

        // An empty search leaves the previous query, filter and page in ViewState.
        if(strtitle == "")
        {
            LblSearch.Text = "<font color=#ff0000>错误:</font>&nbsp;&nbsp;请输入搜索内容";

        }
        
        else
        {
        ViewState["CurrentPage"] = 0;
        ViewState["search"] = strtitle;
        // The search text is bound as the ? parameter wrapped in % wildcards, so a search for
        // "news" matches any title that contains it.
        ViewState["sql"] = "select * from information where title like ? order by thedate desc"; 
        ViewState["Calculatesql"] = "select count(*) as co from information where title like ?";

         CaculateRecord(); 
         Data_Bind();


        }
        

    }



 /// <summary>
 /// Used only in DLinfor1_Changed, to tell a numeric category value from the empty prompt value.
 /// </summary>
 public bool IsNum(string str)
   {
    string sTemp="0123456789";
    string s=str.ToLower();
    if(s=="")
     return false;

   for(int i=0;i<s.Length;i++)
    {
    if(sTemp.IndexOf(s[i])==-1)
     return false;
    }
    return true;
 
   }

    /// <summary>
    /// Returns true only when the lowercased str is exactly "1"; "0", "" and "true" give false.
    /// </summary>
    public bool Get_Bool(string str)
   {
       if(str.ToLower() == "1")
       {  return true; }
       else
       { return false; }
   }


	}
}

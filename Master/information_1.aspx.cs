/*
 * Maintains the rows of the infor1 table shown in the DL1 DataList: listing them in xuhao order,
 * renaming or reordering one in place, adding rows and deleting rows. Each database step builds a
 * fresh OleDbConnection. The update and delete handlers carry a renamed or deleted infor1 value
 * into the infor2 and information tables, which store that value in their own infor1 column. Edit
 * and cancel only change DL1.EditItemIndex and rebind. Update and add check the input with IsNum
 * and a duplicate lookup before writing, then reload the page through a script alert.
 */
namespace Master

{
using System; 
using System.Data; 
using System.Data.OleDb; 
using System.Collections; 
using System.Web; 
using System.Web.UI; 
using System.Web.UI.WebControls;
using NsValicate;
using NsConn;

	public class information_1 : System.Web.UI.Page
	{

		/// <summary>
		/// Reassigned by every method that touches the database, so it carries no state between
		/// handlers or requests.
		/// </summary>
		System.Data.OleDb.OleDbConnection conn;	
		
	 public DataList  DL1;  
  
     public Label  LblErr; 

     public TextBox AddXuhao; 
     public TextBox AddType; 

	  public void Page_Load(object src, EventArgs e)
	  {
        // Every handler below reads the connection string from the configuration. On postbacks
        // only the error label is cleared, so a message shows for one round trip.
        Valicate valicate = new Valicate();
        valicate.LoginCheck();
        if(!Page.IsPostBack)
        {
           
            string type;
            type = valicate.ValidateCheck();        


            // Bound only on the first load; on postbacks the DataList is rebuilt from view state
            // until a handler calls Data_Bind.
            Data_Bind();
            
        }
        else
         LblErr.Text="";
   
	  }


    /// <summary>
    /// The adapter opens the closed connection for Fill and closes it again. The table's
    /// DefaultView is returned, so the DataList gets the rows in xuhao order.
    /// </summary>
    private ICollection CreateTable()
     { 
      conn= new OleDbConnection(new NsConn.Conn().Constr()); 
       
       DataSet ds = new DataSet(); 

       string   strsql="select  * from infor1 order by xuhao"; 

      OleDbDataAdapter myDataAdapter = new OleDbDataAdapter(strsql, conn); 
      myDataAdapter.Fill(ds, "infor1"); 

      conn.Close();
      

       return ds.Tables["infor1"].DefaultView; 

   } 

     /// <summary>
     /// Runs a fresh query on every call, so the list shows the table as it is after an edit,
     /// cancel or delete.
     /// </summary>
     public void Data_Bind()
     { 
        DL1.DataSource = CreateTable();       
        DL1.DataBind();
     
      

     } 

   /// <summary>
   /// With EditItemIndex set to the clicked row, the rebind renders that row in edit mode.
   /// </summary>
   public void Data_Edit(object sender, DataListCommandEventArgs e) 
   { 
     DL1.EditItemIndex = e.Item.ItemIndex; 
     Data_Bind();
   } 
   
    public void Data_Update(object sender, DataListCommandEventArgs e) 
    { 
      string newtype;
      string type;

      Label LBtype;  
      Label LBid; 
      TextBox TBtype;
      TextBox Xuhao;
       // Lbtype holds the row's current name, TBtype the new name, Xuhao the new order value and
       // LBid the row id.
       Xuhao    = (TextBox)e.Item.FindControl("Xuhao"); 
       LBtype     = (Label)e.Item.FindControl("Lbtype"); 
       TBtype = (TextBox)e.Item.FindControl("TBtype");
       LBid      = (Label)e.Item.FindControl("LBid");
       
       newtype = TBtype.Text.Trim();
       type    = LBtype.Text;

      // Checks run in order: a name that trims to empty, then a non-numeric xuhao. For example "
      // " sets the first message and "12a" the second; only input passing both reaches the
      // database.
      if( newtype =="")
      { 
          LblErr.Text = "<font color=#ff0000>错误：</font>请填写栏目名称";
      }
       else if(IsNum(Xuhao.Text)==false)
      { 
          LblErr.Text = "<font color=#ff0000>错误：</font>序号只能填写数字";
      }
      else
       {     
          
          int inforid = int.Parse(LBid.Text);
          int xuhao = int.Parse(Xuhao.Text);
           

          conn= new OleDbConnection(new NsConn.Conn().Constr()); 

             string strsql;
             OleDbCommand cmd;
             OleDbDataReader dr;

             // The duplicate lookup runs only when the name changed. Keeping the name while
             // changing only xuhao would otherwise find the row itself and be rejected.
             if(newtype != type) 
             { 
               strsql ="select * from infor1 where infor1=?";
               cmd = new OleDbCommand(strsql,conn); 
               cmd.Parameters.AddWithValue("?", newtype);
		       cmd.Connection.Open(); 
               dr  = cmd.ExecuteReader(); 
               // Any existing row with the new name ends the handler before anything is written,
               // and the message shows on this postback.
               if(dr.Read())
               { 
                   LblErr.Text = "<font color=#ff0000>错误：</font>此类别称已经存在，请重新输入";                   
                   cmd.Connection.Close();
                   conn.Close();
                   return;

               } 

               dr.Close(); 
               cmd.Connection.Close();
              }
	

           
             // xuhao and inforid are ints and are concatenated into the SQL, while the name is
             // bound through the positional ? parameter.
             strsql = "update infor1 set xuhao=" +xuhao+ ",infor1=? where id=" +inforid;
             cmd= new OleDbCommand(strsql,conn); 
             cmd.Parameters.AddWithValue("?", newtype);
		     cmd.Connection.Open(); 
             cmd.ExecuteNonQuery(); 
             cmd.Connection.Close();

             // OleDb binds ? parameters by position, so the new name is added first for SET and
             // the old name second for WHERE.
             if(newtype != type) 
             { 
            
               strsql = "update infor2 set infor1=? where infor1=?";
              cmd= new OleDbCommand(strsql,conn); 
              cmd.Parameters.AddWithValue("?", newtype);
              cmd.Parameters.AddWithValue("?", type);
		      cmd.Connection.Open(); 
              cmd.ExecuteNonQuery(); 
              cmd.Connection.Close();
             }

             if(newtype != type) 
             { 
              strsql = "update information set infor1=? where infor1=?";
                           
              cmd= new OleDbCommand(strsql,conn); 
              cmd.Parameters.AddWithValue("?", newtype);
              cmd.Parameters.AddWithValue("?", type);
		      cmd.Connection.Open(); 
              cmd.ExecuteNonQuery(); 
              cmd.Connection.Close();
             }
 
             conn.Close();
             // Response.End stops the page after the script. The browser shows the alert and then
             // loads the page with act=true, which is a fresh first load, not a postback.
             Response.Write("<script language=javascript>alert('修改成功！');window.location.href='?act=true'</script>"); 
             Response.End(); 

       }
    }  
   /// <summary>
   /// Follows the same path as Data_Update: trim and validate, reject a name already in infor1,
   /// insert the name with its xuhao, then reload the page.
   /// </summary>
   public void Data_Add(object sender, EventArgs e)
    { 
      
      string newtype;

 
       newtype = AddType.Text.Trim();


      if( newtype =="")
      { 
          LblErr.Text = "<font color=#ff0000>错误：</font>请填写栏目名称";
      }

      else if(IsNum(AddXuhao.Text)==false)
      { 
          
          LblErr.Text = "<font color=#ff0000>错误：</font>序号只能填写数字";
      }
      else
       {  
          int xuhao; 
          xuhao = int.Parse(AddXuhao.Text);
          conn= new OleDbConnection(new NsConn.Conn().Constr()); 
          
          string strsql="select * from infor1 where infor1=?";
               OleDbCommand cmd = new OleDbCommand(strsql,conn); 
               cmd.Parameters.AddWithValue("?", newtype);
		       cmd.Connection.Open(); 
               OleDbDataReader dr  = cmd.ExecuteReader(); 
               if(dr.Read())
               { 
                    LblErr.Text = "<font color=#ff0000>错误：</font>此类别已经存在，请重新输入";
                     cmd.Connection.Close();
                     conn.Close();
                     return;

               } 

             dr.Close();
             cmd.Connection.Close();
       
          strsql = "Insert into  infor1(infor1,xuhao) values(?,"+ xuhao +")";
                 
          cmd= new OleDbCommand(strsql,conn); 
          cmd.Parameters.AddWithValue("?", newtype);
		  cmd.Connection.Open(); 
          cmd.ExecuteNonQuery(); 
          cmd.Connection.Close();

          conn.Close();
          Response.Write("<script language=javascript>alert('增加成功！');window.location.href='?act=true'</script>"); 
          Response.End(); 

     }
   }
   public void Data_Cancel(object sender, DataListCommandEventArgs e) 
   { 
	// -1 puts no row in edit mode, so the rebind shows every row with its normal template.
	DL1.EditItemIndex = -1; 
   Data_Bind();

   }

   /// <summary>
   /// Deletes the infor1 row by id, then every infor2 and information row whose infor1 equals the
   /// name read from LBtype. All three statements share one connection opened once.
   /// </summary>
   public void Data_Delete(object sender, DataListCommandEventArgs e) 
   {
 

   	  Label type; 
   	  Label LBid; 
      type = (Label)e.Item.FindControl("LBtype");
   	  LBid = (Label)e.Item.FindControl("LBid");
      int intid = int.Parse(LBid.Text);
      conn= new OleDbConnection(new NsConn.Conn().Constr());
      conn.Open();
      string  strsql = "delete from infor1 where id=" + intid; 
      OleDbCommand cmd = new OleDbCommand(strsql,conn); 
      cmd.ExecuteNonQuery();

      strsql = "delete from infor2 where infor1=?"; 
      cmd = new OleDbCommand(strsql,conn); 
      cmd.Parameters.AddWithValue("?", type.Text);
      cmd.ExecuteNonQuery();

      strsql = "delete from information where infor1=?"; 
      cmd = new OleDbCommand(strsql,conn); 
      cmd.Parameters.AddWithValue("?", type.Text);
      cmd.ExecuteNonQuery();

      conn.Close();
      
      // Rebinds in the same postback instead of redirecting.
      Data_Bind();
   
   } 


 public void Data_Bound(Object sender,DataListItemEventArgs e)
 { 
   // Only normal and alternating rows are searched for the Delete link. When the browser confirm
   // returns false, the link's postback is cancelled and Data_Delete does not run.
   if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem) 
  { 
   LinkButton lbdelete =(LinkButton) e.Item.FindControl("Delete"); 
   lbdelete.Attributes.Add("onclick", "return confirm('确定删除吗?这将同时删除此子类别的所有文章。');"); 
  } 
 }

 /// <summary>
 /// Accepts only the digits 0 to 9 and rejects an empty string, so signs, spaces and decimals fail.
 /// At most nine digits pass, so the later int.Parse cannot overflow.
 /// </summary>
 public bool IsNum(string str)
   {
    string sTemp="0123456789";
    string s=str.ToLower();
    if(s=="" || s.Length>9)
     return false;

   for(int i=0;i<s.Length;i++)
    {
    // For "07" both characters are found in sTemp and the method returns true; for "-7" the minus
    // gives IndexOf -1 and it returns false.
    if(sTemp.IndexOf(s[i])==-1)
     return false;
    }
    return true;
 
   }

}
}

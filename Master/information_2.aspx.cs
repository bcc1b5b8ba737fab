/*
 * Manages infor2 rows, each filed under an infor1 value. They are shown as a DataList of infor1
 * rows, with a nested DataList of infor2 rows inside each one. Data_Bind loads infor1 for the
 * outer list and for the two drop-down lists used when adding and editing; Data_Bound then fills
 * each outer row's dtl2 through BindGrid1. Editing goes through the Pl_edit panel: Data_Edit loads
 * one infor2 row into it and saves the original pair in the Infor1 and Infor2 labels. Data_Update
 * compares the new values with that saved pair to decide on the duplicate check and on updating
 * the information table.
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

	public class information_2 : System.Web.UI.Page
	{

		/// <summary>
		/// Reassigned by each method that queries, so no connection is kept between handlers.
		/// </summary>
		System.Data.OleDb.OleDbConnection conn;	
		
	 public DataList  dtl1;
 
     public Label  LblErr; 

     public Label Edit_id;  
     public Label Infor1;  
     public Label Infor2;  

     public Panel Pl_edit; 

     public Button Edit_confirm;
     public DropDownList Addinfor1;
     public DropDownList Newinfor1;

     public TextBox AddXuhao;   
     public TextBox Addinfor2;
     public TextBox Newinfor2;
     public TextBox NewXuhao;

	  public void Page_Load(object src, EventArgs e)
	  {
        Valicate valicate = new Valicate();
        valicate.LoginCheck();
        if(!Page.IsPostBack)
        {
           
            string type;
            type = valicate.ValidateCheck();        


            Data_Bind();
            
        }
        else
         LblErr.Text="";
   
	  }


    /// <summary>
    /// Ordering by xuhao and then id keeps rows with equal xuhao in a fixed order. Each call runs a
    /// new query.
    /// </summary>
    public ICollection CreateTable()
     { 
      conn= new OleDbConnection(new NsConn.Conn().Constr()); 

       DataSet ds = new DataSet(); 

       string  strsql="select  * from infor1 order by xuhao,id"; 


      OleDbDataAdapter myDataAdapter = new OleDbDataAdapter(strsql, conn); 
      myDataAdapter.Fill(ds, "infor1"); 

      conn.Close();
      

       return ds.Tables["infor1"].DefaultView; 

   } 


     public void Data_Bind()
     { 
        dtl1.DataSource = CreateTable();       
        dtl1.DataBind();

        // Addinfor1 and Newinfor1 list the same infor1 rows. Their item values are written to
        // infor2.infor1 by Data_Add and Data_Update and matched by FindByValue in Data_Edit, so
        // both lists must bind the same value field.
        Addinfor1.DataSource = CreateTable();
        Addinfor1.DataBind();

        Newinfor1.DataSource = CreateTable();
        Newinfor1.DataBind();

        // Returning false from the browser confirm stops Edit_confirm from posting back, so
        // Data_Update runs only after the user agrees.
        Edit_confirm.Attributes.Add("onclick", "return confirm('确定修改吗?这将同时修改此类别下的所有文章类别。');"); 

        
     

     } 

    /// <summary>
    /// Called from Data_Bound once for each outer row, so every infor1 row costs one extra query.
    /// </summary>
    public void BindGrid1( DataList dtl,string  str)
    {
     
        dtl.DataSource =CreateTable1(str);       
        dtl.DataBind();
    

    }

    /// <summary>
    /// The infor1 value is bound as the single positional parameter, and the rows come back in
    /// xuhao order.
    /// </summary>
    private ICollection CreateTable1(string str)
     { 
      conn= new OleDbConnection(new NsConn.Conn().Constr()); 
       
       DataSet ds = new DataSet(); 

        string   strsql="select  * from infor2  where infor1=? order by xuhao"; 


      OleDbDataAdapter myDataAdapter = new OleDbDataAdapter(strsql, conn); 
      myDataAdapter.SelectCommand.Parameters.AddWithValue("?", str);
      myDataAdapter.Fill(ds, "infor2"); 

      conn.Close();
      

       return ds.Tables["infor2"].DefaultView; 

   } 


   public void  Data_Add(object sender, EventArgs e)
   { 
      
   
       // An empty Addinfor1 means there is no infor1 row to file under. SelectedItem would be null
       // below, so adding stops here.
       if(Addinfor1.Items.Count<1)
       {
         LblErr.Text = "<font color=#ff0000>错误：</font>请先设置好文章大类别"; 

       }
       else
        {
           int xuhao;
           string inforid ;
           inforid = Addinfor1.SelectedItem.Value;
           
           string type;

            
           type = Addinfor2.Text.Trim();


          if( type =="")
          { 
              LblErr.Text = "<font color=#ff0000>错误：</font>请填写文章小类名称";
          }
         else if(IsNum(AddXuhao.Text)==false)
          { 
              LblErr.Text = "<font color=#ff0000>错误：</font>序号只能填写数字";
          }
          else
           {  
             conn= new OleDbConnection(new NsConn.Conn().Constr()); 
             
             xuhao = int.Parse(AddXuhao.Text);

             // Duplicates are judged per pair: the same infor2 name may appear under different
             // infor1 values, but not twice under one.
             string  strsql= "select * from infor2 where infor1=? and infor2=?"; 
             OleDbCommand cmd = new OleDbCommand(strsql,conn); 
             cmd.Parameters.AddWithValue("?", inforid);
             cmd.Parameters.AddWithValue("?", type);
		     cmd.Connection.Open(); 
             OleDbDataReader dr  = cmd.ExecuteReader(); 
             // On a duplicate the handler ends without redirecting, so the error shows on this
             // postback.
             if(dr.Read())
             { 
                LblErr.Text = "<font color=#ff0000>错误：</font>此类别经存在，请重新输入";
                cmd.Connection.Close();
                conn.Close();

             }
             else
              { 
                 cmd.Connection.Close();

                 strsql = "Insert into  infor2(infor1,infor2,xuhao) values(?,?," +xuhao +")";

          
                 cmd= new OleDbCommand(strsql,conn); 
                 cmd.Parameters.AddWithValue("?", inforid);
                 cmd.Parameters.AddWithValue("?", type);
		         cmd.Connection.Open(); 
                 cmd.ExecuteNonQuery(); 
                 cmd.Connection.Close();


                 conn.Close();
                 Response.Write("<script language=javascript>alert('增加成功！');window.location.href='?act=true'</script>"); 
                 Response.End(); 
              }

         }
       }
   }

   /// <summary>
   /// Only hides the panel. Edit_id, Infor1 and Infor2 keep their values until the next Data_Edit.
   /// </summary>
   public void Edit_Cancel(object sender, EventArgs e)
   {
     Pl_edit.Visible= false;


   }

    /// <summary>
    /// The row id arrives in CommandName, not CommandArgument, and int.Parse throws if it is not
    /// numeric.
    /// </summary>
    public void Data_Edit(object sender, CommandEventArgs e)
    {
       Pl_edit.Visible= true;

       int id = int.Parse(e.CommandName);

       Edit_id.Text = id.ToString();


       conn= new OleDbConnection(new NsConn.Conn().Constr()); 

       conn.Open();

        string strsql = "select * from infor2 where id=" +id; 
		 OleDbCommand cmd = new OleDbCommand(strsql,conn); 
         OleDbDataReader dr  = cmd.ExecuteReader(); 
         if(dr.Read())
         { 
           string infor1   = dr["infor1"].ToString();
           string infor2   = dr["infor2"].ToString();
           NewXuhao.Text   = dr["xuhao"].ToString() ;
           // FindByValue returns null when the stored infor1 is not among the list items, and
           // IndexOf then gives -1.
           Newinfor1.SelectedIndex = Newinfor1.Items.IndexOf(Newinfor1.Items.FindByValue(infor1));
           Newinfor2.Text = infor2 ;
           

           // The original pair is kept here so Data_Update can tell whether the user changed it
           // and find the information rows filed under it.
           Infor1.Text = infor1;
           Infor2.Text = infor2; 
           

         }

         conn.Close();


    }

    public void Data_Update(object sender, EventArgs e) 
    { 
      string inforid1,type1;
      inforid1     = Infor1.Text;
      type1      = Infor2.Text;

      int Edit_inforid; 

      string newinforid1, newtype1;
      int newxuhao;
      Edit_inforid = int.Parse(Edit_id.Text);

      newinforid1 = Newinfor1.SelectedItem.Value;
      newtype1 = Newinfor2.Text;

      // xuhao is checked before the name, so input failing both shows only the xuhao message.
      if(IsNum(NewXuhao.Text)==false)
      { 
          LblErr.Text = "<font color=#ff0000>错误：</font>序号只能填写数字";
      }
      else
       {  
           newxuhao = int.Parse(NewXuhao.Text);

           if( newtype1 =="")
           { 
              LblErr.Text = "<font color=#ff0000>错误：</font>请填写文章小类名称";
              return;
           }

           conn= new OleDbConnection(new NsConn.Conn().Constr()); 
           conn.Open();

           string strsql;
           OleDbCommand cmd;
           OleDbDataReader dr;

        // The duplicate lookup runs only when infor1 or infor2 changed. Saving with just a new
        // xuhao would otherwise match the row itself.
        if(newinforid1 != inforid1 || newtype1 != type1 ) 
        { 
        
           strsql= "select * from infor2 where infor1=? and infor2=?"; 
             cmd = new OleDbCommand(strsql,conn); 
             cmd.Parameters.AddWithValue("?", newinforid1);
             cmd.Parameters.AddWithValue("?", newtype1);
             dr  = cmd.ExecuteReader(); 
             if(dr.Read())
             { 
                LblErr.Text = "<font color=#ff0000>错误：</font>此大类和小类别经存在";
                conn.Close();
                return;


             }
             dr.Close();
        }
              // For example, moving a row to another infor1 value rewrites both columns here, and
              // the block below then refiles every information row under the old pair.
              strsql = "update infor2 set infor1=?,infor2=?,xuhao=" +newxuhao
              + "  where id=" +Edit_inforid; 
               cmd= new OleDbCommand(strsql,conn); 
               cmd.Parameters.AddWithValue("?", newinforid1);
               cmd.Parameters.AddWithValue("?", newtype1);
               cmd.ExecuteNonQuery(); 
               
          if(newinforid1 != inforid1 || newtype1 != type1 ) 
          { 

              // Parameters bind by position: the new pair for SET first, then the old pair for
              // WHERE.
              strsql = "update information set infor1=?,infor2=? where infor1=? and infor2=?"; 
               cmd= new OleDbCommand(strsql,conn); 
               cmd.Parameters.AddWithValue("?", newinforid1);
               cmd.Parameters.AddWithValue("?", newtype1);
               cmd.Parameters.AddWithValue("?", inforid1);
               cmd.Parameters.AddWithValue("?", type1);
               cmd.ExecuteNonQuery(); 

          }
          
          conn.Close();
          Response.Write("<script language=javascript>alert('修改成功');window.location.href='?act=true'</script>"); 
          Response.End(); 



       }
    }  

	


/// <summary>
/// Deletes one infor2 row by id, then every information row with the same infor1 and infor2 values.
/// Those values are read from the row's labels and trimmed.
/// </summary>
public void Data_Delete(object sender, DataListCommandEventArgs e) 
   { 

   	  Label LBtype; 
   	  Label LBinfor2;
   	  Label LBid; 
       string inforid;
        string infor2;

        LBtype= (Label)e.Item.FindControl("infor1");
        LBinfor2 = (Label)e.Item.FindControl("infor2");
        LBid = (Label)e.Item.FindControl("Id");

        inforid  = (LBtype.Text).Trim();
        infor2 = (LBinfor2.Text).Trim();
        int id =int.Parse(LBid.Text);

        conn= new OleDbConnection(new NsConn.Conn().Constr()); 

    
       string strsql;
       strsql= "delete from infor2 where id=" +id; 
	   OleDbCommand cmd = new OleDbCommand(strsql,conn); 
	   cmd.Connection.Open(); 
        cmd.ExecuteNonQuery(); 
     cmd.Connection.Close();

    
      strsql= "delete from information where infor1=?" +
     "and infor2=?"; 
       cmd = new OleDbCommand(strsql,conn); 
       cmd.Parameters.AddWithValue("?", inforid);
       cmd.Parameters.AddWithValue("?", infor2);
	   cmd.Connection.Open(); 
       cmd.ExecuteNonQuery(); 
      cmd.Connection.Close();

      conn.Close();

      Response.Write("<script language=javascript>alert('删除成功！');window.location.href='?act=true'</script>"); 
      Response.End(); 
   
   } 



 public void Data_Bound(Object sender,DataListItemEventArgs e)
 { 
   if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem) 
   {
      // The text of the infor1name label becomes the infor1 filter for this row's nested dtl2
      // list.
      Label infor1 =(Label) e.Item.FindControl("infor1name"); 

     
      DataList dtl = (DataList)e.Item.FindControl("dtl2");
 
      BindGrid1(dtl,infor1.Text);

    }
 }

/// <summary>
/// When the browser confirm returns false, the Delete link's postback is cancelled.
/// </summary>
public void Data_Bound1(Object sender,DataListItemEventArgs e)
 { 
   if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem) 
  { 
   LinkButton lbdelete =(LinkButton) e.Item.FindControl("Delete"); 
   lbdelete.Attributes.Add("onclick", "return confirm('确定删除吗?这将删除此目录下的所有文章。');"); 
  } 
 } 

 /// <summary>
 /// Returns true only for a non-empty string made of the digits 0 to 9, with no length limit. For
 /// example "15" passes, while "1.5" and "" fail.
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












	}
}

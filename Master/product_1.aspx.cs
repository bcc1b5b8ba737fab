/*
 * Maintains the rows of table prod1 through the DataList DL1, which lists them ordered by xuhao
 * and handles edit, update, cancel, add and delete commands. Each handler opens its own OleDb
 * connection from NsConn.Conn().Constr() and calls BindGrid afterwards, because the list shows
 * only what was last bound. When a row's prod1 value is renamed, the new value is copied to rows
 * in prod2 and product that held the old one. Deleting a row also deletes the prod2 and product
 * rows that share its prod1 value. Page_Load calls valicate.LoginCheck() on every request and
 * binds the list only on the first load.
 */
namespace Master
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	

	public class product_1 : System.Web.UI.Page
	{
		/// <summary>
		/// Its EditItemIndex picks which row renders with the edit template, and -1 means none
		/// does; the change shows only after BindGrid.
		/// </summary>
		public System.Web.UI.WebControls.DataList DL1;
		public System.Web.UI.WebControls.Label LblErr;
		public System.Web.UI.WebControls.TextBox AddXuhao;
		public System.Web.UI.WebControls.TextBox AddType;

		public void Page_Load(Object src, EventArgs e)
		{
			NsValicate.Valicate valicate=new NsValicate.Valicate();
			valicate.LoginCheck();
			if(!this.Page.IsPostBack)
			{
				string vcode=valicate.ValidateCheck();
				BindGrid();
			}
			else
			{
				// On a postback the label keeps its earlier text through view state, so it is
				// cleared here to stop an old error from showing again.
				LblErr.Text="";
			}
		}
		//提取数据表
		private System.Collections.ICollection CreateTable() 
		{
			System.Data.OleDb.OleDbConnection myConnection=new System.Data.OleDb.OleDbConnection(new NsConn.Conn().Constr());
			DataSet ds=new DataSet();
			string mySelectQuery="select  * from prod1 order by xuhao";
			System.Data.OleDb.OleDbDataAdapter myAdapter=new System.Data.OleDb.OleDbDataAdapter(mySelectQuery,myConnection);
			myAdapter.Fill(ds,"prod1");
			myConnection.Close();
			// The DataView is disconnected from the database, so the list can still bind to it
			// after the connection is closed.
			return ds.Tables["prod1"].DefaultView;
		}
		//绑定数据
		public void BindGrid() 
		{
			DL1.DataSource=CreateTable();
			DL1.DataBind();
		}
		
		//修改
		public void Data_Edit(object sender, DataListCommandEventArgs e)
		{
			// Puts the clicked row into edit mode; without the rebind that follows, the row would
			// not switch templates.
			DL1.EditItemIndex = e.Item.ItemIndex;
			BindGrid();
		}

		//更新
		public void Data_Update(object sender, DataListCommandEventArgs e)
		{
			string NewProd1 = ((TextBox)e.Item.FindControl("ProdType")).Text.Trim();
			// ProdTypeOld keeps the value as it was loaded, so comparing it with the edited text
			// shows whether the row was renamed.
			string OldProd1 = ((Label)e.Item.FindControl("ProdTypeOld")).Text;

			if (NewProd1=="")
			{
				LblErr.Text="<font color=#ff0000>错误：</font>请填写产品类别";
				return;
			}

			// IsNum is checked first so that the int.Parse on xuhao below does not throw.
			if(!IsNum(((TextBox)e.Item.FindControl("Xuhao")).Text))
			{
				LblErr.Text="<font color=#ff0000>错误：</font>序号只能填写数字";
				return;
			}

			int ID=int.Parse(((Label)e.Item.FindControl("Id")).Text);
			int xuhao=int.Parse(((TextBox)e.Item.FindControl("Xuhao")).Text);
			System.Data.OleDb.OleDbConnection myConnection=new System.Data.OleDb.OleDbConnection(new NsConn.Conn().Constr());

			string sql;
			System.Data.OleDb.OleDbCommand myCommand;
			System.Data.OleDb.OleDbDataReader myReader ;

			// The duplicate check runs only on a rename, because an unchanged name would match
			// this row itself and block saving a new xuhao alone.
			if(NewProd1!=OldProd1)
			{
				sql="select * from prod1 where prod1=?";
				myCommand=new System.Data.OleDb.OleDbCommand(sql,myConnection);
				myCommand.Parameters.AddWithValue("@prod1",NewProd1);
				myCommand.Connection.Open();
				myReader=myCommand.ExecuteReader();
				
				if(myReader.Read())
				{
					LblErr.Text="<font color=#ff0000>错误：</font>此类别已经存在，请重新输入";
					myCommand.Connection.Close();
					myConnection.Close();
					return;
				}
				myCommand.Connection.Close();
			}
			
			// xuhao and ID are ints, so they are built into the SQL text, while the name is passed
			// as the one positional ? parameter.
			sql="update prod1 set xuhao="+xuhao+",prod1=? where id="+ID;
			myCommand=new System.Data.OleDb.OleDbCommand(sql,myConnection);
			myCommand.Parameters.AddWithValue("@prod1",NewProd1);
			myCommand.Connection.Open();
			myCommand.ExecuteNonQuery();
			myCommand.Connection.Close();
			
			if(NewProd1!=OldProd1)
			{
				// OleDb binds ? markers by position, so the new value must be added before the old
				// one, as the SET value comes first.
				sql="update prod2 set prod1=? where prod1=?";
				myCommand=new System.Data.OleDb.OleDbCommand(sql,myConnection);
				myCommand.Parameters.AddWithValue("@newprod1",NewProd1);
				myCommand.Parameters.AddWithValue("@oldprod1",OldProd1);
				myCommand.Connection.Open();
				myCommand.ExecuteNonQuery();
				myCommand.Connection.Close();
			}
			if(NewProd1!=OldProd1)
			{
				sql="update product set prod1=? where prod1=?";
				myCommand=new System.Data.OleDb.OleDbCommand(sql,myConnection);
				myCommand.Parameters.AddWithValue("@newprod1",NewProd1);
				myCommand.Parameters.AddWithValue("@oldprod1",OldProd1);
				myCommand.Connection.Open();
				myCommand.ExecuteNonQuery();
				myCommand.Connection.Close();
			}
			myConnection.Close();

			// Leaves edit mode before the rebind, so the updated row shows with the normal item
			// template.
			DL1.EditItemIndex = -1;
			Response.Write("<script language=javascript>alert('更新成功！');</script>");

			BindGrid();
		}

		//增加
		public void Data_Add(object sender, EventArgs e)
		{
			string Prod1=AddType.Text.Trim();
			if(Prod1=="")
			{
				LblErr.Text="<font color=#ff0000>错误：</font>请填写类别名称";
				return;
			}
			if(!IsNum(AddXuhao.Text))
			{
				LblErr.Text="<font color=#ff0000>错误：</font>序号只能填写数字";
				return;
			}
			int Xuhao=int.Parse(AddXuhao.Text);

			System.Data.OleDb.OleDbConnection myConnection=new System.Data.OleDb.OleDbConnection(new NsConn.Conn().Constr());
			string sql="select * from prod1 where prod1=?";
			System.Data.OleDb.OleDbCommand myCommand=new System.Data.OleDb.OleDbCommand(sql,myConnection);
			myCommand.Parameters.AddWithValue("@prod1",Prod1);
			myCommand.Connection.Open();
			System.Data.OleDb.OleDbDataReader myReader = myCommand.ExecuteReader();
			// Any row with this name counts as a duplicate, and in that case nothing is inserted.
			if(myReader.Read())
			{
				LblErr.Text="<font color=#ff0000>错误：</font>此类别已经存在，请重新输入";
				myCommand.Connection.Close();
				myConnection.Close();
			}
			else
			{
				myCommand.Connection.Close();
				sql="Insert into  prod1(prod1,xuhao) values(?,"+Xuhao+")";
				myCommand=new System.Data.OleDb.OleDbCommand(sql,myConnection);
				myCommand.Parameters.AddWithValue("@prod1",Prod1);
				myCommand.Connection.Open();
				myCommand.ExecuteNonQuery();
				myCommand.Connection.Close();
				myConnection.Close();
				Response.Write("<script language=javascript>alert('增加成功！');</script>");
				BindGrid();
			}
		}
		
		//取消更新
		public void Data_Cancel(object sender, DataListCommandEventArgs e)
		{
			DL1.EditItemIndex = -1;
			BindGrid();
		}

		//删除
		public void Data_Delete(object sender, DataListCommandEventArgs e)
		{
			//获得相关
			string prod1=((Label)e.Item.FindControl("LblProd1")).Text;
            
			//删除大类别
			int ID=int.Parse(((Label)e.Item.FindControl("Id")).Text);
			// The prod1 row is removed by id, and the name read from LblProd1 before that is then
			// used to remove the dependent prod2 and product rows.
			System.Data.OleDb.OleDbConnection myConnection=new System.Data.OleDb.OleDbConnection(new NsConn.Conn().Constr());
			string myDeleteQuery="delete from prod1 where id="+ID;
			System.Data.OleDb.OleDbCommand myCommand=new System.Data.OleDb.OleDbCommand(myDeleteQuery,myConnection);
			myCommand.Connection.Open();
			myCommand.ExecuteNonQuery();
			myCommand.Connection.Close();

			//删除小类型
			myDeleteQuery="delete from  prod2 where prod1=?";
			myCommand=new System.Data.OleDb.OleDbCommand(myDeleteQuery,myConnection);
			myCommand.Parameters.AddWithValue("@prod1",prod1);
			myCommand.Connection.Open();
			myCommand.ExecuteNonQuery();
			myCommand.Connection.Close();
			
			//删除产品
			myDeleteQuery="delete from product  where prod1=?";
			myCommand=new System.Data.OleDb.OleDbCommand(myDeleteQuery,myConnection);
			myCommand.Parameters.AddWithValue("@prod1",prod1);
			myCommand.Connection.Open();
			myCommand.ExecuteNonQuery();
			myCommand.Connection.Close();
			myConnection.Close();
			Response.Write("<script language=javascript>alert('删除成功！')</script>");
			BindGrid();
		}
		
		//删除前确认
		public void Data_Bound(object sender, DataListItemEventArgs e)
		{
			// Only data rows carry the Delete link, so header, footer and edit items are skipped.
			if((e.Item.ItemType == ListItemType.Item) || (e.Item.ItemType == ListItemType.AlternatingItem))
			{
				LinkButton DeleteButton = (LinkButton)e.Item.FindControl("Delete");
				// If the user cancels the dialog, confirm returns false and the click does not
				// post back.
				DeleteButton.Attributes.Add("onclick","return confirm('确定删除吗?这将同时删除此子类别下的所有产品。');");
			}
		}

		//判断是否是数字
		public bool IsNum(string str)
		{
			// Only the digits 0-9 pass, and only while the value fits an int, so int.Parse in the
			// callers does not overflow. An empty string, a sign, spaces or a decimal point are
			// rejected.
			string sstr="0123456789";
			string mystr=str.ToLower();
			if(mystr=="")
				return false;
			// Each character must be one of the ten digits; for example "12a" is rejected when the
			// loop reaches 'a'.
			for(int i=0;i<mystr.Length;i++)
			{
				if(sstr.IndexOf(mystr[i])==-1)
				{
					return false;
				}
			}
			int n;
			return int.TryParse(mystr,out n);
		}
	}
}

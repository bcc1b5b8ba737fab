/*
 * Maintains table prod2, whose rows are grouped under prod1 values. The outer DataList dtl1 lists
 * the prod1 rows, and for each one Data_Bound fills a nested DataList dtl2 with the matching prod2
 * rows. The two dropdowns are also bound to the prod1 list, for adding and editing. Data_Edit
 * loads a row into the panel Pl_edit, and the labels Edit_id, Prod1 and Prod2 carry its id and old
 * values across the postback to Data_Update. Add, update and delete all write an alert script that
 * reloads the page with ?act=true and then end the response. That reload is a fresh GET, so
 * Page_Load rebinds everything. When a row's prod1/prod2 pair changes, the change is copied to
 * rows in product that held the old pair.
 */
namespace Master
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	

	public class product_2 : System.Web.UI.Page
	{
		/// <summary>
		/// Each method that queries the database replaces this field with a new connection, and a
		/// page instance lives for one request only.
		/// </summary>
		private System.Data.OleDb.OleDbConnection conn;
		public System.Web.UI.WebControls.DataList dtl1;
		public System.Web.UI.WebControls.Label LblErr;
		/// <summary>
		/// Edit_id, Prod1 and Prod2 are filled by Data_Edit and keep their text through view state,
		/// so Data_Update can read the row id and the original pair.
		/// </summary>
		public System.Web.UI.WebControls.Label Edit_id;
		public System.Web.UI.WebControls.Label Prod1;
		public System.Web.UI.WebControls.Label Prod2;
		public System.Web.UI.WebControls.Panel Pl_edit;
		public System.Web.UI.WebControls.Button Edit_confirm;
		public System.Web.UI.WebControls.DropDownList Addproduct1;
		public System.Web.UI.WebControls.DropDownList Newproduct1;
		public System.Web.UI.WebControls.TextBox AddXuhao;
		public System.Web.UI.WebControls.TextBox Addproduct2;
		public System.Web.UI.WebControls.TextBox Newproduct2;
		public System.Web.UI.WebControls.TextBox NewXuhao;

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
				LblErr.Text="";
			}
		}

		//提取数据表
		public System.Collections.ICollection CreateTable()
		{
			conn=new System.Data.OleDb.OleDbConnection(new NsConn.Conn().Constr());
			DataSet ds=new DataSet();
			string mySelectQuery="select  * from prod1 order by xuhao,id";
			System.Data.OleDb.OleDbDataAdapter myAdapter=new System.Data.OleDb.OleDbDataAdapter(mySelectQuery,conn);
			myAdapter.Fill(ds,"prod1");
			conn.Close();
			return ds.Tables["prod1"].DefaultView;
		}

		//绑定数据
		public void BindGrid()
		{
			dtl1.DataSource=CreateTable();
			dtl1.DataBind();
			// Each control is given its own DataView, so CreateTable runs one query per control,
			// three in total.
			Addproduct1.DataSource=CreateTable();
			Addproduct1.DataBind();
			Newproduct1.DataSource=CreateTable();
			Newproduct1.DataBind();
			// A client-side confirm on the edit button; if the user cancels, Data_Update is never
			// posted.
			Edit_confirm.Attributes.Add("onclick","return confirm('确定修改吗?这将同时修改此目录下的所有产品类别。');");
		}
		//绑定数据1
		public void BindGrid1(DataList dtl, string str)
		{
			dtl.DataSource=CreateTable1(str);
			dtl.DataBind();
		}

		//提取数据表1
		private System.Collections.ICollection CreateTable1(string str) 
		{
			conn=new System.Data.OleDb.OleDbConnection(new NsConn.Conn().Constr());
			DataSet ds=new DataSet();
			string mySelectQuery="select  * from prod2  where prod1=? order by xuhao";
			System.Data.OleDb.OleDbDataAdapter myAdapter=new System.Data.OleDb.OleDbDataAdapter(mySelectQuery,conn);
			myAdapter.SelectCommand.Parameters.AddWithValue("@prod1",str);
			myAdapter.Fill(ds,"prod2");
			conn.Close();
			return ds.Tables["prod2"].DefaultView;
		}

		//增加
		public void Data_Add(object sender, EventArgs e)
		{
			// With no prod1 rows the dropdown is empty, and its SelectedItem would be null below.
			if(Addproduct1.Items.Count<1)
			{
				LblErr.Text="<font color=#ff0000>错误：</font>请先设置好产品大类别";
				return;
			}

			//获得相关
			string prod1=Addproduct1.SelectedItem.Value;
			string prod2=Addproduct2.Text.Trim();
			if(prod2=="")
			{
				LblErr.Text="<font color=#ff0000>错误：</font>请填写产品小类名称";
				return;
			}
			if(!IsNum(AddXuhao.Text))
			{
				LblErr.Text="<font color=#ff0000>错误：</font>序号只能填写数字";
				return;
			}
			int  Xuhao=int.Parse(AddXuhao.Text);
			conn=new System.Data.OleDb.OleDbConnection(new NsConn.Conn().Constr());
			// Duplicates are checked per pair, so the same prod2 name may exist under different
			// prod1 values.
			string sql="select * from prod2 where prod1=? and prod2=?";
			System.Data.OleDb.OleDbCommand myCommand=new System.Data.OleDb.OleDbCommand(sql,conn);
			myCommand.Parameters.AddWithValue("@prod1",prod1);
			myCommand.Parameters.AddWithValue("@prod2",prod2);
			myCommand.Connection.Open();
			System.Data.OleDb.OleDbDataReader myReader = myCommand.ExecuteReader();
			if(myReader.Read())
			{
				LblErr.Text="<font color=#ff0000>错误：</font>此类别经存在，请重新输入";
				myCommand.Connection.Close();
				conn.Close();
			}
			else
			{
				myCommand.Connection.Close();
				sql="Insert into  prod2(prod1,prod2,xuhao) values(?,?,"+Xuhao+")";
				myCommand=new System.Data.OleDb.OleDbCommand(sql,conn);
				myCommand.Parameters.AddWithValue("@prod1",prod1);
				myCommand.Parameters.AddWithValue("@prod2",prod2);
				myCommand.Connection.Open();
				myCommand.ExecuteNonQuery();
				myCommand.Connection.Close();
				conn.Close();
				Response.Write("<script language=javascript>alert('增加成功！');window.location.href='?act=true'</script>");
				// Response.End stops the page here, so nothing is rebound; the redirect in the
				// script reloads the page instead.
				Response.End();
			}
		}

		//编辑取消
		public void Edit_Cancel(object sender, EventArgs e)
		{
			// Hides the edit panel without saving; the labels it filled are left as they are.
			Pl_edit.Visible=false;
		}

		//修改
		public void Data_Edit(object sender, CommandEventArgs e)
		{
			Pl_edit.Visible=true;
			//获得相关信息
			int ID=Int32.Parse(e.CommandName);
			Edit_id.Text=ID.ToString();
			//读取相关处理
			conn=new System.Data.OleDb.OleDbConnection(new NsConn.Conn().Constr());
			conn.Open();
			string sql="select * from prod2 where id="+ID;
			System.Data.OleDb.OleDbCommand myCommand = new System.Data.OleDb.OleDbCommand(sql,conn);
			System.Data.OleDb.OleDbDataReader myReader = myCommand.ExecuteReader();
			if(myReader.Read())
			{
				string prod1=myReader["prod1"].ToString();
				string prod2=myReader["prod2"].ToString();
				NewXuhao.Text=myReader["xuhao"].ToString();
 				// If prod1 is not among the dropdown values, FindByValue gives null and IndexOf
 				// gives -1, which clears the selection.
 				Newproduct1.SelectedIndex=Newproduct1.Items.IndexOf(Newproduct1.Items.FindByValue(prod1));
				Prod1.Text=prod1;
				Newproduct2.Text=prod2;
				Prod2.Text=prod2;
			}
			conn.Close();
		}

		//修改更新
		public void Data_Update(object sender, EventArgs e)
		{
			//获得相关
			int ID=int.Parse(Edit_id.Text);
			string OldProd1=this.Prod1.Text;
			string OldProd2=this.Prod2.Text;
			string NewProd1=Newproduct1.SelectedItem.Value;
			string NewProd2=Newproduct2.Text;

			if(!IsNum(NewXuhao.Text))
			{
				LblErr.Text="<font color=#ff0000>错误：</font>序号只能填写数字";
				return;
			}
			int xuhao=int.Parse(NewXuhao.Text);

			if(NewProd2=="")
			{
				LblErr.Text="<font color=#ff0000>错误：</font>请填写产品小类名称";
				return;
			}

			conn=new System.Data.OleDb.OleDbConnection(new NsConn.Conn().Constr());
			conn.Open();
			
			string sql;
			System.Data.OleDb.OleDbCommand myCommand;
			System.Data.OleDb.OleDbDataReader myReader;
			// The duplicate check runs only when the pair changes; for example, editing only xuhao
			// skips it, because otherwise the row would match itself.
			if(NewProd1!=OldProd1||NewProd2!=OldProd2)
			{
				sql="select * from prod2 where prod1=? and prod2=?";
				myCommand=new System.Data.OleDb.OleDbCommand(sql,conn);
				myCommand.Parameters.AddWithValue("@prod1",NewProd1);
				myCommand.Parameters.AddWithValue("@prod2",NewProd2);
				myReader=myCommand.ExecuteReader();
				if(myReader.Read())
				{
					LblErr.Text="<font color=#ff0000>错误：</font>此大类和小类别经存在";
					conn.Close();
					return;
				}
				// The reader is closed before the same open connection is used for the update
				// commands.
				myReader.Close();
			}

			sql="update prod2 set prod1=?,prod2=?,xuhao="+xuhao+"  where id="+ID;
			myCommand=new System.Data.OleDb.OleDbCommand(sql,conn);
			myCommand.Parameters.AddWithValue("@prod1",NewProd1);
			myCommand.Parameters.AddWithValue("@prod2",NewProd2);
			myCommand.ExecuteNonQuery();

			if(NewProd1!=OldProd1||NewProd2!=OldProd2)
			{
				// The parameters follow the order of the ? markers: first the new pair for SET,
				// then the old pair for WHERE.
				sql="update product set prod1=?,prod2=? where prod1=? and prod2=?";
				myCommand=new System.Data.OleDb.OleDbCommand(sql,conn);
				myCommand.Parameters.AddWithValue("@newprod1",NewProd1);
				myCommand.Parameters.AddWithValue("@newprod2",NewProd2);
				myCommand.Parameters.AddWithValue("@oldprod1",OldProd1);
				myCommand.Parameters.AddWithValue("@oldprod2",OldProd2);
				myCommand.ExecuteNonQuery();
			}
			Response.Write("<script language=javascript>alert('更改成功！');window.location.href='?act=true'</script>");
			Response.End();
		}
		
		//删除
		public void Data_Delete(object sender, DataListCommandEventArgs e)
		{
			//获得相关
			string prod1=((Label)e.Item.FindControl("product1")).Text.Trim();
			string prod2=((Label)e.Item.FindControl("product2")).Text.Trim();
			int id=int.Parse(((Label)e.Item.FindControl("Id")).Text);

			conn=new System.Data.OleDb.OleDbConnection(new NsConn.Conn().Constr());
			// The prod2 row is removed by id, and product rows are then removed by the pair read
			// from the item's labels.
			string sql="delete from prod2 where id="+id;
			System.Data.OleDb.OleDbCommand myCommand=new System.Data.OleDb.OleDbCommand(sql,conn);
			myCommand.Connection.Open();
			myCommand.ExecuteNonQuery();
			myCommand.Connection.Close();
			sql="delete from product where prod1=? and prod2=?";
			myCommand=new System.Data.OleDb.OleDbCommand(sql,conn);
			myCommand.Parameters.AddWithValue("@prod1",prod1);
			myCommand.Parameters.AddWithValue("@prod2",prod2);
			myCommand.Connection.Open();
			myCommand.ExecuteNonQuery();
			myCommand.Connection.Close();
			conn.Close();
			Response.Write("<script language=javascript>alert('删除成功！');window.location.href='?act=true'</script>");
			Response.End();
		}

		//绑定小类别
		public void Data_Bound(object sender, DataListItemEventArgs e)
		{
			if((e.Item.ItemType == ListItemType.Item) || (e.Item.ItemType == ListItemType.AlternatingItem))
			{
				// The label holds the prod1 value of this outer row, and it filters the nested
				// list.
				Label prodduct=(Label)e.Item.FindControl("prodduct");
				string str=prodduct.Text;
				//绑定数据1
				DataList dtl2=(DataList)e.Item.FindControl("dtl2");
				// One prod2 query runs for each prod1 row bound in the outer list.
				BindGrid1(dtl2,str);
			}
		}
		
		//删除前确认
		public void Data_Bound1(object sender, DataListItemEventArgs e)
		{
			if((e.Item.ItemType == ListItemType.Item) || (e.Item.ItemType == ListItemType.AlternatingItem))
			{
				LinkButton DeleteButton = (LinkButton)e.Item.FindControl("Delete");
				// Only data items get the confirm, and a false answer cancels the delete postback.
				DeleteButton.Attributes.Add("onclick","return confirm('确定删除吗?这将删除此目录下的所有产品。');");
			}
		}

		//判断是否是数字
		public bool IsNum(string str)
		{
			string sstr="0123456789";
			string mystr=str.ToLower();
			if(mystr=="")
				return false;
			// Each character must be a digit, and an empty string has already returned false; for
			// example, "05" passes and "-5" fails.
			for(int i=0;i<mystr.Length;i++)
			{
				if(sstr.IndexOf(mystr[i])==-1)
				{
					return false;
				}
			}
			return true;
		}
	}
}

/*
 * Manages the rows of the hyperlink table, listed in a DataList ordered by xuhao, with inline
 * edit, update, cancel and delete plus a separate add form. Page_Load calls Valicate.LoginCheck on
 * every request and binds the list only on the first GET. On later postbacks the list is rebuilt
 * from view state until a handler rebinds it. Edit and Cancel only move EditItemIndex and rebind.
 * Update, Add and Delete write to the database, then send a script that reloads the page with
 * '?act=true' and end the response, so the next request binds fresh data with no row in edit mode.
 */
using System;
using System.Data.OleDb;
using System.Data;
using System.Collections;
using System.Web.Security;
using System.Web.UI.WebControls;
using NsConn;
using NsValicate;

namespace Master
{
#region 友情链接管理-master/link.aspx
	
	public class link:System.Web.UI.Page
	{
		/// <summary>
		/// Each method that touches the database assigns a new connection here, so no connection is
		/// carried from one call to the next.
		/// </summary>
		private OleDbConnection conn;
		public		System.Web.UI.WebControls.DataList hyperlinklist;
		public System.Web.UI.WebControls.Label LblErr;
		public System.Web.UI.WebControls.TextBox AddXuhao;
		public System.Web.UI.WebControls.TextBox AddName;
		public System.Web.UI.WebControls.TextBox AddUrl;
	
		public void Page_Load(Object src,EventArgs e)
		{
			Valicate v=new Valicate();
			v.LoginCheck();
			if ( ! this.Page.IsPostBack)
			{
				BindGrid();
			}
			else
			{
				// Clears any message left from the previous request, so only the current handler's
				// error shows.
				LblErr.Text="";
			}
		}
		
		private ICollection CreateTable()
		{
			// Fill opens the closed connection itself and closes it again, so no explicit Open is
			// needed here.
			conn = new OleDbConnection(new NsConn.Conn().Constr());
			DataSet ds=new DataSet();
			string strSQL="select  * from hyperlink order by xuhao";
			OleDbDataAdapter myAdapter = new OleDbDataAdapter(strSQL,conn);
			myAdapter.Fill(ds,"hyperlink1");
			conn.Close();
			return ds.Tables["hyperlink1"].DefaultView;
		}
		public void BindGrid()
		{
			this.hyperlinklist.DataSource = CreateTable();
			this.hyperlinklist.DataBind();
		}
		
		
		public void Data_Edit(Object sender,DataListCommandEventArgs e)
		{
			// The new edit index only affects the page when DataBind runs, which is why BindGrid
			// follows.
			hyperlinklist.EditItemIndex = e.Item.ItemIndex;
			BindGrid();
		}
		public void Data_Update(Object sender, DataListCommandEventArgs e)
		{
			string strName=((TextBox)e.Item.FindControl("Name")).Text.Trim();
			string strNameOld=((Label)e.Item.FindControl("NameOld")).Text;
			string strUrl=((TextBox)e.Item.FindControl("Url")).Text.Trim();
			if(strName=="")
			{
				LblErr.Text="<font color=#ff0000>错误：</font>请填写网站名称";
			}
			else if(strUrl==""||strUrl=="http://")
			{
				LblErr.Text="<font color=#ff0000>错误：</font>请填写网站URL地址";
			}
			else if(!IsNum(((TextBox)e.Item.FindControl("Xuhao")).Text))
			{
				LblErr.Text="<font color=#ff0000>错误：</font>序号只能填写数字";
			}
			else
			{
				// Xuhao has passed IsNum, so Parse can only fail on digit strings beyond Int32
				// range, such as "3000000000".
				int id=Int32.Parse(((Label)e.Item.FindControl("Id")).Text);
				int xuhao=Int32.Parse(((TextBox)e.Item.FindControl("Xuhao")).Text);
				conn = new OleDbConnection(new NsConn.Conn().Constr());
				string strSQL;
				OleDbCommand myComm;
				OleDbDataReader myread;
				// The duplicate check runs only when the name changed, so saving a row under its
				// own name does not match itself.
				if(strName!=strNameOld)
				{
					strSQL = "select * from hyperlink where name=?";
					myComm = new OleDbCommand(strSQL,conn);
					myComm.Parameters.AddWithValue("?",strName);
					myComm.Connection.Open();
					myread=myComm.ExecuteReader();
					if (myread.Read())
					{
						LblErr.Text="<font color=#ff0000>错误：</font>此网站名称已经存在，请重新输入";
						myComm.Connection.Close();
						conn.Close();
						return ;
					}
					myread.Close();
					myComm.Connection.Close();
				}
				
				// OleDb parameters are positional, so the two AddWithValue calls must stay in the
				// same order as the name and url markers.
				strSQL="update hyperlink set xuhao="+xuhao+",name=?, url=? where id="+id;
				myComm = new OleDbCommand(strSQL,conn);
				myComm.Parameters.AddWithValue("?",strName);
				myComm.Parameters.AddWithValue("?",strUrl);
				myComm.Connection.Open();
				myComm.ExecuteNonQuery();
				myComm.Connection.Close();
				conn.Close();
				Response.Write("<script language=javascript>alert('修改成功！');window.location.href='?act=true'</script>");
				Response.End();
			}
		}
	

		
		/// <summary>
		/// Uses the same validation as Data_Update, but without the duplicate-name check.
		/// </summary>
		public void Data_Add(Object sender, EventArgs e)
		{
			string strName=AddName.Text.Trim();
			string strUrl=AddUrl.Text.Trim();
			if(strName=="")
			{
				LblErr.Text="<font color=#ff0000>错误：</font>请填写网站名称";
			}
			else if(strUrl==""||strUrl=="http://")
			{
				LblErr.Text="<font color=#ff0000>错误：</font>请填写网站URL地址";
			}
			else if(!IsNum(AddXuhao.Text))
			{
				LblErr.Text="<font color=#ff0000>错误：</font>序号只能填写数字";
			}
			else
			{
				int xuhao=Int32.Parse(AddXuhao.Text);
				conn = new OleDbConnection(new NsConn.Conn().Constr());
				conn.Open();
				string strSQL="Insert into  hyperlink(name,url,xuhao) values(?,?,"+xuhao+")";				
				OleDbCommand myComm = new OleDbCommand(strSQL,conn);
				myComm.Parameters.AddWithValue("?",strName);
				myComm.Parameters.AddWithValue("?",strUrl);
				myComm.ExecuteNonQuery();
				conn.Close();
				Response.Write("<script language=javascript>alert('增加成功！');window.location.href='?act=true'</script>");
				Response.End();
			} 
		}
	
	
		public void Data_Cancel(Object sender, DataListCommandEventArgs e)
		{
			// An index of -1 means that no row renders its edit template.
			hyperlinklist.EditItemIndex = -1;
			BindGrid();
		}
		
		public void Data_Delete(Object sender, DataListCommandEventArgs e)
		{
			// The id comes from the row's delid label. The confirm prompt added in Data_Bound runs
			// before this postback.
			int id=Int32.Parse(((Label)e.Item.FindControl("delid")).Text);
			conn = new OleDbConnection(new NsConn.Conn().Constr());
			string sql="delete from hyperlink where id="+id;
			OleDbCommand comm = new OleDbCommand(sql,conn);
			comm.Connection.Open();
			comm.ExecuteNonQuery();
			comm.Connection.Close();
			Response.Write("<script language=javascript>window.location.href='?act=true'</script>");
			Response.End();
		}
	
		public void Data_Bound(Object sender,DataListItemEventArgs e)
		{
			// Only normal and alternating rows get the prompt. Returning false from confirm stops
			// the postback, so no delete happens.
			if(e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
			{
				LinkButton linkbutton;
				linkbutton=(LinkButton)e.Item.FindControl("Delete");
				linkbutton.Attributes.Add("onclick","return confirm('确定删除吗?');");
			}			
		}
		/// <summary>
		/// Returns true only for a non-empty string made entirely of the characters 0 to 9. For
		/// example, "12" passes, while "-3", "1.5" and " 7" fail, because callers do not trim the
		/// xuhao text.
		/// </summary>
		public bool IsNum(string str)
		{
			string num="0123456789";
			string s=str.ToLower();
			if(s=="")
			{
				return false;
			}
			else
			{         
				for(int i=0;i<s.Length;i++)                        
				{
					if(num.IndexOf(s[i])==-1)                  
						return false;									
				}
				return true;						
			}
		}
	}
	
#endregion	
}

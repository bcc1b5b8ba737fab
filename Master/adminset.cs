/*
 * Manages administrator accounts in the login table. Every request first runs the login check. The
 * first load then binds the account list and shows the current name from the admin cookie. The add
 * and delete panels are shown only to the account named admin. Password change, account creation
 * and deletion each check their input and write through OleDb. They then reply with a script alert
 * and a redirect and end the response, so the page is built again on the next request. Passwords
 * are written only as the output of JiaMi.Jiami.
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
using NsJiaMi;
using NsValicate;
using NsConn;

namespace Master
{
	/// <summary>
	/// adminset 的摘要说明。
	/// </summary>
	public class adminset : System.Web.UI.Page
	{ 
		public System.Web.UI.WebControls.Label Username;
		public System.Web.UI.WebControls.Label errlbl,Addusernamelbl,Addpasswordlbl;
		public System.Web.UI.WebControls.Panel pal1,pal2;
		public TextBox Newpass,Newpass1,Shuoming,Addusername,Addpassword,Addshuoming;
		public Repeater adminlist;
		public void Page_Load(Object src, EventArgs e)
		{
			Valicate Login=new Valicate();
			Login.LoginCheck();
			if(!Page.IsPostBack)
			{
					BindGrid();			  		
				// Precondition: the admin cookie with a master value must be present here, or the
				// chained indexers throw.
				string admin=Request.Cookies["selnoliaadmin"].Values["master"].ToString();
				Username.Text=admin;
				if (admin!="admin")
				{
					pal1.Visible=false;
					pal2.Visible=false;
				}
				else
				{pal1.Visible=true;
					pal2.Visible=true;}
				// Deletion is driven by the delusername query string and is honoured only when the
				// viewer is admin. The reserved admin row itself is refused with an alert, and the
				// response ends before anything is deleted.
				string delname=Request.QueryString["delusername"];
				if (delname!=null && admin=="admin")
				{
					if (delname=="admin")
						{
							Response.Write("<script language=javascript>alert('admin为保留帐户,不能删除');window.location.href='?act=false'</script>");
						    Response.End();
						}
						else
						{
							Del_Data(delname);
						}
				}
			}
		}

		/// <summary>
		/// Returns true when every character, in lower case, is a letter a-z, a digit or an
		/// underscore. For example, "Ab_3" gives true and "a-b" gives false. An empty string also
		/// gives true because the loop never runs, so callers check the length separately.
		/// </summary>
		public bool IsStr(string str)
		{
			string strnum="abcdefghijklmnopqrstuvwxyz0123456789_";
			string usestr=str.ToLower();
			for (int i=0;i<usestr.Length;i++)
			{
				if (strnum.IndexOf(usestr[i])==-1)
					return false;
			}
			return true;
		}
		/// <summary>
		/// Checks run in order: characters, then a length of at least 5, then a match with the
		/// confirm box. The first failure writes its message and stops, so only a fully valid pair
		/// reaches update_pass.
		/// </summary>
		public void Bt_Click(Object src, EventArgs e)
		{
			if (!IsStr(Newpass.Text))
				errlbl.Text="密码只能由数字，字母和下划线组成";
			else
			{
				if (Newpass.Text.Length<5)
					errlbl.Text="密码不能少于5个字符";
				else
				{
					if (Newpass.Text==Newpass1.Text)
						update_pass();
					else
						errlbl.Text="两次输入的密码不一致";
				}
			}
		}
		/// <summary>
		/// Applies the same character rule and minimum length of 5 to the new username and then to
		/// its password. Only when all four checks pass does Add_admin run, and Add_admin also
		/// refuses a name that already exists.
		/// </summary>
		public void Bt1_Click(Object src, EventArgs e)
		{
			if (!IsStr(Addusername.Text))
				Addusernamelbl.Text="用户名只能由数字，字母和下划线组成";
			else
			{
				if (Addusername.Text.Length<5)
					Addusernamelbl.Text="用户名不能少于5个字符";
				else
				{
					if (!IsStr(Addpassword.Text))
						Addpasswordlbl.Text="密码只能由数字，字母和下划线组成";
					else
					{
						if (Addpassword.Text.Length<5)
							Addpasswordlbl.Text="密码不能少于5个字符";
						else
						{
							Add_admin();
						}
					}
				}
			}
		}

		/// <summary>
		/// Loads the row whose username equals the text in Username and sets its password to the
		/// encrypted new one. It also sets the note when one is given. The command builder then
		/// produces the UPDATE for that changed row. Rows[0] requires that such a row exists.
		/// </summary>
		public void update_pass()
		{

			JiaMi jiami=new JiaMi();
			OleDbConnection conn=new OleDbConnection(new NsConn.Conn().Constr());
			DataSet myds=new DataSet();
			string sql="select * from login where username=?";
			OleDbDataAdapter myda=new OleDbDataAdapter(sql,conn);
			myda.SelectCommand.Parameters.AddWithValue("@username",Username.Text);
			// The builder derives the UPDATE and INSERT commands from the select. To do so it
			// needs the login table to expose a key column.
			OleDbCommandBuilder mycb=new OleDbCommandBuilder(myda);
			myda.Fill(myds,"login1");
			DataRow myrow=myds.Tables["login1"].Rows[0];
			myrow["loginpass"]=jiami.Jiami(Newpass.Text.Trim());
			// A blank note leaves the stored shuoming value as it was instead of clearing it.
			if (Shuoming.Text!="")
				myrow["shuoming"]=Shuoming.Text.Trim();
			myda.Update(myds,"login1");
			conn.Close();
			Response.Write("<script language=javascript>alert('提交成功');window.location.href='?act=over';</script>");
			Response.End();
		}
		/// <summary>
		/// First looks up the new name. If a row is found, it shows a message and writes nothing.
		/// Otherwise it fills an adapter so the table has its schema and a command builder, appends
		/// one new row, and lets Update issue the INSERT.
		/// </summary>
		public void Add_admin()
		{
			JiaMi jiami=new JiaMi();
			OleDbConnection conn=new OleDbConnection(new NsConn.Conn().Constr());
			string str="select  * from login where username=?";
			OleDbCommand Mycommand=new OleDbCommand(str,conn);
			Mycommand.Parameters.AddWithValue("@username",Addusername.Text);
			Mycommand.Connection.Open();
			OleDbDataReader reaer=Mycommand.ExecuteReader();
			if (reaer.Read())
			{
				Addusernamelbl.Text="此帐号名已经存在，请重新输入";
				reaer.Close();
				conn.Close();
				}
			else
			{
				Mycommand.Connection.Close();
				DataSet myds=new DataSet();
				// This select only supplies the table shape and the source for the builder's
				// commands. The new row is appended whatever it returns.
				str="select * from login where username=?";
				OleDbDataAdapter myda=new OleDbDataAdapter(str,conn);
				myda.SelectCommand.Parameters.AddWithValue("@username",Username.Text);
				OleDbCommandBuilder mycb=new OleDbCommandBuilder(myda);
				myda.Fill(myds,"login1");
				DataRow myrow=myds.Tables["login1"].NewRow();
				myrow["username"]=Addusername.Text.Trim();
				myrow["loginpass"]=jiami.Jiami(Addpassword.Text.Trim());
				if (Addshuoming.Text!="")
					myrow["shuoming"]=Addshuoming.Text.Trim();
				myds.Tables["login1"].Rows.Add(myrow);
				myda.Update(myds,"login1");
				conn.Close();
				Response.Write("<script language=javascript>alert('增加成功');window.location.href='?act=over';</script>");
			    Response.End();
			}
		}
		/// <summary>
		/// Removes every login row with the given name, then alerts and redirects with act=deleted.
		/// Page_Load reaches this only for the admin viewer and never with the name admin.
		/// </summary>
		public void Del_Data(string name)
		{
			OleDbConnection conn=new OleDbConnection(new NsConn.Conn().Constr());
			conn.Open();
			string sql="delete * from login where username=?";
			OleDbCommand myc=new OleDbCommand(sql,conn);
			myc.Parameters.AddWithValue("@username",name);
			myc.ExecuteNonQuery();
			conn.Close();
			Response.Write("<script language=javascript>alert('删除成功');window.location.href='?act=deleted';</script>");
			Response.End();
		}
		//-----数据库操作------bof
		private ICollection CreateTable()
		{
			// Reads all accounts ordered by id into a DataSet. Fill opens and closes the
			// connection on its own, and the repeater binds to the table's DefaultView.
			OleDbConnection conn=new OleDbConnection(new NsConn.Conn().Constr());
			DataSet myds=new DataSet();
			string sql="select  * from login order by id";
			OleDbDataAdapter myda=new OleDbDataAdapter(sql,conn);
			myda.Fill(myds,"webset1");
			conn.Close(); 
			return myds.Tables["webset1"].DefaultView;
		}
		public void BindGrid()
		{
			adminlist.DataSource=CreateTable();
			adminlist.DataBind();
		}
		public void Bt_Edit(Object sender,CommandEventArgs e)
		{ 
			// Puts the clicked row's command argument into Username. That is the name update_pass
			// later looks up when it changes a password.
			Username.Text=e.CommandArgument.ToString();
		}
		//-----数据库操作------eof
	}
}

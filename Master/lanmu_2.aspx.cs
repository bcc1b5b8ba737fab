/*
 * Manages the lanmu2 sub-items under one parent whose number comes from the lanmu1id query value.
 * Page_Load checks the login and compares the ValidateCheck result with the fixed value chosen by
 * the WebVersion setting, and go_error ends the request on a mismatch. The parent number is kept
 * in the Lanmu1Id label for Data_Add. Data_Update saves every listed row, Data_Delete removes one
 * and rebinds, and Data_Bound sets up each row's links and drop-downs.
 */
namespace Master
{

	using System;
	using System.Collections;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Data.OleDb;
	using NsValicate;
	using System.Data;

	public class lanmu_2 : System.Web.UI.Page
	{

		/// <summary>
		/// Each method that uses this field first assigns it a new connection.
		/// </summary>
		private OleDbConnection conn;
		public DataList lanmulist;
		public Label LblErr;
		public Label Lanmu1Id;
		public TextBox AddXuhao;
		public TextBox AddLanmu2;
		public DropDownList Add_Lanmu2Type;

		public void Page_Load(object src, EventArgs e)
		{
			NsValicate.Valicate cls_open = new NsValicate.Valicate();
			cls_open.LoginCheck();
			if (!Page.IsPostBack)
			{



				string OpenValidate = cls_open.ValidateCheck();


				string Web_Ver = System.Configuration.ConfigurationManager.AppSettings["WebVersion"].ToString();

				switch (Web_Ver)
				{
					case "0":

						// Any WebVersion value other than "0" or "1" also leads to go_error.
						// Because go_error ends the response, Data_Bind is not reached.
						if (OpenValidate != "cf1031391588de1e5de3e7d1069212097dc81")
						{
							go_error();
						}
						break;
					case "1":

						if (OpenValidate != "968b147d5cf110d5117e74f8b41da964e85")
						{
							go_error();
						}
						break;
					default:
						go_error();
						break;
				}

				Data_Bind();
			}
			else
			{
				// Clears the message left by an earlier postback. Handlers that run later can set
				// a new one.
				LblErr.Text = "";
			}
		}

		public ICollection CreateTable()
		{

			// A missing or non-numeric lanmu1id returns null, so the list binds empty and Lanmu1Id
			// keeps its earlier text.
			if (IsNum(Request.QueryString["lanmu1id"]))
			{
				Lanmu1Id.Text = Request.QueryString["lanmu1id"];
				int id = int.Parse(Request.QueryString["lanmu1id"]);

				string strSql;
				strSql = "select  * from lanmu2 where lanmu1id=" + id + "  order by xuhao,id";
				conn = new OleDbConnection(new NsConn.Conn().Constr());
				conn.Open();
				DataSet ds = new DataSet();
				OleDbDataAdapter adp = new OleDbDataAdapter(strSql, conn);
				adp.Fill(ds, "lanmu2");

				conn.Close();
				return (ds.Tables["lanmu2"].DefaultView);
			}
			else
			{
				return null;
			}
		}

		public void Data_Bind()
		{
			lanmulist.DataSource = CreateTable();
			lanmulist.DataBind();
		}

		public void Data_Add(object sender, EventArgs e)
		{
			LblErr.Text = "";
			// The label was filled by CreateTable on first load and keeps its text through view
			// state.
			int lanmu1id = int.Parse(Lanmu1Id.Text);
			string thetype = Add_Lanmu2Type.SelectedItem.Value;
			string lanmu2 = AddLanmu2.Text;

			if (lanmu2.Trim() == "")
			{
				LblErr.Text = "<font color=#ff0000>错误:</font>请填写子栏目名称";
			}
			else
			{
				int xuhao ;
				// A blank or non-numeric order number becomes 0.
				if(IsNum(AddXuhao.Text))
				{
					xuhao=int.Parse(AddXuhao.Text) ;
				}
				else
				{
					xuhao=0 ;
				}
				// The two texts are passed as positional parameters, in the same order as the
				// AddWithValue calls below. The numbers are parsed ints and go into the string
				// directly.
				string strSql = "insert into lanmu2(lanmu1id,lanmu2,thetype,xuhao) values(" + lanmu1id + ",?,?," + xuhao + ")";



				conn = new OleDbConnection(new NsConn.Conn().Constr());
				conn.Open();
				OleDbCommand comm = new OleDbCommand(strSql, conn);
				comm.Parameters.AddWithValue("@lanmu2", lanmu2);
				comm.Parameters.AddWithValue("@thetype", thetype);
				comm.ExecuteNonQuery();
				conn.Close();

				// Reloading the page rebuilds the list so that it includes the new row.
				Response.Write("<script language=javascript>alert('增加成功！');window.location.href=window.location.href;</script>");
				Response.End();
			}
		}
		public void Data_Update(object sender, EventArgs e)
		{

			conn = new OleDbConnection(new NsConn.Conn().Constr());

			conn.Open();
			int i;
			string strSql;
			OleDbCommand comm;
			// Each row is checked and then updated in turn on one open connection. When a later
			// row fails a check, the rows before it are already saved when the method returns.
			for (i = 0; i < lanmulist.Items.Count; i++)
			{
				string lanmu2 = ((TextBox) lanmulist.Items[i].FindControl("Tb_Lanmu2")).Text.Trim();
				string thetype = ((DropDownList) lanmulist.Items[i].FindControl("DL_Lanmu2Type")).SelectedItem.Value;
				// The DL_Show value must parse as an int.
				int show = int.Parse(((DropDownList) lanmulist.Items[i].FindControl("DL_Show")).SelectedItem.Value);

				if (lanmu2 == "")
				{
					LblErr.Text = "<font color=#ff0000>错误：</font>请填写所有栏目名称";
					conn.Close();
					return;
				}

				if (!IsNum(((TextBox) lanmulist.Items[i].FindControl("Xuhao")).Text))
				{
					LblErr.Text = "<font color=#ff0000>错误：</font>请填写所有栏目序号，只能填写数字";
					conn.Close();
					return;
				}

				int id = int.Parse(((Label) lanmulist.Items[i].FindControl("Id")).Text);
				int xuhao = int.Parse(((TextBox) lanmulist.Items[i].FindControl("Xuhao")).Text);

				// The parameter order must stay lanmu2 and then thetype, to match the two "?"
				// placeholders.
				strSql = "update lanmu2 set lanmu2=?,thetype=?,xuhao=" + xuhao + ",show=" + show + " where id=" + id;
				comm = new OleDbCommand(strSql, conn);
				comm.Parameters.AddWithValue("@lanmu2", lanmu2);
				comm.Parameters.AddWithValue("@thetype", thetype);
				comm.ExecuteNonQuery();

			}
			conn.Close();

			Response.Write("<script language=javascript>alert('修改成功！');window.location.href=window.location.href</script>");
			Response.End();

		}

		public void Data_Delete(object sender, DataListCommandEventArgs e)
		{
			// The row id is read from the item's Id label rather than from the command arguments.
			int id = int.Parse(((Label) e.Item.FindControl("Id")).Text);
			conn = new OleDbConnection(new NsConn.Conn().Constr());
			string strSql;
			strSql = "delete from lanmu2 where id=" + id;
			OleDbCommand comm = new OleDbCommand(strSql, conn);
			comm.Connection.Open();
			comm.ExecuteNonQuery();
			comm.Connection.Close();
			conn.Close();
			// Rebinding makes the deleted row disappear from the list.
			Data_Bind();
		}
		public void Data_Bound(object sender, DataListItemEventArgs e)
		{
			if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
			{
				LinkButton D_del = (LinkButton) e.Item.FindControl("Delete");
				D_del.Attributes.Add("onclick", "return confirm('确定删除吗?');");

				HyperLink D_Edit = (HyperLink) e.Item.FindControl("Edit");
				HyperLink D_Head_Edit = (HyperLink) e.Item.FindControl("Head_Edit");

				Label DL_Type = (Label) e.Item.FindControl("Lb_Type");
				Label DL_Show = (Label) e.Item.FindControl("Lb_Show");
				string thetype = DL_Type.Text;

				DropDownList DL_Page_Type = (DropDownList) e.Item.FindControl("DL_Lanmu2Type");
				DropDownList DL_Page_Show = (DropDownList) e.Item.FindControl("DL_Show");

				// Preselects the drop-downs from the labels that carry the row's stored type and
				// show value.
				DL_Page_Type.SelectedIndex = DL_Page_Type.Items.IndexOf(DL_Page_Type.Items.FindByValue(thetype));
				DL_Page_Show.SelectedIndex = DL_Page_Show.Items.IndexOf(DL_Page_Show.Items.FindByValue(DL_Show.Text));


				// Rows of type "introduct" get the Edit link, and every other type gets Head_Edit.
				switch (thetype)
				{
					case "introduct":
						D_Edit.Visible = true;
						break;
					default:

						D_Head_Edit.Visible = true;
						break;
				}

			}
		}

		/// <summary>
		/// Null and empty return false. Otherwise it returns true only when every character is one
		/// of 0–9.
		/// </summary>
		public bool IsNum(string str)
		{
			if (str == "" || str == null)
			{
				return false;
			}

			string numSet = "0123456789";
			string s = str.ToLower();
			for (int i = 0; i < s.Length; i++)
			{
				if (numSet.IndexOf(s[i]) == -1)
				{
					return false;
				}
			}
			return true;
		}

		public void go_error()
		{
			// Reads the ErrorPage setting, writes script that sends the browser there, and ends
			// the response, so no code after the call runs.
			string error_url = System.Configuration.ConfigurationManager.AppSettings["ErrorPage"].ToString();
			error_url = "<script language=javascript>location.href='" + error_url + "'</script>";
			System.Web.HttpContext.Current.Response.Write(error_url);
			System.Web.HttpContext.Current.Response.End();
		}

	}

}

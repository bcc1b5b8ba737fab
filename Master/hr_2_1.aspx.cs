/*
 * Edits one job row chosen by the query-string id, with the same fields as the add form. On the
 * first load Data_Bind copies the stored values into the form. On submit Data_Update loads the row
 * again, overwrites its fields and saves it through a command builder UPDATE, then returns to
 * hr_1.aspx. A bad id on load, or a row gone by submit time, sends the browser away without
 * saving.
 */
using System;
using System.Data.OleDb;
using System.Data;
using NsValicate;
using NsConn;
using System.Web.UI.WebControls;
namespace Master
{
	public class hr_2_1 : System.Web.UI.Page
	{
		/// <summary>
		/// Each method assigns a new connection to this field and closes it before leaving.
		/// </summary>
		private OleDbConnection conn;
		#region Page_Load
		public void Page_Load(Object src,EventArgs e)
		{
			Valicate valicate=new Valicate();
			valicate.LoginCheck();
			if (! this.Page.IsPostBack)
			{
				string adminname=valicate.ValidateCheck();//获得管理员名称
				Data_Bind();
			}
		}
		#endregion

		#region Data_Bind
		public void Data_Bind()
		{
			//将数据显示到表单中
			int id;
			// The id must be all digits before it is parsed and concatenated into the SQL.
			if (IsNum(Request.QueryString["id"]))
			{
				id=int.Parse(Request.QueryString["id"]);
			}
			else
			{
				Response.Write("<script>history.back()</script>");
				Response.End();
				return;
			}
			string sql="select * from job where id="+id;
			//连接数据库
			conn=new OleDbConnection(new NsConn.Conn().Constr());
			conn.Open();
			OleDbCommand cmd=new OleDbCommand(sql,conn);
			OleDbDataReader dr=cmd.ExecuteReader();
			if (dr.Read())
			{
				TBzhiwei.Text=dr["zhiwei"].ToString();
				TBbumen.Text=dr["bumen"].ToString();
				// A stored value that is not in the list gives IndexOf -1, which leaves the
				// drop-down with no selection.
				DLxingzhi.SelectedIndex=DLxingzhi.Items.IndexOf(DLxingzhi.Items.FindByValue(dr["xingzhi"].ToString()));
				DLxingbie.SelectedIndex=DLxingbie.Items.IndexOf(DLxingbie.Items.FindByValue(dr["xingbie"].ToString()));
				TBqita.Text=dr["beizhu"].ToString();
				TBdidian.Text=dr["address"].ToString();
				TBnum.Text=dr["renshu"].ToString();
				TByaoqiu.Text=dr["yaoqiu"].ToString();
				// Each date is read as text and parsed back so it can be shown as yyyy-MM-dd; an
				// empty stored date makes Convert.ToDateTime throw.
				TBstart.Text=Convert.ToDateTime(dr["startdate"].ToString()).ToString("yyyy-MM-dd");
				TBover.Text=Convert.ToDateTime(dr["overdate"].ToString()).ToString("yyyy-MM-dd");				
				TBxuhao.Text=dr["xuhao"].ToString();
			}
			// If no row matches, the form stays empty and only the connection is closed.
			conn.Close();
		}
		#endregion

		#region Data_Update
		public void Data_Update(object sender,EventArgs e)
		{
			// The id is parsed without IsNum here, so a non-numeric id throws before anything is
			// saved.
			int id=int.Parse(Request.QueryString["id"]);
			string zhiwei=TBzhiwei.Text.Trim();
			string bumen=TBbumen.Text.Trim();
			string xingzhi=DLxingzhi.SelectedItem.Value;
			string xingbie=DLxingbie.SelectedItem.Value;
			string beizhu=TBqita.Text;
			string address=TBdidian.Text.Trim();
			string num=TBnum.Text.Trim();
			if (!(IsNum(num)))
			{
				num="1";
			}
			string yaoqiu=TByaoqiu.Text;
			DateTime startdate=Convert.ToDateTime(TBstart.Text.Trim());
			DateTime overdate=Convert.ToDateTime(TBover.Text.Trim());
			int xuhao;
			// As in the add form, text with surrounding spaces or any non-digit gives an order
			// value of 0.
			if (IsNum(TBxuhao.Text))
			{
				xuhao=int.Parse(TBxuhao.Text.Trim());
			}
			else
			{
				xuhao=0;
			}

			//保存到数据库
			DataSet ds=new DataSet();
			string sql="select * from job where id="+id;
			conn=new OleDbConnection(new NsConn.Conn().Constr());
			conn.Open();
			OleDbDataAdapter da=new OleDbDataAdapter(sql,conn);
			OleDbCommandBuilder cmdb=new OleDbCommandBuilder(da);
			da.Fill(ds,"job");
			// The row was deleted after the form was shown, so the browser returns to the list and
			// nothing is written.
			if (ds.Tables["job"].Rows.Count==0)
			{
				//职位已被删除
				conn.Close();
				Response.Write("<script language=javascript>location.href='hr_1.aspx'</script>");
				Response.End();
				return;
			}
			// The command builder can only generate the UPDATE for this row if the job table
			// exposes a primary key or unique column.
			DataRow dr=ds.Tables["job"].Rows[0];
			dr["zhiwei"]=zhiwei;
			dr["bumen"]=bumen;
			dr["xingzhi"]=xingzhi;
			dr["xingbie"]=xingbie;
			dr["beizhu"]=beizhu;
			dr["address"]=address;
			dr["renshu"]=num;
			dr["yaoqiu"]=yaoqiu;
			dr["startdate"]=startdate;
			dr["overdate"]=overdate;
			dr["xuhao"]=xuhao;
			da.Update(ds,"job");
			conn.Close();
			Response.Write("<script language=javascript>alert('提交成功!');</script>");
			Response.Write("<script language=javascript>location.href='hr_1.aspx'</script>");
			Response.End();
		}
		#endregion

		#region IsNum
		public bool IsNum(string str)
		{
			//是否为数字
			string ValidString="0123456789";
			// A null value is turned into "", so a missing id returns false instead of throwing.
			string ts=(str==null?"":str).ToLower();
			if (ts=="")
				return false;
			for (int i=0;i<ts.Length;i++)
			{
				if (ValidString.IndexOf(ts[i])==-1)
				{
					return false;
				}
			}
			return true;

		}
		#endregion



		public TextBox TBzhiwei;
		public TextBox TBbumen;
		public TextBox TBqita;
		public TextBox TBdidian;
		public TextBox TBnum;
		public TextBox TByaoqiu;
		public TextBox TBstart;
		public TextBox TBover;
		public TextBox TBxuhao;
		public DropDownList DLxingzhi;
		public DropDownList DLxingbie;
		public Label lbl;
	}
}

/*
 * Adds one row to the job table from a form. The first load fills the start date with today and
 * the end date with today plus 30 days. Data_Add reads and defaults the fields, inserts the row
 * through a DataSet and a command builder, and then shows a confirmation and sends the browser to
 * hr_1.aspx.
 */
using System;
using System.Data;
using System.Data.OleDb;
using NsValicate;
using NsConn;
using System.Web.UI.WebControls;
namespace Master
{
	public class hr_2 : System.Web.UI.Page
	{
		#region Page_Load
		public void Page_Load(Object src,EventArgs e)
		{
			Valicate valicate=new Valicate();
			valicate.LoginCheck();
			if (! this.Page.IsPostBack)
			{
				string adminname=valicate.ValidateCheck();//获得管理员名称
				TBstart.Text=DateTime.Now.ToString("yyyy-MM-dd");
				// Both dates use the yyyy-MM-dd form, which Data_Add parses back with
				// Convert.ToDateTime.
				TBover.Text=(DateTime.Now+new TimeSpan(30,0,0,0)).ToString("yyyy-MM-dd");				
			}
		}
		#endregion

		#region Data_Add
		public void Data_Add(object sender,EventArgs e)
		{
			string zhiwei=TBzhiwei.Text.Trim();
			string bumen=TBbumen.Text.Trim();
			string xingzhi=DLxingzhi.SelectedItem.Value;
			string xingbie=DLxingbie.SelectedItem.Value;
			string beizhu=TBqita.Text;
			string address=TBdidian.Text.Trim();
			string num=TBnum.Text.Trim();
			// An empty or non-digit headcount falls back to "1"; it is stored as text.
			if (!(IsNum(num)))
			{
				num="1";
			}
			string yaoqiu=TByaoqiu.Text;
			// Text that is not a date makes Convert.ToDateTime throw, so no row is added.
			DateTime startdate=Convert.ToDateTime(TBstart.Text.Trim());
			DateTime overdate=Convert.ToDateTime(TBover.Text.Trim());
			int xuhao;
			// The untrimmed text is checked, so " 5" fails IsNum and the order value becomes 0.
			if (IsNum(TBxuhao.Text))
			{
				xuhao=int.Parse(TBxuhao.Text.Trim());
			}
			else
			{
				xuhao=0;
			}
			
			//保存到数据库
			OleDbConnection conn=new OleDbConnection(new NsConn.Conn().Constr());
			DataSet ds=new DataSet();
			string sql="select * from job";
			OleDbDataAdapter da=new OleDbDataAdapter(sql,conn);
			OleDbCommandBuilder cmdb=new OleDbCommandBuilder(da);
			// Fill loads every existing row only to give the table its schema; Update then sends
			// just the added row, as an INSERT built by the command builder.
			da.Fill(ds,"job");
			DataRow dr=ds.Tables["job"].NewRow();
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
			ds.Tables["job"].Rows.Add(dr);
			da.Update(ds,"job");
			conn.Close();
			Response.Write("<script language=javascript>alert('提交成功!');</script>");
			Response.Write("<script language=javascript>location.href='hr_1.aspx'</script>");
			// Response.End stops the page right after the alert and redirect scripts are written.
			Response.End();
		}
		#endregion

		#region IsNum
		public bool IsNum(string str)
		{
			//是否为数字
			string ValidString="0123456789";
			string ts=str.ToLower();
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

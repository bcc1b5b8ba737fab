/*
 * Admin visit statistics page that counts rows of the ip table for each month of the current year
 * and for each day of a selected month, and draws each count as a colored bar in Label controls
 * looked up by name. The selected month lives in ViewState["CurrentMonth"], which comes from the
 * query string on first load or from Change_Month on a postback, and Day_Bound, ShowIp and
 * Data_Delete all read it. Deletions arrive as act=delmonth or act=delday in the query string:
 * Page_Load builds the delete SQL into ViewState, and Data_Delete runs it for the current year and
 * redirects back.
 */
using System;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
using NsValicate;
using NsConn;
using ServerMail;
using NsJiaMi;

namespace Master
{
	/// <summary>
	///访问统计
	/// </summary>
	public class tongji : System.Web.UI.Page
    {

        /// <summary>
        /// TheYear and TheMonth show the chart headings. The per-month and per-day labels are not
        /// fields; they are found by name at bind time.
        /// </summary>
        public Label TheYear;
        public Label TheMonth;
        
        public void Page_Load(object src, System.EventArgs e) 
		{

            //识别管理员
            Valicate v = new Valicate();
            v.LoginCheck();
            if (!this.Page.IsPostBack)
            {



                

                //显示月份统计
                if (Request.QueryString["month"] == null)
                {
                    this.ViewState["CurrentMonth"] = System.DateTime.Now.Month;
                }
                else
                {
                    // The query value is stored unchecked as a string; Day_Bound validates it with
                    // IsNum and falls back to the current month.
                    this.ViewState["CurrentMonth"] = Request.QueryString["month"];
                }
                // The charts are bound before the delete branches, but both deletion paths end in
                // a redirect, so the counts the user sees are recomputed after the delete.
                Month_Bound();
                Day_Bound();
                

                //删除月份
                if (Request.QueryString["act"] == "delmonth")
                {
                    // For delmonth the month is read straight from the query; int.Parse throws on
                    // a non-numeric value.
                    int del_month = int.Parse(Request.QueryString["month"]);
                    // Month and day are embedded as ints, and the year is left as a "?"
                    // placeholder that Data_Delete fills with the current year.
                    this.ViewState["del_sql"]="delete From ip where month([thedate])=" + del_month + " and year([thedate])=?";
                    Data_Delete();
                }

                //删除天
                if (Request.QueryString["act"] == "delday")
                {
                    // For delday the month comes from ViewState, which was set from the same query
                    // string's month value or from the current month.
                    int del_month = int.Parse(this.ViewState["CurrentMonth"].ToString());
                    int del_day = int.Parse(Request.QueryString["day"]);
                    this.ViewState["del_sql"] = "delete From ip where month([thedate])=" + del_month+" and day([thedate])=" + del_day + " and year([thedate])=?";
                    Data_Delete();
                }
                
               
              
            }


		}

        //绑定月份统计
        public void Month_Bound()
        {
            OleDbConnection DbConn = new OleDbConnection(new NsConn.Conn().Constr());
            DbConn.Open();
            int ThisYear=System.DateTime.Now.Year;
            int ThisMonth=System.DateTime.Now.Month;
            string tongji;
            string h;
            for (int i = 1; i <= 12; i++)
            {
                // There is one count query per month, always for the current year. count(*)
                // returns a row even for zero matches, so the "0" branch runs only if no row comes
                // back at all.
                string sql = "select count(*) as co from ip where month([thedate])=" + i+" and year([thedate])="+ThisYear;
                OleDbCommand cmd = new OleDbCommand(sql, DbConn);
                OleDbDataReader tempReader = cmd.ExecuteReader();
                if (tempReader.Read())
                {
                    tongji = tempReader["co"].ToString();
                    
                }
                else
                {
                    tongji="0";
                }
                tempReader.Close();
                // The bar height is the count divided by 50 in integer division. For example, 1234
                // visits give 24 px, and fewer than 50 visits give 0.
                h = (int.Parse(tongji)/50).ToString() ;
                // The markup must contain Month1..Month12, Month_tj_1..Month_tj_12 and
                // Image1..Image12 as Labels; a missing one yields null and the Text assignment
                // throws.
                Label theMonth = (Label)(this.Page.FindControl("Month" + i.ToString()));
                Label theMonth_tj = (Label)(this.Page.FindControl("Month_tj_" + i.ToString()));
                Label theImage = (Label)(this.Page.FindControl("Image" + i.ToString()));
                // Red marks today's month and green marks the others, regardless of which month is
                // selected for the day chart.
                if (i == ThisMonth)
                {
                    theMonth.Text = "<font color=#ff0000>" + i.ToString() + "月</font>";
                    theMonth_tj.Text = "<font color=#ff0000>" + tongji + "</font>";
                    theImage.Text = "<table border=0  align=center cellpadding=0 cellspacing=0><tr><td width=20 bgcolor=#ff0000 height=" + h + "></td></tr></table>";
                }
                else
                {
                    theMonth.Text = i.ToString() + "月";
                    theMonth_tj.Text = tongji;
                    theImage.Text = "<table border=0  align=center cellpadding=0 cellspacing=0><tr><td width=20 bgcolor=#00cc00 height=" + h + "></td></tr></table>";

                }
            }
            TheYear.Text = System.DateTime.Now.Year.ToString();
            DbConn.Close();
        }
        //绑定天统计
        public void Day_Bound()
        {
            OleDbConnection DbConn = new OleDbConnection(new NsConn.Conn().Constr());
            DbConn.Open();
            int ThisYear=System.DateTime.Now.Year;
            int ThisMonth;
            // The ViewState value may be an int or an unchecked query string, so it is checked as
            // text first. A bad value is replaced by the current month and written back.
            if (IsNum(this.ViewState["CurrentMonth"].ToString()))
            {
                ThisMonth = int.Parse(this.ViewState["CurrentMonth"].ToString());
            }
            else
            {
                ThisMonth=System.DateTime.Now.Month;
                this.ViewState["CurrentMonth"] = ThisMonth;
            }
            int ThisDay = System.DateTime.Now.Day;
            string tongji;
            string h;
            // The loop always runs through 31 days. Day numbers a month does not have match no
            // rows and show 0.
            for (int i = 1; i <= 31; i++)
            {
                string sql = "select count(*) as co from ip where year([thedate])=" + ThisYear + " and month([thedate])=" + ThisMonth + " and day([thedate])=" + i;
                OleDbCommand cmd = new OleDbCommand(sql, DbConn);
                OleDbDataReader tempReader = cmd.ExecuteReader();
                if (tempReader.Read())
                {
                    tongji = tempReader["co"].ToString();

                }
                else
                {
                    tongji = "0";
                }
                tempReader.Close();
                // The bar width is the count halved in integer division, for example 87 visits
                // give 43 px.
                h = (int.Parse(tongji) / 2).ToString();
                Label theDay = (Label)(this.Page.FindControl("Day_" + i.ToString()));
                Label theImage = (Label)(this.Page.FindControl("Day_Image" + i.ToString()));
                Label theCount = (Label)(this.Page.FindControl("Day_Count" + i.ToString()));
                // Only the day number is compared with today, so that day is highlighted in
                // whichever month is shown.
                if (i == ThisDay)
                {
                    theDay.Text = "<font color=#ff0000>" + i.ToString() + "号</font>";
                    theImage.Text = "<table border=0  align=left cellpadding=0 cellspacing=0><tr><td height=10 bgcolor=#Ff0000 width=" + h + "></td></tr></table>";
                    theCount.Text = "<font color=#ff0000>" + tongji + "</font>";
                }
                else
                {
                    theDay.Text = i.ToString();
                    theImage.Text = "<table border=0 align=left cellpadding=0 cellspacing=0><tr><td height=10 bgcolor=#00cc00 width=" + h + "></td></tr></table>";
                    theCount.Text = tongji;

                }
            }
            TheMonth.Text = System.DateTime.Now.ToString("yyyy") + "年" + ThisMonth.ToString();
            DbConn.Close();
        }
        //改变月份
        public void Change_Month(object src, CommandEventArgs e)
        {
            // CommandName carries the month number, so it must be numeric. Only the day chart is
            // rebound, and the month labels keep their ViewState-restored text.
            this.ViewState["CurrentMonth"] = int.Parse(e.CommandName);
            TheMonth.Text = System.DateTime.Now.ToString("yyyy") + "年" + e.CommandName; 
            Day_Bound();
        }
        //ip详细
        public void ShowIp(object src, CommandEventArgs e)
        {
            string mon = this.ViewState["CurrentMonth"].ToString();
            string da = e.CommandName;
            // The day comes from CommandName and the month from ViewState, and the browser is sent
            // to iplist.aspx with both in the query string.
            Response.Write("<script language=javascript>location.href='iplist.aspx?month=" + mon + "&day=" + da + "';</script>");
            Response.End();
        }
        //删除数据
        public void Data_Delete()
        {
            OleDbConnection DbConn = new OleDbConnection(new NsConn.Conn().Constr());
            DbConn.Open();
            string sql = (string)this.ViewState["del_sql"];
            OleDbCommand cmd = new OleDbCommand(sql, DbConn);
            // OleDb binds parameters by position, so this value fills the single "?" in the stored
            // SQL and limits the delete to the current year.
            cmd.Parameters.AddWithValue("?", System.DateTime.Now.Year);
            cmd.ExecuteNonQuery();
            DbConn.Close();
            // The redirect URL carries only the month, dropping act, so reloading the page
            // afterwards does not repeat the delete.
            Response.Write("<script language=javascript>location.href='?month="+this.ViewState["CurrentMonth"].ToString()+"';</script>");
            Response.End();
        }
        //判断是否是数字
        public bool IsNum(string str)
        {
            // Returns true only for a non-empty string of the digits 0 to 9. ToLower does not
            // change digits, and a null argument throws at ToLower.
            string s_Number = "0123456789";
            string s_Input = str.ToLower();
            if (s_Input == "")
            {
                return false;
            }

            for (int i = 0; i < s_Input.Length; i++)
            {
                if (s_Number.IndexOf(s_Input[i]) == -1)
                {
                    return false;
                }
            }
            return true;
        }

        }
}

/*
 * Shows one product's details, chosen by a digits-only productid in the query string. It fills
 * public string fields from the row and a breadcrumb label. If the id is invalid or no row exists,
 * the browser is sent back and the request ends.
 */
using System;
using System.Data.OleDb;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace WebSite
{
    /// <summary>
    /// productinfo 的摘要说明。
    /// </summary>
    public class productinfo : System.Web.UI.Page
    {
        /// <summary>
        /// Filled by Get_Info from the product row. Introduct is passed through ubb first.
        /// </summary>
        public string Name,Xinghao,Upload,Introduct,Price,Content;
        public Label Lbl_site;
        public string ClickId;
        public Panel intro_detail;
        private OleDbConnection conn;

        public void Page_Load(object sender, System.EventArgs e)
        {

            NsConn.Conn c = new NsConn.Conn();

            conn = new OleDbConnection(c.Constr());

            // Kept as given for marking a category as selected; it is not checked here.
            ClickId = Request.QueryString["prod1id"];

            conn.Open();

            Get_Info();

            conn.Close();
        }

        public void Get_Info()
        {
            int ProductId;
            string sql,Prod1Name,Prod2Name;
            // Only a digits-only productid gets past this check, and that is what lets the id go
            // straight into the SQL text below.
            if (IsNum(Request.QueryString["productid"]))
            {
                ProductId = int.Parse(Request.QueryString["productid"]);
            }
            else
            {
                Response.Write("<script>history.back()</script>");
                conn.Close();
                // Response.End stops the request, so the lines after it in this block are not
                // reached.
                Response.End();
                return;
            }

            sql = "select * from product where id=" + ProductId;

            OleDbCommand cmd = new OleDbCommand(sql, conn);

            OleDbDataReader dr = cmd.ExecuteReader();

            if (dr.Read())
            {
                Name = dr["name"].ToString();
                Xinghao = dr["xinghao"].ToString();
                Upload = dr["upload"].ToString();
                Introduct = ubb(dr["introduct"].ToString());
                Price = dr["price"].ToString();

                // A stored price of "0" is shown as a price-on-request text instead of a number.
                if (Price == "0")
                {
                    Price = "价格面议";
                }

                Content = dr["content"].ToString();

                // An empty content field hides the detail panel.
                if (Content.Length < 1)
                {
                    intro_detail.Visible = false;
                }

                Prod1Name = dr["prod1"].ToString();
                Prod2Name = dr["prod2"].ToString();

            }
            else
            {
                Response.Write("<script>history.back()</script>");
                dr.Close();
                conn.Close();
                Response.End();
                return;
            }

            // Placed after the found-row branch because the other branch has already ended the
            // request.
            Lbl_site.Text = "产品中心 > " + Prod1Name + " > " + Prod2Name + " > " + Name;
        }

        public string ubb(string str)
        {
            str = str.Replace("\r\n", "<br>");
            str = str.Replace(" ", "&nbsp;");//这里是全角数字空格
            return str;
        }

        /// <summary>
        /// True only for a non-empty string of the digits 0–9.
        /// </summary>
        public bool IsNum(string str)
        {
            string tmp = "0123456789";
            int i;
            if (str == "" || str == null) return false;
            for (i = 0; i < str.Length; i++)
            {
                if (tmp.IndexOf(str[i]) == -1)
                {
                    return false;
                }
            }
            return true;
        }

    }
}

/*
 * Shows products one page at a time, either for a keyword search or for a first- or second-level
 * category, chosen from the query string on the first request. Each entry path stores three things
 * in ViewState: a row query, a matching count query and their positional parameters. It then calls
 * Caculater to count the records and fill the page dropdown, and Data_Bind to set the navigation
 * buttons and bind one page of rows. On postbacks the paging handlers only change CurrentPage in
 * ViewState and rebind, so the stored queries must already be there from the first request.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Collections;
using System.Configuration;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace WebSite
{
    /// <summary>
    /// product 的摘要说明。
    /// </summary>
    public class product : System.Web.UI.Page
    {

        /// <summary>
        /// Rows per page, read from the Prod_List app setting on every request; it is used as a
        /// divisor in Caculater, so it must be positive.
        /// </summary>
        int PageSize;
        public DataList DL_product;
        public Panel Page_panel;
        public LinkButton Prev, Next, First, Last;
        public DropDownList Dp_page;
        public Label Lbl_site, lblInfo, Lblrecordcount, Lblcurrentpage, LblpageCount;
        /// <summary>
        /// Id of the category to mark as selected; it is kept in ViewState so CreateTable can
        /// restore it on postbacks.
        /// </summary>
        public string ClickId;
        private OleDbConnection conn;

        /// <summary>
        /// The connection is opened here and closed at the end of Page_Load, so later event
        /// handlers run against a closed connection.
        /// </summary>
        public void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面

            NsConn.Conn c = new NsConn.Conn();

            conn = new OleDbConnection(c.Constr());
            conn.Open();

            // The Prod_List setting must exist and hold an integer, or int.Parse or ToString
            // throws before anything is shown.
            PageSize = int.Parse(ConfigurationManager.AppSettings["Prod_List"].ToString());

            if (!Page.IsPostBack)
            {

                // CurrentPage is zero-based; the label and the dropdown show it plus one.
                ViewState["CurrentPage"] = 0;    //当前页

                if (Request.QueryString["searchname"] != null && Request.QueryString["searchname"].Trim() != "")
                {
                    Search();
                }
                else
                { 

                    // Both category ids are checked independently, so a request carrying both runs
                    // Prod1_list and then Prod2_list.
                    if (IsNum(Request.QueryString["Prod1Id"]))
                    { 
                        Prod1_list();
                    }

                    if (IsNum(Request.QueryString["Prod2Id"]))
                    {
                        Prod2_list();
                    }

                    // This fallback runs only when both ids are absent; if an id is present but
                    // not all digits, no branch binds the list.
                    if (Request.QueryString["Prod1Id"] == null && Request.QueryString["Prod2Id"] == null)
                    {
                        Prod1_list();
                    }
                }

            }
            conn.Close();
        }

        /// <summary>
        /// Adds the saved values in order as positional "?" parameters, because OleDb matches
        /// parameters by position, not by name.
        /// </summary>
        private void AddParams(OleDbCommand cmd)
        {
            string[] values = ViewState["sqlparams"] as string[];
            if (values == null) return;
            foreach (string value in values)
            {
                cmd.Parameters.AddWithValue("?", value);
            }
        }

        /// <summary>
        /// Returns one page of rows from the saved query, or null when that page is empty, which
        /// leaves the DataList with nothing to show.
        /// </summary>
        private ICollection CreateTable()
        {

            if (ViewState["ClickId"] != null) ClickId = ViewState["ClickId"].ToString();

            int CurrentPage;

            CurrentPage = (int)ViewState["CurrentPage"];

            Lblcurrentpage.Text = (CurrentPage + 1).ToString();

            // Example: with PageSize 10 and CurrentPage 2, ibeg is 20, so rows 21–30 are loaded
            // and the label shows 3.
            int ibeg = CurrentPage * PageSize;

            string SqlPage = (string)(ViewState["sql"]);

            DataSet MyDs = new DataSet();

            OleDbDataAdapter MyDa = new OleDbDataAdapter(SqlPage, conn);
            AddParams(MyDa.SelectCommand);

            // This Fill overload skips ibeg rows and keeps at most PageSize rows. When the
            // connection is closed, as it is on postbacks, Fill opens and closes it itself.
            MyDa.Fill(MyDs, ibeg, PageSize, "product1");

            if (MyDs.Tables["product1"].Rows.Count == 0)
            {
                lblInfo.Text = "<b><font color=#ff0000>暂无产品记录!</font></b>";

                return null;
            }
            else
                return MyDs.Tables["product1"].DefaultView;

        }

        /// <summary>
        /// Needs PageCount in ViewState, so Caculater must have run on the first request before any
        /// call here.
        /// </summary>
        public void Data_Bind()
        {
            int PageCount = int.Parse(ViewState["PageCount"].ToString());
            int CurrentPage = int.Parse(ViewState["CurrentPage"].ToString());

            First.Enabled = true;
            Prev.Enabled = true;
            Last.Enabled = true;
            Next.Enabled = true;

            if (CurrentPage <= 0)
            {
                First.Enabled = false;
                Prev.Enabled = false;
            }

            // With no records PageCount is 0, so both checks are true and all four buttons are
            // disabled.
            if (CurrentPage >= (PageCount - 1))
            {
                Last.Enabled = false;
                Next.Enabled = false;
            }

            DL_product.DataSource = CreateTable();
            DL_product.DataBind();
        }

        /// <summary>
        /// Counts the matching records with the saved count query and the same parameters as the
        /// row query. It uses ExecuteReader, so it needs the connection that Page_Load keeps open.
        /// </summary>
        public void Caculater()
        {
            string sqlge = (string)(ViewState["tongji"]);

            OleDbCommand cmd = new OleDbCommand(sqlge, conn);
            AddParams(cmd);

            OleDbDataReader dr = cmd.ExecuteReader();

            int RecordCount;
            if (dr.Read())
            {
                // The count query aliases its result as "co", which this column name must match.
                RecordCount = int.Parse(dr["co"].ToString());
            }
            else
            {
                RecordCount = 0;
            }

            int PageCount;
            // Rounds up. Example: 25 records with PageSize 10 gives 25 % 10 = 5, so PageCount is 2
            // + 1 = 3; 20 records gives exactly 2.
            if ((RecordCount % PageSize) == 0)
            {
                PageCount = RecordCount / PageSize;
            }
            else
            {
                PageCount = RecordCount / PageSize + 1;
            }
            //页数dropdownlist

            if (PageCount > 1)
            {
                // The dropdown values are the 1-based page numbers; Page_select and Page_change
                // rely on that.
                for (int i = 1; i <= PageCount; i++)
                {
                    Dp_page.Items.Add(i.ToString());
                }
            }
            else
            {
                // With one page or none there is nothing to navigate, so the whole pager panel is
                // hidden.
                Page_panel.Visible = false;
            }
            ViewState["PageCount"] = PageCount;

            ViewState["RecordCount"] = RecordCount;

            Lblrecordcount.Text = RecordCount.ToString();

            LblpageCount.Text = PageCount.ToString();

        }

        public void Search()
        {
            string keyword = Request.QueryString["searchname"];

            ViewState["sql"] = "select * from product  where name like ? or  xinghao  like ?  order by id desc";
            ViewState["tongji"] = "select count(*) as co from product  where name like ? or xinghao  like ?";
            // The keyword is wrapped in % on both sides and bound once for each "?" in the two
            // queries, so it matches anywhere in the name or the model field.
            ViewState["sqlparams"] = new string[] { "%" + keyword + "%", "%" + keyword + "%" };

            // The keyword is HTML-encoded before it goes into the breadcrumb label.
            Lbl_site.Text = "产品中心 > 产品搜索 > " + HttpUtility.HtmlEncode(keyword);

            Caculater();

            Data_Bind();
        }

        public void Prod1_list()
        {
            int cid;
            string sql, Prod1Name;

            // IsNum allows only digits, which is what lets the id be written straight into the SQL
            // text below.
            if (IsNum(Request.QueryString["Prod1Id"]))
            {
                cid = int.Parse(Request.QueryString["Prod1Id"]);
                ClickId = Request.QueryString["Prod1Id"];

                sql = "select * from prod1  where id=" + cid;
            }
            else
            {
                // With no valid id, the first category in xuhao, then ID, order is shown.
                sql = "select top 1 * from prod1  order by xuhao,ID";
            }

            OleDbCommand cmd = new OleDbCommand(sql, conn);

            OleDbDataReader dr = cmd.ExecuteReader();

            if (dr.Read())
            {
                ViewState["ClickId"] = dr["id"].ToString();
                Prod1Name = dr["prod1"].ToString();
                // Products are linked to categories by the category name, not by id, so the name
                // read from the row becomes the parameter.
                ViewState["sql"] = "select * from product  where prod1=? order by xuhao,thedate desc";
                ViewState["tongji"] = "select count(*) as co from product  where prod1=?";
                ViewState["sqlparams"] = new string[] { Prod1Name };

                Lbl_site.Text = "产品中心 > " + Prod1Name;

            }
            else
            {
                // When the category is not found, the browser is sent back. Response.End stops the
                // request here, so Caculater and Data_Bind are not reached.
                Response.Write("<script>history.back()</script>");
                conn.Close();
                Response.End();
            }

            Caculater();

            Data_Bind();
        }

        /// <summary>
        /// Looks up the second-level category to get its own name and its parent's name, then finds
        /// the parent's id so that category can be marked as selected.
        /// </summary>
        public void Prod2_list()
        {
            int Prod2Id;
            string sql, Prod1Name, Prod2Name;

            if (IsNum(Request.QueryString["Prod2Id"]))
            {
                Prod2Id = int.Parse(Request.QueryString["Prod2Id"]);

                sql = "select * from prod2  where id=" + Prod2Id;

                OleDbCommand cmd2 = new OleDbCommand(sql, conn);

                OleDbDataReader dr2 = cmd2.ExecuteReader();

                if (dr2.Read())
                {
                    Prod1Name = dr2["prod1"].ToString();
                    Prod2Name = dr2["prod2"].ToString();

                    //取得prod1Id
                    sql = "select * from prod1  where prod1=?";
                    cmd2 = new OleDbCommand(sql, conn);
                    cmd2.Parameters.AddWithValue("?", Prod1Name);
                    dr2 = cmd2.ExecuteReader();
                    if (dr2.Read())
                    {
                        ViewState["ClickId"] = dr2["id"].ToString();
                    }

                    ViewState["sql"] = "select * from product  where prod1=? and prod2=? order by xuhao,thedate desc";
                    ViewState["tongji"] = "select count(*) as co from product where prod1=? and prod2=?";
                    // The two names fill the prod1=? and prod2=? placeholders in that order.
                    ViewState["sqlparams"] = new string[] { Prod1Name, Prod2Name };

                    Lbl_site.Text = "产品中心 > " + Prod1Name + " > " + Prod2Name;
                }
                else
                {
                    Response.Write("<script>history.back()</script>");
                    conn.Close();
                    Response.End();
                }
            }

            Caculater();

            Data_Bind();
        }

        /// <summary>
        /// Handles the First, Prev, Next and Last commands. Prev and Next do not clamp the page, so
        /// they rely on Data_Bind having disabled the buttons at either end.
        /// </summary>
        public void Page_change(Object src, CommandEventArgs e)
        {
            int CurrentPage = int.Parse(ViewState["CurrentPage"].ToString());

            int PageCount = int.Parse(ViewState["PageCount"].ToString());

            switch (e.CommandName)
            {

                case "First":

                    CurrentPage = 0;
                    break;

                case "Prev":

                    CurrentPage -= 1;
                    break;

                case "Next":

                    CurrentPage += 1;
                    break;

                case "Last":

                    CurrentPage = PageCount - 1;
                    break;

            }

            ViewState["CurrentPage"] = CurrentPage;

            // Keeps the dropdown on the new page. The page is looked up by its 1-based value,
            // since the item values are page numbers.
            Dp_page.SelectedIndex = Dp_page.Items.IndexOf(Dp_page.Items.FindByValue((CurrentPage + 1).ToString()));

            Data_Bind();
        }

        public void Page_select(object src, System.EventArgs e)
        {
            int CurrentPage;
            // The selected value is 1-based, so 1 is subtracted to get the zero-based CurrentPage.
            CurrentPage = int.Parse(Dp_page.SelectedItem.Value) - 1;
            ViewState["CurrentPage"] = CurrentPage;
            Data_Bind();
        }

        /// <summary>
        /// Builds a product link from the UrlRewrite setting, which must exist. Example: Prod1Id
        /// "3" and ProductId "45" give "/product3/detail45.html" in mode "2",
        /// "/product3/detail45.aspx" in mode "1", and a query-string link otherwise.
        /// </summary>
        public string GetProdUrl(string Prod1Id, string ProductId)
        {
            switch (ConfigurationManager.AppSettings["UrlRewrite"].ToString())
            {
                case("2"):
                    return "/product" + Prod1Id + "/detail" + ProductId + ".html";
                case("1"):
                    return "/product" + Prod1Id + "/detail" + ProductId + ".aspx";
            }
            return "/product/productinfo.aspx?productid=" + ProductId;
        }

        /// <summary>
        /// Converts CRLF line breaks to &lt;br&gt;, then replaces the marked space pair with two
        /// &amp;nbsp; so the spacing survives in HTML.
        /// </summary>
        public string ubb(string str)
        {
            str = str.Replace("\r\n", "<br>");
            str = str.Replace(" ", " ");
            str = str.Replace("  ", "&nbsp;&nbsp;");//这里是全角数字空格
            return str;
        }

        /// <summary>
        /// Returns true only for a non-empty string made entirely of the characters 0–9. For
        /// example "12a", "-5", "" and null all return false.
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

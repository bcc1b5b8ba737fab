/*
 * A product menu control: it lists first-level categories, each with a nested list of its
 * second-level categories, and shows an optional banner text taken from the site settings.
 * Menu_1_Bind fills each nested list while the outer list is being bound, so it uses the
 * connection Page_Load keeps open. It also turns a search form post into a redirect, and builds
 * category links in the form the UrlRewrite setting selects.
 */
namespace WebSite
{
    using System;
    using System.Data;
    using System.Data.OleDb;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Configuration;

    /// <summary>
    ///		product_menu 的摘要说明。
    /// </summary>
    public class product_menu : System.Web.UI.UserControl
    {
        public DataList DL_Menu;
        public DropDownList SearchType;
        public TextBox SearchName;
        public Label LblError;
        public Label LanmuAd;
        private OleDbConnection conn;

        public void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面

            NsConn.Conn c = new NsConn.Conn();

            conn = new OleDbConnection(c.Constr());
            conn.Open();

            if (!Page.IsPostBack)
            {
                menu_Bind();
            }
            conn.Close();

        }

        /// <summary>
        /// Binding DL_Menu triggers Menu_1_Bind once per item. It is done before Page_Load closes
        /// the connection, because those nested queries use it.
        /// </summary>
        public void menu_Bind()
        {
            string sql;

            DataSet MyDs = new DataSet();
            sql = "select * from prod1  order by xuhao";
            OleDbDataAdapter MyDa = new OleDbDataAdapter(sql, conn);
            MyDa.Fill(MyDs, "prod1");

            DL_Menu.DataSource = MyDs.Tables["prod1"].DefaultView;
            DL_Menu.DataBind();

            Get_LanmuAd();
        }

        /// <summary>
        /// Runs for each item of DL_Menu. Header, footer and separator items are skipped because
        /// they hold no category.
        /// </summary>
        public void Menu_1_Bind(object src, DataListItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                // Reads the category name from the Lbl_Prod1 label in the item template.
                // Subcategories are matched by this name, not by an id.
                string ClassName = ((Label)e.Item.FindControl("Lbl_Prod1")).Text;

                DataList dl = (DataList)e.Item.FindControl("dl_Menu_1");

                string sql = "select * from prod2  where prod1=? order by xuhao,ID";

                DataSet MyDs = new DataSet();
                OleDbDataAdapter MyDa = new OleDbDataAdapter(sql, conn);
                MyDa.SelectCommand.Parameters.AddWithValue("?", ClassName);
                MyDa.Fill(MyDs, "prod2");

                dl.DataSource = MyDs.Tables["prod2"].DefaultView;
                dl.DataBind();
            }
        }

        public void PD_Search(object src, System.EventArgs e)
        {

            string SearchTypeValue = SearchType.SelectedItem.Value;
            string KeyWord = SearchName.Text.Trim();

            // An empty keyword, or one of only spaces, shows a message instead of redirecting.
            if (KeyWord == "")
            {
                LblError.Text = "<font color=Ff0000>提示：</font>请输入搜索类容&nbsp;&nbsp;&nbsp;";
            }
            else
            {
                switch (SearchTypeValue)
                {
                    // Search type "1" sends type=1 and any other value sends type=2; in both cases
                    // the keyword is URL-encoded.
                    case "1":
                        //按产品搜索
                        Response.Redirect("index.aspx?type=1&searchname=" + Server.UrlEncode(KeyWord));
                        break;
                    default:
                        //按商品名称搜索
                        Response.Redirect("index.aspx?type=2&searchname=" + Server.UrlEncode(KeyWord));
                        break;
                }
            }
        }


        /// <summary>
        /// The rewrite modes always use both ids, so an empty Prod2Id gives "/product3/list.html".
        /// Without rewriting, an empty Prod2Id links to the category, for example
        /// "/product/index.aspx?prod1id=3".
        /// </summary>
        public string GetUrl(string Prod1Id, string Prod2Id)
        {
       
            switch (ConfigurationManager.AppSettings["UrlRewrite"].ToString())
            {
                case("2"):
                    return "/product" + Prod1Id + "/list" + Prod2Id + ".html";
                case("1"):
                    return "/product" + Prod1Id + "/list" + Prod2Id + ".aspx";
            }

            if (Prod2Id == "")
            {
                return "/product/index.aspx?prod1id=" + Prod1Id;
            }
            else
            {
                return "/product/index.aspx?prod2id=" + Prod2Id;
            }
        }

        public void Get_LanmuAd()
        {
            string sql;

            sql = "select top 1 * from webset";

            OleDbCommand cmd = new OleDbCommand(sql, conn);

            OleDbDataReader dr = cmd.ExecuteReader();

            // Only the first webset row is used. An empty lanmuad value hides the label; when
            // there is no row, the label is left as it is.
            if (dr.Read())
            {
                if (dr["lanmuad"].ToString() != "")
                {
                    LanmuAd.Text = dr["lanmuad"].ToString();
                }
                else
                {
                    LanmuAd.Visible = false;
                }
            }

        }

        /// <summary>
        /// Converts CRLF to &lt;br&gt; and the marked space character to &amp;nbsp; so the text
        /// keeps its layout in HTML.
        /// </summary>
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

/*
 * Admin settings page that loads site settings from two stores, the appSettings entries of the
 * site-root web.Config and the first row of the webset table, into form controls, and on submit
 * writes them back to both. Page_Load checks the login and, on the first request only, calls
 * read_access. read_access first fills the two data-bound drop-down lists from lanmu1 and lanmu2
 * so that the stored values can then be selected in them. Bt_update rewrites the appSettings nodes
 * through Update_Config, then updates or inserts the webset row, and finally write_file
 * regenerates head.ascx and bottom.ascx. Saving happens only when the selnoliaadmin cookie's
 * master value is "admin".
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
using System.Configuration;
using NsValicate;
using NsConn;
using System.Xml;
using System.IO;
using NsJiaMi;

namespace Master
{
	/// <summary>
	///网站参数设置
	/// </summary>
	public class set_1 : System.Web.UI.Page
    {
        
        /// <summary>
        /// ASP.NET fills these public fields from the controls with matching IDs in the page
        /// markup; read_access writes into them and Update_Config and Bt_update read from them on
        /// postback.
        /// </summary>
        public TextBox KeyCode;
        public TextBox ValicateCode;
        public TextBox DBPath;
        public TextBox Sqlconnection;
        public TextBox Prod_list;
        public TextBox News_list;
        public TextBox News_Num;
        public TextBox wz_url;
        public TextBox wz_name;
        public TextBox wz_keyword;
        public TextBox wz_description;
        public TextBox em_server;
        public TextBox em_add;
        public TextBox em_pass;
        public TextBox em_from;
        public TextBox em_order;
        public TextBox em_feedback;
        public TextBox em_hr;
        public TextBox Lanmu_Ad;
        public TextBox wz_introduct;
        public TextBox wz_contact;
        public TextBox wz_bottom;
        public TextBox wz_logo;
        public TextBox logo_width;
        public TextBox logo_height;
        public TextBox banner_image;
        public TextBox banner_image_width;
        public TextBox banner_image_height;
        public TextBox banner_swf;
        public TextBox banner_swf_width;
        public TextBox banner_swf_height;
        /// <summary>
        /// Each list's selection is found by matching an item's Value against a stored string, so
        /// the item values must equal what appSettings or webset holds.
        /// </summary>
        public DropDownList WebVersion;
        public DropDownList SendWay;
        public DropDownList UrlRewrite;
        public DropDownList DbType;
        public DropDownList Public_Lanmu;
        public DropDownList NewsId;
        /// <summary>
        /// Panel1 and Bt_Submit are hidden and disabled in Page_Load for any account other than
        /// "admin".
        /// </summary>
        public Panel Panel1;
        public Button Bt_Submit;
        /// <summary>
        /// LoginCheck runs on every request, postbacks included. Values load only on the first
        /// request so that a postback keeps the edited control values for Bt_update to read.
        /// </summary>
        public void Page_Load(object src, System.EventArgs e) 
		{
            //识别管理员
            Valicate v = new Valicate();
            v.LoginCheck();
            if (!this.Page.IsPostBack)
            {
                read_access();
                // A non-admin account still sees the loaded values but gets no editable panel and
                // no working submit button.
                if (Request.Cookies["selnoliaadmin"].Values["master"].ToString() != "admin")
                {
                    Panel1.Visible = false;
                    Bt_Submit.Enabled = false;

                }
            }
           


		}
        //读主体信息
        public void read_access()
        {
            // Both lists must be bound before their SelectedIndex is set below, because DataBind
            // replaces the items and would drop the selection.
            Lanmu_Bind();
            ArticleType_Bind();

            // When no item has the stored value, FindByValue finds nothing and IndexOf yields -1,
            // which leaves no item explicitly selected.
            WebVersion.SelectedIndex = WebVersion.Items.IndexOf(WebVersion.Items.FindByValue(ConfigurationManager.AppSettings["WebVersion"].ToString()));
            KeyCode.Text = ConfigurationManager.AppSettings["KeyCode"].ToString();
            ValicateCode.Text = ConfigurationManager.AppSettings["ValicateCode"].ToString();
            DbType.SelectedIndex = DbType.Items.IndexOf(DbType.Items.FindByValue(ConfigurationManager.AppSettings["DbType"].ToString()));
            UrlRewrite.SelectedIndex = UrlRewrite.Items.IndexOf(UrlRewrite.Items.FindByValue(ConfigurationManager.AppSettings["UrlRewrite"].ToString()));
            DBPath.Text = ConfigurationManager.AppSettings["DBPath"].ToString();
            Sqlconnection.Text = ConfigurationManager.AppSettings["Sqlconnection"].ToString();
            Prod_list.Text = ConfigurationManager.AppSettings["Prod_list"].ToString();
            News_list.Text = ConfigurationManager.AppSettings["News_list"].ToString();
            NewsId.SelectedIndex = NewsId.Items.IndexOf(NewsId.Items.FindByValue(ConfigurationManager.AppSettings["NewsId"].ToString()));
            News_Num.Text = ConfigurationManager.AppSettings["News_Num"].ToString();
            Public_Lanmu.SelectedIndex = Public_Lanmu.Items.IndexOf(Public_Lanmu.Items.FindByValue(ConfigurationManager.AppSettings["Public_Lanmu"].ToString()));

            // The connection is never opened here: Fill opens a closed connection itself and
            // closes it again when it finishes.
            OleDbConnection DbConn = new OleDbConnection(new NsConn.Conn().Constr());
            // An empty Url setting falls back to the host name of the current request, so the box
            // is never shown empty on first load.
            if (ConfigurationManager.AppSettings["Url"].ToString() == "")
            {
                wz_url.Text = Request.ServerVariables["SERVER_NAME"];

            }
            else
            {
                wz_url.Text = ConfigurationManager.AppSettings["Url"].ToString();
            }
            //读网站参数
            DataSet myds = new DataSet();
            // Only the first row is read, so webset is treated as a single-row table of site-wide
            // values.
            string sql = "select top 1 * from webset";
            OleDbDataAdapter myda = new OleDbDataAdapter(sql, DbConn);
            myda.Fill(myds, "webset1");
            // With an empty table the site fields stay blank, and the next Bt_update inserts a new
            // row instead of updating one.
            if (myds.Tables["webset1"].Rows.Count == 0)
                return;
            DataRow dr = myds.Tables["webset1"].Rows[0];
            wz_name.Text = dr["wzname"].ToString();
            wz_keyword.Text = dr["wzkeyword"].ToString();
            wz_description.Text = dr["wzdescription"].ToString();
            wz_logo.Text = dr["logo"].ToString();
            logo_width.Text = dr["logo_width"].ToString();
            logo_height.Text = dr["logo_height"].ToString();
            banner_image.Text = dr["banner_image"].ToString();
            banner_image_width.Text = dr["banner_image_width"].ToString();
            banner_image_height.Text = dr["banner_image_height"].ToString();
            banner_swf.Text = dr["banner_swf"].ToString();
            banner_swf_width.Text = dr["banner_swf_width"].ToString();
            banner_swf_height.Text = dr["banner_swf_height"].ToString();

            em_server.Text = dr["emailserver"].ToString();
            em_add.Text = dr["fajianemail"].ToString();
            em_pass.Text = dr["emailpassword"].ToString();
            em_from.Text = dr["fajianname"].ToString();
            // sendway is stored as a number but matched here through its string form, for example
            // 1 matches an item whose value is "1".
            SendWay.SelectedIndex = SendWay.Items.IndexOf(SendWay.Items.FindByValue(dr["sendway"].ToString()));
            em_order.Text = dr["em_order"].ToString();
            em_feedback.Text = dr["em_feedback"].ToString();
            em_hr.Text = dr["em_hr"].ToString();
           
            Lanmu_Ad.Text = dr["lanmuad"].ToString();
            wz_bottom.Text = dr["wzbottom"].ToString();
            wz_contact.Text = dr["wzcontact"].ToString();
            wz_introduct.Text = dr["wzintroduct"].ToString();



            DbConn.Close();
        }

        //绑定首页新闻列表
        public void ArticleType_Bind()
        {
            OleDbConnection DbConn = new OleDbConnection(new NsConn.Conn().Constr());
            DataSet myds = new DataSet();
            // Only rows of type 'article' are loaded, ordered by lanmu1id and then id.
            string sql = "select  * from lanmu2 where thetype='article' order by lanmu1id,id";
            OleDbDataAdapter myda = new OleDbDataAdapter(sql, DbConn);
            myda.Fill(myds, "lanmu2");
            NewsId.DataSource = myds.Tables["lanmu2"].DefaultView;
            NewsId.DataBind();
            // The prompt goes in after DataBind so binding cannot remove it. Its empty value is
            // what Update_Config stores when nothing is chosen.
            NewsId.Items.Insert(0, new ListItem("请选择首页新闻列表", ""));
        }
        //绑定公用的栏目
        public void Lanmu_Bind()
        {
            OleDbConnection DbConn = new OleDbConnection(new NsConn.Conn().Constr());
            DataSet myds = new DataSet();
            // Only lanmu1 rows with a non-empty thetype are offered, ordered by xuhao and then id.
            string sql = "select  * from lanmu1  where thetype<>'' order by xuhao,id";
            OleDbDataAdapter myda = new OleDbDataAdapter(sql, DbConn);
            myda.Fill(myds, "lanmu1");
            Public_Lanmu.DataSource = myds.Tables["lanmu1"].DefaultView;
            Public_Lanmu.DataBind();
            // The empty-valued prompt is why Update_Config checks for "" before passing the value
            // to int.Parse and Get_public_type.
            Public_Lanmu.Items.Insert(0, new ListItem("请选择公用栏目", ""));
        }
        //更新配置
        public void Update_Config()
        {
            // An empty string means "leave the Valicate setting unchanged". A date is computed
            // only when ValicateCode differs from the value currently in config.
            string new_valicat_date = "";
            if (ValicateCode.Text.Trim() != ConfigurationManager.AppSettings["ValicateCode"].ToString())
            {
                // Version "1" gets 365 days from today and any other version gets 15. For example,
                // a changed code saved with version "2" writes today plus 15 days in yyyy-MM-dd
                // form.
                switch (WebVersion.SelectedItem.Value)
                {
                    case "1":
                        new_valicat_date = System.DateTime.Now.AddDays(365).ToString("yyyy-MM-dd");
                        break;
                    default:
                        new_valicat_date = System.DateTime.Now.AddDays(15).ToString("yyyy-MM-dd");
                        break;
                }
            }

            XmlDocument xdom = new XmlDocument();
            // The whole config file is loaded as XML, edited in place and saved. Saving web.Config
            // makes ASP.NET restart the application, so the new values apply to later requests.
            xdom.Load(Server.MapPath("/web.Config"));
            // Only keys already present in appSettings are updated; a key missing from the file is
            // never added.
            XmlNodeList nodeList = xdom.SelectSingleNode("configuration/appSettings").ChildNodes;
            XmlElement elment;
            foreach (XmlNode node in nodeList)
            {
                // ChildNodes also contains comments and whitespace nodes, which have no key
                // attribute, so anything that is not an element is skipped.
                if (!(node is XmlElement))
                    continue;
                elment = (XmlElement)node;
                // Keys not named in this switch keep their current values.
                switch (elment.Attributes["key"].Value)
                {
                    case "WebVersion":
                        elment.Attributes["value"].Value = WebVersion.SelectedItem.Value;
                        break;
                    case "KeyCode":
                        elment.Attributes["value"].Value = KeyCode.Text.Trim();
                        break;
                    case "ValicateCode":
                        elment.Attributes["value"].Value = ValicateCode.Text.Trim();
                        break;
                    case "Valicate":
                        if (new_valicat_date != "")
                        {
                            elment.Attributes["value"].Value = new_valicat_date;
                        }
                        break;
                    case "UrlRewrite":
                        elment.Attributes["value"].Value = UrlRewrite.SelectedItem.Value;
                        break;
                    case "Url":
                        elment.Attributes["value"].Value = wz_url.Text.Trim();
                        break;
                    case "DbType":
                        elment.Attributes["value"].Value = DbType.SelectedItem.Value;
                        break;
                    case "DBPath":
                        elment.Attributes["value"].Value = DBPath.Text.Trim();
                        break;
                    case "Sqlconnection":
                        elment.Attributes["value"].Value = Sqlconnection.Text.Trim();
                        break;
                    // Prod_list, News_list and News_Num are written only when they are
                    // digits-only. Other input, such as "10a" or an empty box, silently keeps the
                    // old value.
                    case "Prod_list":
                        if (IsNum(Prod_list.Text.Trim())) 
                        {
                            elment.Attributes["value"].Value = Prod_list.Text.Trim();
                        }
                        break;
                    case "News_list":
                        if (IsNum(News_list.Text.Trim()))
                        {
                            elment.Attributes["value"].Value = News_list.Text.Trim();
                        }
                        break;
                    case "NewsId":
                        elment.Attributes["value"].Value = NewsId.SelectedItem.Value;
                        break;
                    case "News_Num":

                        if (IsNum(News_Num.Text.Trim()))
                        {
                            elment.Attributes["value"].Value = News_Num.Text.Trim();
                        }
                        break;
                    case "Public_Lanmu":
                        elment.Attributes["value"].Value = Public_Lanmu.SelectedItem.Value;
                        break;
                    // The type is looked up from the selected lanmu1 row, so it always matches the
                    // Public_Lanmu value written in the same save. It is empty when the prompt
                    // item is chosen.
                    case "Public_Lanmu_Type":
                        elment.Attributes["value"].Value = Public_Lanmu.SelectedItem.Value == "" ? "" : Get_public_type(int.Parse(Public_Lanmu.SelectedItem.Value));
                        break;
                }
            }
            // The whole document is written back, replacing the file.
            xdom.Save(Server.MapPath("/web.Config"));

        }
        //根据栏目Id返回其所属类型
        public string Get_public_type(int Id)
        {
            // Returns the thetype of the lanmu1 row with this id, or "" when no row matches. Id is
            // an int, so the concatenated SQL always holds a numeric literal.
            string str_type = "";
            OleDbConnection Conn = new OleDbConnection(new NsConn.Conn().Constr());
            string str_sql = "select *  from lanmu1 where id=" + Id;
            Conn.Open();
            OleDbCommand cmd = new OleDbCommand(str_sql, Conn);
            OleDbDataReader dr = cmd.ExecuteReader();
            if (dr.Read())
            {
                str_type = dr["thetype"].ToString();
            }
            Conn.Close();

            return str_type;

 
        }
        //更新
        public void Bt_update(object src, System.EventArgs e)
        {
            // Only the admin account saves; the others see the button disabled.
            if (Request.Cookies["selnoliaadmin"].Values["master"].ToString() != "admin")
                return;
            // The config is written before the database row and the template files. If a later
            // step throws, web.Config has already been saved.
            Update_Config();
            //写网站参数
            OleDbConnection DbConn = new OleDbConnection(new NsConn.Conn().Constr());
            DataSet myds = new DataSet();
            string sql = "select top 1 * from webset";
            OleDbDataAdapter myda = new OleDbDataAdapter(sql, DbConn);
            // The command builder derives the UPDATE and INSERT that myda.Update runs from this
            // select. Generating the UPDATE needs a primary or unique key column in the webset
            // result.
            OleDbCommandBuilder mycb = new OleDbCommandBuilder(myda);
            myda.Fill(myds, "webset1");
            DataRow dr;
            // An existing row is edited in place; otherwise a new row is filled and added, so the
            // table always ends with one settings row.
            if (myds.Tables["webset1"].Rows.Count > 0)
            {
                dr = myds.Tables["webset1"].Rows[0];
                dr["wzname"] = wz_name.Text;
                dr["wzkeyword"] = wz_keyword.Text;
                dr["wzdescription"] = wz_description.Text;
                dr["logo"] = wz_logo.Text;
                dr["logo_width"] = logo_width.Text;
                dr["logo_height"] = logo_height.Text;
                dr["banner_image"] = banner_image.Text;
                dr["banner_image_width"] = banner_image_width.Text;
                dr["banner_image_height"] = banner_image_height.Text;
                dr["banner_swf"] = banner_swf.Text;
                dr["banner_swf_width"] = banner_swf_width.Text;
                dr["banner_swf_height"] = banner_swf_height.Text;



                dr["emailserver"] = em_server.Text;
                dr["fajianemail"] = em_add.Text;

                // An empty password box keeps the stored password on update. The insert branch
                // below writes the box's value even when it is empty.
                if (em_pass.Text !="") {
                    dr["emailpassword"] = em_pass.Text;
                }
                
                dr["fajianname"] = em_from.Text;
                // SendWay item values must parse as integers, otherwise int.Parse throws before
                // anything is saved to the database.
                dr["sendway"] = int.Parse(SendWay.SelectedItem.Value);
                dr["em_order"] = em_order.Text;
                dr["em_feedback"] = em_feedback.Text;
                dr["em_hr"] = em_hr.Text;

                dr["lanmuad"] = Lanmu_Ad.Text;

                dr["wzbottom"] = wz_bottom.Text;
                dr["wzcontact"] = wz_contact.Text;
                dr["wzintroduct"] = wz_introduct.Text;
            }
            else
            {
                dr = myds.Tables["webset1"].NewRow();
                dr["wzname"] = wz_name.Text;
                dr["wzkeyword"] = wz_keyword.Text;
                dr["wzdescription"] = wz_description.Text;
                dr["logo"] = wz_logo.Text;
                dr["logo_width"] = logo_width.Text;
                dr["logo_height"] = logo_height.Text;
                dr["banner_image"] = banner_image.Text;
                dr["banner_image_width"] = banner_image_width.Text;
                dr["banner_image_height"] = banner_image_height.Text;
                dr["banner_swf"] = banner_swf.Text;
                dr["banner_swf_width"] = banner_swf_width.Text;
                dr["banner_swf_height"] = banner_swf_height.Text;



                dr["emailserver"] = em_server.Text;
                dr["fajianemail"] = em_add.Text;
                dr["emailpassword"] = em_pass.Text;
                dr["fajianname"] = em_from.Text;
                dr["sendway"] = int.Parse(SendWay.SelectedItem.Value);
                dr["em_order"] = em_order.Text;
                dr["em_feedback"] = em_feedback.Text;
                dr["em_hr"] = em_hr.Text;

                dr["lanmuad"] = Lanmu_Ad.Text;

                dr["wzbottom"] = wz_bottom.Text;
                dr["wzcontact"] = wz_contact.Text;
                dr["wzintroduct"] = wz_introduct.Text;
                myds.Tables["webset1"].Rows.Add(dr);

            }

            // Update sends only the modified or added row through the generated UPDATE or INSERT.
            myda.Update(myds, "webset1");
            DbConn.Close();

            //更新模板文件
            write_file();
            // The alert is followed by a reload of the same URL as a GET, so read_access runs
            // again and shows the saved values. Response.End stops the rest of the page.
            Response.Write("<script language=javascript>alert('提交成功.');window.location.href=window.location.href;</script>");
            Response.End();
        }

        /// <summary>
        /// FileMode.Create truncates an existing file or creates a new one, so each save fully
        /// replaces head.ascx and bottom.ascx. Encoding.Default is the server's system ANSI code
        /// page.
        /// </summary>
        public void write_file()
        {
            FileStream fs = new FileStream(Server.MapPath("/incs/head.ascx"), FileMode.Create, FileAccess.Write);
            StreamWriter writer = new StreamWriter(fs, System.Text.Encoding.Default);
            // The name, keywords and description are HTML-encoded, so characters such as quotes or
            // angle brackets cannot break the title or meta attributes.
            writer.WriteLine("<title>" + Server.HtmlEncode(wz_name.Text) + "</title>");
            writer.WriteLine("<meta name=\"keywords\"    content=\"" + Server.HtmlEncode(wz_keyword.Text) + "\" >");
            writer.WriteLine("<meta name=\"description\"  content=\"" + Server.HtmlEncode(wz_description.Text) + "\" >");
            writer.Flush();
            writer.Close();

            fs = new FileStream(Server.MapPath("/incs/bottom.ascx"), FileMode.Create, FileAccess.Write);
            writer = new StreamWriter(fs, System.Text.Encoding.Default);
            // The bottom text is written without encoding, so any markup it contains is emitted
            // into bottom.ascx as-is.
            writer.WriteLine(wz_bottom.Text);
            writer.Flush();
            writer.Close();
            fs.Close();

        }
        //判断是否是数字
        public bool IsNum(string str)
        {
            // Returns true only for a non-empty string made solely of ASCII digits. For example
            // "25" passes, while "-3", "1.5" and " 7" fail. There is no length limit, so very long
            // digit strings pass too.
            string s_Number = "0123456789";
            if (str == "" || str == null)
            {
                return false;
            }

            for (int i = 0; i < str.Length; i++)
            {
                if (s_Number.IndexOf(str[i]) == -1)
                {
                    return false;
                }
            }
            return true;
        }
        }
}

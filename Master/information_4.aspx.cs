/*
 * Adds one article row to the information table. On first load, Page_Load binds the category list
 * from lanmu2, puts today's date in the date box and preselects the category given by the infor1
 * query value. On submit, Data_Add checks that a real category is chosen, calls Upload_File for an
 * optional image, and inserts the row through a DataSet whose INSERT command is built by
 * OleDbCommandBuilder. It then sends script that shows an alert and moves the browser to
 * information_3.aspx for that category.
 */
namespace Master
{

	using System;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using NsValicate;
	using System.Data;
	using System.Data.OleDb;

	/// <summary>
	/// Page for adding one article.
	/// </summary>
	public class information_4 : System.Web.UI.Page
	{

		public TextBox TBtitle;
		public TextBox TBtime;
		public TextBox TBIntro;
		public TextBox Content;
		public DropDownList Infor1;
		public DropDownList Infor2;
		public Label UploadName;
		public Label LbUpload;
		public Label LbView;
		public FileUpload UploadFile;

		/// <summary>
		/// LoginCheck runs on every request, postbacks included. Binding happens only on the first
		/// request, so on postback the list keeps the user's choice through view state.
		/// </summary>
		public void Page_Load(object src, EventArgs e)
		{
			NsValicate.Valicate cls_open = new NsValicate.Valicate();
			cls_open.LoginCheck();
			if (!Page.IsPostBack)
			{
				string Open_Str = cls_open.ValidateCheck();

				DPinfor1_Bind();
				TBtime.Text = DateTime.Now.ToString("yyyy-MM-dd");

				string infor1 = Request.QueryString["infor1"];

				if (infor1 != null)
				{
					// FindByValue yields null when no item has that value, and IndexOf then gives
					// -1.
					Infor1.SelectedIndex = Infor1.Items.IndexOf(Infor1.Items.FindByValue(infor1));
				}
			}
		}

		/// <summary>
		/// Returns null when no file was posted, "error" for a non-image extension (after writing
		/// the message to LbView), and otherwise the virtual path of the saved file under a
		/// per-month folder. Data_Add relies on these three distinct results.
		/// </summary>
		public string Upload_File()
		{
			string fileType; // 处理文件的类型
			string FileName; // 存储文件名

			// 文件夹、文件的存放路径
			if (UploadFile.HasFile)
			{
				string datestr = System.DateTime.Now.ToString("yyyy-MM");
				string dir = "/upload/information/" + datestr + "/";
				if (!System.IO.Directory.Exists(Server.MapPath(dir)))
				{
					System.IO.Directory.CreateDirectory(Server.MapPath(dir));
				}

				System.Web.HttpPostedFile File = UploadFile.PostedFile;

				char[] spilt = {
					'.'
				};
				// The extension is the text after the last dot, lowercased. "photo.JPG" gives
				// ".jpg", and a name with no dot gives the whole name, such as ".photo", which the
				// check below rejects.
				string[] temp = File.FileName.Split(spilt);
				fileType = "." + temp[temp.Length-1].ToLower();
				// The name depends only on the current millisecond and the extension, and the folder
				// changes every month.
				FileName = System.DateTime.Now.ToString("yyyyMMddHHmmssfff") + fileType;


				// Only the extension is checked, not the file contents.
				if ((fileType == ".gif") || (fileType == ".jpg") || (fileType == ".jpeg") || (fileType == ".bmp") || (fileType == ".png"))
				{
					File.SaveAs(Server.MapPath(dir)+FileName);
					return dir + FileName;
				}
				else
				{
					// 非图片类型文件，向页面输出错误
					LbView.Text = "&nbsp;<font color=#ff0000><B>出错:</B></font>只能上传图片格式文件";
					return "error";
				}
			}
			else
			{
				return null;
			}
		}


		/// <summary>
		/// The category is checked before the upload, so no file is saved when the form is
		/// rejected. A failed upload returns before any database work.
		/// </summary>
		public void Data_Add(object src, EventArgs e)
		{
			string title = TBtitle.Text.Trim();
			// Convert.ToDateTime throws if the date box text cannot be parsed.
			DateTime thedate = Convert.ToDateTime(TBtime.Text.Trim());
			string infor1id = Infor1.SelectedItem.Value;
			string infor1 = Infor1.SelectedItem.Text;
			if (infor1id == "")
			{
				LbView.Text = "&nbsp;<font color=#ff0000><B>出错:</B></font>请选择类别";
				return;
			}
			string upload = Upload_File();

			if (upload == "error")
			{
				return;
			}
			else if (upload != null)
			{
				LbView.Text = "&NBSP;专题图片:<a href='" + upload + "' target=blank><img src='" + upload + "' height=20 align=absmiddle border=0></a>";
			}
			else
			{
				// An absent image is stored as an empty string. information_5 tests for exactly
				// that value.
				upload = "";
			}
			string introduction = TBIntro.Text;
			string content = Content.Text;

			string selectstr;
			// "top 1" only gives the adapter the table schema for NewRow and the command builder.
			// The fetched row itself is never changed.
			selectstr = "select top 1 * from information";
			OleDbConnection myconn = new OleDbConnection(new NsConn.Conn().Constr());
			DataSet mydataset = new DataSet();
			OleDbDataAdapter adp = new OleDbDataAdapter(selectstr, myconn);
			// The builder derives the INSERT that adp.Update uses from the select above.
			OleDbCommandBuilder builder = new OleDbCommandBuilder(adp);
			adp.Fill(mydataset, "information");
			DataRow mydatarow;

			mydatarow = mydataset.Tables["information"].NewRow();

			mydatarow["inforid"] = int.Parse(infor1id);
			mydatarow["infor1"] = infor1;
			mydatarow["Title"] = title;
			mydatarow["thedate"] = thedate;
			mydatarow["upload"] = upload;
			// New articles always start with zhuanti and tuijian set to 0.
			mydatarow["zhuanti"] = 0;
			mydatarow["tuijian"] = 0;
			mydatarow["introduction"] = introduction;
			mydatarow["content"] = content;

			mydataset.Tables["information"].Rows.Add(mydatarow);

			// The row is in the Added state, so Update sends it as one INSERT.
			adp.Update(mydataset, "information");

			myconn.Close();

			Response.Write("<script language=javascript>alert('增加成功!');</script>");
			Response.Write("<script language=javascript>location.href='information_3.aspx?inforid=" + infor1id + "'</script>");
			// Ends the response so that nothing else is rendered after the redirect script.
			Response.End();
		}

		/// <summary>
		/// Fill opens and closes the connection by itself. Index 0 gets a placeholder item whose
		/// value is "", which Data_Add treats as no category chosen.
		/// </summary>
		public void DPinfor1_Bind()
		{
			OleDbConnection conn = new OleDbConnection(new NsConn.Conn().Constr());
			DataSet ds = new DataSet();
			string Select_str = "select  * from lanmu2 where thetype='article' order by thetype,xuhao,id";
			OleDbDataAdapter adp = new OleDbDataAdapter(Select_str, conn);
			adp.Fill(ds, "lanmu2");
			conn.Close();
			Infor1.DataSource = ds.Tables["lanmu2"].DefaultView;
			Infor1.DataBind();

			Infor1.Items.Insert(0, new ListItem("请选择类别", ""));
		}

		/// <summary>
		/// Returns true only for a non-empty string made of the characters 0–9. ToLower does not
		/// change digits.
		/// </summary>
		public bool IsNum(string str)
		{
			string numSet = "0123456789"; // 白名单，只允许输入该集合中的的字符
			string s = str.ToLower();
			if (s == "")
			{
				return false;
			}

			for (int i = 0; i < s.Length; i++)
			{
				if (numSet.IndexOf(s[i]) == -1)
				{
					return false;
				}
			}
			return true;
		}

	}

}

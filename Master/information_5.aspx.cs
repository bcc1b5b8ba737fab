/*
 * Edits one existing article from the information table, chosen by a numeric id query value. On
 * first load, Data_Bind fills the form and stores the id in Lbid and the current image path in
 * LbFileName, so both survive postbacks in view state. Data_update reads the row again, overwrites
 * the edited fields and keeps the stored image unless a new one was uploaded. Upload_File removes
 * the previous image file before saving the new one.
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

	public class information_5 : System.Web.UI.Page
	{

		public TextBox TBtitle;
		public TextBox TBtime;
		public TextBox TBIntro;
		public TextBox Content;
		public DropDownList Infor1;
		public DropDownList Infor2;
		public Label Lbid;
		public Label LbFileName;
		public Label LbView;
		public FileUpload UploadFile;

		public void Page_Load(object src, EventArgs e)
		{
			NsValicate.Valicate cls_open = new NsValicate.Valicate();
			cls_open.LoginCheck();
			if (!Page.IsPostBack)
			{
				string Open_Str = cls_open.ValidateCheck();


				DPinfor1_Bind();

				// A missing or non-numeric id sends script that moves the browser back, and the
				// response ends.
				if (IsNum(Request.QueryString["id"]))
				{
					int id = int.Parse(Request.QueryString["id"]);
					Data_Bind(id);
				}
				else
				{
					Response.Write("<script language=javascript>history.back();</script>");
					Response.End();
				}
			}
		}

		public void Data_Bind(int ID)
		{
			string select_str;
			// The id is an int parsed from a digits-only value, so only a number goes into the
			// query.
			select_str = "select  * from information where id=" + ID;
			OleDbConnection conn = new OleDbConnection(new NsConn.Conn().Constr());
			conn.Open();
			OleDbCommand comm = new OleDbCommand(select_str, conn);
			OleDbDataReader dr_read = comm.ExecuteReader();

			if (dr_read.Read())
			{
				Lbid.Text = ID.ToString();
				TBtitle.Text = dr_read["title"].ToString();
				// The stored date is shown as yyyy-MM-dd, the same format information_4 puts in
				// the date box.
				TBtime.Text = Convert.ToDateTime(dr_read["thedate"].ToString()).ToString("yyyy-MM-dd");
				Infor1.SelectedIndex = Infor1.Items.IndexOf(Infor1.Items.FindByValue(dr_read["inforid"].ToString()));

				// The image labels are set only when a path is stored. For articles without an
				// image, LbFileName stays empty.
				if (dr_read["upload"].ToString() != "")
				{
					LbFileName.Text = dr_read["upload"].ToString();

					LbView.Text = "&nbsp;专题图片：<a href='" + dr_read["upload"].ToString() + "' target=blank><img src='" + dr_read["upload"].ToString() + "' height=20 border=0 align=absmiddle></a>";
				}
				TBIntro.Text = dr_read["introduction"].ToString();
				Content.Text = dr_read["content"].ToString();
			}
			conn.Close();
		}

		public void Data_update(object src, EventArgs e)
		{
			// Lbid was set by Data_Bind on first load and comes back through view state.
			int id = int.Parse(Lbid.Text);
			string title = TBtitle.Text.Trim();
			DateTime thedate = Convert.ToDateTime(TBtime.Text.Trim());
			string infor1id = Infor1.SelectedItem.Value;
			string infor1 = Infor1.SelectedItem.Text;
			string upload = Upload_File();

			if (upload == "error")
			{
				return;
			}
			else if (upload != null)
			{
				// LbFileName takes the new path, so a further upload on this page deletes this
				// file and not the older one.
				LbView.Text = "&nbsp;专题图片:<a href='" + upload + "' target=blank><img src='" + upload + "' height=20 align=absmiddle border=0></a>";
				LbFileName.Text = upload;
			}
			else
			{
				upload = "";
			}

			string introduction = TBIntro.Text;
			string content = Content.Text;

			string selectstr;
			selectstr = "select  * from information where id=" + id;
			OleDbConnection myconn = new OleDbConnection(new NsConn.Conn().Constr());
			DataSet mydataset = new DataSet();
			OleDbDataAdapter adp = new OleDbDataAdapter(selectstr, myconn);
			OleDbCommandBuilder builder = new OleDbCommandBuilder(adp);
			adp.Fill(mydataset, "information");
			DataRow mydatarow;

			// Rows[0] requires that the row with this id still exists when the form is submitted.
			mydatarow = mydataset.Tables["information"].Rows[0];

			mydatarow["inforid"] = int.Parse(infor1id);
			mydatarow["infor1"] = infor1;
			mydatarow["Title"] = title;
			mydatarow["thedate"] = thedate;
			// An empty value keeps the image already stored in the row. Only a newly uploaded
			// image replaces it.
			if (upload != "")
			{
				mydatarow["upload"] = upload;
			}
			mydatarow["introduction"] = introduction;
			mydatarow["content"] = content;

			// The command builder turns the modified row into an UPDATE keyed on the table's
			// primary key.
			adp.Update(mydataset, "information");

			myconn.Close();

			Response.Write("<script language=javascript>alert('更改成功!');</script>");
		}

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
				string[] temp = File.FileName.Split(spilt);
				fileType = "." + temp[temp.Length-1].ToLower();
				// The file name is built from the current time to the second, plus the extension.
				FileName = System.DateTime.Now.ToString("yyyyMMddHHmmss") + fileType;

				if ((fileType == ".gif") || (fileType == ".jpg") || (fileType == ".jpeg") || (fileType == ".bmp") || (fileType == ".png"))
				{
					// The old image named in LbFileName is removed only when that path maps to an
					// existing file. This happens before the new file is saved and before the row
					// is updated.
					if (System.IO.File.Exists(Server.MapPath(LbFileName.Text)))
					{
						System.IO.File.Delete(Server.MapPath(LbFileName.Text));
					}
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

		public bool IsNum(string str)
		{
			string numSet = "0123456789";
			// This null check makes a missing id query value return false instead of throwing.
			if (str == null)
			{
				return false;
			}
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

/*
 * Edits one existing product, whose id comes from the query string on first load. The top-level
 * category list is bound before the row is loaded, because the row's prod1 picks the item that
 * DLProd2_Bind then reads. Prod_Update fetches the row again, copies the form fields into it,
 * optionally swaps the image through Upload_File, and writes it back using commands from
 * OleDbCommandBuilder. It then sends a script that returns to the listing, filtered by the chosen
 * categories.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using System.Data.OleDb;
namespace Master
{
	//*******************更改产品信息*************************
	public class product_3_1:System.Web.UI.Page 
	{
		private OleDbConnection conn;

		//前台控件声明

		public TextBox TBName,TBXinghao;

		public TextBox TBXuhao;

		public TextBox TBzdy1;

		public TextBox TBIntroduct;

		public TextBox Content;

		public DropDownList DLProd1;

		public DropDownList DLProd2;

		public Label Lbid,UploadName,LbUpload,LbView;

		public FileUpload UploadFile;

		public void Page_Load(Object src,EventArgs e) 
		{
			NsValicate.Valicate user=new NsValicate.Valicate();//实例化
			user.LoginCheck();
			if(!this.Page.IsPostBack)
			{
				string pagename=user.ValidateCheck();


				DLProd1_Bind();
				Data_Bind(Request.QueryString["id"]);
			}
		}

		public void Data_Bind(string id) 
		{
			// A missing or non-numeric id makes int.Parse throw, and an unknown id makes Rows[0]
			// throw.
			int upid=int.Parse(id);
			conn=new OleDbConnection(new NsConn.Conn().Constr());
			DataSet ds=new DataSet();
			string strSQL="select  * from product where id="+upid;
			OleDbDataAdapter myAdapter=new OleDbDataAdapter(strSQL,conn);
			myAdapter.Fill(ds,"Product");

			DataRow dr=ds.Tables["Product"].Rows[0];
			Lbid.Text=dr["id"].ToString();
			TBName.Text=dr["name"].ToString();
			TBXinghao.Text=dr["xinghao"].ToString();
			TBXuhao.Text=dr["xuhao"].ToString();
			TBzdy1.Text=dr["price"].ToString();
			TBIntroduct.Text=dr["introduct"].ToString();
			Content.Text=dr["content"].ToString();
			// UploadName keeps the stored path so that Upload_File can delete the old image when
			// it is replaced.
			if(dr["upload"].ToString()!="")
			{
				UploadName.Text=dr["upload"].ToString();
				LbView.Text="产品图片:<a href='"+dr["upload"].ToString()+"' target=blank><img src='"+dr["upload"].ToString()+"' height=20 align=absmiddle border=0></a>";
			}

			DLProd1.SelectedIndex=DLProd1.Items.IndexOf( DLProd1.Items.FindByValue(dr["prod1"].ToString()));
			// The sub-list must be rebound for the selected prod1 before prod2 can be selected in
			// it.
			DLProd2_Bind();
			DLProd2.SelectedIndex=DLProd2.Items.IndexOf( DLProd2.Items.FindByValue(dr["prod2"].ToString()));

			conn.Close();
		}

		public void Prod_Update(Object src,EventArgs e) 
		{
			// Lbid was filled from the row on first load and keeps its text across the postback.
			int upid=int.Parse(Lbid.Text);

			conn=new OleDbConnection(new NsConn.Conn().Constr());
			DataSet ds=new DataSet();
			string strSQL="select  * from product where id="+upid;
			OleDbDataAdapter myAdapter=new OleDbDataAdapter(strSQL,conn);
			// The builder derives the UPDATE command from the SELECT, which returns every column
			// including the key.
			OleDbCommandBuilder mySqlBuilder=new OleDbCommandBuilder(myAdapter);
			myAdapter.Fill(ds,"Product");

			DataRow dr=ds.Tables["Product"].Rows[0];

			dr["name"]=TBName.Text.Trim();

			dr["xinghao"]=TBXinghao.Text.Trim();

			// A non-numeric xuhao is ignored without a message, and the stored value is kept.
			if(IsNum(TBXuhao.Text))
				dr["xuhao"]=int.Parse(TBXuhao.Text);

			// The price is checked before any upload, so a rejected price never saves a file. An
			// empty price passes here and leaves the stored price unchanged.
			if(!IsNum(TBzdy1.Text.Trim()) && TBzdy1.Text.Trim()!="")
			{
				Response.Write("<script language=javascript>alert('价格只能填写整数!');</script>");
				conn.Close();
				return;
			}

			string upload=Upload_File(UploadName.Text);

			// Null means no file was chosen and the image is kept. "error" means the wrong file
			// type, with the message already in LbUpload. Any other value is the new web path.
			switch(upload)
			{
				case null:
					break;
				case "error":
					conn.Close();
					return;
				default:
					dr["upload"]=upload;
					LbView.Text="产品图片:<a href='"+upload+"' target=blank><img src='"+upload+"' height=20 align=absmiddle border=0></a>";
					UploadName.Text=upload;
					break;
			}

			if(IsNum(TBzdy1.Text.Trim()))
				dr["price"]=TBzdy1.Text.Trim();

			dr["introduct"]=TBIntroduct.Text;
			dr["content"]=Content.Text;
			dr["prod1"]=DLProd1.SelectedItem.Value;
			dr["prod2"]=DLProd2.SelectedItem.Value;
			// The date is reset to the current time on every save.
			dr["thedate"]=System.DateTime.Now;

			myAdapter.Update(ds,"Product");

			conn.Close();

			Response.Write("<script language=javascript>alert('修改成功!')</script>");
			Response.Write("<script language=javascript>location.href='product_3.aspx?prod1="+DLProd1.SelectedItem.Value+"&prod2="+DLProd2.SelectedItem.Value+"'</script>");
			// Ends the response so that the redirect script is the only output acted on.
			Response.End();
		}

		public string Upload_File(string SaveName)
		{
			// Saves into a monthly folder /upload/product/yyyy-MM/ under a yyyyMMddHHmmss name,
			// created on first use, and returns its web path. Only after a successful save is the
			// previous image removed.
			if(UploadFile.HasFile)
			{
				string uploadDir=Server.MapPath("/upload/product/");

				String datestr=System.DateTime.Now.ToString("yyyy-MM");
				if(!System.IO.Directory.Exists(uploadDir+datestr))
				{
					System.IO.DirectoryInfo uploadDirInfo=new System.IO.DirectoryInfo(uploadDir);
					uploadDirInfo.CreateSubdirectory(datestr);
				}

				string filePath=Server.MapPath("/upload/product/"+datestr+"/");
				System.Web.HttpPostedFile ft=UploadFile.PostedFile;
				string[] strfile=ft.FileName.Split(new Char [] {'.'});
				// The extension is the text after the last dot, lowercased, so "Photo.JPG" gives
				// ".jpg". A name with no dot yields the whole name, which fails the type check.
				string fileType="."+strfile[strfile.Length-1].ToLower();
				string strImgFileName=System.DateTime.Now.ToString("yyyyMMddHHmmss")+fileType;
				if(fileType ==".gif" || fileType ==".jpg" || fileType ==".jpeg"|| fileType ==".bmp" || fileType ==".png")
				{
					ft.SaveAs(filePath+strImgFileName);
					//上传成功删除原文件
					if(SaveName!="")
					{
						if(System.IO.File.Exists(Server.MapPath(SaveName)))
						{
							System.IO.File.Delete(Server.MapPath(SaveName));
						}
					}
					return "/upload/product/"+datestr+"/"+strImgFileName;
				}
				else
				{
					LbUpload.Text="&nbsp;<font color=#ff0000><B>出错:</B></font>只能上传图片格式文件";
					return "error";
				}
			}
			else
				return null;
		}
    
		public void DLProd1_Changed(Object src,EventArgs e) 
		{
			DLProd2_Bind();
		}

		public void DLProd1_Bind() 
		{
			conn=new OleDbConnection(new NsConn.Conn().Constr());
			DataSet ds=new DataSet();
			string strSQL="select  * from prod1 order by xuhao";
			OleDbDataAdapter myAdapter=new OleDbDataAdapter(strSQL,conn);
			myAdapter.Fill(ds,"prod1");
			conn.Close();
			DLProd1.DataSource=ds.Tables["prod1"].DefaultView;
			DLProd1.DataBind();
		}
    
		public void DLProd2_Bind() 
		{
			// The sub-list depends on whichever top-level item is selected at call time.
			string prod1=DLProd1.SelectedItem.Value;
			conn=new OleDbConnection(new NsConn.Conn().Constr());
			DataSet ds=new DataSet();
			string strSQL="select  * from prod2 where prod1='"+SqlStr(prod1)+"'  order by xuhao";
			OleDbDataAdapter myAdapter=new OleDbDataAdapter(strSQL,conn);
			myAdapter.Fill(ds,"prod2");
			conn.Close();
			DLProd2.DataSource=ds.Tables["prod2"].DefaultView;
			DLProd2.DataBind();
		}

		public bool IsNum(string str) 
		{
			// True only for a non-empty string of digits 0 to 9, for example "15" is true and
			// "1.5" is false.
			string strMini="0123456789";
			string s=str.ToLower();
			if(s=="") return false;
			else 
			{
				for(int i=0;i<s.Length;i++)
				{
					if(strMini.IndexOf(s[i])==-1)
					{
						return false;	
					}
				}

				return true;
			}
		}

		private string SqlStr(string str) 
		{
			// Null becomes empty, and single quotes are doubled for use inside a quoted literal.
			if(str==null) return "";
			return str.Replace("'","''");
		}

	}
}

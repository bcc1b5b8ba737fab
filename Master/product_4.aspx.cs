/*
 * Adds a new product. On first load, both category lists are bound and preselected from prod1 and
 * prod2 in the query string. Prod_Add fills a new row, validates the price, attaches an optional
 * uploaded image, and inserts the row through OleDbCommandBuilder. It then sends a script back to
 * the listing filtered by the chosen categories.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using System.Data.OleDb;
namespace Master
{
	//*********************添加产品************************
	public class product_4:System.Web.UI.Page 
	{
		private OleDbConnection conn;

		public TextBox TBName,TBXinghao;

		public TextBox TBXuhao,TBIntroduct,TBzdy1,TBzdy2;

		public TextBox Content;

		public DropDownList DLProd1,DLProd2;

		public Label LbUpload,LbView;

		public FileUpload UploadFile;

		public void Page_Load(Object src, EventArgs e) 
		{
			NsValicate.Valicate user=new NsValicate.Valicate();//实例化
			user.LoginCheck();
			if(!this.Page.IsPostBack)
			{
				string pagename=user.ValidateCheck();


				DLProd1_Bind();
				// DLProd2_Bind reads this selection, so it must be set before the sub-list is
				// bound.
				DLProd1.SelectedIndex=DLProd1.Items.IndexOf( DLProd1.Items.FindByValue(Request.QueryString["prod1"]));
				DLProd2_Bind();
				DLProd2.SelectedIndex=DLProd2.Items.IndexOf( DLProd2.Items.FindByValue(Request.QueryString["prod2"]));
			}
		}

		public void Prod_Add(Object src, EventArgs e) 
		{
			conn=new OleDbConnection(new NsConn.Conn().Constr());
			DataSet ds=new DataSet();
			// Only one row is fetched; the table serves for its schema, so that NewRow has the
			// columns and the builder can form an INSERT.
			string strSQL="select top 1 * from product";
			OleDbDataAdapter myAdapter=new OleDbDataAdapter(strSQL,conn);
			OleDbCommandBuilder mySqlBuilder=new OleDbCommandBuilder(myAdapter);
			myAdapter.Fill(ds,"Product");


			DataRow dr=ds.Tables["Product"].NewRow();

			dr["name"]=TBName.Text.Trim();
			dr["xinghao"]=TBXinghao.Text.Trim();

			// A non-numeric xuhao leaves the column unassigned on the new row.
			if(IsNum(TBXuhao.Text.Trim()))
				dr["xuhao"]=int.Parse(TBXuhao.Text.Trim());

			// Digits are stored as entered, and an empty price stores "0". Anything else aborts
			// before any file is saved.
			if(IsNum(TBzdy1.Text.Trim()))
				dr["price"]=TBzdy1.Text.Trim();
			else if(TBzdy1.Text.Trim()!="")
			{
				Response.Write("<script language=javascript>alert('价格只能填写整数!');</script>");
				conn.Close();
				return;
			}
			else
				dr["price"]="0";

			dr["introduct"]=TBIntroduct.Text;
			dr["content"]=Content.Text;
			dr["prod1"]=DLProd1.SelectedItem.Value;
			dr["prod2"]=DLProd2.SelectedItem.Value;
			dr["thedate"]=System.DateTime.Now;

			// The upload runs only after validation. "error" aborts without adding a row, and null
			// leaves upload unassigned.
			string upload=Upload_File();
			switch(upload)
			{
				case null:
					break;
				case "error":
					conn.Close();
					return;
				default:
					dr["upload"]=upload;
					break;
			}
			// Adding the row marks it as new, so Update issues an INSERT for it.
			ds.Tables["Product"].Rows.Add(dr);

			myAdapter.Update(ds,"Product");

			conn.Close();

			Response.Write("<script language=javascript>alert('增加成功!');</script>");
			Response.Write("<script language=javascript>location.href='product_3.aspx?prod1="+DLProd1.SelectedItem.Value+"&prod2="+DLProd2.SelectedItem.Value+"'</script>");
			Response.End();
		}

		public string Upload_File()
		{
			// Same naming and type rules as the edit page: a monthly folder, a timestamp name, and
			// image extensions only. With no earlier image, nothing is deleted.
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
				string fileType="."+strfile[strfile.Length-1].ToLower();
				string strImgFileName=System.DateTime.Now.ToString("yyyyMMddHHmmss")+fileType;
				if(fileType ==".gif" || fileType ==".jpg" || fileType ==".jpeg"|| fileType ==".bmp" || fileType ==".png")
				{
					ft.SaveAs(filePath+strImgFileName);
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


		public void DLProd1_Changed(Object src, EventArgs e) 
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
			// The sub-list follows whichever top-level category is selected at call time.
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
			// True only for a non-empty string made entirely of the digits 0 to 9.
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
			// Null becomes empty, and single quotes are doubled.
			if(str==null) return "";
			return str.Replace("'","''");
		}

	}
}

/*
 * Shows the network table ten rows at a time and binds each page to a data list. An optional
 * province query-string value filters the rows. On first load the page picks the row and count
 * queries and stores them, with the province, in ViewState. It then counts the rows, fills the
 * page dropdown and binds page zero. Later postbacks from the link buttons or the dropdown read
 * that stored state, change the current page index and rebind.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;

namespace WebSite
{
public class networklist : System.Web.UI.Page
     {
    public System.Web.UI.WebControls.Panel Page_panel;
    public LinkButton First;
    public LinkButton Prev;
    public LinkButton Next;
    public LinkButton Last;
    public DataList NetworkDataList;
    public Label NoRecordLabel;
    public Label LblTitle;
    public DropDownList Dp_page;
    public int RecordCount;
    public int CurrentPage;
    public int PageSize;
    public int PageCount;
    private OleDbConnection conn;
    public void Page_Load(object sender, EventArgs e)
    {
            NsConn.Conn thisconn = new NsConn.Conn();
			
      conn = new OleDbConnection(thisconn.Constr());
      // PageSize is set on every request, not stored, because Caculater and CreateTable both
      // depend on it during postbacks.
      PageSize = 10;
      if(!IsPostBack)
      {
        CurrentPage = 0;
        ViewState["CurrentPage"] = CurrentPage; // 将当前页数保存到ViewState中
        
        string province, sql, tjsql;
        province = Request.QueryString["province"];
        if((province == null) || (province == ""))
        {
        sql = "select * from network order by province,city,thedate desc";
        tjsql = "select count(*) as co from network";
        }else
        {
        // OleDb matches ? placeholders by position, so the name given to the parameter added later
        // is ignored; only its order counts.
        sql = "select * from network where province=? order by city,thedate desc";
        tjsql = "select count(*) as co from network where province=?";
        }
        ViewState["sql"] = sql;
        ViewState["tjsql"] = tjsql;
        ViewState["province"] = province;
        // Caculater must run before Date_Bind, because Date_Bind casts ViewState["PageCount"] and
        // ViewState["RecordCount"], which only Caculater writes.
        Caculater();    // 计算总记录数
        Date_Bind();    // 绑定数据
      }

    }
    public void Date_Bind()
    {
      CurrentPage = (int)ViewState["CurrentPage"];
      PageCount = (int)ViewState["PageCount"];
      RecordCount = (int)ViewState["RecordCount"];

      First.Enabled = true;
      Prev.Enabled = true;
      Next.Enabled = true;
      Last.Enabled = true;
      if (CurrentPage == 0)
      {
        First.Enabled = false;
        Prev.Enabled = false;
      }
      // With no records PageCount is 0, so page 0 >= -1 also disables Next and Last.
      if (CurrentPage >= PageCount - 1)
      {
        Next.Enabled = false;
        Last.Enabled = false;
      }
      // 如果页数总数等于1，则隐藏上下页
      if (PageCount <= 1)
      {
        Page_panel.Visible = false;
      }

      NetworkDataList.DataSource = CreateTable();
      NetworkDataList.DataBind(); 
    }
    private System.Collections.ICollection CreateTable()
    {
      // 得到总页数和当前页数
      CurrentPage = (int)ViewState["CurrentPage"];
      int startRecord = CurrentPage * PageSize;
      string sql = (string)ViewState["sql"];
      string province = (string)ViewState["province"];

      DataSet thisds = new DataSet();
      conn.Open();
      OleDbDataAdapter thisda = new OleDbDataAdapter(sql, conn);
      if(!string.IsNullOrEmpty(province))
      {
        thisda.SelectCommand.Parameters.AddWithValue("@province", province);
      }
      // Fill skips startRecord rows and keeps at most PageSize of them, so page index 2 shows rows
      // 20 to 29 of the ordered result.
      thisda.Fill(thisds, startRecord, PageSize, "network");
      if(thisds.Tables["network"].Rows.Count == 0)
      {
        // Both labels use the HTML-encoded raw query string rather than the ViewState copy of the
        // province.
        NoRecordLabel.Text = "<b>"+Server.HtmlEncode(Request.QueryString["province"])+"</b>暂无服务网点";
      }else
      {
        LblTitle.Text = "<b>"+Server.HtmlEncode(Request.QueryString["province"])+"服务网络一览</b>";
      }

      conn.Close();
      return thisds.Tables["network"].DefaultView;
    }
    public void Caculater()
    {
    
    string tjsql;

      tjsql = (string)ViewState["tjsql"];
      string province = (string)ViewState["province"];
      conn.Open();
      OleDbCommand comm = new OleDbCommand(tjsql, conn);
      if(!string.IsNullOrEmpty(province))
      {
        comm.Parameters.AddWithValue("@province", province);
      }
      OleDbDataReader objR = comm.ExecuteReader();
      if(objR.Read())
      {
        // If the reader returns no row, RecordCount keeps its default of 0.
        RecordCount = int.Parse(objR["co"].ToString());
      }
      // Rounds up: 25 records give 25/10 + 1 = 3 pages, while 20 records give exactly 2.
      if(RecordCount % PageSize == 0)
      {
        PageCount = RecordCount / PageSize;
      }else
      {
        PageCount = RecordCount / PageSize + 1;
      }
      // Item text is the one-based page number, so the item for page index 0 reads "1".
      for(int i = 1; i <= PageCount; i++)
      {
        Dp_page.Items.Add(new ListItem(i.ToString()));
      }
      ViewState["RecordCount"] = RecordCount;
      ViewState["PageCount"] = PageCount;
      conn.Close();

    }
    public void Page_change(Object src, CommandEventArgs e)
    {
      CurrentPage = (int)ViewState["CurrentPage"];
      PageCount = (int)ViewState["PageCount"];
      switch(e.CommandName)
      {
        case "First":
        CurrentPage = 0;
        break;
        case "Prev":
        // Nothing bounds the index here; Date_Bind keeps it in range by disabling First and Prev
        // on page 0 and Next and Last on the final page.
        CurrentPage --;
        break;
        case "Next":
        CurrentPage ++;
        break;
        case "Last":
        CurrentPage = PageCount - 1;
        break;
      }
      // Selects the item whose value is the one-based page number so the dropdown matches the page
      // reached by a button.
      Dp_page.SelectedIndex = Dp_page.Items.IndexOf(Dp_page.Items.FindByValue((CurrentPage + 1).ToString()));

      ViewState["CurrentPage"] = CurrentPage;
      Date_Bind();
    }
    public void Page_select(Object src, EventArgs e)
    {
      // Turns the one-based item value back into the zero-based index that CreateTable multiplies
      // by PageSize.
      CurrentPage = int.Parse(Dp_page.SelectedItem.Value)-1;
      ViewState["CurrentPage"] = CurrentPage;
      Date_Bind();
    }
  
  public System.String FormatText(string str)
  {    
    str = str.Replace("\r\n", "<br>");	
    str = str.Replace(" ", "&nbsp;");	
    return str;
  }
  //验证ID为数字
  public bool IsNum(string str)
  {
    // Accepts only the ASCII digits 0 to 9, so "007" passes, "12a" fails, and an empty or null
    // string returns false.
    string c = "0123456789";
    if ((str == "") || (str == null))
    {
      return false;
    }
    for (int iNum = 0; iNum < str.Length; iNum++)
    {
      if (c.IndexOf(str[iNum]) == - 1)
        return false;
    }
    return true;
  }
  
}
}

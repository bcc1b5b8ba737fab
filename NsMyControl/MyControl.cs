/*
 * Picks a user control by a short key, loads its .ascx file through the current page and appends
 * it to a container control. The class derives from Page so its method can reach
 * this.Page.LoadControl, and a key with no matching case adds nothing.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;


namespace NsMyControl {
    //自定义控件类  
    public class MyControl : System.Web.UI.Page {
        //加载用户控件的函数
        public void LoadMyControl(Control Control1, string Str) {
            UserControl c;
            //将用户控件添加至Control1
            switch(Str){
            // Keys are matched exactly and case-sensitively, so "Introduct" or a null key falls
            // through every case.
            case "introduct":
                c =(UserControl) this.Page.LoadControl("/usercontrol/introduction.ascx");
                // Each call appends after Control1's existing children, so calling twice with one
                // key adds two copies.
                Control1.Controls.Add(c);
                break;
            case "article":
                c =(UserControl) this.Page.LoadControl("/usercontrol/article.ascx");
                Control1.Controls.Add(c);
                break;
            case "articleinfo":
                c =(UserControl) this.Page.LoadControl("/usercontrol/articleinfo.ascx");
                Control1.Controls.Add(c);
                break;
            case "feedback":
                c =(UserControl) this.Page.LoadControl("/usercontrol/feedback.ascx");
                Control1.Controls.Add(c);
                break;
            case "hrzp":
                c =(UserControl) this.Page.LoadControl("/usercontrol/hrzp.ascx");
                Control1.Controls.Add(c);
                break;
            case "hrzpinfo":
                c = (UserControl)this.Page.LoadControl("/usercontrol/hrzpinfo.ascx");
                Control1.Controls.Add(c);
                break;
            case "hrjoin":
                c = (UserControl)this.Page.LoadControl("/usercontrol/hrjoin.ascx");
                Control1.Controls.Add(c);
                break;
            // Each case repeats the same load-and-add step and differs only in the file path.
            case "network":
                c = (UserControl)this.Page.LoadControl("/usercontrol/network.ascx");
                Control1.Controls.Add(c);
                break;               
            }
            
        
        
        }
    }
}

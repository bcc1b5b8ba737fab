/*
 * Builds a connection string from app settings: a Jet OLE DB string for a database file when
 * DbType is "0", otherwise the stored sqlconnection value.
 */
using System.Configuration;

namespace NsConn
{
    public class Conn
    {
        public string Constr()
        {
            string dbtype = System.Configuration.ConfigurationManager.AppSettings["DbType"].ToString();
            string constr;
            if (dbtype == "0")
            {
                string pstr = System.Configuration.ConfigurationManager.AppSettings["DBPath"].ToString();
                // MapPath turns the configured virtual path into a physical path, so this needs a
                // current HTTP request.
                constr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + System.Web.HttpContext.Current.Server.MapPath(pstr);
            }
            else
            {
                constr = System.Configuration.ConfigurationManager.AppSettings["sqlconnection"].ToString();
            }
            return constr;
        }

    }
}

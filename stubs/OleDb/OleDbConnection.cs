// Stand-in for the Jet OLE DB provider (Mono's System.Data.OleDb is not implemented): these
// classes, compiled into the site's assembly, hand every call on to Mono.Data.Sqlite on the file
// that the connection string's Data Source names.
using System.Collections.Generic;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbConnection
    {
        internal readonly SqliteConnection Inner;
        readonly List<IDisposable> active = new List<IDisposable>();

        public OleDbConnection(string connectionString)
        {
            string file = "";
            foreach (string part in connectionString.Split(';'))
            {
                int eq = part.IndexOf('=');
                if (eq > 0 && part.Substring(0, eq).Trim().ToLower() == "data source")
                {
                    file = part.Substring(eq + 1).Trim();
                }
            }
            Inner = new SqliteConnection("Data Source=" + file + ";Version=3;Default Timeout=30;Journal Mode=WAL");
        }

        public ConnectionState State
        {
            get { return Inner.State; }
        }

        public void Open()
        {
            Inner.Open();
        }

        // Jet ends the readers and commands of a connection when it closes; SQLite refuses to
        // close while statements are open, so they are disposed first.
        public void Close()
        {
            for (int i = active.Count - 1; i >= 0; i--)
            {
                active[i].Dispose();
            }
            active.Clear();
            Inner.Close();
        }

        internal T Track<T>(T item) where T : IDisposable
        {
            active.Add(item);
            return item;
        }
    }
}

// Stand-in for the Jet OLE DB provider: SQLite's own command builder writes the INSERT, UPDATE
// and DELETE for the adapter's single-table select, rows matched by their key.
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbCommandBuilder
    {
        readonly OleDbDataAdapter adapter;

        public OleDbCommandBuilder(OleDbDataAdapter adapter)
        {
            this.adapter = adapter;
            adapter.Builder = this;
        }

        internal int Update(DataTable table)
        {
            OleDbConnection connection = adapter.SelectCommand.Connection;
            bool opened = connection.State != ConnectionState.Open;
            if (opened)
            {
                connection.Open();
            }
            try
            {
                using (SqliteDataAdapter sqlite = new SqliteDataAdapter(adapter.SelectCommand.ToSqlite()))
                using (SqliteCommandBuilder builder = new SqliteCommandBuilder(sqlite))
                {
                    builder.ConflictOption = ConflictOption.OverwriteChanges;
                    return sqlite.Update(table);
                }
            }
            finally
            {
                if (opened)
                {
                    connection.Close();
                }
            }
        }
    }
}

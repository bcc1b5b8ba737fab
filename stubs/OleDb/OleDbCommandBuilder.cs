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

        // Runs on the adapter's open connection.
        internal int Update(DataTable table)
        {
            using (SqliteDataAdapter sqlite = new SqliteDataAdapter(adapter.SelectCommand.ToSqlite()))
            using (SqliteCommandBuilder builder = new SqliteCommandBuilder(sqlite))
            {
                builder.ConflictOption = ConflictOption.OverwriteChanges;
                return sqlite.Update(table);
            }
        }
    }
}

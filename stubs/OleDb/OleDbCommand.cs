// Stand-in for the Jet OLE DB provider: a command whose Jet SQL runs on SQLite, its parameters
// bound by position whatever their names.
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbCommand
    {
        readonly OleDbParameterCollection parameters = new OleDbParameterCollection();

        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            CommandText = cmdText;
            Connection = connection;
        }

        public string CommandText { get; set; }

        public OleDbConnection Connection { get; set; }

        public OleDbParameterCollection Parameters
        {
            get { return parameters; }
        }

        public OleDbDataReader ExecuteReader()
        {
            return new OleDbDataReader(Connection.Track(ToSqlite().ExecuteReader()));
        }

        public int ExecuteNonQuery()
        {
            return ToSqlite().ExecuteNonQuery();
        }

        internal SqliteCommand ToSqlite()
        {
            SqliteCommand command = Connection.Track(Connection.Inner.CreateCommand());
            command.CommandText = Translate(CommandText);
            foreach (OleDbParameter parameter in parameters)
            {
                command.Parameters.Add(new SqliteParameter { Value = parameter.Value });
            }
            return command;
        }

        // "select top N ..." becomes "select ... limit N", "delete * from" becomes "delete from",
        // and the Jet (or SQL Server) date functions become SQLite's, on dates stored as text;
        // brackets, true/false, LIKE with % and ? placeholders are SQLite's too.
        static string Translate(string sql)
        {
            sql = Regex.Replace(sql, @"^\s*delete\s+\*\s+from", "delete from", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\bdatediff\((?:'d'|d),\s*([^,]+?),\s*((?:[^()]|\([^()]*\))+)\)", "cast(julianday(date($2)) - julianday(date($1)) as integer)", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\b(now|getdate)\(\)", "datetime('now', 'localtime')", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\byear\(([^()]*)\)", "cast(strftime('%Y', $1) as integer)", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\bmonth\(([^()]*)\)", "cast(strftime('%m', $1) as integer)", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\bday\(([^()]*)\)", "cast(strftime('%d', $1) as integer)", RegexOptions.IgnoreCase);
            Match top = Regex.Match(sql, @"^\s*select\s+top\s+(\d+)\s", RegexOptions.IgnoreCase);
            if (top.Success)
            {
                sql = "select " + sql.Substring(top.Length) + " limit " + top.Groups[1].Value;
            }
            return sql;
        }
    }
}

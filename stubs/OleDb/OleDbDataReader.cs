// Stand-in for the Jet OLE DB provider: a reader over SQLite that gives integers as Int32, as
// Jet's Long columns and count(*) come back.
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbDataReader
    {
        readonly SqliteDataReader inner;

        internal OleDbDataReader(SqliteDataReader inner)
        {
            this.inner = inner;
        }

        public bool Read()
        {
            return inner.Read();
        }

        public object this[string name]
        {
            get { return Jet(inner[name]); }
        }

        public object this[int i]
        {
            get { return Jet(inner[i]); }
        }

        public void Close()
        {
            inner.Close();
        }

        internal int FieldCount
        {
            get { return inner.FieldCount; }
        }

        internal string GetName(int i)
        {
            return inner.GetName(i);
        }

        internal Type GetFieldType(int i)
        {
            Type type = inner.GetFieldType(i);
            return type == typeof(long) ? typeof(int) : type;
        }

        static object Jet(object value)
        {
            return value is long ? (object)Convert.ToInt32(value) : value;
        }
    }
}

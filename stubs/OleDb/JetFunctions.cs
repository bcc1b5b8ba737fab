// Stand-in for the Jet OLE DB provider: the Jet (and SQL Server) functions that the pages' SQL
// calls, added to SQLite. Dates are stored as text "yyyy-MM-dd HH:mm:ss".
using System.Globalization;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    static class JetFunctions
    {
        internal static void Register()
        {
            foreach (Type type in typeof(JetFunctions).GetNestedTypes(Reflection.BindingFlags.NonPublic))
            {
                SqliteFunction.RegisterFunction(type);
            }
        }

        static DateTime Date(object value)
        {
            return value is DateTime ? (DateTime)value : DateTime.Parse(Convert.ToString(value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
        }

        static string Text(DateTime value)
        {
            return value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        [SqliteFunction(Name = "now", Arguments = 0, FuncType = FunctionType.Scalar)]
        class Now : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                return Text(DateTime.Now);
            }
        }

        [SqliteFunction(Name = "getdate", Arguments = 0, FuncType = FunctionType.Scalar)]
        class GetDate : Now
        {
        }

        // Only the day interval 'd' that the pages ask for: whole days from the first date to the second.
        [SqliteFunction(Name = "datediff", Arguments = 3, FuncType = FunctionType.Scalar)]
        class DateDiff : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                return (long)(Date(args[2]).Date - Date(args[1]).Date).TotalDays;
            }
        }

        [SqliteFunction(Name = "year", Arguments = 1, FuncType = FunctionType.Scalar)]
        class Year : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                return (long)Date(args[0]).Year;
            }
        }

        [SqliteFunction(Name = "month", Arguments = 1, FuncType = FunctionType.Scalar)]
        class Month : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                return (long)Date(args[0]).Month;
            }
        }

        [SqliteFunction(Name = "day", Arguments = 1, FuncType = FunctionType.Scalar)]
        class Day : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                return (long)Date(args[0]).Day;
            }
        }
    }
}

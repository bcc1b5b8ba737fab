// Stand-in for the Jet OLE DB provider: a parameter and its collection, bound by position.
using System.Collections.Generic;

namespace System.Data.OleDb
{
    public class OleDbParameter
    {
        public string ParameterName { get; set; }

        public object Value { get; set; }
    }

    public class OleDbParameterCollection : List<OleDbParameter>
    {
        public OleDbParameter AddWithValue(string parameterName, object value)
        {
            OleDbParameter parameter = new OleDbParameter { ParameterName = parameterName, Value = value };
            Add(parameter);
            return parameter;
        }
    }
}

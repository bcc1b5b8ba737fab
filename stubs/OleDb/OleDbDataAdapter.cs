// Stand-in for the Jet OLE DB provider: Fill reads through OleDbDataReader (paging skips rows
// on the client, as Jet's adapter does); Update hands the changed rows to the command builder.
namespace System.Data.OleDb
{
    public class OleDbDataAdapter
    {
        public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
            : this(new OleDbCommand(selectCommandText, selectConnection))
        {
        }

        public OleDbDataAdapter(OleDbCommand selectCommand)
        {
            SelectCommand = selectCommand;
        }

        public OleDbCommand SelectCommand { get; set; }

        internal OleDbCommandBuilder Builder { get; set; }

        public int Fill(DataSet dataSet, string srcTable)
        {
            return Fill(dataSet, 0, 0, srcTable);
        }

        public int Fill(DataSet dataSet, int startRecord, int maxRecords, string srcTable)
        {
            return OnOpenConnection(() =>
            {
                DataTable table = dataSet.Tables[srcTable] ?? dataSet.Tables.Add(srcTable);
                OleDbDataReader reader = SelectCommand.ExecuteReader();
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    if (!table.Columns.Contains(reader.GetName(i)))
                    {
                        table.Columns.Add(reader.GetName(i), reader.GetFieldType(i));
                    }
                }
                int count = 0;
                for (int skipped = 0; (maxRecords == 0 || count < maxRecords) && reader.Read(); skipped++)
                {
                    if (skipped < startRecord)
                    {
                        continue;
                    }
                    DataRow row = table.NewRow();
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        row[reader.GetName(i)] = reader[i];
                    }
                    table.Rows.Add(row);
                    row.AcceptChanges();
                    count++;
                }
                reader.Close();
                return count;
            });
        }

        public int Update(DataSet dataSet, string srcTable)
        {
            // This stub writes changes only through Builder, so an adapter with no command builder
            // attached fails with a NullReferenceException. The real adapter writes through its
            // own InsertCommand, UpdateCommand and DeleteCommand, which a command builder
            // supplies, and throws InvalidOperationException when a needed command is missing.
            return OnOpenConnection(() => Builder.Update(dataSet.Tables[srcTable]));
        }

        // Opens a closed connection for the work and closes it again, as Jet's adapter does.
        int OnOpenConnection(Func<int> work)
        {
            OleDbConnection connection = SelectCommand.Connection;
            bool opened = connection.State != ConnectionState.Open;
            if (opened)
            {
                connection.Open();
            }
            try
            {
                return work();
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

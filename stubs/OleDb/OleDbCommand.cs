// Stand-in for the Jet OLE DB provider (Microsoft.Jet.OLEDB.4.0): commands, parameters and the
// data adapter, run on SQLite through Mono.Data.Sqlite (see OleDbConnection.cs).
using System.Collections.Generic;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbParameter
    {
        /// <summary>
        /// The name is ignored in this stub, unlike OleDb, which keeps it as ParameterName; values
        /// bind by position either way.
        /// </summary>
        public OleDbParameter(string name, object value)
        {
            Value = value;
        }

        /// <summary>
        /// As with Jet, null is no value given (the command fails); DBNull.Value stores NULL.
        /// </summary>
        public object Value { get; set; }
    }

    public sealed class OleDbParameterCollection
    {
        internal readonly List<OleDbParameter> Items = new List<OleDbParameter>();

        public void AddRange(OleDbParameter[] values)
        {
            Items.AddRange(values);
        }
    }

    public sealed class OleDbCommand : IDisposable
    {
        private readonly OleDbParameterCollection _parameters = new OleDbParameterCollection();

        public OleDbCommand()
        {
        }

        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            CommandText = cmdText;
            Connection = connection;
        }

        public string CommandText { get; set; }

        /// <summary>
        /// The stand-in holds no saved queries, so every command runs its text as SQL.
        /// </summary>
        public CommandType CommandType { get; set; }

        /// <summary>
        /// Kept but never handed to SQLite in this stub, and 0 by default, where OleDb defaults to
        /// 30 seconds.
        /// </summary>
        public int CommandTimeout { get; set; }

        public OleDbConnection Connection { get; set; }

        public OleDbTransaction Transaction { get; set; }

        public OleDbParameterCollection Parameters
        {
            get { return _parameters; }
        }

        public int ExecuteNonQuery()
        {
            using (SqliteCommand cmd = Prepare())
                return Jet.Run(() => cmd.ExecuteNonQuery());
        }

        public object ExecuteScalar()
        {
            using (SqliteCommand cmd = Prepare())
                return Jet.Value(Jet.Run(() => cmd.ExecuteScalar()));
        }

        public OleDbDataReader ExecuteReader()
        {
            return ExecuteReader(CommandBehavior.Default);
        }

        public OleDbDataReader ExecuteReader(CommandBehavior behavior)
        {
            SqliteCommand cmd = Prepare();
            try
            {
                OleDbConnection closeWith = behavior == CommandBehavior.CloseConnection ? Connection : null;
                return new OleDbDataReader(Jet.Run(() => cmd.ExecuteReader()), cmd, closeWith);
            }
            catch
            {
                cmd.Dispose();
                throw;
            }
        }

        /// <summary>
        /// A reader from this command stays usable: it owns the SQLite command it runs on.
        /// </summary>
        public void Dispose()
        {
        }

        private SqliteCommand Prepare()
        {
            if (Connection == null || Connection.State != ConnectionState.Open)
                throw new InvalidOperationException("The command needs an open and available Connection.");
            List<object> values = new List<object>();
            SqliteCommand cmd = new SqliteCommand(Jet.Translate(CommandText, _parameters.Items, values), Connection.Inner);
            for (int i = 0; i < values.Count; i++)
                cmd.Parameters.Add(new SqliteParameter("@p" + i, values[i]));
            if (Transaction != null)
                cmd.Transaction = Transaction.Inner;
            return cmd;
        }
    }

    public sealed class OleDbDataAdapter : IDisposable
    {
        public OleDbCommand SelectCommand { get; set; }

        /// <summary>
        /// Loads the rows into a new table named srcTable, opening the connection when it is closed
        /// and closing it again afterwards.
        /// </summary>
        public int Fill(DataSet dataSet, string srcTable)
        {
            OleDbConnection conn = SelectCommand.Connection;
            bool wasClosed = conn.State != ConnectionState.Open;
            if (wasClosed)
                conn.Open();
            try
            {
                using (OleDbDataReader reader = SelectCommand.ExecuteReader())
                {
                    DataTable table = new DataTable(srcTable);
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        string name = reader.GetName(i);
                        for (int n = 1; table.Columns.Contains(name); n++)
                            name = reader.GetName(i) + n;
                        // Every column is typed object here, where OleDb's Fill gives each column
                        // the provider's data type.
                        table.Columns.Add(name, typeof(object));
                    }
                    while (reader.Read())
                    {
                        object[] row = new object[reader.FieldCount];
                        for (int i = 0; i < row.Length; i++)
                            row[i] = reader[i];
                        table.Rows.Add(row);
                    }
                    // This stub always adds a new table, so a srcTable already in the set throws,
                    // where OleDb's Fill loads into the existing one.
                    dataSet.Tables.Add(table);
                    return table.Rows.Count;
                }
            }
            finally
            {
                if (wasClosed)
                    conn.Close();
            }
        }

        public void Dispose()
        {
        }
    }
}

// Stand-in for the Jet OLE DB provider (Microsoft.Jet.OLEDB.4.0): a forward-only reader over a
// SQLite result (see OleDbConnection.cs).
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbDataReader : IDisposable
    {
        private readonly SqliteDataReader _inner;
        private readonly SqliteCommand _command;
        private readonly OleDbConnection _closeWith;

        internal OleDbDataReader(SqliteDataReader inner, SqliteCommand command, OleDbConnection closeWith)
        {
            _inner = inner;
            _command = command;
            _closeWith = closeWith;
        }

        public bool IsClosed { get; private set; }

        /// <summary>
        /// Columns are found by name without regard to case, as OLE DB does.
        /// </summary>
        public object this[string name]
        {
            get
            {
                for (int i = 0; i < _inner.FieldCount; i++)
                {
                    if (string.Equals(_inner.GetName(i), name, StringComparison.OrdinalIgnoreCase))
                        return this[i];
                }
                throw new IndexOutOfRangeException(name);
            }
        }

        public object this[int ordinal]
        {
            get { return Jet.Value(_inner.GetValue(ordinal)); }
        }

        internal int FieldCount
        {
            get { return _inner.FieldCount; }
        }

        internal string GetName(int ordinal)
        {
            return _inner.GetName(ordinal);
        }

        public bool Read()
        {
            return Jet.Run(() => _inner.Read());
        }

        /// <summary>
        /// Closing twice does nothing; a reader run with CommandBehavior.CloseConnection closes its
        /// connection too.
        /// </summary>
        public void Close()
        {
            if (IsClosed)
                return;
            IsClosed = true;
            _inner.Close();
            _command.Dispose();
            if (_closeWith != null)
                _closeWith.Close();
        }

        public void Dispose()
        {
            Close();
        }
    }
}

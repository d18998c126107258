// Stand-in for the Jet OLE DB provider (Microsoft.Jet.OLEDB.4.0), which only Windows has: the
// System.Data.OleDb classes that this library calls, with only the members that it calls, handing
// the work to SQLite through Mono.Data.Sqlite. The .mdb named by Data Source is a SQLite file.
using System.IO;
using System.Runtime.InteropServices;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbConnection : IDisposable
    {
        private const string JetProvider = "Microsoft.Jet.OLEDB.4.0";
        private readonly string _provider = string.Empty;
        private readonly string _path = string.Empty;
        internal readonly SqliteConnection Inner;

        public OleDbConnection(string connectionString)
        {
            foreach (string part in connectionString.Split(';'))
            {
                int eq = part.IndexOf('=');
                if (eq < 0)
                    continue;
                string key = part.Substring(0, eq).Trim();
                string value = part.Substring(eq + 1).Trim();
                if (key.Equals("Provider", StringComparison.OrdinalIgnoreCase))
                    _provider = value;
                else if (key.Equals("Data Source", StringComparison.OrdinalIgnoreCase))
                    _path = value.Replace('\\', '/');
            }
            Inner = new SqliteConnection("Data Source=" + _path);
        }

        public ConnectionState State
        {
            get { return Inner.State; }
        }

        public void Open()
        {
            // Windows refuses a provider that is not registered; Jet refuses a missing file rather
            // than making a new empty database.
            if (!JetProvider.Equals(_provider, StringComparison.OrdinalIgnoreCase))
                throw new InvalidOperationException("The '" + _provider + "' provider is not registered on the local machine.");
            if (!File.Exists(_path))
                throw new OleDbException("Could not find file '" + _path + "'.", null);
            Jet.Run(() => { Inner.Open(); return 0; });
        }

        public void Close()
        {
            Inner.Close();
        }

        public OleDbTransaction BeginTransaction()
        {
            return new OleDbTransaction(Jet.Run(() => Inner.BeginTransaction()));
        }

        public void Dispose()
        {
            Inner.Dispose();
        }
    }

    public sealed class OleDbTransaction : IDisposable
    {
        internal readonly SqliteTransaction Inner;

        internal OleDbTransaction(SqliteTransaction inner)
        {
            Inner = inner;
        }

        public void Commit()
        {
            Jet.Run(() => { Inner.Commit(); return 0; });
        }

        public void Rollback()
        {
            Jet.Run(() => { Inner.Rollback(); return 0; });
        }

        public void Dispose()
        {
            Inner.Dispose();
        }
    }

    /// <summary>
    /// An error reported by the database engine.
    /// </summary>
    public sealed class OleDbException : ExternalException
    {
        internal OleDbException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}

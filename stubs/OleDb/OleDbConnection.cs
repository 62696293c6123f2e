// Stand-in for the Access Database Engine's OLE DB provider (Microsoft.ACE.OLEDB / Microsoft.Jet.OLEDB),
// which can't be had here: the connection opens the file named by "Data Source" as a SQLite database.
// Only the members that Back end calls. The database password is not checked (SQLite keeps none).
using System.Data.Common;
using System.IO;
using Microsoft.Data.Sqlite;

namespace System.Data.OleDb
{
    /// <summary>
    /// Unlike the real OleDbConnection, this class derives from no DbConnection and is not
    /// IDisposable, so it cannot be put in a using block.
    /// </summary>
    public sealed class OleDbConnection
    {
        private string _connectionString = string.Empty;

        internal SqliteConnection Inner { get; private set; }

        public OleDbConnection()
        {
        }

        public OleDbConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public string ConnectionString
        {
            get { return _connectionString; }
            set { _connectionString = value ?? string.Empty; }
        }

        public ConnectionState State
        {
            get { return Inner == null ? ConnectionState.Closed : Inner.State; }
        }

        public void Open()
        {
            if (State == ConnectionState.Open)
                throw new InvalidOperationException("The connection is already open.");
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder { ConnectionString = _connectionString };
            string sProvider = builder.TryGetValue("Provider", out object oProvider) ? Convert.ToString(oProvider) : string.Empty;
            if (sProvider.Length == 0)
                throw new InvalidOperationException("An OLE DB Provider was not specified in the ConnectionString.");
            if (!sProvider.StartsWith("Microsoft.ACE.OLEDB", StringComparison.OrdinalIgnoreCase)
                && !sProvider.StartsWith("Microsoft.Jet.OLEDB", StringComparison.OrdinalIgnoreCase))
                throw new InvalidOperationException("The '" + sProvider + "' provider is not registered on the local machine.");
            string sFile = builder.TryGetValue("Data Source", out object oFile) ? Convert.ToString(oFile) : string.Empty;
            // The real provider reports a missing database file as an OleDbException; this stub
            // throws InvalidOperationException instead.
            if (!File.Exists(sFile))
                throw new InvalidOperationException("Could not find file '" + sFile + "'.");

            SqliteConnection connection = new SqliteConnection(new SqliteConnectionStringBuilder
            {
                DataSource = sFile,
                Mode = SqliteOpenMode.ReadWrite
            }.ToString());
            connection.Open();
            JetEngine.AddFunctions(connection);
            Inner = connection;
        }

        public void Close()
        {
            if (Inner == null) return;
            Inner.Dispose();
            Inner = null;
        }
    }
}

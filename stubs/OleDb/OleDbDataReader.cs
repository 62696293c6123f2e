// Stand-in for the Access Database Engine's OLE DB provider: a forward-only reader over SQLite rows,
// values typed as the engine gives them. Only the members that Back end calls.
using Microsoft.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbDataReader
    {
        private readonly SqliteDataReader _reader;

        internal OleDbDataReader(SqliteDataReader reader)
        {
            _reader = reader;
        }

        public bool HasRows
        {
            get { return _reader.HasRows; }
        }

        public object this[string name]
        {
            get { return JetEngine.Value(_reader, _reader.GetOrdinal(name)); }
        }

        public object this[int ordinal]
        {
            get { return JetEngine.Value(_reader, ordinal); }
        }

        public bool Read()
        {
            return _reader.Read();
        }

        public void Close()
        {
            _reader.Close();
        }
    }
}

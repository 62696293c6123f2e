// Stand-in for the Access Database Engine's OLE DB provider: a command runs through JetEngine on SQLite.
// Only the members that Back end calls.
using System.Collections.Generic;
using Microsoft.Data.Sqlite;

namespace System.Data.OleDb
{
    /// <summary>
    /// Unlike the real class, this one derives from no DbCommand and is not IDisposable, and its
    /// Parameters.AddWithValue returns nothing instead of the new OleDbParameter.
    /// </summary>
    public sealed class OleDbCommand
    {
        public OleDbCommand()
        {
            CommandType = CommandType.Text;
            Parameters = new OleDbParameterCollection();
        }

        public CommandType CommandType { get; set; }
        public string CommandText { get; set; }
        public OleDbConnection Connection { get; set; }
        public OleDbParameterCollection Parameters { get; private set; }

        public OleDbDataReader ExecuteReader()
        {
            return ExecuteReader(CommandBehavior.Default);
        }

        public OleDbDataReader ExecuteReader(CommandBehavior behavior)
        {
            return new OleDbDataReader(Prepare().ExecuteReader(behavior));
        }

        public int ExecuteNonQuery()
        {
            return JetEngine.ExecuteNonQuery(Connection, CommandText, CommandType, Parameters.Values);
        }

        public object ExecuteScalar()
        {
            OleDbDataReader reader = ExecuteReader();
            try
            {
                return reader.Read() ? reader[0] : null;
            }
            finally
            {
                reader.Close();
            }
        }

        internal SqliteCommand Prepare()
        {
            return JetEngine.Prepare(Connection, CommandText, CommandType, Parameters.Values);
        }
    }

    public sealed class OleDbParameterCollection
    {
        internal readonly List<object> Values = new List<object>();

        // OLE DB binds by position: the name is not used.
        public void AddWithValue(string parameterName, object value)
        {
            Values.Add(value);
        }

        public void Clear()
        {
            Values.Clear();
        }
    }
}

// Stand-in for the Access Database Engine's OLE DB provider: fills a DataSet from a command's rows.
// Only the members that Back end calls.
using System.Collections.Generic;
using Microsoft.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbDataAdapter
    {
        private readonly OleDbCommand _command;

        public OleDbDataAdapter(OleDbCommand selectCommand)
        {
            _command = selectCommand;
        }

        public int Fill(DataSet dataSet)
        {
            List<object[]> lstRows = new List<object[]>();
            DataTable table = new DataTable("Table");
            using (SqliteDataReader reader = _command.Prepare().ExecuteReader())
            {
                while (reader.Read())
                {
                    object[] oValues = new object[reader.FieldCount];
                    for (int i = 0; i < oValues.Length; i++) oValues[i] = JetEngine.Value(reader, i);
                    lstRows.Add(oValues);
                }
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    // the column takes the type of its values; a column without values is text
                    Type type = null;
                    foreach (object[] oValues in lstRows)
                    {
                        if (oValues[i] == DBNull.Value) continue;
                        type = (type == null || type == oValues[i].GetType()) ? oValues[i].GetType() : typeof(object);
                    }
                    table.Columns.Add(reader.GetName(i), type ?? typeof(string));
                }
            }
            foreach (object[] oValues in lstRows) table.Rows.Add(oValues);
            dataSet.Tables.Add(table);
            return lstRows.Count;
        }
    }
}

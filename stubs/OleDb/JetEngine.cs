// Stand-in for the Access Database Engine's OLE DB provider: what the engine does beyond plain SQLite.
// It runs the Jet SQL that Back end sends (top N, delete <fields> from, format(), now(), positional ?
// parameters, saved queries), keeps Date/Time columns as sortable text, compares and sorts Text columns
// without regard to case in the culture's order, and gives values back typed as the engine gives them
// (whole numbers as Int32, Date/Time as DateTime, NULL as DBNull).
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace System.Data.OleDb
{
    internal static class JetEngine
    {
        private const string DateFormat = "yyyy-MM-dd HH:mm:ss";
        private const string ProcedureTable = "JetStandInProcedures";

        private static readonly Regex TopN = new Regex(@"^\s*select\s+top\s+(\d+)\s+(.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex DeleteFields = new Regex(@"^\s*delete\s+.*?\bfrom\b", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex CreateProcedure = new Regex(@"^\s*create\s+procedure\s+(\w+)\s+as\s+(.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex CreateTable = new Regex(@"^\s*create\s+table\s+\[?(\w+)\]?", RegexOptions.IgnoreCase);
        private static readonly Regex TextColumn = new Regex(@"\b(TEXT|CHAR|VARCHAR|MEMO)\b(\s*\(\d+\))?", RegexOptions.IgnoreCase);

        internal static void AddFunctions(SqliteConnection connection)
        {
            connection.CreateCollation("JET", (sLeft, sRight) => string.Compare(sLeft, sRight, CultureInfo.CurrentCulture, CompareOptions.IgnoreCase));
            // Access's Now() gives a Date/Time value; this stub's now() gives text in the form
            // yyyy-MM-dd HH:mm:ss.
            connection.CreateFunction("now", () => DateTime.Now.ToString(DateFormat, CultureInfo.InvariantCulture));
            // Only the format name short date is applied, and only to text that parses as a date;
            // any other format string gives the value back as plain text, whereas Access's Format
            // applies named formats such as Long Date and patterns such as yyyy.
            connection.CreateFunction("format", (object oValue, string sFormat) =>
                TryDate(oValue, out DateTime dValue) && string.Equals(sFormat, "short date", StringComparison.OrdinalIgnoreCase)
                    ? dValue.ToShortDateString() : Convert.ToString(oValue, CultureInfo.CurrentCulture));
            connection.CreateFunction("jet_date", (object oValue) =>
                TryDate(oValue, out DateTime dValue) ? dValue.ToString(DateFormat, CultureInfo.InvariantCulture) : oValue);
        }

        // Dates come as DateTime.ToString() text of this machine's culture, or as stored text.
        private static bool TryDate(object oValue, out DateTime dValue)
        {
            string sValue = oValue as string;
            dValue = default(DateTime);
            return sValue != null
                && (DateTime.TryParseExact(sValue, DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out dValue)
                    || DateTime.TryParse(sValue, CultureInfo.CurrentCulture, DateTimeStyles.None, out dValue));
        }

        internal static object Value(SqliteDataReader reader, int iOrdinal)
        {
            if (reader.IsDBNull(iOrdinal)) return DBNull.Value;
            object oValue = reader.GetValue(iOrdinal);
            if (oValue is long lValue && lValue >= int.MinValue && lValue <= int.MaxValue) return (int)lValue;
            if (reader.GetDataTypeName(iOrdinal).StartsWith("DATE", StringComparison.OrdinalIgnoreCase)
                && TryDate(oValue, out DateTime dValue)) return dValue;
            return oValue;
        }

        internal static SqliteCommand Prepare(OleDbConnection connection, string sSQL, CommandType commandType, List<object> lstValues)
        {
            if (connection == null || connection.State != ConnectionState.Open)
                throw new InvalidOperationException("The command requires an open and available Connection.");
            if (commandType == CommandType.StoredProcedure)
                sSQL = SavedQuery(connection.Inner, sSQL);

            Match top = TopN.Match(sSQL);
            // LIMIT stops at exactly N rows, while Access's TOP N also returns every row tied with
            // the Nth one on the ORDER BY columns, so with ties this can give fewer rows than
            // Access.
            if (top.Success) sSQL = "select " + top.Groups[2].Value + " limit " + top.Groups[1].Value;
            sSQL = DeleteFields.Replace(sSQL, "delete from", 1);

            // positional ? parameters, outside string literals, become @p1, @p2, ...
            StringBuilder sb = new StringBuilder();
            bool bQuoted = false;
            int iParameter = 0;
            foreach (char c in sSQL)
            {
                if (c == '\'') bQuoted = !bQuoted;
                if (c == '?' && !bQuoted) sb.Append("@p").Append(++iParameter);
                else sb.Append(c);
            }

            SqliteCommand command = connection.Inner.CreateCommand();
            command.CommandText = sb.ToString();
            for (int i = 0; i < iParameter && i < lstValues.Count; i++)
            {
                command.Parameters.AddWithValue("@p" + (i + 1), lstValues[i] ?? DBNull.Value);
            }
            return command;
        }

        internal static int ExecuteNonQuery(OleDbConnection connection, string sSQL, CommandType commandType, List<object> lstValues)
        {
            Match procedure = CreateProcedure.Match(sSQL ?? string.Empty);
            if (procedure.Success && commandType == CommandType.Text)
            {
                Run(connection.Inner, "create table if not exists " + ProcedureTable + " (name TEXT PRIMARY KEY, body TEXT)");
                using (SqliteCommand command = connection.Inner.CreateCommand())
                {
                    command.CommandText = "insert into " + ProcedureTable + " (name, body) values ($name, $body)";
                    command.Parameters.AddWithValue("$name", procedure.Groups[1].Value);
                    command.Parameters.AddWithValue("$body", procedure.Groups[2].Value);
                    return command.ExecuteNonQuery();
                }
            }

            Match table = CreateTable.Match(sSQL ?? string.Empty);
            bool bCreateTable = table.Success && commandType == CommandType.Text;
            if (bCreateTable) sSQL = TextColumn.Replace(sSQL, "$0 COLLATE JET");
            int iResult;
            using (SqliteCommand command = Prepare(connection, sSQL, commandType, lstValues))
            {
                iResult = command.ExecuteNonQuery();
            }
            if (bCreateTable) AddDateTriggers(connection.Inner, table.Groups[1].Value);
            return iResult;
        }

        // Date/Time columns keep their values as sortable text: after each insert or update,
        // the text the caller wrote is turned into yyyy-MM-dd HH:mm:ss.
        private static void AddDateTriggers(SqliteConnection connection, string sTable)
        {
            List<string> lstSet = new List<string>();
            using (SqliteCommand command = connection.CreateCommand())
            {
                command.CommandText = "select name, type from pragma_table_info($table)";
                command.Parameters.AddWithValue("$table", sTable);
                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        if (reader.GetString(1).StartsWith("DATE", StringComparison.OrdinalIgnoreCase))
                            lstSet.Add(string.Format("\"{0}\" = jet_date(NEW.\"{0}\")", reader.GetString(0)));
                    }
                }
            }
            if (lstSet.Count == 0) return;
            foreach (string sEvent in new[] { "insert", "update" })
            {
                Run(connection, string.Format("create trigger \"{0}_{1}_dates\" after {1} on \"{0}\" begin update \"{0}\" set {2} where rowid = NEW.rowid; end",
                    sTable, sEvent, string.Join(", ", lstSet)));
            }
        }

        private static string SavedQuery(SqliteConnection connection, string sName)
        {
            using (SqliteCommand command = connection.CreateCommand())
            {
                command.CommandText = "select body from " + ProcedureTable + " where name = $name";
                command.Parameters.AddWithValue("$name", sName);
                object oBody;
                try
                {
                    oBody = command.ExecuteScalar();
                }
                catch (SqliteException)
                {
                    oBody = null; // no query saved yet
                }
                if (oBody == null)
                    throw new InvalidOperationException("The Microsoft Access database engine cannot find the input table or query '" + sName + "'.");
                return (string)oBody;
            }
        }

        private static void Run(SqliteConnection connection, string sSQL)
        {
            using (SqliteCommand command = connection.CreateCommand())
            {
                command.CommandText = sSQL;
                command.ExecuteNonQuery();
            }
        }
    }
}

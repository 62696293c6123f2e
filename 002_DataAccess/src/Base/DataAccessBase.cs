/*
 * Runs SQL through one OleDbConnection that is held in static fields and shared by every instance,
 * including subclasses such as TeacherDA. Setting ConnectionString closes the current connection,
 * stores the new string and builds a new instance, whose constructor points the shared connection
 * at that string. Each execute method opens the connection only if needed and attaches it to the
 * command before running it. Reader methods leave the connection open for the returned reader,
 * ExecuteScalar always closes it, and ExecuteNoneQuery closes it only when asked. The ID helpers
 * build on ExecuteScalar and keep the last value in LastID.
 */
using log4net;
using Microsoft.Win32;
using System;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;
using System.Linq;

namespace DataAccess.Base
{
    public class DataAccessBase : IDataAccess
    {
        private static readonly ILog log = LogManager.GetLogger("SC");

        /// <summary>
        /// Lazily created singleton; ConnectionString replaces it whenever the string changes.
        /// </summary>
        private static DataAccessBase _instance;
        private static string _cnnstring;
        /// <summary>
        /// Static, so all instances and subclasses run their commands on this one connection.
        /// </summary>
        private static OleDbConnection OleDbConn;

        /// <summary>
        /// Cached by GetLastID and advanced by GetNextID, so later GetNextID calls count up from
        /// here without querying again.
        /// </summary>
        public string LastID { get; set; }

        public static DataAccessBase GetDBInstance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new DataAccessBase();
                }
                return _instance;
            }
        }

        public static string ConnectionString
        {
            get { return _cnnstring; }
            set
            {
                // Assigning the same value again returns early, which leaves an open connection
                // untouched.
                if (_cnnstring == value) return;
                CloseOleDbConnection();
                _cnnstring = value;
                _instance = new DataAccessBase(); // Re-Init
            }
        }

        /// <summary>
        /// If no string is set, a blank connection is created. If the shared connection uses
        /// another string, it is closed and given the current one. It is only created with the
        /// current string when it doesn't exist yet.
        /// </summary>
        public DataAccessBase()
        {
            if (_cnnstring == null)
            {
                OleDbConn = new OleDbConnection();
            }
            else
            {
                if (OleDbConn != null && OleDbConn.ConnectionString != _cnnstring)
                {
                    CloseOleDbConnection();
                    OleDbConn.ConnectionString = _cnnstring;
                }
            }
            if (OleDbConn == null)
            {
                OleDbConn = new OleDbConnection(_cnnstring);
            }
        }

        /// <summary>
        /// Returns false without trying when no string was ever set; otherwise it opens and closes
        /// the connection once to prove it works.
        /// </summary>
        public bool CheckDBConnection()
        {
            if (_cnnstring == null)
            {
                log.Error("ConnectionString is empty");
                return false;
            }
            try
            {
                Stopwatch wt = new Stopwatch();
                wt.Start();
                TimeSpan time = wt.Elapsed;
                OpenOleDbConnection(); // Open OleDbConnection
                // Milliseconds is only the millisecond part of the elapsed time, so an open taking
                // 1.25 s is logged as 250.
                log.Info("OpenOleDbConnection: " + (wt.Elapsed - time).Milliseconds.ToString());
                CloseOleDbConnection();
                wt.Stop();
                return true;
            }
            catch (Exception oEx)
            {
                log.Error("CheckDBConnection: " + oEx.Message.ToString());
                // Sets the stored string to empty rather than null and bypasses the setter, so
                // neither the connection object nor the instance is rebuilt.
                _cnnstring = string.Empty;
                return false;
            }
        }

        /// <summary>
        /// Checks whether any subkey name under HKLM\SOFTWARE\Classes contains the given text; a
        /// missing Classes key gives null and so false.
        /// </summary>
        public static bool CheckForInstalledProvider(string sProvider)
        {
            RegistryKey rkeyHKLM = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Classes");
            string sLookfor = rkeyHKLM?.GetSubKeyNames().Where(x => x.Contains(sProvider)).FirstOrDefault();
            if (sLookfor == null)
            {
                log.Error("Provider doesn't exists!!!");
                return false;
            }
            else
            {
                log.Debug("Provider exists: " + sLookfor);
                return true;
            }
        }

        private void OpenOleDbConnection()
        {
            if (OleDbConn.State != ConnectionState.Open)
            {
                OleDbConn.Open();
            }
        }

        private static void CloseOleDbConnection()
        {
            if (OleDbConn != null && OleDbConn.State != ConnectionState.Closed)
            {
                OleDbConn.Close();
            }
        }

        /// <summary>
        /// The connection stays open because the returned reader still reads from it, so the caller
        /// must close the reader.
        /// </summary>
        public OleDbDataReader GetRecordSet(string sSQL)
        {
            try
            {
                OleDbCommand OleDbComm = new OleDbCommand
                {
                    CommandType = CommandType.Text,
                    CommandText = sSQL
                };
                OpenOleDbConnection();
                OleDbComm.Connection = OleDbConn;
                return OleDbComm.ExecuteReader();
            }
            catch (System.Exception oEx)
            {
                log.Error(oEx.Message.ToString());
                log.Error(sSQL);
                throw;
            }
        }

        public OleDbDataReader GetRecordSet(OleDbCommand OleDbComm)
        {
            try
            {
                OpenOleDbConnection();
                OleDbComm.Connection = OleDbConn;
                return OleDbComm.ExecuteReader();
            }
            catch (System.Exception oEx)
            {
                log.Error(oEx.Message.ToString());
                log.Error(OleDbComm.CommandText);
                throw;
            }
        }

        /// <summary>
        /// With CommandBehavior.CloseConnection the shared connection is closed once the caller
        /// closes the reader.
        /// </summary>
        public OleDbDataReader GetRecordSet(OleDbCommand OleDbComm, CommandBehavior behavior)
        {
            try
            {
                OpenOleDbConnection();
                OleDbComm.Connection = OleDbConn;
                return OleDbComm.ExecuteReader(behavior);
            }
            catch (System.Exception oEx)
            {
                log.Error(oEx.Message.ToString());
                throw;
            }
        }

        /// <summary>
        /// Returns the filled DataSet, or null after logging any failure; the connection is left
        /// open. The finally only clears the local variable after the return value has been taken.
        /// </summary>
        public DataSet GetDataSet(OleDbCommand OleDbComm)
        {
            OleDbDataAdapter OleDbDataAdap;
            DataSet dstObj = default(DataSet);
            try
            {
                OpenOleDbConnection();
                OleDbComm.Connection = OleDbConn;
                OleDbDataAdap = new OleDbDataAdapter(OleDbComm);
                dstObj = new DataSet();
                OleDbDataAdap.Fill(dstObj);
                return dstObj;
            }
            catch (System.Exception oEx)
            {
                log.Error(oEx.Message.ToString());
            }
            finally
            {
                dstObj = null;
            }
            return null;
        }

        public object ExecuteScalar(string sSQL)
        {
            OleDbCommand OleDbComm = new OleDbCommand
            {
                CommandType = CommandType.Text,
                CommandText = sSQL
            };
            return ExecuteScalar(OleDbComm);
        }

        public int ExecuteNoneQuery(string sSQL, bool bCloseCnn = true)
        {
            OleDbCommand OleDbComm = new OleDbCommand
            {
                CommandType = CommandType.Text,
                CommandText = sSQL
            };
            return ExecuteNoneQuery(OleDbComm, bCloseCnn);
        }

        /// <summary>
        /// Returns the affected row count, or 0 after logging a failure. Passing false keeps the
        /// connection open for a series of calls.
        /// </summary>
        public int ExecuteNoneQuery(OleDbCommand OleDbComm, bool bCloseCnn)
        {
            try
            {
                OpenOleDbConnection();
                OleDbComm.Connection = OleDbConn;
                return OleDbComm.ExecuteNonQuery();
            }
            catch (System.Exception oEx)
            {
                log.Error(oEx.Message.ToString());
                log.Error("SQL: " + OleDbComm.CommandText);
            }
            finally
            {
                if (bCloseCnn)
                {
                    CloseOleDbConnection();
                }
            }
            return 0;
        }

        /// <summary>
        /// Returns null on failure and also when the query yields no rows; the connection is closed
        /// in every case.
        /// </summary>
        public object ExecuteScalar(OleDbCommand OleDbComm)
        {
            try
            {
                OpenOleDbConnection();
                OleDbComm.Connection = OleDbConn;
                return OleDbComm.ExecuteScalar();
            }
            catch (System.Exception oEx)
            {
                log.Error(oEx.Message.ToString());
            }
            finally
            {
                CloseOleDbConnection();
            }
            return null;
        }

        public string GetLastID(string sSQL)
        {
            OleDbCommand OleDbComm = new OleDbCommand
            {
                CommandType = CommandType.Text,
                CommandText = sSQL
            };
            // A null scalar makes LastID null, and GetNextID then falls back to its start value.
            LastID = (string)ExecuteScalar(OleDbComm);
            return LastID;
        }

        /// <summary>
        /// With LastID "100041" and iAdd 1 the result is "100042". When no ID can be read at all,
        /// "100000" is used.
        /// </summary>
        public string GetNextID(string sSQL, int iAdd = 1)
        {
            if (string.IsNullOrEmpty(LastID)) GetLastID(sSQL);
            if (LastID != null)
            {
                LastID = Convert.ToString(Convert.ToInt32(LastID) + iAdd);
            }
            else
            {
                LastID = "100000";
            }
            return LastID;
        }

        public DateTime GetLastInserted(string sSQL)
        {
            OleDbCommand OleDbComm = new OleDbCommand();
            OleDbComm.CommandType = CommandType.Text;
            OleDbComm.CommandText = sSQL;
            // The query must return a DateTime value, because the result is unboxed directly.
            return (DateTime)ExecuteScalar(OleDbComm);
        }

        public int Delete(string strSQL)
        {
            OleDbCommand OleDbComm = new OleDbCommand
            {
                CommandType = CommandType.Text,
                CommandText = strSQL
            };
            return ExecuteNoneQuery(OleDbComm, true);
        }

        /// <param name="bCloseCnn">Use False for loop-Update via Lazy Load Connection</param>
        public int Update(string strSQL, bool bCloseCnn = true)
        {
            OleDbCommand OleDbComm = new OleDbCommand
            {
                CommandType = CommandType.Text,
                CommandText = strSQL
            };
            return ExecuteNoneQuery(OleDbComm, bCloseCnn);
        }

        public int Insert(string strSQL)
        {
            OleDbCommand OleDbComm = new OleDbCommand
            {
                CommandType = CommandType.Text,
                CommandText = strSQL
            };
            // Unlike Delete and Update, Insert leaves the connection open after running.
            return ExecuteNoneQuery(OleDbComm,false);
        }

        /// <summary>
        /// Runs sProcedure as a stored procedure name, not as SQL text.
        /// </summary>
        public int SQLProcedure(string sProcedure)
        {
            OleDbCommand OleDbComm = new OleDbCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = sProcedure
            };
            return ExecuteNoneQuery(OleDbComm, true);
        }

        /// <summary>
        /// Returns the first table of the result, or null when the query failed or produced no
        /// table.
        /// </summary>
        public DataTable SQLQuery(string sQuery)
        {
            OleDbCommand OleDbComm = new OleDbCommand();
            OleDbComm.CommandType = CommandType.Text;
            OleDbComm.CommandText = sQuery;
            DataSet OleDbDataSet = GetDataSet(OleDbComm);
            DataTable OleDbTable = null;
            if (OleDbDataSet != null && OleDbDataSet.Tables.Count > 0)
            {
                OleDbTable = OleDbDataSet.Tables[0];
            }
            return OleDbTable;
        }

        public int DeleteAll(string strSQL)
        {
            OleDbCommand OleDbComm = new OleDbCommand
            {
                CommandType = CommandType.Text,
                CommandText = strSQL
            };
            return ExecuteNoneQuery(OleDbComm, true);
        }
    }
}

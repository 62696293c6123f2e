/*
 * General database access is exposed here: raw SQL queries, procedure calls, OleDb readers, data
 * sets, and scalar or non-query commands, all forwarded to one DatabaseDA instance. The connection
 * string is not held by this object. It lives in a static member of DataAccessBase, so every
 * instance reads and writes the same value.
 */
using System.Data;
using System.Data.OleDb;
using BusinessObject.Base;
using DataAccess.Base;
using DataObject;

namespace BusinessObject
{
    public class DataBaseBO : BusinessObjectBase
    {
        DatabaseDA objDataBaseDA;

        public DataBaseBO()
        {
            this.objDataBaseDA = new DatabaseDA();
        }
        /// <summary>
        /// sdbSSPI defaults to "0" when omitted, and all four strings go unchanged to the
        /// DatabaseDA constructor.
        /// </summary>
        public DataBaseBO(string sProvider, string sDatasource, string sPassword, string sdbSSPI = "0")
        {
            this.objDataBaseDA = new DatabaseDA(sProvider, sDatasource, sPassword, sdbSSPI);
        }
        public string ConnectionString
        {
            set { DataAccessBase.ConnectionString = value; }
            get { return DataAccessBase.ConnectionString; }
        }
        public int SQLProcedure(string sProcedure)
        {
            return objDataBaseDA.SQLProcedure(sProcedure);
        }
        public DataTable SQLQuery(string sQuery)
        {
            return objDataBaseDA.SQLQuery(sQuery);
        }

        public bool CheckDBConnection()
        {
            return objDataBaseDA.CheckDBConnection();
        }

        /// <summary>
        /// This class does not close the returned reader; closing it is left to the caller.
        /// </summary>
        public OleDbDataReader GetRecordSet(OleDbCommand OleDbComm)
        {
            return objDataBaseDA.GetRecordSet(OleDbComm);
        }

        public OleDbDataReader GetRecordSet(string sSQL)
        {
            return objDataBaseDA.GetRecordSet(sSQL);
        }

        public OleDbDataReader GetRecordSet(OleDbCommand OleDbcomm, CommandBehavior behavior)
        {
            return objDataBaseDA.GetRecordSet(OleDbcomm, behavior);
        }


        public DataSet GetDataSet(OleDbCommand OleDbComm)
        {
            return objDataBaseDA.GetDataSet(OleDbComm);
        }

        /// <summary>
        /// bCloseCnn defaults to true and is passed on as is, both here and in the OleDbCommand
        /// overload.
        /// </summary>
        public int ExecuteNoneQuery(string sSQL, bool bCloseCnn = true)
        {
            return objDataBaseDA.ExecuteNoneQuery(sSQL, bCloseCnn);
        }

        public int ExecuteNoneQuery(OleDbCommand OleDbComm, bool bCloseCnn = true)
        {
            return objDataBaseDA.ExecuteNoneQuery(OleDbComm, bCloseCnn);
        }

        public object ExecuteScalar(OleDbCommand OleDbComm)
        {
            return objDataBaseDA.ExecuteScalar(OleDbComm);
        }
    }
}

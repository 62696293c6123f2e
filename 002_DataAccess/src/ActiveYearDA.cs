/*
 * Reads and writes rows of the ActiveYear table by building literal SQL text and passing it to
 * helpers inherited from DataAccessBase. String values go through SqlValue so they can sit inside
 * single-quoted literals. The lookups fill the ActiveYearDO they are given and return that same
 * object, while SelectAll builds new objects in ayStart order. Null columns become an empty
 * string, "None" for ayComplete, or the current time for dates. Insert takes its key from
 * GetNextID, and both Insert and UpdateByID set ayChanged to the current time.
 */
using System;
using System.Data;
using System.Data.OleDb;

using System.Collections.Generic;

using DataObject;
using DataAccess.Base;

namespace DataAccess
{
	/// <summary>
	/// Summary description for ActiveYearDA.
	/// </summary>
	public class ActiveYearDA: DataAccessBase
	{

		public ActiveYearDA()
		{
		}

		/// <summary>
		/// Doubles each single quote so the value stays inside one quoted SQL literal, e.g. O'Neil
		/// becomes O''Neil; null gives an empty string.
		/// </summary>
		private static string SqlValue(string sValue)
		{
			return (sValue == null) ? string.Empty : sValue.Replace("'", "''");
		}

		/// <summary>
		/// Matches on ayName. If several rows match, each Read overwrites the fields, so the last
		/// row read wins. With no match the object comes back unchanged.
		/// </summary>
		public ActiveYearDO SelectByName(ActiveYearDO objActiveYearDO)
		{
			string sSQL = "select ay_id,te_id,ayName,ayComplete,ayStart,ayEnd,ayChanged from ActiveYear where ayName='"
						+ SqlValue(objActiveYearDO.ayName) + "'";

			OleDbCommand myOleDbCommand = new OleDbCommand();

			myOleDbCommand.CommandType = CommandType.Text;
			myOleDbCommand.CommandText = sSQL;

			OleDbDataReader objReader = GetRecordSet(myOleDbCommand);

			while (objReader.Read())
			{
				objActiveYearDO.ay_id = (Convert.IsDBNull(objReader["ay_id"])) ? "" : Convert.ToString(objReader["ay_id"]);
				objActiveYearDO.te_id = (Convert.IsDBNull(objReader["te_id"])) ? "" : Convert.ToString(objReader["te_id"]);
				// The name is kept as given, since the query matched on it.
				objActiveYearDO.ayName = objActiveYearDO.ayName;
				objActiveYearDO.ayComplete = (Convert.IsDBNull(objReader["ayComplete"])) ? "None" : Convert.ToString(objReader["ayComplete"]);	
				// A null date is replaced by the time of the read, so a caller cannot tell a
				// missing date from one equal to now.
				objActiveYearDO.ayStart = (Convert.IsDBNull(objReader["ayStart"])) ? DateTime.Now : Convert.ToDateTime(objReader["ayStart"]);
				objActiveYearDO.ayEnd = (Convert.IsDBNull(objReader["ayEnd"])) ? DateTime.Now : Convert.ToDateTime(objReader["ayEnd"]);
				objActiveYearDO.ayChanged = (Convert.IsDBNull(objReader["ayChanged"])) ? DateTime.Now : Convert.ToDateTime(objReader["ayChanged"]);
			}

			objReader.Close();

			return objActiveYearDO;

		}

		/// <summary>
		/// Reads at most the first row. HasRows is checked after Read, and when nothing matched
		/// every field keeps the value passed in.
		/// </summary>
		public ActiveYearDO SelectByID(ActiveYearDO objActiveYearDO)
		{
			string sSQL = "select ay_id,te_id,ayName,ayComplete,ayStart,ayEnd,ayChanged from ActiveYear where ay_id='"
						+ SqlValue(objActiveYearDO.ay_id) + "'";

			OleDbCommand myOleDbCommand = new OleDbCommand();

			myOleDbCommand.CommandType = CommandType.Text;
			myOleDbCommand.CommandText = sSQL;

			OleDbDataReader objReader = GetRecordSet(myOleDbCommand);

			objReader.Read();

			if (objReader.HasRows)
			{	
				// The key is kept as given, since the query matched on it.
				objActiveYearDO.ay_id = objActiveYearDO.ay_id;
				objActiveYearDO.te_id = (Convert.IsDBNull(objReader["te_id"])) ? "" : Convert.ToString(objReader["te_id"]);
				objActiveYearDO.ayName = (Convert.IsDBNull(objReader["ayName"])) ? string.Empty : Convert.ToString(objReader["ayName"]);
				objActiveYearDO.ayComplete = (Convert.IsDBNull(objReader["ayComplete"])) ? "None" : Convert.ToString(objReader["ayComplete"]);	
				objActiveYearDO.ayStart = (Convert.IsDBNull(objReader["ayStart"])) ? DateTime.Now : Convert.ToDateTime(objReader["ayStart"]);
				objActiveYearDO.ayEnd = (Convert.IsDBNull(objReader["ayEnd"])) ? DateTime.Now : Convert.ToDateTime(objReader["ayEnd"]);
				objActiveYearDO.ayChanged = (Convert.IsDBNull(objReader["ayChanged"])) ? DateTime.Now : Convert.ToDateTime(objReader["ayChanged"]);
			}

			objReader.Close();

			return objActiveYearDO;
		}

		/// <summary>
		/// Returns an empty list, not null, when the data set is null or has no tables.
		/// </summary>
		public List<ActiveYearDO> SelectAll()
		{
			string sSQL = "select ay_id,te_id,ayName,ayComplete,ayStart,ayEnd,ayChanged from ActiveYear order by ayStart";

			OleDbCommand myOleDbCommand = new OleDbCommand();

			myOleDbCommand.CommandType = CommandType.Text;
			myOleDbCommand.CommandText = sSQL;

			DataSet objDataSet = GetDataSet(myOleDbCommand);

			List<ActiveYearDO> listActiveYearDO = new List<ActiveYearDO>();

			if ( (objDataSet != null) && (objDataSet.Tables.Count > 0) )
			{
				foreach (DataRow objDataRow in objDataSet.Tables[0].Rows)
				{
					ActiveYearDO objActiveYearDO = new ActiveYearDO();

					objActiveYearDO.ay_id = (Convert.IsDBNull(objDataRow["ay_id"])) ? "" : Convert.ToString(objDataRow["ay_id"]);
					objActiveYearDO.te_id = (Convert.IsDBNull(objDataRow["te_id"])) ? "" : Convert.ToString(objDataRow["te_id"]);
					objActiveYearDO.ayName = (Convert.IsDBNull(objDataRow["ayName"])) ? string.Empty : Convert.ToString(objDataRow["ayName"]);
					objActiveYearDO.ayComplete = (Convert.IsDBNull(objDataRow["ayComplete"])) ? "None" : Convert.ToString(objDataRow["ayComplete"]);	
					objActiveYearDO.ayStart = (Convert.IsDBNull(objDataRow["ayStart"])) ? DateTime.Now : Convert.ToDateTime(objDataRow["ayStart"]);
					objActiveYearDO.ayEnd = (Convert.IsDBNull(objDataRow["ayEnd"])) ? DateTime.Now : Convert.ToDateTime(objDataRow["ayEnd"]);
					objActiveYearDO.ayChanged = (Convert.IsDBNull(objDataRow["ayChanged"])) ? DateTime.Now : Convert.ToDateTime(objDataRow["ayChanged"]);
				
					listActiveYearDO.Add(objActiveYearDO);
				}
			}

			return listActiveYearDO;
		}

		public string GetNextID()
		{
			// Passes the base helper a query for the highest ay_id together with 1; how the next
			// key is formed from these is decided there.
			return GetNextID("select top 1 ay_id from ActiveYear order by ay_id desc", 1);
		}
	
		/// <summary>
		/// Any ay_id on the object is ignored, because a fresh key comes from GetNextID. Dates are
		/// written with DateTime.ToString(), which follows the current culture's format, and the
		/// database must accept that text as a date.
		/// </summary>
		public int Insert(ActiveYearDO objActiveYearDO)
		{
			string strInsert = "insert into ActiveYear ( ay_id,te_id,ayName,ayComplete,ayStart,ayEnd,ayChanged  ) values ( ";

			strInsert += "'" + GetNextID() + "'," +
						"'" + SqlValue(objActiveYearDO.te_id) + "'," +
						"'" + SqlValue(objActiveYearDO.ayName) + "'," +
						"'" + SqlValue(objActiveYearDO.ayComplete) + "'," +
						"'" + objActiveYearDO.ayStart.ToString() + "'," +
						"'" + objActiveYearDO.ayEnd.ToString() + "'," +
						"'" + DateTime.Now.ToString() + "'";
 
			strInsert += " ) ";

			return Insert(strInsert);
		}

		/// <summary>
		/// Every column except the key is overwritten, and ayChanged is restamped with the current
		/// time. The true argument is passed through to the base Update.
		/// </summary>
		public int UpdateByID(ActiveYearDO objActiveYearDO)
		{
			string strUpdate = "update ActiveYear set " +
								"te_id='" + SqlValue(objActiveYearDO.te_id) + "'," +
								"ayName='" + SqlValue(objActiveYearDO.ayName) + "'," +
								"ayComplete='" + SqlValue(objActiveYearDO.ayComplete) + "'," +
								"ayStart='" + objActiveYearDO.ayStart.ToString() + "'," +
								"ayEnd='" + objActiveYearDO.ayEnd.ToString() + "'," +
								"ayChanged='" + DateTime.Now.ToString() + "'";

			strUpdate += " where ay_id='" + SqlValue(objActiveYearDO.ay_id) + "'";

			return Update(strUpdate,true);				
		}

		public int DeleteByID(ActiveYearDO objActiveYearDO)
		{
			string sDelete = "delete from ActiveYear where ay_id='" + SqlValue(objActiveYearDO.ay_id) + "'";
			
			return Delete(sDelete);
		}
	
		/// <summary>
		/// Removes every row of the table without any filter.
		/// </summary>
		public int DeleteAll()
		{
			string sDelete = "delete from ActiveYear";
			
			return DeleteAll(sDelete);
		}
	}
}

using System;
using System.Data;
using System.Data.OleDb;
using System.Collections.Generic;
using System.Collections; //für ArrayList

using DataObject;
using DataObject.Base;
using DataAccess.Base;

namespace DataAccess
{
    /// <summary>
    /// Business Logic Layer
    /// Klasse für den Data Access der für das 
    /// Datenobjekt SessionInfoDO ist.
    /// </summary>
    /// <seealso cref="SessionInfoDO"/>
    /// <seealso cref="DataAccessBase"/>
    public class SessionInfoDA : DataAccessBase
	{
		/// <summary>
		/// Constructor
        /// <see cref="Select"/>
        /// <see cref="Insert"/>
        /// <see cref="Delete"/>
		/// <seealso cref="SessionInfoDO"/>
		/// </summary>
        public SessionInfoDA()
		{
		}

		// Hochkommas in SQL-Literalen maskieren
		private static string SqlEscape(string sValue)
		{
			return sValue == null ? null : sValue.Replace("'", "''");
		}

		/// <summary>
		/// GetLastID
		/// <returns>Last Record ID</returns>
		/// </summary>
		public string GetLastID() 
		{
			return GetLastID("select top 1 se_id from SessionInfo order by se_id desc");
		} 
		/// <summary>
		/// GetNextID
		/// <returns>Next Record ID - begann with 1</returns>
		/// </summary>
		public string GetNextID() 
		{
			return GetNextID("select top 1 se_id from SessionInfo order by se_id desc", 1);
		} 
		/// <summary>
		/// Select 
		/// <param name="objSessionInfoDO">String: Name of Session User</param>
        /// <see cref="Insert"/>
        /// <see cref="Update"/>
		/// <see cref="Delete"/>
		/// <returns>SessionInfoDO mit den Werten der letzten Sitzung des Benutzers</returns>
		/// <seealso cref="SessionInfoDO"/>
		/// </summary>
		public SessionInfoDO Select(SessionInfoDO objSessionInfoDO) 
		{ 
			string sqlSelectCommand="select se_id, seUser, seIp, seStart, seEnd, seLog from SessionInfo";
			sqlSelectCommand+=" where seUser='" + SqlEscape(objSessionInfoDO.seUser) + "' order by seStart desc";
			
            //1.) Command Objekt instanzieren
            OleDbCommand objDbCommand = new OleDbCommand();

            //2.) Eigenschaften setzen
            objDbCommand.CommandType = System.Data.CommandType.Text;
            objDbCommand.CommandText = sqlSelectCommand;
			
			//3.) Command Objekt an die Basis Command Object übergeben
			//und Ergebnis holen
			DataSet dataSet = GetDataSet(objDbCommand);

			//wurde ein Datensatz gefunden?
			if (dataSet != null && dataSet.Tables.Count>0 && dataSet.Tables[0].Rows.Count>0) {
				//ja, -> Wert(e) holen
				DataRow dataRow = dataSet.Tables[0].Rows[0];
				objSessionInfoDO.se_id	= Convert.ToString(dataRow["se_id"]);
					
				objSessionInfoDO.seUser	= Convert.IsDBNull(dataRow["seUser"]) ? string.Empty : 
					Convert.ToString(dataRow["seUser"]);
					
				objSessionInfoDO.seIp = Convert.IsDBNull(dataRow["seIp"]) ? string.Empty : 
					Convert.ToString(dataRow["seIp"]);
					
				objSessionInfoDO.seStart = Convert.IsDBNull(dataRow["seStart"]) ? DateTime.Now : 
					Convert.ToDateTime(dataRow["seStart"]);
					
				objSessionInfoDO.seEnd = Convert.IsDBNull(dataRow["seEnd"]) ? DateTime.Now : 
					Convert.ToDateTime(dataRow["seEnd"]);
					
				objSessionInfoDO.seLog = Convert.IsDBNull(dataRow["seLog"]) ? string.Empty : 
					Convert.ToString(dataRow["seLog"]);
			}

            return objSessionInfoDO;
		} 

		// ALL SessionInfo as List 
		//-------------------------
		public ArrayList SelectAll2List(string sWhere="") 
		{ 
			string sqlSelectCommand="select se_id,seUser,seIp,seStart,seEnd,seLog from SessionInfo";
		
			if (sWhere.Length>0) {
				sqlSelectCommand = sqlSelectCommand + " where " + sWhere;
			}

			//1.) Command Objekt instanzieren
			OleDbCommand objDbCommand = new OleDbCommand();
			
			//2.) Eigenschaften setzen
			objDbCommand.CommandType = System.Data.CommandType.Text;
			objDbCommand.CommandText = sqlSelectCommand;
			
			//3.) Command Objekt dem Basis Daten Access übergeben

			// --> übergebe DataSet aus Methode und kreiere dafür ein SessionInfoDO
			DataSet dataSet = GetDataSet(objDbCommand);
			
			ArrayList al = new ArrayList();

			if (dataSet != null && dataSet.Tables.Count>0 ) {
				
				foreach (DataRow dataRow in dataSet.Tables[0].Rows) {

                    SessionInfoDO objSessionInfoDO = new SessionInfoDO();

					objSessionInfoDO.se_id	= Convert.ToString(dataRow["se_id"]);
					
					objSessionInfoDO.seUser	= Convert.IsDBNull(dataRow["seUser"]) ? string.Empty : 
						Convert.ToString(dataRow["seUser"]);
					
					objSessionInfoDO.seIp = Convert.IsDBNull(dataRow["seIp"]) ? string.Empty : 
						Convert.ToString(dataRow["seIp"]);
					
					objSessionInfoDO.seStart = Convert.IsDBNull(dataRow["seStart"]) ? DateTime.Now : 
						Convert.ToDateTime(dataRow["seStart"]);
					
					objSessionInfoDO.seEnd = Convert.IsDBNull(dataRow["seEnd"]) ? DateTime.Now : 
						Convert.ToDateTime(dataRow["seEnd"]);
					
					objSessionInfoDO.seLog = Convert.IsDBNull(dataRow["seLog"]) ? string.Empty : 
						Convert.ToString(dataRow["seLog"]);
					
					al.Add(objSessionInfoDO);
				}
				
			}
            return al;
		} // Ende Select


		/// <summary>
		/// Select 
		/// <see cref="Insert"/>
		/// <see cref="Update"/>
		/// <see cref="Delete"/>
		/// <returns>Tabelle der gefundenen Datensätze</returns>
		/// <seealso cref="SessionInfoDO"/>
		/// </summary>
		public DataTable SelectAll(string sWhere="") { 

			string sqlSelectCommand="select se_id,seUser,seIp,seStart,seEnd,seLog from SessionInfo";

			if (sWhere.Length > 0) {
				sqlSelectCommand = sqlSelectCommand + " where " + sWhere;
			}
			
			//3.) Command Objekt an die Basis Command Object übergeben
			//und Ergebnis holen
			return SQLQuery(sqlSelectCommand);

		} // Ende Select

		/// <summary>
		/// Select -> wurde schon eingeloggt? 
		/// <see cref="Insert"/>
		/// <see cref="Update"/>
		/// <see cref="Delete"/>
		/// <returns>true, wenn heute bereits eine offene Sitzung bestand</returns>
		/// <seealso cref="SessionInfoDO"/>
		/// </summary>
		public bool SelectLoggedIn(string sUser) { 

			string sqlSelectCommand="select se_id,seUser,seIp,seStart,seEnd,seLog from SessionInfo";

			sqlSelectCommand = sqlSelectCommand + " where seStart = seEnd and seUser = '" + SqlEscape(sUser) + "' and "
				+ "format(seEnd,'short date')=format(now(),'short date')";
			

			//1.) Command Objekt instanzieren
			OleDbCommand objDbCommand = new OleDbCommand();
			
			//2.) Eigenschaften setzen
			objDbCommand.CommandType = System.Data.CommandType.Text;
			objDbCommand.CommandText = sqlSelectCommand;
			
			//3.) Command Objekt dem Basis Daten Access übergeben
			OleDbDataReader dr  = GetRecordSet(objDbCommand);

			bool bLoggedIn = false;
			
			while (dr.Read()) {
				DateTime dateEnd = Convert.ToDateTime(dr["seEnd"]);
				if (dateEnd.ToShortDateString() == DateTime.Now.ToShortDateString()) {
					bLoggedIn = true;
					break;
				}
			}
			sqlSelectCommand = "delete se_id,seUser,seIp,seStart,seEnd,seLog from SessionInfo";

			sqlSelectCommand = sqlSelectCommand + " where seStart = seEnd and seUser = '" + SqlEscape(sUser) + "' and "
				+ "format(seEnd,'short date')=format(now(),'short date')";
			
			dr.Close();
			
			base.Delete(sqlSelectCommand);

			return bLoggedIn;

		} // Ende Select


		/// <summary>
		/// Insert Datensatzzeile
		/// <see cref="Select"/>
		/// <see cref="Update"/>
		/// <see cref="Delete"/>
		/// <seealso cref="SessionInfoDO"/>
		/// </summary>
		public int Insert(SessionInfoDO objSessionInfoDO) // Insert Record
		{
			
			string sqlInsertCommand;

			sqlInsertCommand = "insert into SessionInfo ( se_id,seUser,seIp,seStart,seEnd,seLog ) values ( ";
			// ----------------------------------------	
			sqlInsertCommand += "'" + GetNextID() + "',";
			sqlInsertCommand += "'" + SqlEscape(objSessionInfoDO.seUser) + "',";
			sqlInsertCommand += "'" + SqlEscape(objSessionInfoDO.seIp) + "',";
			sqlInsertCommand += "'" + objSessionInfoDO.seStart.ToString() + "',";
			sqlInsertCommand += "'" + objSessionInfoDO.seEnd.ToString() + "',";
			sqlInsertCommand += "'" + SqlEscape(objSessionInfoDO.seLog) + "'";
			sqlInsertCommand += " ) ";
			
			return Insert(sqlInsertCommand);
		}

		/// <summary>
		/// Update Datensatzzeile
		/// <see cref="Select"/>
		/// <see cref="Insert"/>
		/// <see cref="Delete"/>
		/// <returns>Anzahl der upgedateten Datensätze</returns>
		/// <seealso cref="SessionInfoDO"/>
		/// </summary>
		public int Update(SessionInfoDO objSessionInfoDO) // Update Record
		{ 
			string sqlUpdateCommand= "update SessionInfo set seUser='" + SqlEscape(objSessionInfoDO.seUser)    
				+ "',seIp='" + SqlEscape(objSessionInfoDO.seIp) 
				+ "',seStart='" + objSessionInfoDO.seStart.ToString() 
				+ "',seEnd='" + objSessionInfoDO.seEnd.ToString()
				+ "',seLog='" + SqlEscape(objSessionInfoDO.seLog) + "'";
			
			sqlUpdateCommand += " where se_id='" + SqlEscape(objSessionInfoDO.se_id) + "'";
				
			return Update(sqlUpdateCommand, true);
		}

		/// <summary>
		/// Delete Datensatzzeile
		/// <see cref="Select"/>
		/// <see cref="Insert"/>
		/// <see cref="Update"/>
		/// <returns>Anzahl der gelöschten Datensätze</returns>
		/// <seealso cref="SessionInfoDO"/>
		/// </summary>
		public int Delete(SessionInfoDO objSessionInfoDO) // Delete Record
		{
            return Delete("delete from SessionInfo where se_id='" + SqlEscape(objSessionInfoDO.se_id) + "'");
		}
		/// <summary>
		/// Delete aller Datensatzzeilen
		/// </summary>
		public int DeleteAll() 
		{
            return DeleteAll("delete from SessionInfo");
		}
	} // Ende Klasse SessionInfoDA
} // Ende Namespace DataAccess

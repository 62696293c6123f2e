/*
 * Reads and writes rows of the SubjectGrade table, each a grade entry for a subject within a
 * course, and maps them onto SubjectGradeDO objects. Single-table queries start from sqlSelect or
 * sqlSelectTopOne and run through FillObjectSubjectGradeDO or the one-argument
 * FillListSubjectGradeDO. Only SelectByMapsCourses joins CourseSubject, and it uses the overload
 * that also reads csSubjectAlias into Text. Values are embedded as quoted literals through
 * Literal, and MapList turns a comma separated map string into an in-list. The constructor's
 * active value filters SelectAllActive and DeleteAllActive, while Insert and Update write sgActive
 * from the passed object.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using DataObject;
using DataAccess.Base;

namespace DataAccess
{
	/// <summary>
	/// Summary description for SubjectGradeDA.
	/// </summary>
	public class SubjectGradeDA : DataAccessBase
    {
        /// <summary>
        /// Active value from the constructor. Here it is used only as a filter and is never written
        /// into rows.
        /// </summary>
        private string strActive;

        //--------------------------------------------------------------------------------------------------------
        private List<SubjectGradeDO> FillListSubjectGradeDO(string sQuery)
        {
            List<SubjectGradeDO> lstSubjectGradeDO = new List<SubjectGradeDO>();
            OleDbCommand objCommand = new OleDbCommand();
            objCommand.CommandType = CommandType.Text;
            objCommand.CommandText = sQuery;
            OleDbDataReader myReader = this.GetRecordSet(objCommand);
            while (myReader.Read())
            {
                SubjectGradeDO objSubjectGradeDO = new SubjectGradeDO();
                objSubjectGradeDO.sg_id = Convert.ToString(myReader["sg_id"]);
                objSubjectGradeDO.su_id = Convert.ToString(myReader["su_id"]);
                objSubjectGradeDO.co_id = Convert.ToString(myReader["co_id"]);
                objSubjectGradeDO.sgPeriod = Convert.IsDBNull(myReader["sgPeriod"]) ? string.Empty : Convert.ToString(myReader["sgPeriod"]);
                objSubjectGradeDO.sgGrade = Convert.IsDBNull(myReader["sgGrade"]) ? string.Empty : Convert.ToString(myReader["sgGrade"]);
                objSubjectGradeDO.sgWeight = Convert.IsDBNull(myReader["sgWeight"]) ? string.Empty : Convert.ToString(myReader["sgWeight"]);
                objSubjectGradeDO.sgDescription = Convert.IsDBNull(myReader["sgDescription"]) ? string.Empty : Convert.ToString(myReader["sgDescription"]);
                objSubjectGradeDO.sgMap = Convert.IsDBNull(myReader["sgMap"]) ? string.Empty : Convert.ToString(myReader["sgMap"]);
                objSubjectGradeDO.sgActive = Convert.IsDBNull(myReader["sgActive"]) ? string.Empty : Convert.ToString(myReader["sgActive"]);
                // A null sgChanged is replaced with the current time, so a missing stamp looks the
                // same as a fresh one.
                objSubjectGradeDO.sgChanged = Convert.IsDBNull(myReader["sgChanged"]) ? System.DateTime.Now : Convert.ToDateTime(myReader["sgChanged"]);
                lstSubjectGradeDO.Add(objSubjectGradeDO);
            }
            myReader.Close();
            return lstSubjectGradeDO;
        }
        /// <summary>
        /// Both queries share the column list the fill helpers index; SelectBySubjectIDCourseID
        /// chooses the top 1 form when asked for one row.
        /// </summary>
        private string sqlSelect = "select sg_id,su_id,co_id,sgPeriod,sgGrade,sgWeight,sgDescription,sgMap,sgActive,sgChanged from SubjectGrade";
        private string sqlSelectTopOne = "select top 1 sg_id,su_id,co_id,sgPeriod,sgGrade,sgWeight,sgDescription,sgMap,sgActive,sgChanged from SubjectGrade";

        //--------------------------------------------------------------------------------------------------------------------
        private List<SubjectGradeDO> FillListSubjectGradeDO(string sQuery, bool bSubjectName)
        {
            List<SubjectGradeDO> lstSubjectGradeDO = new List<SubjectGradeDO>();
            OleDbCommand objCommand = new OleDbCommand();
            objCommand.CommandType = CommandType.Text;
            objCommand.CommandText = sQuery;
            OleDbDataReader myReader = this.GetRecordSet(objCommand);
            while (myReader.Read())
            {
                SubjectGradeDO objSubjectGradeDO = new SubjectGradeDO();
                objSubjectGradeDO.sg_id = Convert.ToString(myReader["sg_id"]);
                objSubjectGradeDO.su_id = Convert.ToString(myReader["su_id"]);
                objSubjectGradeDO.co_id = Convert.ToString(myReader["co_id"]);
                objSubjectGradeDO.sgPeriod = Convert.IsDBNull(myReader["sgPeriod"]) ? string.Empty : Convert.ToString(myReader["sgPeriod"]);
                objSubjectGradeDO.sgGrade = Convert.IsDBNull(myReader["sgGrade"]) ? string.Empty : Convert.ToString(myReader["sgGrade"]);
                objSubjectGradeDO.sgWeight = Convert.IsDBNull(myReader["sgWeight"]) ? string.Empty : Convert.ToString(myReader["sgWeight"]);
                objSubjectGradeDO.sgDescription = Convert.IsDBNull(myReader["sgDescription"]) ? string.Empty : Convert.ToString(myReader["sgDescription"]);
                objSubjectGradeDO.sgMap = Convert.IsDBNull(myReader["sgMap"]) ? string.Empty : Convert.ToString(myReader["sgMap"]);
                objSubjectGradeDO.sgActive = Convert.IsDBNull(myReader["sgActive"]) ? string.Empty : Convert.ToString(myReader["sgActive"]);
                objSubjectGradeDO.sgChanged = Convert.IsDBNull(myReader["sgChanged"]) ? System.DateTime.Now : Convert.ToDateTime(myReader["sgChanged"]);
                // This needs a csSubjectAlias column in the result, which sqlSelect lacks;
                // SelectByMapsCourses supplies it through its join.
                objSubjectGradeDO.Text = Convert.IsDBNull(myReader["csSubjectAlias"]) ? string.Empty : Convert.ToString(myReader["csSubjectAlias"]);
                lstSubjectGradeDO.Add(objSubjectGradeDO);
            }
            myReader.Close();
            return lstSubjectGradeDO;
        }

        //-------------------------------------------------------------------------------------------------------
        private SubjectGradeDO FillObjectSubjectGradeDO(string sQuery)
        {
            SubjectGradeDO objSubjectGradeDO = null;
            OleDbCommand objCommand = new OleDbCommand();
            objCommand.CommandType = CommandType.Text;
            objCommand.CommandText = sQuery;
            OleDbDataReader myReader = this.GetRecordSet(objCommand);
            // The last row read wins, and the result is null when no row matches.
            while (myReader.Read())
            {
                objSubjectGradeDO = new SubjectGradeDO();
                objSubjectGradeDO.sg_id = Convert.ToString(myReader["sg_id"]);
                objSubjectGradeDO.su_id = Convert.ToString(myReader["su_id"]);
                objSubjectGradeDO.co_id = Convert.ToString(myReader["co_id"]);
                objSubjectGradeDO.sgPeriod = Convert.IsDBNull(myReader["sgPeriod"]) ? string.Empty : Convert.ToString(myReader["sgPeriod"]);
                objSubjectGradeDO.sgGrade = Convert.IsDBNull(myReader["sgGrade"]) ? string.Empty : Convert.ToString(myReader["sgGrade"]);
                objSubjectGradeDO.sgWeight = Convert.IsDBNull(myReader["sgWeight"]) ? string.Empty : Convert.ToString(myReader["sgWeight"]);
                objSubjectGradeDO.sgDescription = Convert.IsDBNull(myReader["sgDescription"]) ? string.Empty : Convert.ToString(myReader["sgDescription"]);
                objSubjectGradeDO.sgMap = Convert.IsDBNull(myReader["sgMap"]) ? string.Empty : Convert.ToString(myReader["sgMap"]);
                objSubjectGradeDO.sgActive = Convert.IsDBNull(myReader["sgActive"]) ? string.Empty : Convert.ToString(myReader["sgActive"]);
                objSubjectGradeDO.sgChanged = Convert.IsDBNull(myReader["sgChanged"]) ? System.DateTime.Now : Convert.ToDateTime(myReader["sgChanged"]);
            }
            myReader.Close();
            return objSubjectGradeDO;
        }

        //--------------------------------------------------------------------------------------------------------------------
        public SubjectGradeDA(String sActive)
        {
            this.strActive = sActive;
        }

        //--------------------------------------------------------------------------------------------------------
        // Returns the value for use inside a quoted SQL string literal.
        private static string Literal(string sValue)
        {
            // Null becomes an empty string and each single quote is doubled, so the value stays
            // inside the quotes the callers wrap around it.
            return sValue == null ? string.Empty : sValue.Replace("'", "''");
        }

        //--------------------------------------------------------------------------------------------------------
        // Builds a list of quoted map codes from a comma separated list.
        private static string MapList(string lstMap)
        {
            List<string> lstItems = new List<string>();
            // Null input is treated as empty, which yields no items.
            foreach (string sItem in (lstMap ?? string.Empty).Split(','))
            {
                string sValue = sItem.Trim();
                if (sValue.Length == 0)
                    continue;
                // An item already wrapped in single quotes is unwrapped and its doubled quotes
                // undone, so quoted and bare input both end up quoted exactly once.
                if (sValue.Length >= 2 && sValue.StartsWith("'") && sValue.EndsWith("'"))
                    sValue = sValue.Substring(1, sValue.Length - 2).Replace("''", "'");
                // For example, "a, 'b', ,c'd" gives 'a','b','c''d', and the blank item is dropped.
                lstItems.Add("'" + Literal(sValue) + "'");
            }
            // Returns an empty string when no items remain, which leaves the caller's in () list
            // empty.
            return string.Join(",", lstItems);
        }

        //--------------------------------------------------------------------------------------------------------
        // Call this function before you add a new entry to the database.
        // The next ID is computed by adding 1 to the highest actual ID.
        public string GetNextID()
        {
            // Insert calls this and stores the result on the object it inserts.
            return GetNextID("select top 1 sg_id from SubjectGrade order by sg_id desc",1);
        }

        //-------------------------------------------------------------------------------
        public SubjectGradeDO SelectByID(SubjectGradeDO objSubjectGradeDO)
        {
            // Only sg_id is read from the argument; the result is null when no row has it.
            string sQuery = sqlSelect + " where sg_id='" + Literal(objSubjectGradeDO.sg_id) + "'";
            return FillObjectSubjectGradeDO(sQuery);
        }

        //-------------------------------------------------------------------------------
        public List<SubjectGradeDO> SelectBySubjectIDCourseID(SubjectGradeDO objSubjectGradeDO, Boolean bTopOne)
        {
            string sQuery;
            // With bTopOne, only the first row in sgMap order is returned, still wrapped in a
            // list.
            if (bTopOne)
            {
                sQuery = sqlSelectTopOne + " where su_id='" + Literal(objSubjectGradeDO.su_id) + "' and co_id='" +
                    Literal(objSubjectGradeDO.co_id) + "' order by sgMap";
            }
            else
            {
                sQuery = sqlSelect + " where su_id='" + Literal(objSubjectGradeDO.su_id) + "' and co_id='" +
                    Literal(objSubjectGradeDO.co_id) + "' order by sgMap";
            }
            // This uses the plain fill, so Text is not set on these results.
            return FillListSubjectGradeDO(sQuery);
        }

        //-------------------------------------------------------------------------------
        public SubjectGradeDO SelectBySubjectIDCourseIDMap(SubjectGradeDO objSubjectGradeDO)
        {
            // If several rows share the course, subject and map, the last row read is returned.
            string sQuery = sqlSelect + " where su_id='" + Literal(objSubjectGradeDO.su_id) + "' and co_id='" +
                Literal(objSubjectGradeDO.co_id) + "' and sgMap='" + Literal(objSubjectGradeDO.sgMap) + "'";
            return FillObjectSubjectGradeDO(sQuery);
        }

        //-------------------------------------------------------------------------------
        public List<SubjectGradeDO> SelectByMapsCourses(string lstMap, string sCourseID)
        {
            // The join on both su_id and co_id drops grade rows with no matching CourseSubject
            // row, and adds csSubjectAlias for the Text field.
            string sQuery = "select sg.*,csSubjectAlias from SubjectGrade as sg, CourseSubject as cs where sg.su_id = cs.su_id and sg.co_id = cs.co_id and sgMap in (" + MapList(lstMap) + ")" + " and sg.co_id='" + Literal(sCourseID) + "'";
            return FillListSubjectGradeDO(sQuery, true);
        }

        //-------------------------------------------------------------------------------
        public List<SubjectGradeDO> SelectAllActive()
        {
            // Filters on this instance's active value; Text is left unset.
            string sQuery = sqlSelect + " where sgActive='" + Literal(strActive) + "' order by sgGrade";
            return FillListSubjectGradeDO(sQuery);
        }

        //-----------------------------------------------------------------
        public int Insert(SubjectGradeDO objSubjectGradeDO)
        {
            // The new id is written into the caller's object before the query is built, so the
            // object keeps this id even if the insert fails.
            objSubjectGradeDO.sg_id = GetNextID();
            string sQuery = "insert into SubjectGrade ( sg_id,su_id,co_id,sgPeriod,sgGrade,sgWeight,sgDescription,sgMap,sgActive,sgChanged ) values ( ";
            // sgActive and sgChanged come from the object, not from strActive or the clock.
            // sgChanged is written in the current culture's DateTime.ToString format.
            sQuery += "'" + Literal(objSubjectGradeDO.sg_id) + "','" + Literal(objSubjectGradeDO.su_id) + "','" + Literal(objSubjectGradeDO.co_id) + "','" + Literal(objSubjectGradeDO.sgPeriod) + "','" + Literal(objSubjectGradeDO.sgGrade) + "','" + Literal(objSubjectGradeDO.sgWeight) + "','" + Literal(objSubjectGradeDO.sgDescription) + "','" + Literal(objSubjectGradeDO.sgMap) + "','" + Literal(objSubjectGradeDO.sgActive) + "','" + objSubjectGradeDO.sgChanged.ToString() + "'" + " ) ";
            return base.Insert(sQuery);
        }

        //-------------------------------------------------------------------------------------
        //Call this function to update existing data entry
        public int Update(SubjectGradeDO objSubjectGradeDO)
        {
            string sQuery = "update SubjectGrade set ";
            // Every column is rewritten from the object, including sg_id, which is set to its own
            // value.
            sQuery += "sg_id='" + Literal(objSubjectGradeDO.sg_id) + "',su_id='" + Literal(objSubjectGradeDO.su_id) + "',co_id='" + Literal(objSubjectGradeDO.co_id) + "',sgPeriod='" + Literal(objSubjectGradeDO.sgPeriod) + "',sgGrade='" + Literal(objSubjectGradeDO.sgGrade) + "',sgWeight='" + Literal(objSubjectGradeDO.sgWeight) + "',sgDescription='" + Literal(objSubjectGradeDO.sgDescription) + "',sgMap='" + Literal(objSubjectGradeDO.sgMap) + "',sgActive='" + Literal(objSubjectGradeDO.sgActive) + "',sgChanged='" + objSubjectGradeDO.sgChanged.ToString() + "'";
            // Keyed by sg_id alone, so only the row with that id is changed.
            sQuery += " where sg_id='" + Literal(objSubjectGradeDO.sg_id) + "'";
            return base.Update(sQuery, true);
        }

        //----------------------------------------------------------------------------------------
        // Call this function to delete the data corresponding to the ID
        public int Delete(SubjectGradeDO objSubjectGradeDO)
        {
            // Only sg_id is read from the argument.
            string sQuery = "delete  from SubjectGrade where sg_id='" + Literal(objSubjectGradeDO.sg_id) + "'";
            return base.Delete(sQuery);
        }

        public int DeleteAllActive()
        {
            // Removes only rows whose sgActive equals this instance's active value; rows stamped
            // with another value stay.
            string sQuery = "delete from SubjectGrade where sgActive='"+Literal(strActive)+"'";
            return base.DeleteAll(sQuery);
        }
    }
}

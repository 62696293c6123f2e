/*
 * Reads and writes rows of the StudentSubject table, which links a student id to a subject id
 * within a course id, and maps each row onto a StudentSubjectDO. Most queries are built as text,
 * with every value passed through Literal; the two per-course lookups bind positional OleDb
 * parameters instead. The active value given to the constructor is kept in strActive. It is
 * written into ssActive on every insert and update, filters SelectAllActive, and is handed to
 * CourseSubjectDA when a subject alias is looked up for the Text property. The fill helpers index
 * the six columns named in sqlSelect, so any query they run must return those columns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using DataAccess.Base;
using DataObject;


namespace DataAccess
{
    /// <summary>
    /// Summary description for StudentSubjectDA.
    /// </summary>
    public class StudentSubjectDA : DataAccessBase
    {
        /// <summary>
        /// Active value from the constructor. It is stamped into ssActive on insert and update,
        /// filters SelectAllActive, and is passed to CourseSubjectDA in GetNameOfSubject.
        /// </summary>
        private string strActive;

        /// <summary>
        /// Column list read by every fill helper. Callers append only a where clause, so these
        /// names must match the columns the helpers index.
        /// </summary>
        private const string sqlSelect = "select ss_id,st_id,su_id,co_id,ssActive,ssChanged from StudentSubject";

        //--------------------------------------------------------------------------------------------------------
        // Returns the value for use inside a quoted SQL string literal.
        private static string Literal(string sValue)
        {
            // Null becomes an empty string, so a missing id matches an empty key instead of
            // throwing. Each single quote is doubled, so O'Neil becomes O''Neil and the value
            // stays inside the surrounding quotes.
            return sValue == null ? string.Empty : sValue.Replace("'", "''");
        }

        //--------------------------------------------------------------------------------------------------------
        private List<StudentSubjectDO> FillListStudentSubjectDO(string sQuery)
        {
            OleDbCommand objCommand = new OleDbCommand();
            objCommand.CommandType = CommandType.Text;
            objCommand.CommandText = sQuery;
            List<StudentSubjectDO> lstStudentSubjectDO = new List<StudentSubjectDO>();
            OleDbDataReader myReader = this.GetRecordSet(objCommand);
            while (myReader.Read())
            {
                StudentSubjectDO objStudentSubjectDO = new StudentSubjectDO();
                objStudentSubjectDO.ss_id = Convert.ToString(myReader["ss_id"]);
                objStudentSubjectDO.st_id = Convert.ToString(myReader["st_id"]);
                objStudentSubjectDO.su_id = Convert.ToString(myReader["su_id"]);
                objStudentSubjectDO.co_id = Convert.ToString(myReader["co_id"]);
                objStudentSubjectDO.ssActive = Convert.IsDBNull(myReader["ssActive"]) ? string.Empty : Convert.ToString(myReader["ssActive"]);
                // A null ssChanged is replaced with the current time, so a missing stamp looks the
                // same as a fresh one.
                objStudentSubjectDO.ssChanged = Convert.IsDBNull(myReader["ssChanged"]) ? System.DateTime.Now : Convert.ToDateTime(myReader["ssChanged"]);
                // This overload leaves Text empty and makes no alias lookup; SelectAllActive is
                // its only caller.
                objStudentSubjectDO.Text = string.Empty;
                lstStudentSubjectDO.Add(objStudentSubjectDO);
            }
            myReader.Close();
            return lstStudentSubjectDO;
        }

        //--------------------------------------------------------------------------------------------------------------------
        private List<StudentSubjectDO> FillListStudentSubjectDO(string sQuery, bool bSubjectName)
        {
            OleDbCommand objCommand = new OleDbCommand();
            objCommand.CommandType = CommandType.Text;
            objCommand.CommandText = sQuery;
            List<StudentSubjectDO> lstStudentSubjectDO = new List<StudentSubjectDO>();
            OleDbDataReader myReader = this.GetRecordSet(objCommand);
            while (myReader.Read())
            {
                StudentSubjectDO objStudentSubjectDO = new StudentSubjectDO();
                objStudentSubjectDO.ss_id = Convert.ToString(myReader["ss_id"]);
                objStudentSubjectDO.st_id = Convert.ToString(myReader["st_id"]);
                objStudentSubjectDO.su_id = Convert.ToString(myReader["su_id"]);
                objStudentSubjectDO.co_id = Convert.ToString(myReader["co_id"]);
                objStudentSubjectDO.ssActive = Convert.IsDBNull(myReader["ssActive"]) ? string.Empty : Convert.ToString(myReader["ssActive"]);
                objStudentSubjectDO.ssChanged = Convert.IsDBNull(myReader["ssChanged"]) ? System.DateTime.Now : Convert.ToDateTime(myReader["ssChanged"]);
                // Each row makes its own CourseSubjectDA lookup while this reader is still open,
                // so n rows cost n lookups. SelectBySubjectID and SelectByStudentID both take this
                // path.
                objStudentSubjectDO.Text = GetNameOfSubject(objStudentSubjectDO);
                lstStudentSubjectDO.Add(objStudentSubjectDO);
            }
            myReader.Close();
            return lstStudentSubjectDO;
        }

        //-------------------------------------------------------------------------------------------------------
        private StudentSubjectDO FillObjectStudentSubjectDO(string sQuery, bool bSubjectName = false)
        {
            StudentSubjectDO objStudentSubjectDO = null;
            OleDbCommand objCommand = new OleDbCommand();
            objCommand.CommandType = CommandType.Text;
            objCommand.CommandText = sQuery;
            OleDbDataReader myReader = this.GetRecordSet(objCommand);
            // Every row overwrites the previous object, so with several matches the last row read
            // is returned, and with none the result is null.
            while (myReader.Read())
            {
                objStudentSubjectDO = new StudentSubjectDO();
                objStudentSubjectDO.ss_id = Convert.ToString(myReader["ss_id"]);
                objStudentSubjectDO.st_id = Convert.ToString(myReader["st_id"]);
                objStudentSubjectDO.su_id = Convert.ToString(myReader["su_id"]);
                objStudentSubjectDO.co_id = Convert.ToString(myReader["co_id"]);
                objStudentSubjectDO.ssActive = Convert.IsDBNull(myReader["ssActive"]) ? string.Empty : Convert.ToString(myReader["ssActive"]);
                objStudentSubjectDO.ssChanged = Convert.IsDBNull(myReader["ssChanged"]) ? System.DateTime.Now : Convert.ToDateTime(myReader["ssChanged"]);
                // The alias lookup runs only when bSubjectName is true; each public caller here
                // passes true.
                objStudentSubjectDO.Text = bSubjectName ? GetNameOfSubject(objStudentSubjectDO) : "";
            }
            myReader.Close();
            return objStudentSubjectDO;
        }

        //--------------------------------------------------------------------------------------------------------------------
        private string GetNameOfSubject(StudentSubjectDO ssdo)
        {
            // A new CourseSubjectDA is built on every call, sharing this instance's active value.
            CourseSubjectDA objCsDA = new CourseSubjectDA(strActive);
            CourseSubjectDO csdo = new CourseSubjectDO();
            // Only the subject and course ids are copied in, because the lookup is keyed on that
            // pair. The returned object's csSubjectAlias becomes the row's Text.
            csdo.su_id = ssdo.su_id;
            csdo.co_id = ssdo.co_id;
            csdo = objCsDA.SelectByCourseIDSubjectID4Tree(csdo);
            return csdo.csSubjectAlias;
        }

        //--------------------------------------------------------------------------------------------------------------------
        public StudentSubjectDA(String sActive)
        {
            // Set only here, so one instance works with a single active value for its whole life.
            this.strActive = sActive;
        }

        //--------------------------------------------------------------------------------------------------------
        // Call this function before you add a new entry to the database.
        // The next ID is computed by adding 1 to the highest actual ID.
        public string GetNextID()
        {
           // Insert calls this itself, so callers of Insert do not need to fetch an id first.
           return GetNextID("select top 1 ss_id from StudentSubject order by ss_id desc",1);
        }

        //-------------------------------------------------------------------------------
        public List<StudentSubjectDO> SelectBySubjectID(string su_id)
        {
            // Matches rows for one subject across all students and courses, and each result
            // carries its subject alias in Text.
            String sQuery = sqlSelect + " where su_id='" + Literal(su_id) + "'";
            return FillListStudentSubjectDO(sQuery, true);
        }

        //-------------------------------------------------------------------------------
        public StudentSubjectDO SelectByID(StudentSubjectDO objStudentSubjectDO)
        {
            // Only ss_id is read from the argument; the result is a new object, or null when no
            // row has that id.
            string sQuery = sqlSelect + " where ss_id='" + Literal(objStudentSubjectDO.ss_id) + "'";
            return FillObjectStudentSubjectDO(sQuery, true);
        }
 
        //-------------------------------------------------------------------------------
        public StudentSubjectDO SelectByStudentIDCourseIDSubjectID(StudentSubjectDO objStudentSubjectDO)
        {
            // If several rows share all three ids, the last one read is returned.
            string sQuery = sqlSelect + " where st_id='" + Literal(objStudentSubjectDO.st_id) + "' and co_id='" +
                Literal(objStudentSubjectDO.co_id) + "' and su_id='" + Literal(objStudentSubjectDO.su_id) + "'";
            return FillObjectStudentSubjectDO(sQuery, true);
        }

        //-------------------------------------------------------------------------------
        public StudentSubjectDO SelectByStudentIDSubjectID(StudentSubjectDO objStudentSubjectDO)
        {
            // Without co_id, a student who has the same subject in two courses matches two rows,
            // and only the last one read is returned.
            string sQuery = sqlSelect + " where st_id='" + Literal(objStudentSubjectDO.st_id) + "' and su_id='" +
                Literal(objStudentSubjectDO.su_id) + "'";
            return FillObjectStudentSubjectDO(sQuery, true);
        }
        //-------------------------------------------------------------------------------
        public List<StudentSubjectDO> SelectByStudentID(string st_id)
        {
            // Returns an empty list, not null, when the student has no rows.
            String sQuery = sqlSelect + " where st_id ='" + Literal(st_id) + "'";
            return FillListStudentSubjectDO(sQuery, true);
        }

        //-------------------------------------------------------------------------------
        public List<string> SelectStudentDrillSubjects(string sStudentID)
        {
            // Course ids come from a CourseDA built with its own fixed argument, not strActive,
            // and filtered by a fixed alias. Each id found is then queried in turn.
            CourseDA objCourseDA = new CourseDA("UB");
            List<string> drillCourses = objCourseDA.SelectIDByAlias("Übungen");
            List<string> lstSubjectIDs = new List<string>();
            foreach (string sCourseId in drillCourses)
            {
                // OleDb binds the ? markers by position, so the two AddWithValue calls must stay
                // in st_id, co_id order; their names are not used for matching.
                string sQuery = "select su_id from StudentSubject where st_id=? and co_id =?";
                OleDbCommand objCommand = new OleDbCommand();
                objCommand.CommandType = CommandType.Text;
                objCommand.CommandText = sQuery;
                // A null student or course id is sent as an empty string, which matches only rows
                // whose key is empty.
                objCommand.Parameters.AddWithValue("st_id", (object)sStudentID ?? string.Empty);
                objCommand.Parameters.AddWithValue("co_id", (object)sCourseId ?? string.Empty);
                OleDbDataReader myReader = this.GetRecordSet(objCommand);
                while (myReader.Read())
                {
                    // Subject ids are appended course by course, so a subject held under two of
                    // these courses appears twice.
                    lstSubjectIDs.Add(Convert.ToString(myReader["su_id"]));
                }
                myReader.Close();
            }
            return lstSubjectIDs;
        }

        //--------------------------------------------------------------------------------
        public int SelectCountStudentDrillSubjects(string sStudentID)
        {
            int iCount = 0;
            // Course ids are found the same way as in SelectStudentDrillSubjects, and the
            // per-course counts are summed; for example, 2 rows in one course and 3 in another
            // give 5.
            CourseDA objCourseDA = new CourseDA("UB");
            List<string> drillCourses = objCourseDA.SelectIDByAlias("Übungen");
            foreach (string sCourseId in drillCourses)
            {
                string sQuery = "select count(ss_id) from StudentSubject where st_id=? and co_id =?";
                OleDbCommand objCommand = new OleDbCommand();
                objCommand.CommandType = CommandType.Text;
                objCommand.CommandText = sQuery;
                objCommand.Parameters.AddWithValue("st_id", (object)sStudentID ?? string.Empty);
                objCommand.Parameters.AddWithValue("co_id", (object)sCourseId ?? string.Empty);
                OleDbDataReader myReader = this.GetRecordSet(objCommand);
                // A count without group by returns exactly one row, so this single Read is not
                // checked. Convert.ToInt16 throws OverflowException if one course's count exceeds
                // 32767.
                myReader.Read();
                iCount += Convert.ToInt16(myReader[0]);
                myReader.Close();
            }
            return iCount;
        }

        //-------------------------------------------------------------------------------
        public List<StudentSubjectDO> SelectAllActive()
        {
            // Filters on this instance's active value and uses the one-argument fill, so Text
            // stays empty in the results.
            string sQuery = sqlSelect + " where ssActive='" + Literal(strActive) + "'";
            return FillListStudentSubjectDO(sQuery);
        }

        //-----------------------------------------------------------------
        public DataTable SelectAll()
        {
            OleDbCommand objCommand = new OleDbCommand();
            objCommand.CommandType = CommandType.Text;
            objCommand.CommandText = sqlSelect;
            // Unlike the list methods, this returns the raw columns in a DataTable, with no
            // defaults substituted for nulls.
            DataSet Ds = this.GetDataSet(objCommand);
            DataTable dt = null;
            if (Ds != null)
            {
                if (Ds.Tables.Count > 0)
                {
                    dt = Ds.Tables[0];
                }
            }
            // Null when the base returns no DataSet, or one with no tables.
            return dt;
        }
        //-----------------------------------------------------------------
        public int Insert(StudentSubjectDO objSSDO)
        {
            String sQuery = "insert into StudentSubject ( ss_id,st_id,su_id,co_id,ssActive,ssChanged ) values ( ";
            // The new ss_id comes from GetNextID and is not written back to objSSDO, so the
            // caller's object keeps its old ss_id.
            sQuery += "'" + GetNextID() + "'";
            sQuery += ",'" + Literal(objSSDO.st_id) + "'" + ",'" + Literal(objSSDO.su_id) + "'" + ",'" + Literal(objSSDO.co_id) + "'";
            // ssActive comes from strActive, not objSSDO. The time stamp is DateTime.Now,
            // formatted with the current culture's ToString.
            sQuery += ",'" + Literal(strActive) + "'" + ",'" + DateTime.Now.ToString() + "'";
            sQuery += " ) ";
            return base.Insert(sQuery);
        }

        //-------------------------------------------------------------------------------------
        //Call this function to update existing data entry by StudentID, CourseID, SubjectID
        public int UpdateByObjectID(StudentSubjectDO objSSDO)
        {
            String sQuery = "update StudentSubject set ";
            sQuery += "ss_id='" + Literal(objSSDO.ss_id);
            sQuery += "',st_id='" + Literal(objSSDO.st_id);
            sQuery += "',su_id='" + Literal(objSSDO.su_id);
            sQuery += "',co_id='" + Literal(objSSDO.co_id);
            sQuery += "',ssActive='" + Literal(strActive);
            sQuery += "',ssChanged='" + DateTime.Now.ToString();
            sQuery += "'";
            // The where clause uses the same three ids as the set clause, so those columns keep
            // their values. Only ss_id, ssActive and ssChanged can change, and every row matching
            // the three ids receives the same ss_id.
            sQuery += " where st_id='" + Literal(objSSDO.st_id) + "' and co_id='" + Literal(objSSDO.co_id) + "' and su_id='" + Literal(objSSDO.su_id) +"'";
            return base.Update(sQuery, true);
        }

        //-------------------------------------------------------------------------------------
       //Call this function to update existing data entry by ID
        public int UpdateByID(StudentSubjectDO objSSDO)
        {
            String sQuery = "update StudentSubject set ";
            sQuery += "ss_id='" + Literal(objSSDO.ss_id);
            sQuery += "',st_id='" + Literal(objSSDO.st_id);
            sQuery += "',su_id='" + Literal(objSSDO.su_id);
            sQuery += "',co_id='" + Literal(objSSDO.co_id);
            sQuery += "',ssActive='" + Literal(strActive);
            sQuery += "',ssChanged='" + DateTime.Now.ToString();
            sQuery += "'";
            // Keyed by ss_id alone. st_id, su_id and co_id are overwritten from objSSDO, and
            // ssActive again from strActive rather than the object.
            sQuery += " where ss_id='" + Literal(objSSDO.ss_id) + "'";
            return base.Update(sQuery, true);
        }

        //----------------------------------------------------------------------------------------
        // Call this function to delete the data corresponding to the StudentID
        public int DeleteByStudentID(StudentSubjectDO objSSDO)
        {
            // Removes every subject row of the student, across all courses.
            String sQuery = "delete from StudentSubject where st_id='" + Literal(objSSDO.st_id) + "'";
            return base.Delete(sQuery);
        }

        //----------------------------------------------------------------------------------------
        // Call this function to delete the data corresponding to the StudentID, CourseID, SubjectID
        public int DeleteByStudentIDCourseIDSubjectID(StudentSubjectDO objSSDO)
        {
            String sQuery = "delete from StudentSubject where st_id='" + Literal(objSSDO.st_id) + "' and co_id='" +
                Literal(objSSDO.co_id) + "' and su_id='" + Literal(objSSDO.su_id) + "'";
            return base.Delete(sQuery);
        }

        //----------------------------------------------------------------------------------------
        // Call this function to delete the data corresponding to the ID
        public int DeleteByID(StudentSubjectDO objSSDO)
        {
            // Only ss_id is read from the argument.
            String sQuery = "delete from StudentSubject where ss_id='" + Literal(objSSDO.ss_id) + "'";
            return base.Delete(sQuery);
        }

        public int DeleteAll()
        {
            String sQuery = "delete from StudentSubject";
            // There is no where clause, so every row is removed whatever its ssActive value;
            // SubjectGradeDA.DeleteAllActive filters by its active value instead.
            return base.DeleteAll(sQuery);
        }
    }
}

/*
 * Reads and writes rows of the StudentCourse table through OleDb, building SQL text by joining
 * literals with caller values passed through EscapeSql. Each instance is bound to one scActive
 * value given to the constructor. That value filters most selects and deletes, and it is copied
 * into objects built by the list helpers. Public methods compose a query and hand it either to a
 * private fill helper or to a DataAccessBase method. Fill helpers run the query through
 * GetRecordSet, map each row to a StudentCourseDO with fixed defaults for NULL columns, and close
 * the reader before returning.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using DataObject;
using DataAccess.Base;
#endregion

namespace DataAccess
{
    /// <summary>
    /// the class StudentCourseDA provides all Relationships with the table StudentCourse
    /// </summary>
    public class StudentCourseDA : DataAccessBase
    {
        /// <summary>
        /// The scActive value this instance works against; set once in the constructor and used
        /// both as a query filter and as the scActive stamped on list results.
        /// </summary>
        private String strActive;
        /// <summary>
        /// Column order here must match the order of the values Insert writes, because the insert
        /// lists values by position.
        /// </summary>
        private readonly String sFields = "sc_id, st_id, co_id, scActive,scAverage,scAddSubject,scRepeat,scDropped,scChanged";
        private readonly String sqlSelect = "select sc_id, st_id, co_id, scActive,scAverage,scAddSubject,scRepeat,scDropped, scChanged from StudentCourse";

        #region private Members

        /// <summary>
        /// Doubles each single quote so a value stays inside its quoted SQL literal, e.g. O'Neil
        /// becomes O''Neil; null is returned unchanged.
        /// </summary>
        private static String EscapeSql(String sValue)
        {
            return sValue == null ? sValue : sValue.Replace("'", "''");
        }

        /// <summary>
        /// Collects only the co_id column of every row as strings, in reader order; an empty result
        /// gives an empty list.
        /// </summary>
        private List<String> FillListStudentCourses(String sQuery)
        {
            List<String> listObjects = new List<string>();
            OleDbCommand objCommand = new OleDbCommand();
            objCommand.CommandType = System.Data.CommandType.Text;
            objCommand.CommandText = sQuery;
            OleDbDataReader objRecordSet = GetRecordSet(objCommand);
            while (objRecordSet.Read())
            {
                listObjects.Add(Convert.ToString(objRecordSet["co_id"]));
            }
            objRecordSet.Close();

            return listObjects;
        }

        /// <summary>
        /// Builds one object per row without looking up course names, so Text is always empty.
        /// </summary>
        private List<StudentCourseDO> FillListStudentCourseDO(String sQuery)
        {
            List<StudentCourseDO> listObjects = new List<StudentCourseDO>();
            OleDbCommand objCommand = new OleDbCommand();
            objCommand.CommandType = System.Data.CommandType.Text;
            objCommand.CommandText = sQuery;
            OleDbDataReader objRecordSet = GetRecordSet(objCommand);
            while (objRecordSet.Read())
            {
                // scActive is taken from the instance's strActive rather than from the row's
                // column, so every object carries the value the DA was built with.
                StudentCourseDO objStudentCourseDO = new StudentCourseDO
                {
                    sc_id = Convert.ToString(objRecordSet["sc_id"]),
                    st_id = Convert.ToString(objRecordSet["st_id"]),
                    co_id = Convert.ToString(objRecordSet["co_id"]),
                    scActive = strActive
                };
                // NULL averages and added-subject values become the "#####" placeholder, which
                // AverageExist later searches for.
                objStudentCourseDO.scAverage = (Convert.IsDBNull(objRecordSet["scAverage"]) ? "#####" : Convert.ToString(objRecordSet["scAverage"]));
                objStudentCourseDO.scAddSubject = (Convert.IsDBNull(objRecordSet["scAddSubject"]) ? "#####" : Convert.ToString(objRecordSet["scAddSubject"]));
                // NULL repeat and dropped flags default to 0.
                objStudentCourseDO.scRepeat = (Convert.IsDBNull(objRecordSet["scRepeat"]) ? (short)0 : Convert.ToInt16(objRecordSet["scRepeat"]));
                objStudentCourseDO.scDropped = (Convert.IsDBNull(objRecordSet["scDropped"]) ? (short)0 : Convert.ToInt16(objRecordSet["scDropped"]));
                // A NULL change date is replaced by the current local time at read, so two reads
                // of the same row can differ.
                objStudentCourseDO.scChanged = (Convert.IsDBNull(objRecordSet["scChanged"]) ? DateTime.Now : Convert.ToDateTime(objRecordSet["scChanged"]));
                objStudentCourseDO.Text = "";
                listObjects.Add(objStudentCourseDO);
            }
            objRecordSet.Close();

            return listObjects;
        }

        /// <summary>
        /// Same mapping as the single-argument overload, but when bSubjectName is true each row
        /// triggers a separate course lookup to fill Text.
        /// </summary>
        private List<StudentCourseDO> FillListStudentCourseDO(String sQuery, bool bSubjectName)
        {
            List<StudentCourseDO> listObjects = new List<StudentCourseDO>();
            OleDbCommand objCommand = new OleDbCommand();
            objCommand.CommandType = System.Data.CommandType.Text;
            objCommand.CommandText = sQuery;
            OleDbDataReader objRecordSet = GetRecordSet(objCommand);
            while (objRecordSet.Read())
            {
                StudentCourseDO objStudentCourseDO = new StudentCourseDO
                {
                    sc_id = Convert.ToString(objRecordSet["sc_id"]),
                    st_id = Convert.ToString(objRecordSet["st_id"]),
                    co_id = Convert.ToString(objRecordSet["co_id"]),
                    scActive = strActive
                };
                objStudentCourseDO.scAverage = (Convert.IsDBNull(objRecordSet["scAverage"]) ? "#####" : Convert.ToString(objRecordSet["scAverage"]));
                objStudentCourseDO.scAddSubject = (Convert.IsDBNull(objRecordSet["scAddSubject"]) ? "#####" : Convert.ToString(objRecordSet["scAddSubject"]));
                objStudentCourseDO.scRepeat = (Convert.IsDBNull(objRecordSet["scRepeat"]) ? (short)0 : Convert.ToInt16(objRecordSet["scRepeat"]));
                objStudentCourseDO.scDropped = (Convert.IsDBNull(objRecordSet["scDropped"]) ? (short)0 : Convert.ToInt16(objRecordSet["scDropped"]));
                objStudentCourseDO.scChanged = (Convert.IsDBNull(objRecordSet["scChanged"]) ? DateTime.Now : Convert.ToDateTime(objRecordSet["scChanged"]));
                // GetNameOfCourse opens its own query per row while this reader is still open.
                objStudentCourseDO.Text = bSubjectName ? GetNameOfCourse(objStudentCourseDO) : "";
                listObjects.Add(objStudentCourseDO);
            }
            objRecordSet.Close();

            return listObjects;
        }

        /// <summary>
        /// Unlike the list helpers, scActive is read from the row itself; if several rows match,
        /// each replaces the previous one, so the last row read wins, and no rows gives null.
        /// </summary>
        private StudentCourseDO FillObjectStudentCourseDO(String sQuery, Boolean bSubjectName = false)
        {
            StudentCourseDO objStudentCourseDO = null;
            OleDbCommand objCommand = new OleDbCommand();
            objCommand.CommandType = System.Data.CommandType.Text;
            objCommand.CommandText = sQuery;
            OleDbDataReader objRecordSet = GetRecordSet(objCommand);
            while (objRecordSet.Read())
            {
                objStudentCourseDO = new StudentCourseDO
                {
                    sc_id = Convert.ToString(objRecordSet["sc_id"]),
                    st_id = Convert.ToString(objRecordSet["st_id"]),
                    co_id = Convert.ToString(objRecordSet["co_id"]),
                    scActive = Convert.ToString(objRecordSet["scActive"])
                };
                objStudentCourseDO.scAverage = (Convert.IsDBNull(objRecordSet["scAverage"]) ? "#####" : Convert.ToString(objRecordSet["scAverage"]));
                objStudentCourseDO.scAddSubject = (Convert.IsDBNull(objRecordSet["scAddSubject"]) ? "#####" : Convert.ToString(objRecordSet["scAddSubject"]));
                objStudentCourseDO.scRepeat = (Convert.IsDBNull(objRecordSet["scRepeat"]) ? (short)0 : Convert.ToInt16(objRecordSet["scRepeat"]));
                objStudentCourseDO.scDropped = (Convert.IsDBNull(objRecordSet["scDropped"]) ? (short)0 : Convert.ToInt16(objRecordSet["scDropped"]));
                objStudentCourseDO.scChanged = (Convert.IsDBNull(objRecordSet["scChanged"]) ? DateTime.Now : Convert.ToDateTime(objRecordSet["scChanged"]));
                objStudentCourseDO.Text = bSubjectName ? GetNameOfCourse(objStudentCourseDO) : "";
            }
            objRecordSet.Close();

            return objStudentCourseDO;
        }

        /// <summary>
        /// Looks up the course by this row's co_id through a CourseDA bound to the same active
        /// value and returns its coAlias.
        /// </summary>
        private String GetNameOfCourse(StudentCourseDO objStudentCourseDO)
        {
            CourseDO objCourseDO = new CourseDO();
            CourseDA objCourseDA = new CourseDA(strActive);
            objCourseDO.co_id = objStudentCourseDO.co_id;
            return objCourseDA.SelectByID(objCourseDO).coAlias;
        }

        #endregion private methods

        public StudentCourseDA(String sActive)
        {
            strActive = sActive;
        }

        /// <summary>
        /// Passes the base class a query returning the highest sc_id, with the extra argument 1;
        /// Insert relies on this to assign the key.
        /// </summary>
        public String GetNextID()
        {
            return base.GetNextID("select top 1 sc_id from StudentCourse order by sc_id desc", 1);
        }

        /// <summary>
        /// Returns the newest scChanged across the whole table, with no active filter.
        /// </summary>
        public DateTime GetLastInserted()
        {
            return base.GetLastInserted("select top 1 scChanged from StudentCourse order by scChanged desc");
        }

        /// <summary>
        /// Same as GetLastInserted but limited to rows of one course.
        /// </summary>
        public DateTime GetLastInsertedByCourseID(String coid)
        {
            return base.GetLastInserted("select top 1 scChanged from StudentCourse where co_id='" + EscapeSql(coid) + "' order by scChanged desc");
        }

        /// <summary>
        /// Not filtered by scActive, so a match in any active set is returned; with several matches
        /// the last one read is returned.
        /// </summary>
        public StudentCourseDO SelectByStudentIDCourseID(String sStudentID, String sCourseID)
        {
            String sSQL = this.sqlSelect + " where st_id='" + EscapeSql(sStudentID) + "' and co_id='" + EscapeSql(sCourseID) + "'";
            return FillObjectStudentCourseDO(sSQL);
        }

        /// <summary>
        /// Returns every row of the course within this instance's active set.
        /// </summary>
        public List<StudentCourseDO> SelectByCourseID(String sCourseID)
        {
            String sSQL = this.sqlSelect + " where co_id='" + EscapeSql(sCourseID) + "' and scActive='" + EscapeSql(strActive) + "'";
            return FillListStudentCourseDO(sSQL);
        }

        /// <summary>
        /// Returns a single object even though a student may have several rows; the fill helper
        /// keeps the last one read.
        /// </summary>
        public StudentCourseDO SelectByStudentID(String sStudentID)
        {
            String sSQL = this.sqlSelect + " where st_id='" + EscapeSql(sStudentID) + "' and scActive='" + EscapeSql(strActive) + "'";
            return FillObjectStudentCourseDO(sSQL);
        }

        /// <summary>
        /// Returns false when at least one non-dropped row of the course in this active set still
        /// holds the "#####" placeholder average; any other scalar result returns true.
        /// </summary>
        public bool AverageExist(String sCourseID)
        {
            String sSQL = "select top 1 scAverage from StudentCourse where co_id='" + EscapeSql(sCourseID) + "' and scAverage='#####' and scDropped=0 and scActive='" + EscapeSql(strActive) + "'";
            if ((String)ExecuteScalar(sSQL) == "#####")
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// No scActive filter here, so course ids from every active set are returned.
        /// </summary>
        public List<String> SelectCoursesByStudentID(String sStudentID)
        {
            String sSQL = "select co_id from StudentCourse where st_id='" + EscapeSql(sStudentID) + "'";
            return FillListStudentCourses(sSQL);
        }

        /// <summary>
        /// Lists all rows of the instance's active set, with empty Text.
        /// </summary>
        public List<StudentCourseDO> SelectAllActive()
        {
            String sSQL = this.sqlSelect + " where scActive='" + EscapeSql(strActive) + "'";
            return FillListStudentCourseDO(sSQL);
        }

        /// <summary>
        /// Overwrites every column except sc_id and scActive, matching on sc_id; scChanged is
        /// stamped with the current time formatted by the current culture.
        /// </summary>
        public int Update(StudentCourseDO objStudentCourseDO)
        {
            String sSQL = "update StudentCourse set ";
            sSQL += "st_id='" + EscapeSql(objStudentCourseDO.st_id) + "',co_id='" + EscapeSql(objStudentCourseDO.co_id) + "',scAverage='" + EscapeSql(objStudentCourseDO.scAverage) + "',scAddSubject='" + EscapeSql(objStudentCourseDO.scAddSubject) + "',scRepeat=" + objStudentCourseDO.scRepeat.ToString() + ",scDropped=" + objStudentCourseDO.scDropped.ToString() + ",scChanged='" + DateTime.Now.ToString() + "'";
            sSQL += " where sc_id='" + EscapeSql(objStudentCourseDO.sc_id) + "'";
            return Update(sSQL, true);
        }

        /// <summary>
        /// Assigns the new sc_id onto the passed object before inserting, so the caller sees the
        /// key afterwards. scActive comes from the object, not from strActive.
        /// </summary>
        public int Insert(StudentCourseDO objStudentCourseDO)
        {
            objStudentCourseDO.sc_id = GetNextID();
            String sSQL = "insert into StudentCourse (" + sFields + ") values ( ";
            // Numeric flags are written unquoted; all other values are quoted and escaped, and
            // scChanged uses DateTime.Now in the current culture's format.
            sSQL += "'" + EscapeSql(objStudentCourseDO.sc_id) + "','" + EscapeSql(objStudentCourseDO.st_id) + "','" + EscapeSql(objStudentCourseDO.co_id) + "','" + EscapeSql(objStudentCourseDO.scActive) + "','" + EscapeSql(objStudentCourseDO.scAverage) + "','" + EscapeSql(objStudentCourseDO.scAddSubject) + "'," + objStudentCourseDO.scRepeat.ToString() + "," + objStudentCourseDO.scDropped.ToString() + ",'" + DateTime.Now.ToString() + "'";
            sSQL += " ) ";
            return base.Insert(sSQL);
        }

        /// <summary>
        /// Deletes by key regardless of active set.
        /// </summary>
        public int DeleteByID(StudentCourseDO objStudentCourseDO)
        {
            String sSQL = "delete from StudentCourse where sc_id='" + EscapeSql(objStudentCourseDO.sc_id) + "'";
            return Delete(sSQL);
        }

        /// <summary>
        /// Only the object's st_id is used, and only rows in this instance's active set are
        /// removed.
        /// </summary>
        public int DeleteByStudentID(StudentCourseDO objStudentCourseDO)
        {
            String sSQL = "delete from StudentCourse where scActive='" + EscapeSql(strActive) + "' and st_id='" + EscapeSql(objStudentCourseDO.st_id) + "'";
            return Delete(sSQL);
        }

        /// <summary>
        /// Despite the name, removes only rows whose scActive equals this instance's value.
        /// </summary>
        public int DeleteAll()
        {
            String sSQL = "delete from StudentCourse where scActive='" + EscapeSql(strActive) + "'";
            return DeleteAll(sSQL);
        }
    }
}

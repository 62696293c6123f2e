/*
 * Reads and writes Course rows through OleDb and maps each row to a CourseDO. Query methods build
 * SQL text from Esc-quoted values and pass it to FillListCourseDO for lists or FillObjectCourseDO
 * for one object. The year label given to the constructor is kept in sActive, used as the coActive
 * filter, and handed on to the StudentCourseDA and CourseSubjectDA objects created here. Insert
 * takes a fresh co_id from GetNextID, and Delete removes the course's CourseSubject rows before
 * the Course row.
 */
namespace DataAccess
{
    using DataAccess.Base;
    using DataObject;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.OleDb;

    public class CourseDA : DataAccessBase
    {
        /// <summary>
        /// Active year label matched against coActive; GetLastStudentCourse needs its text before
        /// the first hyphen to be a number.
        /// </summary>
        private string sActive;

        /// <summary>
        /// Doubles each single quote so a value fits inside a quoted SQL literal, e.g. it's becomes
        /// it''s. Null stays null, and string concatenation then writes it as ''.
        /// </summary>
        private static string Esc(string sValue) => 
            sValue == null ? null : sValue.Replace("'", "''");

        /// <summary>
        /// Maps every row, in reader order, to a CourseDO; no rows gives an empty list. NULL text
        /// columns become empty strings, NULL coEduStart and coEduDuration both become the current
        /// year, and NULL coChanged becomes the current time.
        /// </summary>
        private List<CourseDO> FillListCourseDO(string sQuery)
        {
            List<CourseDO> list = new List<CourseDO>();
            OleDbCommand cmd = new OleDbCommand {
                CommandType = CommandType.Text,
                CommandText = sQuery
            };
            OleDbDataReader rs = base.GetRecordSet(cmd);
            while (rs.Read())
            {
                CourseDO item = new CourseDO {
                    co_id = Convert.ToString(rs["co_id"]),
                    te_id = Convert.ToString(rs["te_id"]),
                    coEducation = Convert.IsDBNull(rs["coEducation"]) ? string.Empty : Convert.ToString(rs["coEducation"]),
                    coEduStart = Convert.IsDBNull(rs["coEduStart"]) ? Convert.ToInt16(DateTime.Now.Year) : Convert.ToInt16(rs["coEduStart"]),
                    coEduDescription = Convert.IsDBNull(rs["coEduDescription"]) ? string.Empty : Convert.ToString(rs["coEduDescription"]),
                    coEduDuration = Convert.IsDBNull(rs["coEduDuration"]) ? Convert.ToInt16(DateTime.Now.Year) : Convert.ToInt16(rs["coEduDuration"]),
                    coActive = Convert.IsDBNull(rs["coActive"]) ? string.Empty : Convert.ToString(rs["coActive"]),
                    coName = Convert.IsDBNull(rs["coName"]) ? string.Empty : Convert.ToString(rs["coName"]),
                    coAlias = Convert.IsDBNull(rs["coAlias"]) ? string.Empty : Convert.ToString(rs["coAlias"]),
                    coRoom = Convert.IsDBNull(rs["coRoom"]) ? string.Empty : Convert.ToString(rs["coRoom"]),
                    coChanged = Convert.IsDBNull(rs["coChanged"]) ? DateTime.Now : Convert.ToDateTime(rs["coChanged"])
                };
                list.Add(item);
            }
            rs.Close();
            return list;
        }

        /// <summary>
        /// Same mapping, but each row overwrites the previous object: several matches return the
        /// last row read, and no match returns null, so callers must check.
        /// </summary>
        private CourseDO FillObjectCourseDO(string sQuery, bool bSubjectName = false)
        {
            CourseDO objCourseDO = null;
            OleDbCommand cmd = new OleDbCommand {
                CommandType = CommandType.Text,
                CommandText = sQuery
            };
            OleDbDataReader rs = base.GetRecordSet(cmd);
            while (rs.Read())
            {
                objCourseDO = new CourseDO {
                    co_id = Convert.ToString(rs["co_id"]),
                    te_id = Convert.ToString(rs["te_id"]),
                    coEducation = Convert.IsDBNull(rs["coEducation"]) ? string.Empty : Convert.ToString(rs["coEducation"]),
                    coEduStart = Convert.IsDBNull(rs["coEduStart"]) ? Convert.ToInt16(DateTime.Now.Year) : Convert.ToInt16(rs["coEduStart"]),
                    coEduDescription = Convert.IsDBNull(rs["coEduDescription"]) ? string.Empty : Convert.ToString(rs["coEduDescription"]),
                    coEduDuration = Convert.IsDBNull(rs["coEduDuration"]) ? Convert.ToInt16(DateTime.Now.Year) : Convert.ToInt16(rs["coEduDuration"]),
                    coActive = Convert.IsDBNull(rs["coActive"]) ? string.Empty : Convert.ToString(rs["coActive"]),
                    coName = Convert.IsDBNull(rs["coName"]) ? string.Empty : Convert.ToString(rs["coName"]),
                    coAlias = Convert.IsDBNull(rs["coAlias"]) ? string.Empty : Convert.ToString(rs["coAlias"]),
                    coRoom = Convert.IsDBNull(rs["coRoom"]) ? string.Empty : Convert.ToString(rs["coRoom"]),
                    coChanged = Convert.IsDBNull(rs["coChanged"]) ? DateTime.Now : Convert.ToDateTime(rs["coChanged"])
                };
            }
            rs.Close();
            return objCourseDO;
        }

        public CourseDA(string sActive)
        {
            this.sActive = sActive;
        }

        public string GetLastID() => 
            base.GetLastID("select top 1 co_id from Course order by co_id desc");

        /// <summary>
        /// The '99999' row is excluded, so that ID is never the one the next ID is derived from.
        /// </summary>
        public string GetNextID() => 
            base.GetNextID("select top 1 co_id from Course where co_id <>'99999' order by co_id desc", 1);

        /// <summary>
        /// Filters on the given object's coEduStart and coActive, not on sActive, so the caller
        /// picks the year label.
        /// </summary>
        public List<CourseDO> GetCoursesOfActiveYear(CourseDO objCourseDO) => 
            this.FillListCourseDO(this.sqlSelect + " where coEduStart=" + objCourseDO.coEduStart.ToString() + " and coActive = '" + Esc(objCourseDO.coActive) + "'");

        public List<CourseDO> SelectByTeacherID(CourseDO objCourseDO) => 
            this.FillListCourseDO(this.sqlSelect + " where te_id='" + Esc(objCourseDO.te_id) + "'");

        public List<CourseDO> SelectAllActive() => 
            this.FillListCourseDO(this.sqlSelect + " where coActive='" + Esc(this.sActive) + "' order by co_id");

        /// <summary>
        /// Takes the number before the first hyphen of sActive as N and looks up the student's
        /// StudentCourse row under the label "N-1" + "-" + "N"; e.g. "10-11" gives N = 10 and label
        /// "9-10". Returns null when no row exists, otherwise the linked Course. A non-numeric
        /// first part makes Convert.ToInt16 throw.
        /// </summary>
        public CourseDO GetLastStudentCourse(string st_id)
        {
            int iYear = Convert.ToInt16(this.sActive.Split('-')[0]);
            StudentCourseDO objStudentCourseDO = new StudentCourseDA((iYear - 1).ToString() + "-" + iYear.ToString()).SelectByStudentID(st_id);
            return ((objStudentCourseDO == null) ? null : this.SelectByID(new CourseDO(objStudentCourseDO.co_id)));
        }

        /// <summary>
        /// Runs one SelectByID per course ID the student has under sActive and keeps those whose
        /// coEducation starts with sEducation; an empty sEducation keeps all. Every listed ID must
        /// exist in Course, since the result is dereferenced without a null check.
        /// </summary>
        public List<CourseDO> GetStudentCourses(string st_id, string sEducation)
        {
            List<string> lstCourseID = new StudentCourseDA(this.sActive).SelectCoursesByStudentID(st_id);
            List<CourseDO> lstCourseDO = new List<CourseDO>();
            foreach (string sCourseID in lstCourseID)
            {
                CourseDO objCourseDO = this.SelectByID(new CourseDO(sCourseID));
                if (objCourseDO.coEducation.StartsWith(sEducation))
                {
                    lstCourseDO.Add(objCourseDO);
                }
            }
            return lstCourseDO;
        }

        /// <summary>
        /// Reloads the course by co_id, then seeks an active-year course with the same coEducation
        /// (or sEducation when not empty), the same coEduDuration and coEduStart one lower; e.g.
        /// coEduStart 3 leads to 2. The reloaded course must exist. Returns null when nothing
        /// matches.
        /// </summary>
        public CourseDO GetNextCourse(CourseDO objCourseDO, string sEducation)
        {
            objCourseDO = this.SelectByID(objCourseDO);
            int iEduStart = objCourseDO.coEduStart - 1;
            sEducation = (sEducation == "") ? objCourseDO.coEducation : sEducation;
            string sSQL = string.Format(this.sqlSelect + " where coActive='{0}' and coEducation='{1}' and coEduDuration={2} and coEduStart={3}", Esc(this.sActive), Esc(sEducation), objCourseDO.coEduDuration, iEduStart);
            return this.FillObjectCourseDO(sSQL, false);
        }

        public CourseDO SelectByAlias(CourseDO objCourseDO) => 
            this.FillObjectCourseDO(this.sqlSelect + " where coActive='" + Esc(this.sActive) + "' and coAlias='" + Esc(objCourseDO.coAlias) + "'", false);

        public CourseDO SelectByName(CourseDO objCourseDO) => 
            this.FillObjectCourseDO(this.sqlSelect + " where coActive='" + Esc(this.sActive) + "' and coName='" + Esc(objCourseDO.coName) + "'", false);

        public CourseDO SelectByID(CourseDO objCourseDO) => 
            this.FillObjectCourseDO(this.sqlSelect + " where co_id='" + Esc(objCourseDO.co_id) + "'", false);

        /// <summary>
        /// Returns every co_id with the alias across all year labels, since coActive is not
        /// filtered.
        /// </summary>
        public List<string> SelectIDByAlias(string sAlias)
        {
            string cmdText = "select co_id from Course where coAlias='" + Esc(sAlias) + "'";
            OleDbCommand cmd = new OleDbCommand {
                CommandType = CommandType.Text,
                CommandText = cmdText
            };
            List<string> list = new List<string>();
            OleDbDataReader rs = base.GetRecordSet(cmd);
            while (rs.Read())
            {
                list.Add(Convert.ToString(rs["co_id"]));
            }
            rs.Close();
            return list;
        }

        /// <summary>
        /// Reads the whole Course table, every year, into a DataTable; null when no DataSet or no
        /// table comes back.
        /// </summary>
        public DataTable SelectAll()
        {
            string cmdText = "select " + this.sFields + " from Course";
            OleDbCommand cmd = new OleDbCommand {
                CommandType = CommandType.Text,
                CommandText = cmdText
            };
            DataSet dataSet = base.GetDataSet(cmd);
            DataTable table = null;
            if ((dataSet != null) && (dataSet.Tables.Count > 0))
            {
                table = dataSet.Tables[0];
            }
            return table;
        }

        /// <summary>
        /// Overwrites the caller's co_id before building the statement, so the object carries its
        /// new key afterwards. Values follow sFields order, and coChanged is the current time as
        /// culture-formatted text, not the object's value.
        /// </summary>
        public int Insert(CourseDO objCourseDO)
        {
            objCourseDO.co_id = this.GetNextID();
            string sql = "insert into Course (" + this.sFields + ") values ( ";
            sql = sql + "'" + Esc(objCourseDO.co_id) + "'" + ",'" + Esc(objCourseDO.te_id) + "'" + ",'" + Esc(objCourseDO.coEducation) + "'" + ",'" + objCourseDO.coEduStart.ToString() + "'" + ",'" + Esc(objCourseDO.coEduDescription) + "'" + ",'" + objCourseDO.coEduDuration.ToString() + "'" + ",'" + Esc(objCourseDO.coActive) + "'" + ",'" + Esc(objCourseDO.coName) + "'" + ",'" + Esc(objCourseDO.coAlias) + "'" + ",'" + Esc(objCourseDO.coRoom) + "'" + ",'" + DateTime.Now.ToString() + "'";
            sql = sql + " ) ";
            return base.Insert(sql);
        }

        /// <summary>
        /// Rewrites every column except co_id, which selects the row; coChanged takes the current
        /// time.
        /// </summary>
        public int Update(CourseDO objCourseDO)
        {
            string sql = "update  Course set te_id='" + Esc(objCourseDO.te_id) + "'" + ",coEducation='" + Esc(objCourseDO.coEducation) + "'" + ",coEduStart=" + objCourseDO.coEduStart.ToString() + ",coEduDescription='" + Esc(objCourseDO.coEduDescription) + "'" + ",coEduDuration=" + objCourseDO.coEduDuration.ToString() + ",coActive='" + Esc(objCourseDO.coActive) + "'" + ",coName='" + Esc(objCourseDO.coName) + "'" + ",coAlias='" + Esc(objCourseDO.coAlias) + "'" + ",coRoom='" + Esc(objCourseDO.coRoom) + "'" + ",coChanged='" + DateTime.Now.ToString() + "'";
            sql = sql + " where co_id='" + Esc(objCourseDO.co_id) + "'";
            return base.Update(sql, true);
        }

        /// <summary>
        /// CourseSubject rows for this co_id are deleted first, in every year label, then the
        /// course; the result counts only the Course delete.
        /// </summary>
        public int Delete(CourseDO objCourseDO)
        {
            string cmdText = "delete from Course where co_id='" + Esc(objCourseDO.co_id) + "'";
            new CourseSubjectDA(this.sActive).DeleteByCourseID(objCourseDO.co_id);
            return base.Delete(cmdText);
        }

        /// <summary>
        /// Removes active-year Course rows only; unlike Delete it leaves their CourseSubject rows.
        /// </summary>
        public int DeleteAllActive()
        {
            string cmdText = "delete from Course where coActive='" + Esc(this.sActive) + "'";
            return base.DeleteAll(cmdText);
        }

        /// <summary>
        /// Insert appends its values in this order, so a change here needs the same change there.
        /// </summary>
        private readonly string sFields = "co_id,te_id,coEducation,coEduStart,coEduDescription,coEduDuration,coActive,coName,coAlias,coRoom,coChanged";
        /// <summary>
        /// Both fill methods read these columns by name; each must stay in the list.
        /// </summary>
        private readonly string sqlSelect = "select co_id,te_id,coEducation,coEduStart,coEduDescription,coEduDuration,coActive,coName,coAlias,coRoom,coChanged from Course";
    }
}

/*
 * Reads and writes CourseSubject rows, each linking a course (co_id) to a subject (su_id) with
 * teacher, ma_id and report fields. Queries are SQL text built from Esc-quoted values and passed
 * to FillListCourseSubjectDO for lists or FillObjectCourseSubjectDO for one object. The
 * constructor's year label is kept in strActive and used as the csActive filter by some queries,
 * not by all. Insert draws a new cs_id and, when su_id is empty, a new su_id derived from the
 * su_id values already in this table.
 */
namespace DataAccess
{
    using DataAccess.Base;
    using DataObject;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.OleDb;

    public class CourseSubjectDA : DataAccessBase
    {
        /// <summary>
        /// Year label compared with csActive in SelectByCourseIDSubjectAlias, SelectByElective,
        /// SelectByMaID, SelectAllActive and DeleteAllActive.
        /// </summary>
        private string strActive;

        /// <summary>
        /// Doubles single quotes so a value fits inside a quoted SQL literal, e.g. it's becomes
        /// it''s; null stays null and concatenates as nothing, giving ''.
        /// </summary>
        private static string Esc(string sValue) => 
            sValue == null ? null : sValue.Replace("'", "''");

        /// <summary>
        /// Maps every row, in reader order, to a CourseSubjectDO; no rows gives an empty list. Key
        /// columns pass through Convert.ToString, which turns NULL into an empty string; other NULL
        /// text columns become empty strings, NULL csPlace becomes 0 and NULL csChanged the current
        /// time.
        /// </summary>
        private List<CourseSubjectDO> FillListCourseSubjectDO(string sQuery)
        {
            List<CourseSubjectDO> list = new List<CourseSubjectDO>();
            OleDbCommand cmd = new OleDbCommand {
                CommandText = sQuery,
                CommandType = CommandType.Text
            };
            OleDbDataReader rs = base.GetRecordSet(cmd);
            while (rs.Read())
            {
                CourseSubjectDO item = new CourseSubjectDO {
                    cs_id = Convert.ToString(rs["cs_id"]),
                    co_id = Convert.ToString(rs["co_id"]),
                    su_id = Convert.ToString(rs["su_id"]),
                    ma_id = Convert.ToString(rs["ma_id"]),
                    te_id = Convert.ToString(rs["te_id"]),
                    csExam = Convert.IsDBNull(rs["csExam"]) ? string.Empty : Convert.ToString(rs["csExam"]),
                    csReport = Convert.IsDBNull(rs["csReport"]) ? string.Empty : Convert.ToString(rs["csReport"]),
                    csElective = Convert.IsDBNull(rs["csElective"]) ? string.Empty : Convert.ToString(rs["csElective"]),
                    csSubjectAlias = Convert.IsDBNull(rs["csSubjectAlias"]) ? string.Empty : Convert.ToString(rs["csSubjectAlias"]),
                    csSubjectShortCut = Convert.IsDBNull(rs["csSubjectShortCut"]) ? string.Empty : Convert.ToString(rs["csSubjectShortCut"]),
                    csSubjectKey = Convert.IsDBNull(rs["csSubjectKey"]) ? string.Empty : Convert.ToString(rs["csSubjectKey"]),
                    csActive = Convert.IsDBNull(rs["csActive"]) ? string.Empty : Convert.ToString(rs["csActive"]),
                    csPlace = Convert.IsDBNull(rs["csPlace"]) ? 0 : Convert.ToInt16(rs["csPlace"]),
                    csChanged = Convert.IsDBNull(rs["csChanged"]) ? DateTime.Now : Convert.ToDateTime(rs["csChanged"])
                };
                list.Add(item);
            }
            rs.Close();
            return list;
        }

        /// <summary>
        /// Same mapping for one object: each row overwrites the last, so several matches return the
        /// last row read and no match returns null.
        /// </summary>
        private CourseSubjectDO FillObjectCourseSubjectDO(string sQuery, bool bSubjectName = false)
        {
            CourseSubjectDO objCourseSubjectDO = null;
            OleDbCommand cmd = new OleDbCommand {
                CommandText = sQuery,
                CommandType = CommandType.Text
            };
            OleDbDataReader rs = base.GetRecordSet(cmd);
            while (rs.Read())
            {
                objCourseSubjectDO = new CourseSubjectDO {
                    cs_id = Convert.ToString(rs["cs_id"]),
                    co_id = Convert.ToString(rs["co_id"]),
                    su_id = Convert.ToString(rs["su_id"]),
                    ma_id = Convert.ToString(rs["ma_id"]),
                    te_id = Convert.ToString(rs["te_id"]),
                    csExam = Convert.IsDBNull(rs["csExam"]) ? string.Empty : Convert.ToString(rs["csExam"]),
                    csReport = Convert.IsDBNull(rs["csReport"]) ? string.Empty : Convert.ToString(rs["csReport"]),
                    csElective = Convert.IsDBNull(rs["csElective"]) ? string.Empty : Convert.ToString(rs["csElective"]),
                    csSubjectAlias = Convert.IsDBNull(rs["csSubjectAlias"]) ? string.Empty : Convert.ToString(rs["csSubjectAlias"]),
                    csSubjectShortCut = Convert.IsDBNull(rs["csSubjectShortCut"]) ? string.Empty : Convert.ToString(rs["csSubjectShortCut"]),
                    csSubjectKey = Convert.IsDBNull(rs["csSubjectKey"]) ? string.Empty : Convert.ToString(rs["csSubjectKey"]),
                    csActive = Convert.IsDBNull(rs["csActive"]) ? string.Empty : Convert.ToString(rs["csActive"]),
                    csPlace = Convert.IsDBNull(rs["csPlace"]) ? 0 : Convert.ToInt16(rs["csPlace"]),
                    csChanged = Convert.IsDBNull(rs["csChanged"]) ? DateTime.Now : Convert.ToDateTime(rs["csChanged"])
                };
            }
            rs.Close();
            return objCourseSubjectDO;
        }

        public CourseSubjectDA(string sActive)
        {
            this.strActive = sActive;
        }

        /// <summary>
        /// Highest su_id found through the base class; any exception during the lookup yields "0"
        /// instead. The inherited LastID is set to empty afterwards whether or not the lookup
        /// succeeded.
        /// </summary>
        public string GetLastSubjectID()
        {
            string lastSubjectID;
            try
            {
                lastSubjectID = base.GetLastID("select top 1 su_id from CourseSubject order by su_id desc");
            }
            catch (Exception)
            {
                lastSubjectID = "0";
            }
            finally
            {
                this.LastID = "";
            }
            return lastSubjectID;
        }

        /// <summary>
        /// Next su_id from this table's su_id column, with 1 as the base method's second argument.
        /// LastID is emptied both before and after the call, and any exception yields "0".
        /// </summary>
        public string GetNextSubjectID()
        {
            string nextSubjectID;
            try
            {
                this.LastID = "";
                nextSubjectID = base.GetNextID("select top 1 su_id from CourseSubject order by su_id desc", 1);
            }
            catch (Exception)
            {
                nextSubjectID = "0";
            }
            finally
            {
                this.LastID = "";
            }
            return nextSubjectID;
        }

        /// <summary>
        /// Unlike the subject ID methods this has no catch, so a failure in the base call reaches
        /// the caller, Insert included.
        /// </summary>
        public string GetNextID() => 
            base.GetNextID("select top 1 cs_id from CourseSubject order by cs_id desc", 1);

        public CourseSubjectDO SelectByID(CourseSubjectDO objCourseSubjectDO) => 
            this.FillObjectCourseSubjectDO(this.sqlSelect + " where cs_id='" + Esc(objCourseSubjectDO.cs_id) + "'", false);

        /// <summary>
        /// Rows for the subject in every year label, in csPlace order.
        /// </summary>
        public List<CourseSubjectDO> SelectBySubjectID(string sSubjectID) => 
            this.FillListCourseSubjectDO(this.sqlSelect + " where su_id='" + Esc(sSubjectID) + "' order by csPlace");

        /// <summary>
        /// One row by course and subject alias, limited to the active year; null when none matches.
        /// </summary>
        public CourseSubjectDO SelectByCourseIDSubjectAlias(CourseSubjectDO objCourseSubjectDO) => 
            this.FillObjectCourseSubjectDO(this.sqlSelect + " where co_id='" + Esc(objCourseSubjectDO.co_id) + "' and csActive='" + Esc(this.strActive) + "' and csSubjectAlias='" + Esc(objCourseSubjectDO.csSubjectAlias) + "'", false);

        /// <summary>
        /// Rows of one course whose csReport is 'Z', in csPlace order.
        /// </summary>
        public List<CourseSubjectDO> SelectReportByCourseID(string sCourseID) => 
            this.FillListCourseSubjectDO(this.sqlSelect + " where co_id='" + Esc(sCourseID) + "' and csReport='Z' order by csPlace");

        public List<CourseSubjectDO> SelectByCourseID(string sCourseID) => 
            this.FillListCourseSubjectDO(this.sqlSelect + " where co_id='" + Esc(sCourseID) + "' order by csPlace");

        /// <summary>
        /// Rows of one course whose csElective is 'U'; no order is requested, so rows come in
        /// provider order.
        /// </summary>
        public List<CourseSubjectDO> SelectDrillsByCourseID(string sCourseID) => 
            this.FillListCourseSubjectDO(this.sqlSelect + " where co_id='" + Esc(sCourseID) + "' and csElective='U'");

        /// <summary>
        /// Not limited to the active year.
        /// </summary>
        public List<CourseSubjectDO> SelectByTeacherID(string sTeacherID) => 
            this.FillListCourseSubjectDO(this.sqlSelect + " where te_id='" + Esc(sTeacherID) + "'");

        public CourseSubjectDO SelectByCourseIDSubjectID(CourseSubjectDO objCourseSubjectDO) => 
            this.FillObjectCourseSubjectDO(this.sqlSelect + " where co_id='" + Esc(objCourseSubjectDO.co_id) + "' and su_id='" + Esc(objCourseSubjectDO.su_id) + "'", false);

        /// <summary>
        /// Copies only ma_id and csSubjectAlias from the matching row onto the passed object and
        /// returns that same instance; other fields keep their values. No match returns it
        /// unchanged, and several matches leave the last row's values.
        /// </summary>
        public CourseSubjectDO SelectByCourseIDSubjectID4Tree(CourseSubjectDO objCourseSubjectDO)
        {
            OleDbCommand cmd = new OleDbCommand {
                CommandType = CommandType.Text,
                CommandText = "select ma_id, csSubjectAlias from CourseSubject where co_id='" + Esc(objCourseSubjectDO.co_id) + "' and su_id='" + Esc(objCourseSubjectDO.su_id) + "'"
            };
            OleDbDataReader rs = base.GetRecordSet(cmd);
            while (rs.Read())
            {
                objCourseSubjectDO.ma_id = Convert.ToString(rs["ma_id"]);
                objCourseSubjectDO.csSubjectAlias = Convert.IsDBNull(rs["csSubjectAlias"]) ? string.Empty : Convert.ToString(rs["csSubjectAlias"]);
            }
            rs.Close();
            return objCourseSubjectDO;
        }

        public List<CourseSubjectDO> SelectByElective(string sElective) => 
            this.FillListCourseSubjectDO(this.sqlSelect + " where csActive='" + Esc(this.strActive) + "' and csElective='" + Esc(sElective) + "'");

        /// <summary>
        /// Matches elective and alias in every year label, not only strActive.
        /// </summary>
        public List<CourseSubjectDO> SelectByElectiveSubjectAlias(string sElective, string sSubjectALias) => 
            this.FillListCourseSubjectDO(this.sqlSelect + " where csElective='" + Esc(sElective) + "' and csSubjectALias ='" + Esc(sSubjectALias) + "'");

        public List<CourseSubjectDO> SelectByMaID(string ma_id) => 
            this.FillListCourseSubjectDO(this.sqlSelect + " where csActive='" + Esc(this.strActive) + "' and ma_id='" + Esc(ma_id) + "'");

        public List<CourseSubjectDO> SelectAllActive() => 
            this.FillListCourseSubjectDO(this.sqlSelect + " where csActive='" + Esc(this.strActive) + "' order by cs_id");

        /// <summary>
        /// Whole table, every year label; null when no DataSet or no table comes back.
        /// </summary>
        public DataTable SelectAll()
        {
            OleDbCommand cmd = new OleDbCommand {
                CommandType = CommandType.Text,
                CommandText = this.sqlSelect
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
        /// Gives the caller's object a new cs_id, and a new su_id only when su_id is exactly ""; a
        /// null su_id is kept and written as ''. Values follow sFields order, and csChanged is the
        /// current time as culture-formatted text.
        /// </summary>
        public int Insert(CourseSubjectDO objCourseSubjectDO)
        {
            objCourseSubjectDO.cs_id = this.GetNextID();
            if (objCourseSubjectDO.su_id == "")
            {
                objCourseSubjectDO.su_id = this.GetNextSubjectID();
            }
            string sql = "insert into CourseSubject (" + this.sFields + ") values  ( ";
            sql = sql + "'" + Esc(objCourseSubjectDO.cs_id) + "'" + ",'" + Esc(objCourseSubjectDO.co_id) + "'" + ",'" + Esc(objCourseSubjectDO.su_id) + "'" + ",'" + Esc(objCourseSubjectDO.ma_id) + "'" + ",'" + Esc(objCourseSubjectDO.te_id) + "'" + ",'" + Esc(objCourseSubjectDO.csExam) + "'" + ",'" + Esc(objCourseSubjectDO.csReport) + "'" + ",'" + Esc(objCourseSubjectDO.csElective) + "'" + ",'" + Esc(objCourseSubjectDO.csActive) + "'" + ",'" + Esc(objCourseSubjectDO.csSubjectAlias) + "'" + ",'" + Esc(objCourseSubjectDO.csSubjectShortCut) + "'" + ",'" + Esc(objCourseSubjectDO.csSubjectKey) + "'" + ",'" + objCourseSubjectDO.csPlace.ToString() + "'" + ",'" + DateTime.Now.ToString() + "'";
            sql = sql + " ) ";
            return base.Insert(sql);
        }

        /// <summary>
        /// Keyed by cs_id; every other column, co_id and su_id included, is overwritten from the
        /// object, so it must hold the full row, not only the changed fields.
        /// </summary>
        public int UpdateByID(CourseSubjectDO objCourseSubjectDO)
        {
            string sql = "update CourseSubject set co_id='" + Esc(objCourseSubjectDO.co_id) + "'" + ",su_id='" + Esc(objCourseSubjectDO.su_id) + "'" + ",ma_id='" + Esc(objCourseSubjectDO.ma_id) + "'" + ",te_id='" + Esc(objCourseSubjectDO.te_id) + "'" + ",csExam='" + Esc(objCourseSubjectDO.csExam) + "'" + ",csReport='" + Esc(objCourseSubjectDO.csReport) + "'" + ",csElective='" + Esc(objCourseSubjectDO.csElective) + "'" + ",csActive='" + Esc(objCourseSubjectDO.csActive) + "'" + ",csSubjectAlias='" + Esc(objCourseSubjectDO.csSubjectAlias) + "'" + ",csSubjectShortCut='" + Esc(objCourseSubjectDO.csSubjectShortCut) + "'" + ",csSubjectKey='" + Esc(objCourseSubjectDO.csSubjectKey) + "'" + ",csPlace='" + objCourseSubjectDO.csPlace.ToString() + "'" + ",csChanged='" + DateTime.Now.ToString() + "'";
            sql = sql + " where cs_id='" + Esc(objCourseSubjectDO.cs_id) + "'";
            return base.Update(sql, true);
        }

        /// <summary>
        /// Keyed by the co_id and su_id pair; cs_id is among the columns set, so the row takes the
        /// object's cs_id.
        /// </summary>
        public int UpdateByCourseIDSubjectID(CourseSubjectDO objCourseSubjectDO)
        {
            string sql = "update CourseSubject set cs_id='" + Esc(objCourseSubjectDO.cs_id) + "'" + ",ma_id='" + Esc(objCourseSubjectDO.ma_id) + "'" + ",te_id='" + Esc(objCourseSubjectDO.te_id) + "'" + ",csExam='" + Esc(objCourseSubjectDO.csExam) + "'" + ",csReport='" + Esc(objCourseSubjectDO.csReport) + "'" + ",csElective='" + Esc(objCourseSubjectDO.csElective) + "'" + ",csActive='" + Esc(objCourseSubjectDO.csActive) + "'" + ",csSubjectAlias='" + Esc(objCourseSubjectDO.csSubjectAlias) + "'" + ",csSubjectShortCut='" + Esc(objCourseSubjectDO.csSubjectShortCut) + "'" + ",csSubjectKey='" + Esc(objCourseSubjectDO.csSubjectKey) + "'" + ",csPlace='" + objCourseSubjectDO.csPlace.ToString() + "'" + ",csChanged='" + DateTime.Now.ToString() + "'";
            sql = sql + " where co_id='" + Esc(objCourseSubjectDO.co_id) + "'" + " and su_id='" + Esc(objCourseSubjectDO.su_id) + "'";
            return base.Update(sql, true);
        }

        /// <summary>
        /// Keyed by su_id alone: every row with that su_id, in any course or year, receives the
        /// same values, co_id and cs_id included.
        /// </summary>
        public int UpdateBySubjectID(CourseSubjectDO objCourseSubjectDO)
        {
            string sql = "update CourseSubject set co_id='" + Esc(objCourseSubjectDO.co_id) + "'" + ",cs_id='" + Esc(objCourseSubjectDO.cs_id) + "'" + ",ma_id='" + Esc(objCourseSubjectDO.ma_id) + "'" + ",te_id='" + Esc(objCourseSubjectDO.te_id) + "'" + ",csExam='" + Esc(objCourseSubjectDO.csExam) + "'" + ",csReport='" + Esc(objCourseSubjectDO.csReport) + "'" + ",csElective='" + Esc(objCourseSubjectDO.csElective) + "'" + ",csActive='" + Esc(objCourseSubjectDO.csActive) + "'" + ",csSubjectAlias='" + Esc(objCourseSubjectDO.csSubjectAlias) + "'" + ",csSubjectShortCut='" + Esc(objCourseSubjectDO.csSubjectShortCut) + "'" + ",csSubjectKey='" + Esc(objCourseSubjectDO.csSubjectKey) + "'" + ",csPlace='" + objCourseSubjectDO.csPlace.ToString() + "'" + ",csChanged='" + DateTime.Now.ToString() + "'";
            sql = sql + " where su_id='" + Esc(objCourseSubjectDO.su_id) + "'";
            return base.Update(sql, true);
        }

        /// <summary>
        /// Removes all rows of the course regardless of csActive; CourseDA.Delete calls this before
        /// deleting the Course row.
        /// </summary>
        public int DeleteByCourseID(string coid) => 
            base.Delete("delete from CourseSubject where co_id='" + Esc(coid) + "'");

        public int DeleteByCourseSubjectID(CourseSubjectDO objCourseSubjectDO) => 
            base.Delete("delete from CourseSubject where cs_id='" + Esc(objCourseSubjectDO.cs_id) + "'");

        /// <summary>
        /// Removes only rows whose csActive equals strActive.
        /// </summary>
        public int DeleteAllActive() => 
            base.DeleteAll("delete from CourseSubject where csActive='" + Esc(this.strActive) + "'");

        /// <summary>
        /// Insert appends its values in this same order.
        /// </summary>
        private string sFields = "cs_id,co_id,su_id,ma_id,te_id,csExam,csReport,csElective,csActive,csSubjectAlias,csSubjectShortCut,csSubjectKey,csPlace,csChanged";
        /// <summary>
        /// Read by name in both fill methods and returned as-is by SelectAll; keep it in step with
        /// sFields.
        /// </summary>
        private string sqlSelect = "select cs_id,co_id,su_id,ma_id,te_id,csExam,csReport,csElective,csActive,csSubjectAlias,csSubjectShortCut,csSubjectKey,csPlace,csChanged from CourseSubject";
    }
}

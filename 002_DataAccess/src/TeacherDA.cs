/*
 * Reads and writes teacher rows in the Teacher table, along with the teacher's course and subject
 * links in TeacherCourseSubject, on top of the shared DataAccessBase connection. Every query uses
 * positional "?" parameters built by CreateCommand, so values must be passed in placeholder order.
 * The strActive value given to the constructor filters the course and subject lookups, is stored
 * on each link row, and is read by SelectAllShort as a start year and a stop year. SelectByID
 * loads the teacher, then the courses, then the subjects per course. Insert and Update write the
 * Teacher row and then rewrite the links for non-admin teachers.
 */
using DataAccess.Base;
using DataObject;
using log4net;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq;

namespace DataAccess
{
    public class TeacherDA : DataAccessBase
    {
        private static readonly ILog log = LogManager.GetLogger("SC");
        private string strActive;
        /// <summary>
        /// Column list shared by SelectByID and Insert; Insert's values must follow this order
        /// exactly.
        /// </summary>
        private string sFields = "te_id,teAlias,teFirstName,teLastName,teGender,teTitle,teStreet,teCity,teZipCode,teMobile,tePhone,teEmail,teContract,tePassword,teStarting,teStopping,teBirth,teChanged";

        public TeacherDA(string sActive)
        {
            strActive = sActive;
        }

        /// <summary>
        /// OLE DB matches parameters by position, not by the "?" name, so the order of oValues must
        /// follow the placeholders in sSQL. A null value is sent as an empty string.
        /// </summary>
        private static OleDbCommand CreateCommand(string sSQL, params object[] oValues)
        {
            OleDbCommand OleDbComm = new OleDbCommand();
            OleDbComm.CommandType = CommandType.Text;
            OleDbComm.CommandText = sSQL;
            foreach (object oValue in oValues)
            {
                OleDbComm.Parameters.AddWithValue("?", oValue ?? string.Empty);
            }
            return OleDbComm;
        }

        /// <summary>
        /// Fills and returns the object passed in; if no row matches, it comes back unchanged.
        /// Courses must be loaded before subjects, because GetTeacherSubjects walks teCourses.
        /// </summary>
        public TeacherDO SelectByID(TeacherDO TeDo)
        {
            string sSQL = string.Format("select {0} from Teacher where te_id=?", sFields);
            OleDbDataReader OleDbReader = base.GetRecordSet(CreateCommand(sSQL, TeDo.te_id));
            while (OleDbReader.Read())
            {
                TeDo.te_id = TeDo.te_id;
                // Personal Data
                TeDo.teAlias = Convert.IsDBNull(OleDbReader["teAlias"]) ? string.Empty : Convert.ToString(OleDbReader["teAlias"]);
                TeDo.teFirstName = Convert.IsDBNull(OleDbReader["teFirstName"]) ? string.Empty : Convert.ToString(OleDbReader["teFirstName"]);
                TeDo.teLastName = Convert.IsDBNull(OleDbReader["teLastName"]) ? string.Empty : Convert.ToString(OleDbReader["teLastName"]);
                TeDo.teGender = Convert.IsDBNull(OleDbReader["teGender"]) ? string.Empty : Convert.ToString(OleDbReader["teGender"]);
                TeDo.teTitle = Convert.IsDBNull(OleDbReader["teTitle"]) ? string.Empty : Convert.ToString(OleDbReader["teTitle"]);
                TeDo.teStreet = Convert.IsDBNull(OleDbReader["teStreet"]) ? string.Empty : Convert.ToString(OleDbReader["teStreet"]);
                TeDo.teCity = Convert.IsDBNull(OleDbReader["teCity"]) ? string.Empty : Convert.ToString(OleDbReader["teCity"]);
                TeDo.teZipCode = Convert.IsDBNull(OleDbReader["teZipCode"]) ? string.Empty : Convert.ToString(OleDbReader["teZipCode"]);
                TeDo.teMobile = Convert.IsDBNull(OleDbReader["teMobile"]) ? string.Empty : Convert.ToString(OleDbReader["teMobile"]);
                TeDo.tePhone = Convert.IsDBNull(OleDbReader["tePhone"]) ? string.Empty : Convert.ToString(OleDbReader["tePhone"]);
                TeDo.teEmail = Convert.IsDBNull(OleDbReader["teEmail"]) ? string.Empty : Convert.ToString(OleDbReader["teEmail"]);
                TeDo.teContract = Convert.IsDBNull(OleDbReader["teContract"]) ? string.Empty : Convert.ToString(OleDbReader["teContract"]);
                // teActive comes from the constructor value, not from the row.
                TeDo.teActive = strActive;
                TeDo.tePassword = Convert.IsDBNull(OleDbReader["tePassword"]) ? string.Empty : Convert.ToString(OleDbReader["tePassword"]);
                // An empty start year becomes the current year and an empty stop year becomes the
                // next year; empty dates become now.
                TeDo.teStarting = Convert.IsDBNull(OleDbReader["teStarting"]) ? DateTime.Now.Year : Convert.ToInt16(OleDbReader["teStarting"]);
                TeDo.teStopping = Convert.IsDBNull(OleDbReader["teStopping"]) ? DateTime.Now.Year + 1 : Convert.ToInt16(OleDbReader["teStopping"]);
                TeDo.teBirth = Convert.IsDBNull(OleDbReader["teBirth"]) ? DateTime.Now : Convert.ToDateTime(OleDbReader["teBirth"]);
                TeDo.teChanged = Convert.IsDBNull(OleDbReader["teChanged"]) ? DateTime.Now : Convert.ToDateTime(OleDbReader["teChanged"]);

                GetTeacherCourses(TeDo);
                GetTeacherSubjects(TeDo);
            }
            OleDbReader.Close();
            return TeDo;
        }

        /// <summary>
        /// Returns true at the first hit: a direct TeacherCourseSubject row, then a course-subject
        /// entry for this teacher, then a course for this teacher.
        /// </summary>
        public bool IsUsed(string te_id)
        {
            string sSQL = "select top 1 te_id from TeacherCourseSubject where te_id=?";
            OleDbDataReader OleDbReader = base.GetRecordSet(CreateCommand(sSQL, te_id));
            TeacherDO TeDo = new TeacherDO();
            TeDo.te_id = string.Empty;
            while (OleDbReader.Read())
            {
                TeDo.te_id = Convert.ToString(OleDbReader["te_id"]);
            }
            OleDbReader.Close();
            if (TeDo.te_id.Length > 0)
            {
                return true;
            }
            CourseSubjectDA objCourseSubjectDA = new CourseSubjectDA(strActive);
            CourseSubjectDO objCourseSubjectDO = new CourseSubjectDO();
            objCourseSubjectDO.te_id = te_id;
            if (objCourseSubjectDA.SelectByTeacherID(objCourseSubjectDO.te_id).Count > 0)
            {
                return true;
            }
            CourseDA objCourseDA = new CourseDA(strActive);
            CourseDO objCourseDO = new CourseDO();
            objCourseDO.te_id = te_id;
            if (objCourseDA.SelectByTeacherID(objCourseDO).Count > 0)
            {
                return true;
            }
            return false;
        }

        public List<TeacherDO> SelectByCourseIDSubjectID(string co_id, string su_id)
        {
            string sFlds = "te_id, teFirstName, teLastName";
            // co_id fills the first placeholder and su_id the second.
            string sSQL = string.Format("select {0} from Teacher where te_id in (select te_id from TeacherCourseSubject where co_id=? and su_id=?)", sFlds);
            List<TeacherDO> teDOs = new List<TeacherDO>();
            OleDbCommand OleDbComm = CreateCommand(sSQL, co_id, su_id);
            OleDbDataReader OleDbReader = base.GetRecordSet(OleDbComm);
            while (OleDbReader.Read())
            {
                TeacherDO TeDo = new TeacherDO();
                TeDo.te_id = Convert.ToString(OleDbReader["te_id"]);
                TeDo.teFirstName = Convert.IsDBNull(OleDbReader["teFirstName"]) ? string.Empty : Convert.ToString(OleDbReader["teFirstName"]);
                TeDo.teLastName = Convert.IsDBNull(OleDbReader["teLastName"]) ? string.Empty : Convert.ToString(OleDbReader["teLastName"]);
                teDOs.Add(TeDo);
            }
            OleDbReader.Close();
            return teDOs;
        }

        public List<TeacherDO> SelectAllShort(bool bTeacherActive)
        {
            string sSQL = "select te_id, teAlias, teFirstName, teLastName, tePassword, teGender, teStarting, teStopping from Teacher" +
                          " order by teLastName, teFirstName";
            List<TeacherDO> teDOs = new List<TeacherDO>();
            OleDbCommand OleDbComm = new OleDbCommand();
            OleDbComm.CommandType = CommandType.Text;
            OleDbComm.CommandText = sSQL;
            OleDbDataReader OleDbReader = base.GetRecordSet(OleDbComm);
            while (OleDbReader.Read())
            {
                TeacherDO TeDo = new TeacherDO();
                TeDo.te_id = Convert.ToString(OleDbReader["te_id"]);
                TeDo.teAlias = Convert.IsDBNull(OleDbReader["teAlias"]) ? string.Empty : Convert.ToString(OleDbReader["teAlias"]);
                TeDo.teFirstName = Convert.IsDBNull(OleDbReader["teFirstName"]) ? string.Empty : Convert.ToString(OleDbReader["teFirstName"]);
                TeDo.teLastName = Convert.IsDBNull(OleDbReader["teLastName"]) ? string.Empty : Convert.ToString(OleDbReader["teLastName"]);
                TeDo.teGender = Convert.IsDBNull(OleDbReader["teGender"]) ? string.Empty : Convert.ToString(OleDbReader["teGender"]);
                TeDo.tePassword = Convert.IsDBNull(OleDbReader["tePassword"]) ? string.Empty : Convert.ToString(OleDbReader["tePassword"]);
                // Empty years become 0 here, so the active filter below drops rows whose stop year
                // is empty.
                TeDo.teStarting = Convert.IsDBNull(OleDbReader["teStarting"]) ? 0 : Convert.ToInt16(OleDbReader["teStarting"]);
                TeDo.teStopping = Convert.IsDBNull(OleDbReader["teStopping"]) ? 0 : Convert.ToInt16(OleDbReader["teStopping"]);
                teDOs.Add(TeDo);
            }
            OleDbReader.Close();
            if (bTeacherActive)
            {
                // strActive is read as two four-digit years at positions 0 and 5. "2023-2024"
                // gives 2023 and 2024, and a teacher with years 2020 to 2025 is kept because 2020
                // <= 2023 and 2025 >= 2024.
                int iStart = Convert.ToInt16(strActive.Substring(0, 4));
                int iStop = Convert.ToInt16(strActive.Substring(5, 4));
                teDOs = teDOs.Where(t => t.teStarting <= iStart && t.teStopping >= iStop).ToList();
            }
            return teDOs;
        }

        /// <summary>
        /// Every key of teCourses needs an entry in teSubjects, otherwise the lookup throws. The
        /// connection stays open across the inserts, and the total counts rows inserted, with 0 for
        /// each failed insert.
        /// </summary>
        private int InsertCoursesSubjects(TeacherDO TeDo)
        {
            int iInserted = 0;
            string sSQLInsert = "insert into TeacherCourseSubject (te_id,co_id,su_id,tcsActive,tcsChanged) values (?,?,?,?,?)";
            foreach (string co_id in TeDo.teCourses.Keys)
            {
                foreach (string su_id in TeDo.teSubjects[co_id].Keys)
                {
                    iInserted += base.ExecuteNoneQuery(CreateCommand(sSQLInsert, TeDo.te_id, co_id, su_id, strActive, DateTime.Now.ToString()), false);
                }
            }
            return iInserted;
        }

        private int UpdateCoursesSubjects(TeacherDO TeDo)
        {
            // Delete -> Insert -> New
            base.ExecuteNoneQuery(CreateCommand("delete from TeacherCourseSubject where te_id=? and tcsActive=?", TeDo.te_id, strActive), true); // Am Schuljahresende ist der Eintrag unter einem anderen Schuljahr !!
            return InsertCoursesSubjects(TeDo);
        }

        public void GetTeacherCourses(TeacherDO TeDo)
        {
            string sCourse = "select co_id, coAlias from Course " +
                             "where coActive=?";
            List<object> lstValues = new List<object> { strActive };
            // Admins get every course for strActive; other teachers only get courses linked to
            // them. The parameters are added in placeholder order: coActive, then tcsActive, then
            // te_id.
            if (!TeDo.IsAdmin())
            {
                sCourse += " and co_id in (select co_id from TeacherCourseSubject where tcsActive=? and te_id=?)";
                lstValues.Add(strActive);
                lstValues.Add(TeDo.te_id);
            }
            sCourse += " order by co_id";
            Dictionary<string, string> teCourses = new Dictionary<string, string>();
            OleDbCommand OleDbComm = CreateCommand(sCourse, lstValues.ToArray());
            OleDbDataReader OleDbReader = base.GetRecordSet(OleDbComm);
            while (OleDbReader.Read())
            {
                // Dictionary.Add throws if the same co_id comes back twice.
                teCourses.Add(Convert.ToString(OleDbReader["co_id"]), Convert.IsDBNull(OleDbReader["coAlias"]) ? string.Empty : Convert.ToString(OleDbReader["coAlias"]));
            }
            OleDbReader.Close();
            TeDo.teCourses = teCourses;
        }

        /// <summary>
        /// Requires teCourses to be loaded first. Each course gets an entry, even if it has no
        /// subjects, which InsertCoursesSubjects relies on.
        /// </summary>
        public void GetTeacherSubjects(TeacherDO tedo)
        {
            OleDbCommand OleDbComm = new OleDbCommand();
            OleDbComm.CommandType = CommandType.Text;
            string sSubject = string.Empty;
            Dictionary<string, Dictionary<string, string>> teSubjects = new Dictionary<string, Dictionary<string, string>>();
            foreach (string co_id in tedo.teCourses.Keys)
            {
                // The command is reused for each course, and the parameter count changes between 2
                // and 5, so the old parameters must be cleared first.
                OleDbComm.Parameters.Clear();
                sSubject = "select su_id, csSubjectAlias from CourseSubject" +
                           " where co_id=? and csActive=?";
                OleDbComm.Parameters.AddWithValue("?", co_id ?? string.Empty);
                OleDbComm.Parameters.AddWithValue("?", strActive ?? string.Empty);
                if (!tedo.IsAdmin())
                {
                    sSubject += " and su_id in (select su_id from TeacherCourseSubject where co_id=? and tcsActive=? and te_id=?)";
                    OleDbComm.Parameters.AddWithValue("?", co_id ?? string.Empty);
                    OleDbComm.Parameters.AddWithValue("?", strActive ?? string.Empty);
                    OleDbComm.Parameters.AddWithValue("?", tedo.te_id ?? string.Empty);
                }
                sSubject += " order by csSubjectAlias";
                Dictionary<string, string> subjects = new Dictionary<string, string>();
                OleDbComm.CommandText = sSubject;
                OleDbDataReader OleDbReader = base.GetRecordSet(OleDbComm);
                while (OleDbReader.Read())
                {
                    subjects.Add(Convert.ToString(OleDbReader["su_id"]), Convert.IsDBNull(OleDbReader["csSubjectAlias"]) ? string.Empty : Convert.ToString(OleDbReader["csSubjectAlias"]));
                }
                teSubjects.Add(co_id, subjects);
                OleDbReader.Close();
            }
            tedo.teSubjects = teSubjects;
        }

        public string GetNextID()
        {
            // Reads the highest te_id except '99999'. After the first call, LastID is cached and
            // only incremented.
            return GetNextID("select top 1 te_id from Teacher where te_id <>'99999' order by te_id desc", 1);
        }

        public int Insert(TeacherDO TeDo)
        {
            // The new ID is written into the object before the insert, so the caller sees it.
            TeDo.te_id = GetNextID();
            string sSQL = string.Format("insert into Teacher ({0}) values (?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?", sFields);
            sSQL += " ) ";
            OleDbCommand OleDbComm = CreateCommand(sSQL, TeDo.te_id, TeDo.teAlias, TeDo.teFirstName.Trim(), TeDo.teLastName.Trim(),
                     TeDo.teGender.Trim(), TeDo.teTitle, TeDo.teStreet, TeDo.teCity, TeDo.teZipCode, TeDo.teMobile, TeDo.tePhone, TeDo.teEmail,
                     TeDo.teContract, TeDo.tePassword, TeDo.teStarting, TeDo.teStopping, TeDo.teBirth.ToString(), TeDo.teChanged.ToString());
            // Links are written only when exactly one teacher row was inserted and the teacher is
            // not an admin. Otherwise 0 is returned, as it is on every other path.
            if (base.ExecuteNoneQuery(OleDbComm, false) == 1)
            {
                if (!TeDo.IsAdmin()) return InsertCoursesSubjects(TeDo);
            }
            return 0;
        }

        public int Update(TeacherDO TeDo)
        {
            string sSQL = "update Teacher set teAlias=?,teFirstName=?,teLastName=?" +
                          ",teGender=?,teTitle=?,teStreet=?,teCity=?,teZipCode=?,teMobile=?,tePhone=?,teEmail=?" +
                          ",teContract=?,tePassword=?,teStarting=?,teStopping=?,teBirth=?,teChanged=?";
            sSQL += " where te_id=?";
            // te_id comes last because the where placeholder follows all the set placeholders.
            OleDbCommand OleDbComm = CreateCommand(sSQL, TeDo.teAlias, TeDo.teFirstName.Trim(), TeDo.teLastName.Trim(),
                          TeDo.teGender.Trim(), TeDo.teTitle, TeDo.teStreet, TeDo.teCity, TeDo.teZipCode, TeDo.teMobile, TeDo.tePhone, TeDo.teEmail,
                          TeDo.teContract, TeDo.tePassword, TeDo.teStarting, TeDo.teStopping, TeDo.teBirth.ToString(), TeDo.teChanged.ToString(),
                          TeDo.te_id);
            // The row count of the teacher update is discarded; the method returns the number of
            // rewritten links, or 0 for admins.
            base.ExecuteNoneQuery(OleDbComm, true);
            if (!TeDo.IsAdmin())
            {
                return UpdateCoursesSubjects(TeDo);
            }
            return 0;
        }

        public int DeleteByID(TeacherDO TeDo)
        {
            // Deletes only the Teacher row; its TeacherCourseSubject links are not touched here.
            return base.ExecuteNoneQuery(CreateCommand("delete from Teacher where te_id=?", TeDo.te_id), true);
        }

        public void UpdateAll()
        {
            string sSQL = "select * from Teacher";
            OleDbCommand OleDbComm = new OleDbCommand();
            OleDbComm.CommandType = CommandType.Text;
            OleDbComm.CommandText = sSQL;
            List<OleDbCommand> lstSQL = new List<OleDbCommand>();
            OleDbDataReader OleDbReader = base.GetRecordSet(OleDbComm);
            while (OleDbReader.Read())
            {
                string te_id = Convert.ToString(OleDbReader["te_id"]);
                string sMobile = Convert.IsDBNull(OleDbReader["teMobile"]) ? string.Empty : Convert.ToString(OleDbReader["teMobile"]);
                // Spaces are removed, then each slash is padded, so "0123 / 45 67" becomes "0123 /
                // 4567".
                sMobile = sMobile.Replace(" ", "").Replace("/", " / ");
                string sPhone = Convert.IsDBNull(OleDbReader["tePhone"]) ? string.Empty : Convert.ToString(OleDbReader["tePhone"]);
                sPhone = sPhone.Replace(" ", "").Replace("/", " / ");
                OleDbCommand OleDbCommU = CreateCommand("update Teacher set teMobile=?,tePhone=? where te_id=?", sMobile, sPhone, te_id);
                lstSQL.Add(OleDbCommU);
            }
            OleDbReader.Close();
            // The updates run only after the reader is closed, since the reader was still using
            // the shared connection; each update closes the connection afterwards.
            foreach (OleDbCommand OleDbCommU in lstSQL)
            {
                base.ExecuteNoneQuery(OleDbCommU, true);
            }
        }
    }
}

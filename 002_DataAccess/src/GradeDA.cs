/*
 * Reads and writes rows of the Grade table as GradeDO objects. Each public method builds an SQL
 * string by concatenation, passing every value through SqlEscape or SqlInList, and hands it to one
 * of three fill helpers or to the base class's GetNextID, GetLastInserted, ExecuteScalar, Insert,
 * Update or Delete. The year string given to the constructor is kept in strActive; many queries
 * filter grActive by it, Insert uses it when grActive is empty, and both updates always write it.
 * Subject aliases reach GradeDO.Text in two ways: list queries wrap their select in sqlJoinSelect
 * and read csSubjectAlias, while the single-record helper makes a separate CourseSubjectDA lookup.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel; //Zauberklasse für Collections aller Art   
using System.Data.Common;
using System.Data.OleDb;
using System.Data; //Die ADO.NET Dienste



using DataAccess.Base;
using DataObject;
using DataObject.Base;



namespace DataAccess
{
    /// <summary>
    /// Business Logic Layer
    /// Klasse für den Data Access der für das Datenobjekt GradeDO
    /// </summary>
    /// <seealso cref="GradeDO"/>
    /// <seealso cref="DataAccessBase"/>
    public class GradeDA : DataAccessBase
    {
        /// <summary>
        /// Year value fixed at construction and never changed afterwards; it scopes the grActive
        /// filters, is written by Insert (when empty) and by both Update methods, and is passed on
        /// to CourseSubjectDA in GetNameOfSubject.
        /// </summary>
        private string  strActive;

        // Base sql select statement
        const string sqlSelect = "select gr_id,co_id,sg_id,st_id,su_id,grGrade,grMap,grDate,grActive,grChanged from Grade";

        // Zum Füllen der DTOs
        private List<GradeDO> FillListGradeDO(string sQuery)
        {
            // Runs sQuery through the base reader and turns every row into a GradeDO, in the order
            // the database returns them; with no rows the list is empty, not null. The query must
            // return all ten Grade columns by name.
            List<GradeDO> dtList = new List<GradeDO>();

            //1.) Command Objekt instanzieren
            OleDbCommand objDbCommand = new OleDbCommand();

            //2.) Eigenschaften setzen
            objDbCommand.CommandType = System.Data.CommandType.Text;
            objDbCommand.CommandText = sQuery;

            //3.) Command Objekt dem Basis Daten Access übergeben
            OleDbDataReader dr = GetRecordSet(objDbCommand);
            // One GradeDO is built per row; the reader is read forward only, so each column is
            // read while its row is current.
            while (dr.Read())
            {
                GradeDO gradeDO = new GradeDO();

                gradeDO.gr_id = Convert.ToString(dr["gr_id"]);
                gradeDO.co_id = Convert.ToString(dr["co_id"]);
                gradeDO.sg_id = Convert.ToString(dr["sg_id"]);
                gradeDO.st_id = Convert.ToString(dr["st_id"]);
                gradeDO.su_id = Convert.ToString(dr["su_id"]);
                // Nullable text columns become string.Empty rather than null, so callers can
                // compare grGrade, grMap and grActive without null checks.
                gradeDO.grGrade = Convert.IsDBNull(dr["grGrade"]) ? string.Empty : Convert.ToString(dr["grGrade"]);
                gradeDO.grMap = Convert.IsDBNull(dr["grMap"]) ? string.Empty : Convert.ToString(dr["grMap"]);
                gradeDO.grActive = Convert.IsDBNull(dr["grActive"]) ? string.Empty : Convert.ToString(dr["grActive"]);
                // A NULL date is replaced with the time of reading, so a record with no stored
                // date shows the moment it was loaded, and two reads can differ.
                gradeDO.grDate = Convert.IsDBNull(dr["grDate"]) ? DateTime.Now : Convert.ToDateTime(dr["grDate"]);
                gradeDO.grChanged = Convert.IsDBNull(dr["grChanged"]) ? DateTime.Now : Convert.ToDateTime(dr["grChanged"]);

                // This variant reads no subject alias, so Text is always empty here; use the
                // overload below when the query carries csSubjectAlias.
                gradeDO.Text = "";

                dtList.Add(gradeDO);
            }
            // The reader is closed only after the loop; an exception inside the loop leaves this
            // line unreached.
            dr.Close();

            return dtList;
        }
        /// <summary>
        /// The bool only picks this overload; its value is never read. The body reads
        /// csSubjectAlias, so the query must produce that column, which the sqlJoinSelect wrapper
        /// does. A NULL alias, as for a grade with no matching CourseSubject row, gives an empty
        /// Text.
        /// </summary>
        List<GradeDO> FillListGradeDO(string sQuery, bool bSubjectName)
        {
            List<GradeDO> dtList = new List<GradeDO>();

            //1.) Command Objekt instanzieren
            OleDbCommand objDbCommand = new OleDbCommand();

            //2.) Eigenschaften setzen
            objDbCommand.CommandType = System.Data.CommandType.Text;
            objDbCommand.CommandText = sQuery;

            //3.) Command Objekt dem Basis Daten Access übergeben
            OleDbDataReader dr = GetRecordSet(objDbCommand);
            while (dr.Read())
            {
                GradeDO gradeDO = new GradeDO();

                gradeDO.gr_id = Convert.ToString(dr["gr_id"]);
                gradeDO.co_id = Convert.ToString(dr["co_id"]);
                gradeDO.sg_id = Convert.ToString(dr["sg_id"]);
                gradeDO.st_id = Convert.ToString(dr["st_id"]);
                gradeDO.su_id = Convert.ToString(dr["su_id"]);
                gradeDO.grGrade = Convert.IsDBNull(dr["grGrade"]) ? string.Empty : Convert.ToString(dr["grGrade"]);
                gradeDO.grMap = Convert.IsDBNull(dr["grMap"]) ? string.Empty : Convert.ToString(dr["grMap"]);
                gradeDO.grActive = Convert.IsDBNull(dr["grActive"]) ? string.Empty : Convert.ToString(dr["grActive"]);
                gradeDO.grDate = Convert.IsDBNull(dr["grDate"]) ? DateTime.Now : Convert.ToDateTime(dr["grDate"]);
                gradeDO.grChanged = Convert.IsDBNull(dr["grChanged"]) ? DateTime.Now : Convert.ToDateTime(dr["grChanged"]);

                gradeDO.Text = Convert.IsDBNull(dr["csSubjectAlias"]) ? string.Empty : Convert.ToString(dr["csSubjectAlias"]);

                dtList.Add(gradeDO);
            }
            dr.Close();

            return dtList;
        }
        /// <summary>
        /// Reads only the first row of the result and returns null when there is none, so callers
        /// that want the newest of several matches must order the query themselves. With
        /// bSubjectName the alias comes from a separate CourseSubjectDA lookup instead of a join.
        /// </summary>
        GradeDO FillObjectGradeDO(string sQuery, bool bSubjectName = false)
        {
            GradeDO gradeDO = null;

            //1.) Command Objekt instanzieren
            OleDbCommand objDbCommand = new OleDbCommand();

            //2.) Eigenschaften setzen
            objDbCommand.CommandType = System.Data.CommandType.Text;
            objDbCommand.CommandText = sQuery;

            //3.) Command Objekt dem Basis Daten Access übergeben
            OleDbDataReader dr = GetRecordSet(objDbCommand);
            if (dr.Read())
            {
                gradeDO = new GradeDO();

                gradeDO.gr_id = Convert.ToString(dr["gr_id"]);
                gradeDO.co_id = Convert.ToString(dr["co_id"]);
                gradeDO.sg_id = Convert.ToString(dr["sg_id"]);
                gradeDO.st_id = Convert.ToString(dr["st_id"]);
                gradeDO.su_id = Convert.ToString(dr["su_id"]);
                gradeDO.grGrade = Convert.IsDBNull(dr["grGrade"]) ? string.Empty : Convert.ToString(dr["grGrade"]);
                gradeDO.grMap = Convert.IsDBNull(dr["grMap"]) ? string.Empty : Convert.ToString(dr["grMap"]);
                gradeDO.grActive = Convert.IsDBNull(dr["grActive"]) ? string.Empty : Convert.ToString(dr["grActive"]);
                gradeDO.grDate = Convert.IsDBNull(dr["grDate"]) ? DateTime.Now : Convert.ToDateTime(dr["grDate"]);
                gradeDO.grChanged = Convert.IsDBNull(dr["grChanged"]) ? DateTime.Now : Convert.ToDateTime(dr["grChanged"]);

                // The lookup runs while this reader is still open, because dr.Close comes after
                // the if block.
                gradeDO.Text = bSubjectName ? GetNameOfSubject(gradeDO) : "";
            }
            dr.Close();

            return gradeDO;
        }
        /// <summary>
        /// Fills a CourseSubjectDO with only the course and subject ids of the grade and asks
        /// CourseSubjectDA, built with the same year, for the matching record, returning its
        /// csSubjectAlias.
        /// </summary>
        string GetNameOfSubject(GradeDO objGradeDO)
        {
            CourseSubjectDO coursesubjectDO = new CourseSubjectDO();
            CourseSubjectDA coursesubjectDA = new CourseSubjectDA(strActive);

            coursesubjectDO.co_id = objGradeDO.co_id;
            coursesubjectDO.su_id = objGradeDO.su_id;

            return coursesubjectDA.SelectByCourseIDSubjectID4Tree(coursesubjectDO).csSubjectAlias;
        }

        // Hochkommas in SQL-Literalen maskieren
        private static string SqlEscape(string sValue)
        {
            // Doubles each single quote so the value can sit inside a '...' literal: O'Neil
            // becomes O''Neil. A null value stays null, and concatenating null into a string adds
            // nothing, so the literal becomes ''.
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        // Kommagetrennte Werteliste als maskierte SQL-Literale aufbauen
        private static string SqlInList(string sList)
        {
            // Turns a comma list into quoted SQL literals. For the input HJ, 'JN',"Zeugnis",, the
            // parts are trimmed, the empty ones are skipped, and the result is
            // 'HJ','JN','Zeugnis'. A null sList throws NullReferenceException at Split.
            List<string> items = new List<string>();
            foreach (string sPart in sList.Split(','))
            {
                string sItem = sPart.Trim();
                // Empty parts, from doubled or trailing commas, are dropped, so an input with
                // nothing but commas gives an empty string.
                if (sItem.Length == 0)
                {
                    continue;
                }
                // An item already wrapped in single quotes is unwrapped and its doubled quotes are
                // collapsed, so it is not quoted twice; the length check keeps a lone ' from being
                // stripped to nothing.
                if (sItem.Length >= 2 && sItem.StartsWith("'") && sItem.EndsWith("'"))
                {
                    sItem = sItem.Substring(1, sItem.Length - 2).Replace("''", "'");
                }
                else if (sItem.Length >= 2 && sItem.StartsWith("\"") && sItem.EndsWith("\""))
                {
                    // The same unwrapping for double-quoted items, so "A""B" becomes A"B before it
                    // is re-quoted as 'A"B'.
                    sItem = sItem.Substring(1, sItem.Length - 2).Replace("\"\"", "\"");
                }
                // Each item is escaped again and wrapped in single quotes, so 'O''Neil' comes out
                // as 'O''Neil' and not as 'O'Neil'.
                items.Add("'" + SqlEscape(sItem) + "'");
            }
            return string.Join(",", items);
        }

        // Joins
        private string sqlJoinSelect = "select G.*, csSubjectAlias from ({0}) as G left join CourseSubject as CS on (G.co_id = CS.co_id) and(G.su_id = CS.su_id)";

        /// <summary>
        /// sActive is stored unchecked; a null year makes every grActive filter compare against an
        /// empty literal ''.
        /// </summary>
        public GradeDA(string sActive)
        {
            strActive = sActive;
        }

        // ------------------------------------------------------------------------------------

        /// <summary>
        /// GetNextID
        /// <returns>Next Record ID - min 1</returns>
        /// </summary>
        public string GetNextID()
        {
            // The query returns the highest existing gr_id; the base helper derives the next id
            // from it, with 1 as the starting value it is given.
            return GetNextID("select top 1 gr_id from Grade order by gr_id desc", 1);
        }
        public DateTime GetLastInserted()
        {
            // Newest grChanged across the whole table, taken from the single top row of a
            // descending sort.
            return GetLastInserted("select top 1 grChanged from Grade order by grChanged desc");
        }
        public DateTime GetLastInsertedByCourseID(string coid)
        {
            // Same as GetLastInserted, limited to one course; no year filter is applied.
            return GetLastInserted("select top 1 grChanged from Grade where co_id='" + SqlEscape(coid) + "' order by grChanged desc");
        }

        /// <summary>
        /// Select 
        /// <param name="objGradeDO">Record with ID to search</param>
        /// <see cref="Insert"/>
        /// <see cref="Update"/>
        /// <see cref="Delete"/>
        /// <returns>Found record or null.</returns>
        /// <seealso cref="GradeDO"/>
        /// </summary>
        public GradeDO SelectByID(GradeDO objGradeDO)
        {
            // Looks up one grade by gr_id alone and returns null when it is missing; Text stays
            // empty because no subject flag is passed.
            string sqlSelectCommand = "select gr_id,co_id,sg_id,st_id,su_id,grGrade,grMap,grDate,grActive,grChanged from Grade";
            sqlSelectCommand += " where gr_id='" + SqlEscape(objGradeDO.gr_id) + "'";

            return FillObjectGradeDO(sqlSelectCommand);
        }
        public List<GradeDO> SelectByCourseIDMap(GradeDO objGradeDO)
        {
            string sqlSelectCommand = "select gr_id,co_id,sg_id,st_id,su_id,grGrade,grMap,grDate,grActive,grChanged from Grade";
            // Course and grading period only; grades from every year are returned, since strActive
            // is not used here.
            sqlSelectCommand += " where co_id='" + SqlEscape(objGradeDO.co_id) + "' and grMap='" + SqlEscape(objGradeDO.grMap) + "'";

            return FillListGradeDO(sqlSelectCommand);

        }
        public List<GradeDO> SelectByCourseIDSubjectIDMap(GradeDO objGradeDO, bool bSubjectName)
        {
            string sqlSelectCommand = "select gr_id,co_id,sg_id,st_id,su_id,grGrade,grMap,grDate,grActive,grChanged from Grade";
            sqlSelectCommand += " where co_id='" + SqlEscape(objGradeDO.co_id) + "' and su_id='" + SqlEscape(objGradeDO.su_id) + "' and grMap='" + SqlEscape(objGradeDO.grMap) + "'";

            // With the flag set, the whole select is nested as the derived table G in
            // sqlJoinSelect, and the list is filled through the overload that reads
            // csSubjectAlias.
            if (bSubjectName)
            {
                return FillListGradeDO(string.Format(sqlJoinSelect, sqlSelectCommand), true);
            }

            return FillListGradeDO(sqlSelectCommand);
        }
        public List<GradeDO> SelectByCourseIDSubjectID(GradeDO objGradeDO)
        {
            string sqlSelectCommand = "select gr_id,co_id,sg_id,st_id,su_id,grGrade,grMap,grDate,grActive,grChanged from Grade";
            // Unlike the Map variants, this one limits the result to the current year through
            // strActive.
            sqlSelectCommand += " where co_id='" + SqlEscape(objGradeDO.co_id) + "' and su_id='" + SqlEscape(objGradeDO.su_id) + "' and grActive='" + SqlEscape(strActive) + "'";

            return FillListGradeDO(sqlSelectCommand);
        }
        public List<GradeDO> SelectByCourseIDSubjectIDStudentID(GradeDO objGradeDO)
        {
            string sqlSelectCommand = "select gr_id,co_id,sg_id,st_id,su_id,grGrade,grMap,grDate,grActive,grChanged from Grade";
            // Narrows the previous query to one student; the result is still a list because a
            // student can hold several grades for a subject in a year.
            sqlSelectCommand += " where co_id='" + SqlEscape(objGradeDO.co_id) + "' and st_id = '" + SqlEscape(objGradeDO.st_id) + "' and su_id='" + SqlEscape(objGradeDO.su_id) + "' and grActive='" + SqlEscape(strActive) + "'";

            return FillListGradeDO(sqlSelectCommand);
        }
        public GradeDO SelectByObjectIDs(GradeDO objGradeDO)
        {
            // Has to only return on Record, except there is more than one same grade in grading period (e.g. with presentation)
            string sqlSelectCommand = "select gr_id,co_id,sg_id,st_id,su_id,grGrade,grMap,grDate,grActive,grChanged from Grade";
            sqlSelectCommand += " where st_id='" + SqlEscape(objGradeDO.st_id) + "' and co_id='" + SqlEscape(objGradeDO.co_id) + "' and su_id='" + SqlEscape(objGradeDO.su_id) + "'";
            // The descending sort on grChanged makes the single record that FillObjectGradeDO
            // keeps the most recently changed one when several match.
            sqlSelectCommand += " and grMap='" + SqlEscape(objGradeDO.grMap) + "' order by grChanged desc";

            GradeDO gradeDO = FillObjectGradeDO(sqlSelectCommand);
            // With no match, the caller's own object comes back modified rather than null: gr_id
            // is cleared and grGrade is set to "-", and its other fields are kept.
            if (gradeDO == null)
            {
                objGradeDO.gr_id = "";
                objGradeDO.grGrade = "-";
                return objGradeDO;
            }
            return gradeDO;
        }
        public bool CheckForExam(GradeDO objGradeDO)
        {
            // count(grGrade) counts only non-NULL grades for the student, subject and grading
            // period, across every course and year; the method returns true for any count above
            // zero.
            string sqlSelectCommand = "select count(grGrade) from Grade";
            sqlSelectCommand += " where st_id='" + SqlEscape(objGradeDO.st_id) + "' and su_id='" + SqlEscape(objGradeDO.su_id) + "' and grMap='" + SqlEscape(objGradeDO.grMap) + "'";

            //1.) Command Objekt instanzieren
            OleDbCommand objDbCommand = new OleDbCommand();

            //2.) Eigenschaften setzen
            objDbCommand.CommandType = System.Data.CommandType.Text;
            objDbCommand.CommandText = sqlSelectCommand;
            return ((int)ExecuteScalar(objDbCommand) != 0);
        }
        public int CheckCourseForExam(GradeDO objGradeDO)
        {
            string sqlSelectCommand = "select count(csExam) from CourseSubject";
            // Counts the subjects in the course whose csExam is 'A' and returns that number as it
            // is, 0 when there are none.
            sqlSelectCommand += " where co_id='" + SqlEscape(objGradeDO.co_id) + "' and csExam='A'";

            //1.) Command Objekt instanzieren
            OleDbCommand objDbCommand = new OleDbCommand();

            //2.) Eigenschaften setzen
            objDbCommand.CommandType = System.Data.CommandType.Text;
            objDbCommand.CommandText = sqlSelectCommand;
            return (int)ExecuteScalar(objDbCommand);
        }
        /// <param name="objGradeDO">Found Record</param>
        /// <returns>All Grades for certificates in course and selected grading period</returns>
        public List<GradeDO> SelectCertificateGradesWithExam(GradeDO objGradeDO, bool bSubjectName)
        {
            // Besprechungen zuerst
            List<GradeDO> grades = null;

            string sqlSelectCommand = "select gr_id,co_id,sg_id,st_id,su_id,grGrade,grMap,grDate,grActive,grChanged from Grade";
            // The first pass takes subjects of the course with csReport='Z' and csExam='A', so
            // their grades come first in the returned list.
            sqlSelectCommand += " where co_id='" + SqlEscape(objGradeDO.co_id) + "' and su_id in (select su_id from CourseSubject where co_id='" + SqlEscape(objGradeDO.co_id) + "' and csReport='Z' and csExam='A') and grMap='" + SqlEscape(objGradeDO.grMap) + "'";

            if (bSubjectName)
            {
                grades = FillListGradeDO(string.Format(sqlJoinSelect, sqlSelectCommand), true);
            }
            else
            {
                grades = FillListGradeDO(sqlSelectCommand);
            }
            // Auf Zensuren filtern
            sqlSelectCommand = "select gr_id,co_id,sg_id,st_id,su_id,grGrade,grMap,grDate,grActive,grChanged from Grade";
            // The second pass takes the remaining report subjects. A csExam that is NULL fails
            // both = 'A' and <> 'A', so grades of such subjects appear in neither pass.
            sqlSelectCommand += " where co_id='" + SqlEscape(objGradeDO.co_id) + "' and su_id in (select su_id from CourseSubject where co_id='" + SqlEscape(objGradeDO.co_id) + "' and csReport='Z' and csExam<>'A') and grMap='" + SqlEscape(objGradeDO.grMap) + "'";

            if (bSubjectName)
            {
                grades.AddRange(FillListGradeDO(string.Format(sqlJoinSelect, sqlSelectCommand), true));
            }
            else
            {
                grades.AddRange(FillListGradeDO(sqlSelectCommand));
            }
            // The result is exam-subject grades followed by the other report grades; inside each
            // block there is no ORDER BY, so the row order is whatever the database returns.
            return grades;
        }
        public List<GradeDO> SelectCertificateGrades(GradeDO objGradeDO, bool bSubjectName)
        {
            // -------------------------------------------
            // States that all subjects have a grade even
            // teacher forgets to enter
            // -------------------------------------------
            string sqlSelectCommand = sqlSelect;

            // With this sg_id the filter is course and sg_id and ignores grMap; any other sg_id
            // filters by course and grading period. Neither branch filters by year.
            if (objGradeDO.sg_id == "99999") // SJ or JN - Both use the same values, 99999 identifys SJ
            {
                sqlSelectCommand += " where co_id='" + SqlEscape(objGradeDO.co_id) + "' and sg_id='" + SqlEscape(objGradeDO.sg_id) + "'";
            }
            else
            {
                sqlSelectCommand += " where co_id='" + SqlEscape(objGradeDO.co_id) + "' and grMap='" + SqlEscape(objGradeDO.grMap) + "'";
            }

            if (bSubjectName)
            {
                // Same join wrapper as the other list queries, so Text carries each subject's
                // csSubjectAlias.
                return FillListGradeDO(string.Format(sqlJoinSelect, sqlSelectCommand), true);
            }
            return FillListGradeDO(sqlSelectCommand);
        }
        public List<GradeDO> SelectZeugnisGradesByCourseID(GradeDO objGradeDO)
        {
            string sqlSelectCommand = "select gr_id,co_id,sg_id,st_id,su_id,grGrade,grMap,grDate,grActive,grChanged from Grade";
            // The grading period is fixed to the literal 'Zeugnis' and the subject alias is always
            // joined; there is no year filter, unlike the by-subject variant below.
            sqlSelectCommand += " where co_id='" + SqlEscape(objGradeDO.co_id) + "' and grMap='Zeugnis'";

            return FillListGradeDO(string.Format(sqlJoinSelect, sqlSelectCommand), true);
        }
        /// <param name="objGradeDO">Found Record</param>
        /// <returns>All Grades for Zeugnis for subject (id) wir course (id) and year</returns>
        public List<GradeDO> SelectZeugnisGradesBySubjectIDCourseID(GradeDO objGradeDO)
        {
            string sqlSelectCommand = "select gr_id,co_id,sg_id,st_id,su_id,grGrade,grMap,grDate,grActive,grChanged from Grade";
            // Adds subject and current-year filters to the fixed 'Zeugnis' period.
            sqlSelectCommand += " where su_id='" + SqlEscape(objGradeDO.su_id) + "' and co_id='" + SqlEscape(objGradeDO.co_id) + "' and grMap='Zeugnis' and grActive='" + SqlEscape(strActive) + "'";

            return FillListGradeDO(string.Format(sqlJoinSelect, sqlSelectCommand), true);
        }
        public List<GradeDO> SelectJNGradesOfSubjectInCourse(GradeDO objGradeDO)
        {
            string sqlSelectCommand = "select gr_id,co_id,sg_id,st_id,su_id,grGrade,grMap,grDate,grActive,grChanged from Grade";
            sqlSelectCommand += " where su_id='" + SqlEscape(objGradeDO.su_id) + "' and co_id='" + SqlEscape(objGradeDO.co_id) + "' and grMap='JN' and grActive='" + SqlEscape(strActive) + "'";

            return FillListGradeDO(string.Format(sqlJoinSelect, sqlSelectCommand), true);
        }
        public List<GradeDO> SelectHJGradesOfSubjectInCourse(GradeDO objGradeDO)
        {
            string sqlSelectCommand = "select gr_id,co_id,sg_id,st_id,su_id,grGrade,grMap,grDate,grActive,grChanged from Grade";
            sqlSelectCommand += " where su_id='" + SqlEscape(objGradeDO.su_id) + "' and co_id='" + SqlEscape(objGradeDO.co_id) + "' and grMap='HJ' and grActive='" + SqlEscape(strActive) + "'";

            return FillListGradeDO(string.Format(sqlJoinSelect, sqlSelectCommand), true);
        }
        /// <param name="sMap">Grading period</param>
        /// <returns>All Grades for certificates in active year and grading period</returns>
        public List<GradeDO> SelectByCertificateMap(string sMap)
        {
            string sqlSelectCommand = "select gr_id,co_id,sg_id,st_id,su_id,grGrade,grMap,grDate,grActive,grChanged from Grade";
            // The subquery checks csReport='Z' over CourseSubject rows of every course, so a
            // subject counts as soon as any course reports it.
            sqlSelectCommand += " where su_id in (select su_id from CourseSubject where csReport='Z') and grMap='" + SqlEscape(sMap) + "' and grActive='" + SqlEscape(strActive) + "'";

            return FillListGradeDO(sqlSelectCommand);
        }
        /// <param name="st_id">Student ID</param>
        /// <returns>All Grades for student in selected year and grading period</returns>
        public List<GradeDO> SelectByStudentIDYearMap(string st_id, string sYear, string sMap)
        {
            string sqlSelectCommand = "select gr_id,co_id,sg_id,st_id,su_id,grGrade,grMap,grDate,grActive,grChanged from Grade";
            // Both the year and the period come from the arguments here, not from strActive, and
            // the result carries subject aliases.
            sqlSelectCommand += " where st_id='" + SqlEscape(st_id) + "' and grActive='" + SqlEscape(sYear) + "' and grMap='" + SqlEscape(sMap) + "'";

            return FillListGradeDO(string.Format(sqlJoinSelect, sqlSelectCommand), true);
        }
        public List<GradeDO> SelectByStudentIDYear(string st_id, string sYear)
        {
            string sqlSelectCommand = "select gr_id,co_id,sg_id,st_id,su_id,grGrade,grMap,grDate,grActive,grChanged from Grade";
            sqlSelectCommand += " where st_id='" + SqlEscape(st_id) + "' and grActive='" + SqlEscape(sYear) + "'";

            return FillListGradeDO(sqlSelectCommand);
        }
        public List<GradeDO> SelectByStudentID(string st_id)
        {
            string sqlSelectCommand = "select gr_id,co_id,sg_id,st_id,su_id,grGrade,grMap,grDate,grActive,grChanged from Grade";
            // Current year only, sorted by gr_id; that sort is textual or numeric depending on the
            // column type.
            sqlSelectCommand += " where st_id='" + SqlEscape(st_id) + "' and grActive='" + SqlEscape(strActive) + "' order by gr_id";

            return FillListGradeDO(sqlSelectCommand);
        }
        /// <param name="objGradeDO">Found Record</param>
        /// <returns>All Grades with given subject grade id</returns>
        public List<GradeDO> SelectBySubjectGradeID(GradeDO objGradeDO)
        {
            string sqlSelectCommand = "select gr_id,co_id,sg_id,st_id,su_id,grGrade,grMap,grDate,grActive,grChanged from Grade";
            // All grades that share one subject-grade id in the current year.
            sqlSelectCommand += " where sg_id='" + SqlEscape(objGradeDO.sg_id) + "' and grActive='" + SqlEscape(strActive) + "'";

            return FillListGradeDO(sqlSelectCommand);
        }
        /// <param name="sActiveYear">Year</param>
        /// <returns>All Grades in active year</returns>
        public List<GradeDO> SelectByActiveYear(string sActiveYear)
        {
            string sqlSelectCommand = "select gr_id,co_id,sg_id,st_id,su_id,grGrade,grMap,grDate,grActive,grChanged from Grade";
            // The year comes from the argument, so other years can be read without building a new
            // GradeDA.
            sqlSelectCommand += " where grActive='" + SqlEscape(sActiveYear) + "'";

            return FillListGradeDO(sqlSelectCommand);
        }
        public List<GradeDO> SelectByMapsCourses(string lstMap, string lstCourse)
        {
            // Removes one trailing comma from the course list; SqlInList would drop the empty item
            // anyway, so this changes nothing for lists with no trailing comma.
            if (lstCourse.EndsWith(","))
            {
                lstCourse = lstCourse.Remove(lstCourse.Length - 1, 1);
            }
            string sqlSelectCommand = "select gr_id,co_id,sg_id,st_id,su_id,grGrade,grMap,grDate,grActive,grChanged from Grade";
            // Both lists go through SqlInList, so items may arrive bare or already quoted. An
            // empty list gives an empty in ( ) clause.
            sqlSelectCommand += " where grMap in (" + SqlInList(lstMap) + ") and co_id in (" + SqlInList(lstCourse) + ")";

            // No year filter is applied; the rows are limited only by the given periods and
            // courses, and the subject alias is joined.
            return FillListGradeDO(string.Format(sqlJoinSelect, sqlSelectCommand), true);
        }
        /// <summary>
        /// Insert Datensatzzeile
        /// <see cref="Select"/>
        /// <see cref="Update"/>
        /// <see cref="Delete"/>
        /// <seealso cref="GradeDO"/>
        /// </summary>
        public int Insert(GradeDO objGradeDO)
        {
            // The new gr_id is written back into the caller's object before the insert, so the
            // caller can read the assigned id afterwards.
            string sqlInsertCommand;
            objGradeDO.gr_id = GetNextID();

            //----------------------------------------------------
            if (string.IsNullOrEmpty(objGradeDO.grActive))
            {
                // An empty or null grActive falls back to the year given to the constructor; a
                // caller-set year is kept.
                objGradeDO.grActive = strActive;
            }

            sqlInsertCommand = "insert into Grade (gr_id,co_id,sg_id,st_id,su_id,grGrade,grMap,grActive,grDate,grChanged) values ( ";
            sqlInsertCommand += "'" + SqlEscape(objGradeDO.gr_id) + "',";
            sqlInsertCommand += "'" + SqlEscape(objGradeDO.co_id) + "',";
            sqlInsertCommand += "'" + SqlEscape(objGradeDO.sg_id) + "',";
            sqlInsertCommand += "'" + SqlEscape(objGradeDO.st_id) + "',";
            sqlInsertCommand += "'" + SqlEscape(objGradeDO.su_id) + "',";
            sqlInsertCommand += "'" + SqlEscape(objGradeDO.grGrade) + "',";
            sqlInsertCommand += "'" + SqlEscape(objGradeDO.grMap) + "',";
            sqlInsertCommand += "'" + SqlEscape(objGradeDO.grActive) + "',";
            // Dates go in as quoted DateTime.ToString() output, which follows the current
            // culture's date format, and they do not pass through SqlEscape.
            sqlInsertCommand += "'" + objGradeDO.grDate.ToString() + "',";
            sqlInsertCommand += "'" + objGradeDO.grChanged.ToString() + "'";
            sqlInsertCommand += " ) ";

            return Insert(sqlInsertCommand);
        }

        /// <summary>
        /// Update Datensatzzeile
        /// <see cref="Select"/>
        /// <see cref="Insert"/>
        /// <see cref="Delete"/>
        /// <returns>Anzahl der upgedateten Datensätze</returns>
        /// <seealso cref="GradeDO"/>
        /// </summary>
        public int UpdateByObjectIDs(GradeDO objGradeDO) // Update Record
        {
            // grActive is always overwritten with strActive, so an update also moves the record
            // into the current year.
            objGradeDO.grActive = strActive;

            string sqlUpdateCommand = "update Grade set grGrade='" + SqlEscape(objGradeDO.grGrade) + "',grMap='" + SqlEscape(objGradeDO.grMap) + "',grActive='" + SqlEscape(objGradeDO.grActive) + "',grDate='" + objGradeDO.grDate.ToString() + "',grChanged='" + objGradeDO.grChanged.ToString() + "'";
            // The WHERE uses course, subject-grade, student and subject ids but not gr_id or
            // grMap, so every matching row gets the new grade and period; the return value is the
            // count that Update reports.
            sqlUpdateCommand += " where co_id='" + SqlEscape(objGradeDO.co_id) + "'";
            sqlUpdateCommand += " and sg_id='" + SqlEscape(objGradeDO.sg_id) + "'";
            sqlUpdateCommand += " and st_id='" + SqlEscape(objGradeDO.st_id) + "'";
            sqlUpdateCommand += " and su_id='" + SqlEscape(objGradeDO.su_id) + "'";

            return Update(sqlUpdateCommand, true);
        }
        public int UpdateByGradeID(GradeDO objGradeDO) // Update Record
        {
            objGradeDO.grActive = strActive;

            string sqlUpdateCommand = "update Grade set grGrade='" + SqlEscape(objGradeDO.grGrade) + "',grMap='" + SqlEscape(objGradeDO.grMap) + "',grActive='" + SqlEscape(objGradeDO.grActive) + "',grDate='" + objGradeDO.grDate.ToString() + "',grChanged='" + objGradeDO.grChanged.ToString() + "'";
            // Same SET list as above, limited to one record by gr_id.
            sqlUpdateCommand += " where gr_id='" + SqlEscape(objGradeDO.gr_id) + "'";

            return Update(sqlUpdateCommand, true);
        }

        /// <summary>
        /// Delete Datensatzzeile
        /// <see cref="Select"/>
        /// <see cref="Insert"/>
        /// <see cref="Update"/>
        /// <returns>Anzahl der gelöschten Datensätze</returns>
        /// <seealso cref="GradeDO"/>
        /// </summary>
        public int DeleteBySubjectGradeID(GradeDO objGradeDO) // Delete Record
        {
            // Removes every grade sharing the sg_id, in every year, since no grActive filter is
            // applied.
            string sqlDeleteCommand = "delete from Grade where sg_id='" + SqlEscape(objGradeDO.sg_id) + "'";

            return Delete(sqlDeleteCommand);
        }
        public int DeleteByGradeID(GradeDO objGradeDO) // Delete Record
        {
            // Removes at most the records with this gr_id; the count returned comes from the base
            // Delete.
            string sqlDeleteCommand = "delete from Grade where gr_id='" + SqlEscape(objGradeDO.gr_id) + "'";

            return Delete(sqlDeleteCommand);
        }
    } // Ende Klasse GradeDA
} // End Namespace DataAccess

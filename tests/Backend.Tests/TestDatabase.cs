/*
 * Gives each test a database of its own in a temporary file built from schema.sql, plus static
 * helpers that insert courses, subjects, students, grades and teachers through their business
 * objects. xUnit creates a new test class instance for each test and disposes it afterwards, so
 * every test starts from the bare schema and leaves no file behind. The static helpers take no
 * database argument, so they depend on the connection the constructor's DataBaseBO sets up.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BusinessObject;
using DataObject;

namespace Backend.Tests
{
    /// <summary>
    /// A new school database for each test, made from 002_DataAccess/schema.sql and opened as a front end does.
    /// </summary>
    public abstract class TestDatabase : IDisposable
    {
        public const string Provider = "Microsoft.ACE.OLEDB.12.0";
        /// <summary>
        /// The school year every business object in the tests is bound to, and the default year of
        /// the helpers.
        /// </summary>
        public const string Active = "2025-2026";

        protected readonly string sFile;
        protected readonly DataBaseBO objDataBaseBO;

        protected TestDatabase()
        {
            // A GUID in the file name keeps test files apart, so two tests never open the same
            // database.
            sFile = Path.Combine(Path.GetTempPath(), "backend-test-" + Guid.NewGuid().ToString("N") + ".accdb");
            File.WriteAllBytes(sFile, new byte[0]);
            objDataBaseBO = new DataBaseBO(Provider, sFile, "");
            // Statements are split at every semicolon and blank pieces, such as the one after the
            // last statement, are skipped, so the schema may hold semicolons only between
            // statements.
            foreach (string sStatement in File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "schema.sql")).Split(';'))
            {
                if (sStatement.Trim().Length > 0) objDataBaseBO.ExecuteNoneQuery(sStatement);
            }
        }

        /// <summary>
        /// Inserts a course for sActive with fixed filler fields, a two-year duration and a name
        /// built from the alias; callers read co_id from the returned object.
        /// </summary>
        protected static CourseDO NewCourse(string sAlias, string sEducation = "BF", short iEduStart = 2025, string sActive = Active, string te_id = "")
        {
            CourseDO objCourseDO = new CourseDO
            {
                te_id = te_id, coEducation = sEducation, coEduStart = iEduStart, coEduDescription = "", coEduDuration = 2,
                coActive = sActive, coName = "Kurs " + sAlias, coAlias = sAlias, coRoom = ""
            };
            new CourseBO(sActive).Insert(objCourseDO);
            return objCourseDO;
        }

        /// <summary>
        /// Inserts a subject into a course; the short cut is the alias's first letter, so the alias
        /// must not be empty, and a non-empty su_id puts an existing subject into another course.
        /// </summary>
        protected static CourseSubjectDO NewSubject(string co_id, string sAlias, int iPlace = 1, string sReport = "Z", string sElective = "",
            string sExam = "", string te_id = "", string sActive = Active, string su_id = "")
        {
            CourseSubjectDO objCourseSubjectDO = new CourseSubjectDO
            {
                co_id = co_id, su_id = su_id, ma_id = "", te_id = te_id, csExam = sExam, csReport = sReport, csElective = sElective,
                csActive = sActive, csSubjectAlias = sAlias, csSubjectShortCut = sAlias.Substring(0, 1), csSubjectKey = "", csPlace = iPlace
            };
            new CourseSubjectBO(sActive).Insert(objCourseSubjectDO);
            return objCourseSubjectDO;
        }

        /// <summary>
        /// Inserts a student into the Active year with fixed first name, gender and birth date;
        /// subjects are keyed by alias, so two with one alias throw, and the course id goes in
        /// through Tag.
        /// </summary>
        protected static StudentDO NewStudent(string sLastName, string co_id, params CourseSubjectDO[] objSubjects)
        {
            StudentDO objStudentDO = new StudentDO
            {
                stGender = "w", stFirstName = "Anna", stLastName = sLastName, stEntering = Active, stBirth = new DateTime(2008, 4, 1),
                stSubjects = new Dictionary<string, CourseSubjectDO>()
            };
            foreach (CourseSubjectDO objSubject in objSubjects) objStudentDO.stSubjects.Add(objSubject.csSubjectAlias, objSubject);
            objStudentDO.Tag = co_id;
            new StudentBO(Active).Insert(objStudentDO);
            return objStudentDO;
        }

        /// <summary>
        /// Inserts a grade for the subject's course and subject; the change time falls back to a
        /// fixed value when dChanged is null.
        /// </summary>
        protected static GradeDO NewGrade(string st_id, CourseSubjectDO objSubject, string sMap, string sGrade, string sg_id = "100000",
            string sActive = Active, DateTime? dChanged = null)
        {
            GradeDO objGradeDO = new GradeDO
            {
                co_id = objSubject.co_id, sg_id = sg_id, st_id = st_id, su_id = objSubject.su_id, grGrade = sGrade, grMap = sMap,
                grActive = sActive, grDate = new DateTime(2026, 1, 20), grChanged = dChanged ?? new DateTime(2026, 1, 20, 8, 0, 0)
            };
            new GradeBO(sActive).Insert(objGradeDO);
            return objGradeDO;
        }

        /// <summary>
        /// Inserts a teacher for the Active year with a fixed first name, gender and birth date,
        /// working from iStarting to iStopping.
        /// </summary>
        protected static TeacherDO NewTeacher(string sLastName, string sContract = "", int iStarting = 2020, int iStopping = 2030)
        {
            TeacherDO objTeacherDO = new TeacherDO
            {
                teFirstName = "Eva", teLastName = sLastName, teGender = "w", teContract = sContract,
                teStarting = iStarting, teStopping = iStopping, teBirth = new DateTime(1980, 1, 2)
            };
            new TeacherBO(Active).Insert(objTeacherDO);
            return objTeacherDO;
        }

        public void Dispose()
        {
            // Clears the connection string before deleting the file that backs this test's
            // database.
            objDataBaseBO.ConnectionString = null;
            File.Delete(sFile);
        }
    }
}

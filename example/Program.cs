/*
 * Creates or reopens a school database file and fills one school year through the BO classes when
 * that year is missing. It then prints the year's course, students, grades and averages. Main
 * checks the connection and runs schema.sql only on a file it has just created. It calls
 * FillSchoolYear only when no year named sActive is found, so a second run reuses the stored data.
 * FillSchoolYear inserts parents before children (year, teacher, course, course subjects, grade
 * columns, then students and grades), and each step reads ids off objects given to an earlier
 * Insert.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BusinessObject;
using DataObject;

namespace Example
{
    /// <summary>
    /// Plays the front end that calls Back end: makes a school database, fills one school year
    /// through the BO classes and prints what it reads back.
    /// </summary>
    internal static class Program
    {
        private const string sActive = "2025-2026";

        private static int Main(string[] args)
        {
            // With no argument the database is school.accdb in the working directory; the path is
            // made absolute, so the messages show the full file name.
            string sFile = Path.GetFullPath(args.Length > 0 ? args[0] : "school.accdb");

            bool bNew = !File.Exists(sFile);
            if (bNew) File.WriteAllBytes(sFile, new byte[0]); // the OLE DB stand-in takes an empty file as an empty database

            DataBaseBO objDataBaseBO = new DataBaseBO("Microsoft.ACE.OLEDB.12.0", sFile, "");
            if (!objDataBaseBO.CheckDBConnection())
            {
                // Only a file this run created is deleted, so a database that existed before is
                // left in place when it cannot be opened.
                if (bNew) File.Delete(sFile);
                Console.WriteLine("Can't open the database " + sFile);
                return 1;
            }

            if (bNew)
            {
                // schema.sql is read from the program's own directory, not the working directory,
                // and split at every semicolon, so no statement in it may itself contain one;
                // blank pieces, such as the text after the last semicolon, are skipped.
                foreach (string sStatement in File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "schema.sql")).Split(';'))
                {
                    if (sStatement.Trim().Length > 0) objDataBaseBO.ExecuteNoneQuery(sStatement);
                }
                Console.WriteLine("Made the database " + sFile + " from schema.sql");
            }

            // An ay_id that is null or empty is taken to mean no year of that name exists, which
            // is the only case that runs FillSchoolYear, so a filled database is not filled twice.
            if (string.IsNullOrEmpty(new ActiveYearBO().SelectByName(new ActiveYearDO { ayName = sActive }).ay_id))
            {
                FillSchoolYear();
                Console.WriteLine("Filled the school year " + sActive);
            }

            // BF1 is the alias FillSchoolYear gives its course, so this finds the course whether
            // it was filled on this run or an earlier one.
            CourseDO objCourseDO = new CourseBO(sActive).SelectByAlias(new CourseDO { coAlias = "BF1" });
            Console.WriteLine("Course " + objCourseDO.coName + " (" + objCourseDO.co_id + ")");
            GradeBO objGradeBO = new GradeBO(sActive);
            CertificateBO objCertificateBO = new CertificateBO(sActive);
            foreach (StudentDO objStudentDO in new StudentBO(sActive).SelectByCourseID(objCourseDO.co_id))
            {
                Console.WriteLine("  " + objStudentDO.stFullName + " (" + objStudentDO.st_id + "), course " + objStudentDO.stCourse);
                foreach (GradeDO objGradeDO in objGradeBO.SelectByStudentIDYearMap(objStudentDO.st_id, sActive, "Zeugnis"))
                {
                    Console.WriteLine("    " + objGradeDO.Text + ": " + objGradeDO.grGrade);
                }
                // csElective is empty like every subject FillSchoolYear creates; the average
                // returned is then put into words by GetGradeNotation.
                double dAverage = objCertificateBO.SelectAverageByStudentIDCourseID(
                    new CertificateDO { st_id = objStudentDO.st_id, co_id = objCourseDO.co_id, csElective = "" }, false);
                Console.WriteLine("    average " + dAverage + ": " + objCertificateBO.GetGradeNotation(dAverage));
            }
            return 0;
        }

        private static void FillSchoolYear()
        {
            new ActiveYearBO().Insert(new ActiveYearDO
            {
                te_id = "", ayName = sActive, ayComplete = "None",
                ayStart = new DateTime(2025, 8, 1), ayEnd = new DateTime(2026, 7, 31)
            });

            TeacherDO objTeacherDO = new TeacherDO
            {
                teAlias = "MUE", teFirstName = "Eva", teLastName = "Müller", teGender = "w",
                teStarting = 2020, teStopping = 2030, teBirth = new DateTime(1980, 5, 17), teChanged = DateTime.Now
            };
            // The course is built only after this Insert, so it reads te_id as the teacher object
            // holds it once Insert has returned.
            new TeacherBO(sActive).Insert(objTeacherDO);

            CourseDO objCourseDO = new CourseDO
            {
                te_id = objTeacherDO.te_id, coEducation = "BF", coEduStart = 2025, coEduDescription = "Berufsfachschule",
                coEduDuration = 2, coActive = sActive, coName = "Berufsfachschule 1", coAlias = "BF1", coRoom = "101"
            };
            new CourseBO(sActive).Insert(objCourseDO);

            CourseSubjectBO objCourseSubjectBO = new CourseSubjectBO(sActive);
            Dictionary<string, CourseSubjectDO> dicSubjects = new Dictionary<string, CourseSubjectDO>();
            // csPlace comes from the dictionary size before the Add, so Deutsch gets place 1 and
            // Mathematik place 2; the short cuts are D and M.
            foreach (string sSubject in new[] { "Deutsch", "Mathematik" })
            {
                CourseSubjectDO objCourseSubjectDO = new CourseSubjectDO
                {
                    co_id = objCourseDO.co_id, su_id = "", ma_id = "", te_id = objTeacherDO.te_id, csExam = "", csReport = "Z",
                    csElective = "", csActive = sActive, csSubjectAlias = sSubject, csSubjectShortCut = sSubject.Substring(0, 1),
                    csSubjectKey = "", csPlace = dicSubjects.Count + 1
                };
                objCourseSubjectBO.Insert(objCourseSubjectDO);
                dicSubjects.Add(sSubject, objCourseSubjectDO);
            }

            SubjectGradeBO objSubjectGradeBO = new SubjectGradeBO(sActive);
            Dictionary<string, string> dicGradeColumns = new Dictionary<string, string>();
            foreach (CourseSubjectDO objCourseSubjectDO in dicSubjects.Values)
            {
                SubjectGradeDO objSubjectGradeDO = new SubjectGradeDO
                {
                    su_id = objCourseSubjectDO.su_id, co_id = objCourseDO.co_id, sgPeriod = "1", sgGrade = "Zeugnis",
                    sgWeight = "1", sgDescription = "Jahreszeugnis", sgMap = "Zeugnis", sgActive = sActive, sgChanged = DateTime.Now
                };
                objSubjectGradeBO.Insert(objSubjectGradeDO);
                // Maps each course subject's su_id, as it stands after its Insert, to its grade
                // column's sg_id; Add throws on a repeated key, so the two subjects must end up
                // with different su_id values.
                dicGradeColumns.Add(objCourseSubjectDO.su_id, objSubjectGradeDO.sg_id);
            }

            GradeBO objGradeBO = new GradeBO(sActive);
            // Row i holds student i's grades and column j the grade for the j-th subject of
            // dicSubjects.Values: Jonas Becker gets 2 and 3, Lea Schmidt 1 and 2.
            string[,] sGrades = { { "2", "3" }, { "1", "2" } };
            string[,] sNames = { { "Jonas", "Becker" }, { "Lea", "Schmidt" } };
            for (int i = 0; i < 2; i++)
            {
                StudentDO objStudentDO = new StudentDO
                {
                    stGender = i == 0 ? "m" : "w", stFirstName = sNames[i, 0], stLastName = sNames[i, 1],
                    stEntering = sActive, stBirth = new DateTime(2008, 3 + i, 10), stSubjects = dicSubjects
                };
                // Tag is set to the course id before Insert, so StudentBO.Insert receives it on
                // the object; stBirth is 10 March 2008 for i = 0 and 10 April 2008 for i = 1.
                objStudentDO.Tag = objCourseDO.co_id;
                new StudentBO(sActive).Insert(objStudentDO);

                int j = 0;
                foreach (CourseSubjectDO objCourseSubjectDO in dicSubjects.Values)
                {
                    objGradeBO.Insert(new GradeDO
                    {
                        co_id = objCourseDO.co_id, sg_id = dicGradeColumns[objCourseSubjectDO.su_id], st_id = objStudentDO.st_id,
                        su_id = objCourseSubjectDO.su_id, grGrade = sGrades[i, j++], grMap = "Zeugnis",
                        grDate = DateTime.Now, grChanged = DateTime.Now
                    });
                }
            }
        }
    }
}

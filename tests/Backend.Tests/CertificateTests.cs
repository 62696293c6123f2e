/*
 * Checks CertificateBO's certificate lists, averages and grade words for course 100000, whose
 * subjects the constructor sets up: Mathematik, Deutsch, Spanisch as elective B, Latein as
 * elective W, and Sport with an empty report field. Each test adds grades through NewGrade for
 * students 100000 and 100001 and compares what the BO reads back, including averages as numbers
 * and as sum#count text.
 */
using System.Linq;
using BusinessObject;
using DataObject;
using Xunit;

namespace Backend.Tests
{
    public class CertificateTests : TestDatabase
    {
        private readonly CourseSubjectDO objDeutsch;
        private readonly CourseSubjectDO objMathe;
        private readonly CourseSubjectDO objSpanisch;
        private readonly CourseSubjectDO objLatein;
        private readonly CertificateBO objCertificateBO = new CertificateBO(Active);

        public CertificateTests()
        {
            // Mathematik is inserted before Deutsch but has place 2, so the Deutsch-first order
            // expected below follows csPlace, not insert order; Sport, with an empty report,
            // appears in none of the lists.
            NewCourse("BF1");
            objMathe = NewSubject("100000", "Mathematik", 2);
            objDeutsch = NewSubject("100000", "Deutsch", 1);
            objSpanisch = NewSubject("100000", "Spanisch", 3, sElective: "B");
            objLatein = NewSubject("100000", "Latein", 4, sElective: "W");
            NewSubject("100000", "Sport", 5, sReport: "");
        }

        [Fact]
        public void GivesCertificateSubjectsGradesAndAverages()
        {
            NewGrade("100000", objDeutsch, "Zeugnis", "2");
            NewGrade("100000", objMathe, "Zeugnis", "3");
            NewGrade("100000", objSpanisch, "Zeugnis", "1");
            CertificateDO objStudent = new CertificateDO { st_id = "100000", co_id = "100000", grMap = "Zeugnis", csElective = "B" };

            // Every certificate subject is listed, with - where the student has no grade in the
            // map, as for Latein; SelectByStudentIDMap gives only the three that have one.
            Assert.Equal(new[] { "Deutsch 2", "Mathematik 3", "Spanisch 1", "Latein -" },
                objCertificateBO.SelectSubjectsByCourseID(objStudent).Select(c => c.csSubjectAlias + " " + c.grGrade));
            Assert.Equal(new[] { "Deutsch", "Mathematik", "Spanisch" },
                objCertificateBO.SelectByStudentIDMap(objStudent).Select(c => c.csSubjectAlias).OrderBy(s => s));
            // False gives (2 + 3) / 2 = 2.5 from Deutsch and Mathematik; true also counts
            // Spanisch, the student's elective B: (2 + 3 + 1) / 3 = 2.0.
            Assert.Equal(2.5, objCertificateBO.SelectAverageByStudentIDCourseID(objStudent, false));
            Assert.Equal(2.0, objCertificateBO.SelectAverageByStudentIDCourseID(objStudent, true));
            Assert.Equal("gut", objCertificateBO.GetGradeNotation(2.0));

            // the notation of a certificate's grade leaves the grade as it is, and one without a grade has none
            CertificateDO objDeutschGrade = new CertificateDO { grGrade = "2 " };
            Assert.Equal("gut", objDeutschGrade.ToString());
            Assert.Equal("2 ", objDeutschGrade.grGrade);
            Assert.Equal("", new CertificateDO().ToString());
        }

        [Fact]
        public void AveragesOverTheRightSubjects()
        {
            NewGrade("100000", objDeutsch, "Zeugnis", "2");
            NewGrade("100000", objMathe, "Zeugnis", "4");
            NewGrade("100000", objSpanisch, "Zeugnis", "3");
            NewGrade("100000", objLatein, "Zeugnis", "1");
            NewGrade("100000", objDeutsch, "HJ", "6");
            NewGrade("100001", objDeutsch, "Zeugnis", "5");
            CertificateDO objNoElective = new CertificateDO { st_id = "100000", co_id = "100000", csElective = "" };
            CertificateDO objLateinElective = new CertificateDO { st_id = "100000", co_id = "100000", csElective = "W" };

            Assert.Equal(3.0, objCertificateBO.SelectAverageByStudentIDCourseID(objNoElective, true));
            // 7/3 is Deutsch 2, Mathematik 4 and Latein 1, the W elective; Spanisch's 3, the HJ
            // grade and student 100001's grade stay out.
            Assert.Equal(7.0 / 3, objCertificateBO.SelectAverageByStudentIDCourseID(objLateinElective, true));
            // Elective figures come as sum#count text: Latein's single 1 gives 1#1, and a student
            // without a Latein grade gives an empty string.
            Assert.Equal("1#1", objCertificateBO.SelectElectiveAverageByStudentIDCourseID(objLateinElective));
            Assert.Equal("", objCertificateBO.SelectElectiveAverageByStudentIDCourseID(new CertificateDO { st_id = "100001", co_id = "100000", csElective = "W" }));
            // False gives 2 + 4 + 3 = 9 over 3 without Latein's 1, true adds it for 10#4; a
            // student with no grades gives an empty string and an average of 0.
            Assert.Equal("9#3", objCertificateBO.SelectSumCountByStudentIDCourseID(objLateinElective, false));
            Assert.Equal("10#4", objCertificateBO.SelectSumCountByStudentIDCourseID(objLateinElective, true));
            Assert.Equal("", objCertificateBO.SelectSumCountByStudentIDCourseID(new CertificateDO { st_id = "100009", co_id = "100000", csElective = "" }, true));
            Assert.Equal(0, objCertificateBO.SelectAverageByStudentIDCourseID(new CertificateDO { st_id = "100009", co_id = "100000", csElective = "" }, false));

            // drill average: the certificate grades of the subjects the student chose
            new StudentSubjectBO(Active).Insert(new StudentSubjectDO { st_id = "100000", co_id = "100000", su_id = objMathe.su_id });
            new StudentSubjectBO(Active).Insert(new StudentSubjectDO { st_id = "100000", co_id = "100000", su_id = objLatein.su_id });
            // The chosen subjects are Mathematik 4 and Latein 1, so (4 + 1) / 2 = 2.5; a student
            // with none chosen gets 0.
            Assert.Equal(2.5, objCertificateBO.SelectDrillAverageByStudentID("100000"));
            Assert.Equal(0, objCertificateBO.SelectDrillAverageByStudentID("100001"));
        }

        [Fact]
        public void FindsAnAEGradeOnlyUnderTheAliasOfItsOwnCourse()
        {
            // Course 100001 gives the same su_id the alias Mathe, so the AE grade in course 100000
            // asked for under Mathe gives null; under Mathematik it is found, as the last test
            // shows.
            NewSubject("100001", "Mathe", su_id: objMathe.su_id);
            NewGrade("100000", objMathe, "AE", "2");

            Assert.Null(objCertificateBO.SelectAEGradesByStudentIDCourseIDSubjectAlias(new CertificateDO { st_id = "100000", co_id = "100000", grMap = "AE", csSubjectAlias = "Mathe" }));
        }

        [Fact]
        public void GradeNotationOfAnAverage()
        {
            // The asserts pin the edges: 0.9 is nicht vorhanden, 1.5 still sehr gut, 1.51 gut,
            // 2.5, 3.5 and 4.5 still gut, befriedigend and ausreichend, and 4.51 nicht
            // ausreichend.
            Assert.Equal("nicht vorhanden", objCertificateBO.GetGradeNotation(0.0));
            Assert.Equal("nicht vorhanden", objCertificateBO.GetGradeNotation(0.9));
            Assert.Equal("sehr gut", objCertificateBO.GetGradeNotation(1.0));
            Assert.Equal("sehr gut", objCertificateBO.GetGradeNotation(1.5));
            Assert.Equal("gut", objCertificateBO.GetGradeNotation(1.51));
            Assert.Equal("gut", objCertificateBO.GetGradeNotation(2.5));
            Assert.Equal("befriedigend", objCertificateBO.GetGradeNotation(3.5));
            Assert.Equal("ausreichend", objCertificateBO.GetGradeNotation(4.5));
            Assert.Equal("nicht ausreichend", objCertificateBO.GetGradeNotation(4.51));
            // The string overload must read the text 2.75.ToString() makes in the current culture;
            // empty text gives nicht vorhanden.
            Assert.Equal("befriedigend", objCertificateBO.GetGradeNotation(2.75.ToString()));
            Assert.Equal("nicht vorhanden", objCertificateBO.GetGradeNotation(""));
        }

        [Fact]
        public void SelectsSubjectsByKeyAndGradesByMap()
        {
            // Mathematik and Latein share the key MINT, Mathematik's short cut becomes Z, and the
            // expected list puts Latein (place 4) before Mathematik (place 2).
            objMathe.csSubjectKey = "MINT";
            objMathe.csSubjectShortCut = "Z";
            objLatein.csSubjectKey = "MINT";
            new CourseSubjectBO(Active).UpdateByID(objMathe);
            new CourseSubjectBO(Active).UpdateByID(objLatein);
            NewGrade("100000", objMathe, "AE", "2");
            NewGrade("100000", objMathe, "Zeugnis", "3");
            NewGrade("100001", objDeutsch, "Zeugnis", "1");

            CertificateDO objKey = new CertificateDO { st_id = "100000", co_id = "100000", grMap = "AE", csSubjectKey = "MINT" };
            // With grMap AE, Mathematik shows its AE grade 2, not its Zeugnis 3, and Latein, which
            // has no AE grade, shows -.
            Assert.Equal(new[] { "Latein -", "Mathematik 2" }, objCertificateBO.SelectSubjectsByCourseID(objKey).Select(c => c.csSubjectAlias + " " + c.grGrade));
            CertificateDO objOne = new CertificateDO { st_id = "100000", co_id = "100000", su_id = objMathe.su_id, grMap = "Zeugnis" };
            Assert.Equal("3", objCertificateBO.SelectSubjectByCourseIDSubjectID(objOne).grGrade);
            CertificateDO objAE = new CertificateDO { st_id = "100000", co_id = "100000", grMap = "AE", csSubjectAlias = "Mathematik" };
            Assert.Equal("2", objCertificateBO.SelectAEGradesByStudentIDCourseIDSubjectAlias(objAE).grGrade);

            // SelectByMap is given only grMap and returns the Zeugnis grades of both students,
            // without the AE grade.
            Assert.Equal(new[] { "100000 Mathematik 3", "100001 Deutsch 1" },
                objCertificateBO.SelectByMap(new CertificateDO { grMap = "Zeugnis" }).Select(c => c.st_id + " " + c.csSubjectAlias + " " + c.grGrade).OrderBy(s => s));
            // Three, the number of grades this test adds.
            Assert.Equal(3, objCertificateBO.SelectAll().Count);
        }
    }
}

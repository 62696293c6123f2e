/*
 * Exercises GradeBO on the test database: it checks which selects are bound to the constructor's
 * year and which span years. It also covers how the latest grade is picked, how exam subjects are
 * counted, how certificate grades are filtered and ordered, and how comma lists of maps and
 * courses are parsed. Each test starts from the fixture the constructor builds. Grades are added
 * through the NewGrade helper, which takes the student id, the course subject, the map, the grade,
 * the sg_id and optionally the year and change time.
 */
using System;
using System.Linq;
using BusinessObject;
using DataObject;
using Xunit;

namespace Backend.Tests
{
    public class GradeTests : TestDatabase
    {
        private readonly CourseSubjectDO objDeutsch;
        private readonly CourseSubjectDO objMathe;
        private readonly CourseSubjectDO objSport;

        /// <summary>
        /// Every test gets course 100000 with three subjects. Deutsch carries exam "A", and Sport
        /// has an empty report value, so it is off the certificate.
        /// </summary>
        public GradeTests()
        {
            NewCourse("BF1");
            objDeutsch = NewSubject("100000", "Deutsch", 1, sExam: "A");
            objMathe = NewSubject("100000", "Mathematik", 2);
            objSport = NewSubject("100000", "Sport", 3, sReport: "");
        }

        [Fact]
        public void KeepsGrades()
        {
            GradeBO objGradeBO = new GradeBO(Active);
            GradeDO objGrade = NewGrade("100000", objDeutsch, "HJ", "2", "100007");
            NewGrade("100000", objMathe, "HJ", "3", "100008");
            NewGrade("100001", objDeutsch, "HJ", "1", "100007");
            // The same student, subject and map as the first grade, but in 2024-2025. This row
            // separates year-bound selects from those that span years.
            NewGrade("100000", objDeutsch, "HJ", "4", "100007", "2024-2025");
            Assert.Equal("100000", objGrade.gr_id);

            Assert.Equal("2", objGradeBO.SelectByID(new GradeDO("100000")).grGrade);
            // SelectByCourseIDMap spans years and counts all four grades. The selects by course
            // and subject, by student, by sg_id and by year count only active-year rows.
            Assert.Equal(4, objGradeBO.SelectByCourseIDMap(new GradeDO { co_id = "100000", grMap = "HJ" }).Count);
            Assert.Equal(2, objGradeBO.SelectByCourseIDSubjectID(new GradeDO { co_id = "100000", su_id = objDeutsch.su_id }).Count);
            Assert.Equal("2", objGradeBO.SelectByCourseIDSubjectIDStudentID(new GradeDO { co_id = "100000", su_id = objDeutsch.su_id, st_id = "100000" }).Single().grGrade);
            Assert.Equal(2, objGradeBO.SelectByStudentID("100000").Count);
            Assert.Equal("4", objGradeBO.SelectByStudentIDYear("100000", "2024-2025").Single().grGrade);
            Assert.Equal(new[] { "Deutsch", "Mathematik" }, objGradeBO.SelectByStudentIDYearMap("100000", Active, "HJ").Select(g => g.Text).OrderBy(s => s));
            Assert.Equal(2, objGradeBO.SelectBySubjectGradeID(new GradeDO { sg_id = "100007" }).Count);
            Assert.Equal(3, objGradeBO.SelectByActiveYear(Active).Count);
            Assert.Equal(3, objGradeBO.SelectByCertificateMap("HJ").Count);

            objGrade.grGrade = "3";
            Assert.Equal(1, objGradeBO.UpdateByGradeID(objGrade));
            Assert.Equal("3", objGradeBO.SelectByID(objGrade).grGrade);
            objGrade.grGrade = "1";
            // UpdateByObjectIDs matches on student, course, subject and map across years. Both
            // this grade and its 2024-2025 twin change, so the result is 2.
            Assert.Equal(2, objGradeBO.UpdateByObjectIDs(objGrade));
            Assert.Equal("1", objGradeBO.SelectByID(objGrade).grGrade);

            Assert.Equal(1, objGradeBO.DeleteByGradeID(objGrade));
            // After the first grade is deleted, the student-100001 grade and the 2024-2025 grade
            // still carry sg_id 100007, so 2 rows go. Only the Mathematik grade is left in the
            // active year.
            Assert.Equal(2, objGradeBO.DeleteBySubjectGradeID(new GradeDO { sg_id = "100007" }));
            Assert.Single(objGradeBO.SelectByActiveYear(Active));
        }

        [Fact]
        public void SelectByObjectIDsGivesTheLatestGradeOrADash()
        {
            GradeBO objGradeBO = new GradeBO(Active);
            NewGrade("100000", objDeutsch, "HJ", "3", dChanged: new DateTime(2025, 12, 1, 10, 0, 0));
            NewGrade("100000", objDeutsch, "HJ", "2", dChanged: new DateTime(2026, 2, 1, 10, 0, 0));
            // The second insert has the latest change time of the three, so SelectByObjectIDs
            // returns it with grade "2" and id "100001".
            NewGrade("100000", objDeutsch, "HJ", "4", dChanged: new DateTime(2025, 11, 1, 10, 0, 0));

            GradeDO objFound = objGradeBO.SelectByObjectIDs(new GradeDO { st_id = "100000", co_id = "100000", su_id = objDeutsch.su_id, grMap = "HJ" });
            Assert.Equal("2", objFound.grGrade);
            Assert.Equal("100001", objFound.gr_id);

            // With no grade under map "JN", the result is a placeholder with grade "-" and a blank
            // gr_id, even though a gr_id was passed in.
            GradeDO objNone = objGradeBO.SelectByObjectIDs(new GradeDO { gr_id = "100001", st_id = "100000", co_id = "100000", su_id = objDeutsch.su_id, grMap = "JN" });
            Assert.Equal("-", objNone.grGrade);
            Assert.Equal("", objNone.gr_id);
        }

        [Fact]
        public void ChecksForExams()
        {
            GradeBO objGradeBO = new GradeBO(Active);
            NewGrade("100000", objDeutsch, "AP", "2");

            // Only a student who has an "AP" grade in the subject passes CheckForExam.
            Assert.True(objGradeBO.CheckForExam(new GradeDO { st_id = "100000", su_id = objDeutsch.su_id, grMap = "AP" }));
            Assert.False(objGradeBO.CheckForExam(new GradeDO { st_id = "100001", su_id = objDeutsch.su_id, grMap = "AP" }));
            // CheckCourseForExam counts the course's exam subjects: 1 for Deutsch, 2 once Englisch
            // is added with an exam, and 0 for an unknown course.
            Assert.Equal(1, objGradeBO.CheckCourseForExam(new GradeDO { co_id = "100000" }));
            NewSubject("100000", "Englisch", sExam: "A");
            Assert.Equal(2, objGradeBO.CheckCourseForExam(new GradeDO { co_id = "100000" }));
            Assert.Equal(0, objGradeBO.CheckCourseForExam(new GradeDO { co_id = "100009" }));
        }

        [Fact]
        public void SelectsTheGradesOfACertificate()
        {
            GradeBO objGradeBO = new GradeBO(Active);
            NewGrade("100000", objMathe, "Zeugnis", "3", "99999");
            NewGrade("100000", objDeutsch, "Zeugnis", "2", "100001");
            NewGrade("100000", objSport, "Zeugnis", "1", "100002");
            NewGrade("100000", objDeutsch, "JN", "2", "99999");
            GradeDO objCourse = new GradeDO { co_id = "100000", sg_id = "100001", grMap = "Zeugnis" };

            // With false, all three Zeugnis grades come back whatever sg_id holds. With true and
            // sg_id 99999, the grades carrying that sg_id come back, across maps.
            Assert.Equal(3, objGradeBO.SelectCertificateGrades(objCourse, false).Count);
            objCourse.sg_id = "99999";
            Assert.Equal(new[] { "Deutsch JN", "Mathematik Zeugnis" },
                objGradeBO.SelectCertificateGrades(objCourse, true).Select(g => g.Text + " " + g.grMap).OrderBy(s => s));

            // exam subjects first, then the other certificate subjects; no subjects off the certificate
            Assert.Equal(new[] { "Deutsch", "Mathematik" }, objGradeBO.SelectCertificateGradesWithExam(objCourse, true).Select(g => g.Text));
            Assert.Equal(new[] { "2", "3" }, objGradeBO.SelectCertificateGradesWithExam(objCourse, false).Select(g => g.grGrade));

            // This select includes Sport, which the certificate selects above leave out.
            Assert.Equal(new[] { "Deutsch", "Mathematik", "Sport" }, objGradeBO.SelectZeugnisGradesByCourseID(objCourse).Select(g => g.Text).OrderBy(s => s));
            Assert.Equal("2", objGradeBO.SelectZeugnisGradesBySubjectIDCourseID(new GradeDO { co_id = "100000", su_id = objDeutsch.su_id }).Single().grGrade);
        }

        [Fact]
        public void GivesTheCertificateGradesOfOneCourseWhenTwoShareASubject()
        {
            NewGrade("100000", objDeutsch, "Zeugnis", "2");
            NewGrade("100000", objMathe, "Zeugnis", "3");
            // The second course reuses both su_ids. The select for course 100000 must not pick up
            // its grades "5" and "6".
            NewGrade("100001", NewSubject("100001", "Deutsch", sExam: "A", su_id: objDeutsch.su_id), "Zeugnis", "5");
            NewGrade("100001", NewSubject("100001", "Mathematik", su_id: objMathe.su_id), "Zeugnis", "6");

            Assert.Equal(new[] { "2", "3" }, new GradeBO(Active).SelectCertificateGradesWithExam(new GradeDO { co_id = "100000", grMap = "Zeugnis" }, true).Select(g => g.grGrade));
        }

        [Fact]
        public void SelectsByMapsAndSubjects()
        {
            GradeBO objGradeBO = new GradeBO(Active);
            NewGrade("100000", objDeutsch, "JN", "2");
            NewGrade("100000", objDeutsch, "HJ", "3");
            NewGrade("100000", objMathe, "HJ", "4");
            NewGrade("100000", objMathe, "AE", "5");
            NewCourse("BF2");
            NewGrade("100001", NewSubject("100001", "Englisch"), "HJ", "1");

            Assert.Equal("JN", objGradeBO.SelectJNGradesOfSubjectInCourse(new GradeDO { co_id = "100000", su_id = objDeutsch.su_id }).Single().grMap);
            Assert.Equal("Deutsch", objGradeBO.SelectHJGradesOfSubjectInCourse(new GradeDO { co_id = "100000", su_id = objDeutsch.su_id }).Single().Text);
            GradeDO objMap = new GradeDO { co_id = "100000", su_id = objMathe.su_id, grMap = "HJ" };
            // Without the flag the Text field stays blank. Passing true fills it with the subject
            // alias.
            Assert.Equal("", objGradeBO.SelectByCourseIDSubjectIDMap(objMap).Single().Text);
            Assert.Equal("Mathematik", objGradeBO.SelectByCourseIDSubjectIDMap(objMap, true).Single().Text);

            // Items in both lists may be quoted with single or double quotes or left bare, and a
            // trailing comma is tolerated. "'JN',HJ" over both courses yields four grades, and the
            // AE grade appears only when AE is listed.
            Assert.Equal(new[] { "Deutsch 2", "Deutsch 3", "Englisch 1", "Mathematik 4" },
                objGradeBO.SelectByMapsCourses("'JN',HJ", "100000,'100001',").Select(g => g.Text + " " + g.grGrade).OrderBy(s => s));
            Assert.Equal(new[] { "5" }, objGradeBO.SelectByMapsCourses("\"AE\"", "100000").Select(g => g.grGrade));
        }

        [Fact]
        public void GivesTheLastChange()
        {
            NewGrade("100000", objDeutsch, "HJ", "2", dChanged: new DateTime(2026, 1, 3, 8, 0, 0));
            NewCourse("BF2");
            // This grade is in another year and another course. It still counts for
            // GetLastInserted, but not for GetLastInsertedByCourseID with course 100000.
            NewGrade("100000", NewSubject("100001", "Englisch"), "HJ", "2", sActive: "2024-2025", dChanged: new DateTime(2026, 1, 10, 8, 0, 0));
            NewGrade("100000", objMathe, "HJ", "2", dChanged: new DateTime(2025, 12, 20, 8, 0, 0));

            Assert.Equal(new DateTime(2026, 1, 10, 8, 0, 0), new GradeBO(Active).GetLastInserted());
            Assert.Equal(new DateTime(2026, 1, 3, 8, 0, 0), new GradeBO(Active).GetLastInsertedByCourseID("100000"));
        }
    }
}

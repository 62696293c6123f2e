/*
 * Checks how student subject choices are stored, looked up, moved between school years and
 * deleted, each test on a fresh database. Choices go in through NewChoice and are queried with a
 * StudentSubjectBO bound to the Active year, so the asserts show which lookups keep to that year
 * and which span every year.
 */
using System.Linq;
using BusinessObject;
using DataObject;
using Xunit;

namespace Backend.Tests
{
    public class StudentSubjectTests : TestDatabase
    {
        /// <summary>
        /// Inserts one choice through a business object bound to sActive, which sets the row's
        /// year, and hands the caller's object back for later lookups.
        /// </summary>
        private static StudentSubjectDO NewChoice(string st_id, string co_id, string su_id, string sActive = Active)
        {
            StudentSubjectDO objStudentSubjectDO = new StudentSubjectDO { st_id = st_id, co_id = co_id, su_id = su_id };
            new StudentSubjectBO(sActive).Insert(objStudentSubjectDO);
            return objStudentSubjectDO;
        }

        [Fact]
        public void KeepsTheSubjectsOfAStudent()
        {
            CourseDO objCourse = NewCourse("BF1");
            CourseSubjectDO objDeutsch = NewSubject(objCourse.co_id, "Deutsch");
            CourseSubjectDO objMathe = NewSubject(objCourse.co_id, "Mathematik");
            StudentSubjectBO objStudentSubjectBO = new StudentSubjectBO(Active);
            NewChoice("100000", objCourse.co_id, objDeutsch.su_id);
            NewChoice("100000", objCourse.co_id, objMathe.su_id);
            // The third choice goes into the older year; ids run 100000, 100001, 100002 in insert
            // order across years, which is why the next id is 100003.
            NewChoice("100001", objCourse.co_id, objDeutsch.su_id, "2024-2025");
            Assert.Equal("100003", objStudentSubjectBO.GetNextID());

            StudentSubjectDO objRead = objStudentSubjectBO.SelectByID(new StudentSubjectDO("100000"));
            Assert.Equal("Deutsch", objRead.Text);
            Assert.Equal(Active, objRead.ssActive);
            Assert.Equal(new[] { "Deutsch", "Mathematik" }, objStudentSubjectBO.SelectByStudentID("100000").Select(s => s.Text).OrderBy(s => s));
            // Counts 2 although one of the two Deutsch rows belongs to the older year, so this
            // lookup is not limited to the Active year.
            Assert.Equal(2, objStudentSubjectBO.SelectBySubjectID(objDeutsch.su_id).Count);
            Assert.Equal("100001", objStudentSubjectBO.SelectByStudentIDSubjectID(new StudentSubjectDO { st_id = "100000", su_id = objMathe.su_id }).ss_id);
            // Finds the older-year row 100002 as well, so this search also crosses years.
            StudentSubjectDO objChoice = objStudentSubjectBO.SelectByStudentIDCourseIDSubjectID(
                new StudentSubjectDO { st_id = "100001", co_id = objCourse.co_id, su_id = objDeutsch.su_id });
            Assert.Equal("100002", objChoice.ss_id);
            // Two of the three rows carry the Active year; SelectAll returns a DataTable holding
            // all three.
            Assert.Equal(2, objStudentSubjectBO.SelectAllActive().Count);
            Assert.Equal(3, objStudentSubjectBO.SelectAll().Rows.Count);

            // updates keep the year of the business object
            Assert.Equal(1, objStudentSubjectBO.UpdateByObjectID(objChoice));
            // The older-year row 100002 now counts as active, raising the count from 2 to 3.
            Assert.Equal(3, objStudentSubjectBO.SelectAllActive().Count);
            objChoice.su_id = objMathe.su_id;
            Assert.Equal(1, objStudentSubjectBO.UpdateByID(objChoice));
            // Text follows su_id, so the changed subject shows as the new alias on the next read.
            Assert.Equal("Mathematik", objStudentSubjectBO.SelectByID(objChoice).Text);

            Assert.Equal(1, objStudentSubjectBO.DeleteByID(objChoice));
            Assert.Equal(1, objStudentSubjectBO.DeleteByStudentIDCourseIDSubjectID(new StudentSubjectDO { st_id = "100000", co_id = objCourse.co_id, su_id = objMathe.su_id }));
            // Re-adds a row for 100001 so DeleteByStudentID has exactly one row to remove, leaving
            // only 100000's Deutsch row for DeleteAll.
            NewChoice("100001", objCourse.co_id, objMathe.su_id);
            Assert.Equal(1, objStudentSubjectBO.DeleteByStudentID(new StudentSubjectDO { st_id = "100001" }));
            Assert.Equal(1, objStudentSubjectBO.DeleteAll());
            Assert.Empty(objStudentSubjectBO.SelectAll().Rows);
        }

        [Fact]
        public void DrillSubjectsComeFromTheExerciseCourses()
        {
            CourseDO objDrills = NewCourse("Übungen", "UB");
            CourseDO objOldDrills = NewCourse("Übungen", "UB", sActive: "2024-2025");
            CourseDO objCourse = NewCourse("BF1");
            NewChoice("100000", objDrills.co_id, "200001");
            NewChoice("100000", objOldDrills.co_id, "200002");
            NewChoice("100000", objCourse.co_id, "200003");
            NewChoice("100001", objDrills.co_id, "200001");

            StudentSubjectBO objStudentSubjectBO = new StudentSubjectBO(Active);
            // Both exercise-course subjects come back whatever the course's year; 200003 from the
            // regular course does not, and student 100001's choice adds no duplicate.
            Assert.Equal(new[] { "200001", "200002" }, objStudentSubjectBO.SelectStudentDrillSubjects("100000").OrderBy(s => s));
            Assert.Equal(2, objStudentSubjectBO.SelectCountStudentDrillSubjects("100000"));
            Assert.Equal(0, objStudentSubjectBO.SelectCountStudentDrillSubjects("100009"));
        }
    }
}

/*
 * Exercises CourseBO on the test database: id numbering, lookups by id, name, alias and teacher,
 * updates, and active-year deletes. It also checks that deleting a course takes its course
 * subjects with it, how a follow-on course is chosen, and which courses a student has belonged to
 * across years. Courses come from the NewCourse helper. Memberships are inserted through
 * StudentCourseBO objects bound to the membership's own year.
 */
using System.Data;
using System.Linq;
using BusinessObject;
using DataObject;
using Xunit;

namespace Backend.Tests
{
    public class CourseTests : TestDatabase
    {
        [Fact]
        public void KeepsCourses()
        {
            CourseBO objCourseBO = new CourseBO(Active);
            // Ids follow insert order across all years: 100000, 100001 and then 100002 for the
            // 2024-2025 course. GetLastID reports the highest of these regardless of year.
            CourseDO objCourse = NewCourse("BF1", te_id: "100007");
            NewCourse("BF2");
            NewCourse("BF1", sActive: "2024-2025");
            Assert.Equal("100000", objCourse.co_id);
            Assert.Equal("100002", objCourseBO.GetLastID());
            Assert.Equal("100003", new CourseBO(Active).GetNextID());

            Assert.Equal("Kurs BF1", objCourseBO.SelectByID(new CourseDO("100000")).coName);
            Assert.Equal("100001", objCourseBO.SelectByName(new CourseDO { coName = "Kurs BF2" }).co_id);
            Assert.Equal("100000", objCourseBO.SelectByAlias(new CourseDO { coAlias = "BF1" }).co_id);
            // SelectIDByAlias spans years and returns both BF1 rows. The ids are sorted because
            // the test does not rely on their order.
            Assert.Equal(new[] { "100000", "100002" }, objCourseBO.SelectIDByAlias("BF1").OrderBy(s => s));
            // Only the two rows of the constructor's year are returned. The 2024-2025 course is
            // left out.
            Assert.Equal(new[] { "100000", "100001" }, objCourseBO.SelectAllActive().Select(c => c.co_id));
            Assert.Equal("100000", objCourseBO.SelectByTeacherID(new CourseDO { te_id = "100007" }).Single().co_id);
            Assert.Equal(2, objCourseBO.GetCoursesOfActiveYear(new CourseDO { coEduStart = 2025, coActive = Active }).Count);
            DataTable objTable = objCourseBO.SelectAll();
            // SelectAll is not year bound and returns all three courses.
            Assert.Equal(3, objTable.Rows.Count);

            objCourse.coRoom = "204";
            objCourse.coEduStart = 2024;
            // Update rewrites the stored row from the object's fields, returning 1. The changed
            // room and start year are then read back through SelectByID.
            Assert.Equal(1, objCourseBO.Update(objCourse));
            CourseDO objRead = objCourseBO.SelectByID(objCourse);
            Assert.Equal("204", objRead.coRoom);
            Assert.Equal(2024, objRead.coEduStart);

            // Only the two active-year courses are deleted.
            Assert.Equal(2, objCourseBO.DeleteAllActive());
            Assert.Empty(objCourseBO.SelectAllActive());
        }

        [Fact]
        public void DeleteRemovesTheCourseSubjects()
        {
            CourseDO objCourse = NewCourse("BF1");
            CourseDO objOther = NewCourse("BF2");
            NewSubject(objCourse.co_id, "Deutsch");
            NewSubject(objCourse.co_id, "Mathematik");
            NewSubject(objOther.co_id, "Englisch");

            // Delete removes the course and its two course subjects, but not the subject of the
            // other course.
            Assert.Equal(1, new CourseBO(Active).Delete(objCourse));

            // SelectByID returns null for a missing course.
            Assert.Null(new CourseBO(Active).SelectByID(objCourse));
            Assert.Empty(new CourseSubjectBO(Active).SelectByCourseID(objCourse.co_id));
            Assert.Single(new CourseSubjectBO(Active).SelectByCourseID(objOther.co_id));
        }

        [Fact]
        public void GetNextCourseIsOneGradeUp()
        {
            CourseDO objFirst = NewCourse("BF1", iEduStart: 2025);
            NewCourse("BF2", iEduStart: 2024);
            NewCourse("HH2", "HH", 2024);
            NewCourse("BF2alt", iEduStart: 2024, sActive: "2024-2025");

            CourseBO objCourseBO = new CourseBO(Active);
            // From BF1 the next course found is the active-year BF2, not BF2alt of 2024-2025.
            // Passing a kind selects among courses of that kind, giving HH2. A kind with no course
            // gives null.
            Assert.Equal("BF2", objCourseBO.GetNextCourse(new CourseDO(objFirst.co_id)).coAlias);
            Assert.Equal("HH2", objCourseBO.GetNextCourse(new CourseDO(objFirst.co_id), "HH").coAlias);
            Assert.Null(objCourseBO.GetNextCourse(new CourseDO(objFirst.co_id), "FO"));
        }

        [Fact]
        public void FindsTheCoursesOfAStudent()
        {
            CourseDO objLastYear = NewCourse("BF1", iEduStart: 2024, sActive: "2024-2025");
            CourseDO objCourse = NewCourse("BF2", iEduStart: 2024);
            CourseDO objDrill = NewCourse("Übungen", "UB");
            StudentDO objStudent = NewStudent("Becker", objCourse.co_id);
            StudentCourseBO objStudentCourseBO = new StudentCourseBO("2024-2025");
            // The 2024-2025 membership is inserted through a StudentCourseBO bound to that year.
            objStudentCourseBO.Insert(new StudentCourseDO { st_id = objStudent.st_id, co_id = objLastYear.co_id, scActive = "2024-2025" });
            new StudentCourseBO(Active).Insert(new StudentCourseDO { st_id = objStudent.st_id, co_id = objDrill.co_id, scActive = Active });

            CourseBO objCourseBO = new CourseBO(Active);
            // Seen from the active year, the last course is BF1 of the year before. Seen from
            // 2024-2025, there is none.
            Assert.Equal("BF1", objCourseBO.GetLastStudentCourse(objStudent.st_id).coAlias);
            Assert.Null(new CourseBO("2024-2025").GetLastStudentCourse(objStudent.st_id));
            // The kind argument filters by kind across years: "BF" finds both BF courses, "UB"
            // only the drill course. An empty kind returns all three memberships' courses.
            Assert.Equal(new[] { "BF1", "BF2" }, objCourseBO.GetStudentCourses(objStudent.st_id, "BF").Select(c => c.coAlias).OrderBy(s => s));
            Assert.Equal(new[] { "Übungen" }, objCourseBO.GetStudentCourses(objStudent.st_id, "UB").Select(c => c.coAlias));
            Assert.Equal(3, objCourseBO.GetStudentCourses(objStudent.st_id, "").Count);
        }
    }
}

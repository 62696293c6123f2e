/*
 * Exercises TeacherBO on a fresh database: inserting teachers with course and subject assignments,
 * reading them back, replacing assignments on update, filling assignments for regular and admin
 * teachers, deciding whether a teacher is still referenced, filtering the short list by working
 * years and normalising phone numbers. Assignments travel in teCourses, keyed by course id, and
 * teSubjects, keyed by course id and then subject id.
 */
using System.Collections.Generic;
using System.Linq;
using BusinessObject;
using DataObject;
using Xunit;

namespace Backend.Tests
{
    public class TeacherTests : TestDatabase
    {
        /// <summary>
        /// Adds one course with its chosen subjects to a teacher object; Dictionary.Add throws if
        /// the same course is assigned twice to one object.
        /// </summary>
        private static void Assign(TeacherDO objTeacherDO, CourseDO objCourseDO, params CourseSubjectDO[] objSubjects)
        {
            objTeacherDO.teCourses.Add(objCourseDO.co_id, objCourseDO.coAlias);
            objTeacherDO.teSubjects.Add(objCourseDO.co_id, objSubjects.ToDictionary(s => s.su_id, s => s.csSubjectAlias));
        }

        [Fact]
        public void KeepsTeachersWithTheirAssignments()
        {
            CourseDO objCourse = NewCourse("BF1");
            CourseSubjectDO objDeutsch = NewSubject(objCourse.co_id, "Deutsch");
            CourseSubjectDO objMathe = NewSubject(objCourse.co_id, "Mathematik");
            TeacherBO objTeacherBO = new TeacherBO(Active);
            // The names carry leading and trailing spaces, which the read-back name shows trimmed.
            TeacherDO objTeacher = new TeacherDO { teFirstName = " Eva ", teLastName = "Müller ", teGender = "w", teContract = "", teStarting = 2020, teStopping = 2030 };
            Assign(objTeacher, objCourse, objDeutsch);

            Assert.Equal(1, objTeacherBO.Insert(objTeacher));
            // Insert returns 1 and writes the new id 100000 back into the object.
            Assert.Equal("100000", objTeacher.te_id);
            Assert.Equal("100001", new TeacherBO(Active).GetNextID());

            TeacherDO objRead = objTeacherBO.SelectByID(new TeacherDO("100000"));
            Assert.Equal("Müller Eva", objRead.ToString());
            Assert.Equal(2020, objRead.teStarting);
            Assert.Equal(new[] { objCourse.co_id }, objRead.teCourses.Keys);
            Assert.Equal(new[] { "Deutsch" }, objRead.teSubjects[objCourse.co_id].Values);
            // The Deutsch assignment makes the teacher show up for that course and subject.
            Assert.Equal("Müller", objTeacherBO.SelectByCourseIDSubjectID(objCourse.co_id, objDeutsch.su_id).Single().teLastName);

            // Update replaces the assignments of the year
            objRead.teTitle = "Dr.";
            // Replaces the course's subjects with Mathematik alone, so the Deutsch assignment has
            // to disappear on update.
            objRead.teSubjects[objCourse.co_id] = new Dictionary<string, string> { { objMathe.su_id, "Mathematik" } };
            objTeacherBO.Update(objRead);
            objRead = objTeacherBO.SelectByID(new TeacherDO("100000"));
            Assert.Equal("Dr.", objRead.teTitle);
            Assert.Equal(new[] { "Mathematik" }, objRead.teSubjects[objCourse.co_id].Values);
            Assert.Empty(objTeacherBO.SelectByCourseIDSubjectID(objCourse.co_id, objDeutsch.su_id));

            Assert.Equal(1, objTeacherBO.DeleteByID(objRead));
            // The short list is empty once the only teacher is deleted.
            Assert.Empty(objTeacherBO.SelectAllShort());
        }

        [Fact]
        public void AnAdminSeesEveryCourseAndSubjectOfTheYear()
        {
            CourseDO objCourse1 = NewCourse("BF1");
            CourseDO objCourse2 = NewCourse("BF2");
            NewCourse("BF0", sActive: "2024-2025");
            CourseSubjectDO objDeutsch = NewSubject(objCourse1.co_id, "Deutsch");
            NewSubject(objCourse2.co_id, "Englisch");
            TeacherBO objTeacherBO = new TeacherBO(Active);

            TeacherDO objTeacher = new TeacherDO { teFirstName = "Eva", teLastName = "Müller", teGender = "w" };
            Assign(objTeacher, objCourse1, objDeutsch);
            objTeacherBO.Insert(objTeacher);
            // The second argument is the contract, here admin.
            TeacherDO objAdmin = NewTeacher("Admin", "admin");

            objTeacherBO.GetTeacherCoursesSubjects(objTeacher);
            // A regular teacher gets just the course it was assigned.
            Assert.Equal(new[] { objCourse1.co_id }, objTeacher.teCourses.Keys);

            objTeacherBO.GetTeacherCoursesSubjects(objAdmin);
            // The admin gets both Active-year courses but not BF0 from the older year, and every
            // subject of those courses, such as Englisch, without any assignment of its own.
            Assert.Equal(new[] { objCourse1.co_id, objCourse2.co_id }, objAdmin.teCourses.Keys);
            Assert.Equal(new[] { "Englisch" }, objAdmin.teSubjects[objCourse2.co_id].Values);

            // A teacher object with id 99999 that was never inserted also gets both Active-year
            // courses.
            TeacherDO objSuper = new TeacherDO("99999");
            objTeacherBO.GetTeacherCoursesSubjects(objSuper);
            Assert.Equal(2, objSuper.teCourses.Count);
        }

        [Fact]
        public void IsUsedThroughAnAssignmentACourseSubjectOrACourse()
        {
            TeacherBO objTeacherBO = new TeacherBO(Active);
            TeacherDO objAssigned = NewTeacher("A");
            TeacherDO objSubjectTeacher = NewTeacher("B");
            TeacherDO objClassTeacher = NewTeacher("C");
            TeacherDO objUnused = NewTeacher("D");
            CourseDO objCourse = NewCourse("BF1", te_id: objClassTeacher.te_id);
            CourseSubjectDO objSubject = NewSubject(objCourse.co_id, "Deutsch", te_id: objSubjectTeacher.te_id);
            Assign(objAssigned, objCourse, objSubject);
            // NewTeacher inserted A without assignments, so the assignment made afterwards reaches
            // the database only through this Update.
            objTeacherBO.Update(objAssigned);

            // Each of the first three is referenced in a different way: an assignment, a course
            // subject's te_id and a course's te_id; D has none and counts as unused.
            Assert.True(objTeacherBO.IsUsed(objAssigned.te_id));
            Assert.True(objTeacherBO.IsUsed(objSubjectTeacher.te_id));
            Assert.True(objTeacherBO.IsUsed(objClassTeacher.te_id));
            Assert.False(objTeacherBO.IsUsed(objUnused.te_id));
        }

        [Fact]
        public void ShortListKeepsOnlyTheTeachersOfTheYear()
        {
            NewTeacher("Zeller", iStarting: 2020, iStopping: 2030);
            NewTeacher("Alt", iStarting: 2010, iStopping: 2025);
            NewTeacher("Neu", iStarting: 2026, iStopping: 2030);
            NewTeacher("Berg", iStarting: 2025, iStopping: 2026);

            // Without the flag every teacher is listed, ordered by last name.
            Assert.Equal(new[] { "Alt", "Berg", "Neu", "Zeller" }, new TeacherBO(Active).SelectAllShort().Select(t => t.teLastName));
            // With the flag, Alt, who stops in the first calendar year of the Active year, and
            // Neu, who starts in its second, drop out; Berg, spanning exactly those two years, and
            // Zeller stay.
            Assert.Equal(new[] { "Berg", "Zeller" }, new TeacherBO(Active).SelectAllShort(true).Select(t => t.teLastName));
        }

        [Fact]
        public void UpdateAllNormalisesPhoneNumbers()
        {
            TeacherDO objTeacher = new TeacherDO { teFirstName = "Eva", teLastName = "Müller", teGender = "w", tePhone = "0123/456", teMobile = "0170 / 12 34" };
            TeacherBO objTeacherBO = new TeacherBO(Active);
            objTeacherBO.Insert(objTeacher);

            objTeacherBO.UpdateAll();

            TeacherDO objRead = objTeacherBO.SelectByID(new TeacherDO(objTeacher.te_id));
            // A bare slash gets spaces around it, 0123/456 becoming 0123 / 456, and spaces inside
            // a number are removed, 12 34 becoming 1234.
            Assert.Equal("0123 / 456", objRead.tePhone);
            Assert.Equal("0170 / 1234", objRead.teMobile);
        }
    }
}

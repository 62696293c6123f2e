/*
 * Exercises StudentCourseBO, which records which student belongs to which course in which year,
 * together with an average and a dropped flag. The tests check lookups by student and course,
 * updates, year-bound deletes, the rule for when a course's averages all exist, and the latest
 * change time across years. NewMembership inserts each row through a StudentCourseBO bound to the
 * row's own year.
 */
using System;
using System.Linq;
using BusinessObject;
using DataObject;
using Xunit;

namespace Backend.Tests
{
    public class StudentCourseTests : TestDatabase
    {
        private static StudentCourseDO NewMembership(string st_id, string co_id, string sActive = Active, string sAverage = "#####", int iDropped = 0)
        {
            StudentCourseDO objStudentCourseDO = new StudentCourseDO
            {
                st_id = st_id, co_id = co_id, scActive = sActive, scAverage = sAverage, scAddSubject = "#####", scDropped = iDropped
            };
            new StudentCourseBO(sActive).Insert(objStudentCourseDO);
            return objStudentCourseDO;
        }

        [Fact]
        public void KeepsCourseMemberships()
        {
            StudentCourseBO objStudentCourseBO = new StudentCourseBO(Active);
            StudentCourseDO objMembership = NewMembership("100000", "100010");
            NewMembership("100001", "100010");
            NewMembership("100000", "100009", "2024-2025");
            Assert.Equal("100000", objMembership.sc_id);

            // SelectByStudentID is year bound and returns the active membership 100000.
            // SelectByStudentIDCourseID still finds the 2024-2025 row, 100002.
            Assert.Equal("100000", objStudentCourseBO.SelectByStudentID("100000").sc_id);
            Assert.Equal("100002", objStudentCourseBO.SelectByStudentIDCourseID("100000", "100009").sc_id);
            Assert.Equal(2, objStudentCourseBO.SelectByCourseID("100010").Count);
            Assert.Equal(2, objStudentCourseBO.SelectAllActive().Count);
            // Courses are listed across years and sorted, because their order is not asserted.
            Assert.Equal(new[] { "100009", "100010" }, objStudentCourseBO.SelectCoursesByStudentID("100000").OrderBy(s => s));

            objMembership.scAverage = "2,1";
            objMembership.scRepeat = 1;
            // Update stores the changed average and repeat flag, returning 1 for the one row.
            Assert.Equal(1, objStudentCourseBO.Update(objMembership));
            StudentCourseDO objRead = objStudentCourseBO.SelectByStudentID("100000");
            Assert.Equal("2,1", objRead.scAverage);
            Assert.Equal(1, objRead.scRepeat);

            Assert.Equal(1, objStudentCourseBO.DeleteByID(objMembership));
            Assert.Equal(1, objStudentCourseBO.DeleteByStudentID(new StudentCourseDO { st_id = "100001" }));
            NewMembership("100002", "100010");
            // After the two deletes, only the newly inserted active row remains in this year, so
            // DeleteAll returns 1. The 2024-2025 row is kept.
            Assert.Equal(1, objStudentCourseBO.DeleteAll());
            Assert.Single(new StudentCourseBO("2024-2025").SelectAllActive());
        }

        [Fact]
        public void AveragesExistOnceEveryStudentStillInTheCourseHasOne()
        {
            StudentCourseBO objStudentCourseBO = new StudentCourseBO(Active);
            NewMembership("100000", "100010", sAverage: "1,8");
            NewMembership("100001", "100010", sAverage: "#####", iDropped: 1);
            NewMembership("100002", "100011", sAverage: "#####", sActive: "2024-2025");
            StudentCourseDO objOpen = NewMembership("100003", "100010", sAverage: "#####");

            // False while an active member still holds "#####". The dropped member and the row of
            // another year do not count. Once that member's average is updated, the check turns
            // true.
            Assert.False(objStudentCourseBO.AverageExist("100010"));
            objOpen.scAverage = "2,0";
            objStudentCourseBO.Update(objOpen);
            Assert.True(objStudentCourseBO.AverageExist("100010"));
        }

        [Fact]
        public void GivesTheLastChangeAcrossYears()
        {
            NewMembership("100000", "100010");
            NewMembership("100001", "100011", "2024-2025");
            // scChanged is written by raw SQL to control the times. GetLastInserted spans years,
            // while GetLastInsertedByCourseID looks only at course 100010.
            objDataBaseBO.ExecuteNoneQuery("update StudentCourse set scChanged='" + new DateTime(2025, 12, 24, 10, 0, 0) + "' where sc_id='100000'");
            objDataBaseBO.ExecuteNoneQuery("update StudentCourse set scChanged='" + new DateTime(2026, 1, 5, 9, 0, 0) + "' where sc_id='100001'");

            Assert.Equal(new DateTime(2026, 1, 5, 9, 0, 0), new StudentCourseBO(Active).GetLastInserted());
            Assert.Equal(new DateTime(2025, 12, 24, 10, 0, 0), new StudentCourseBO(Active).GetLastInsertedByCourseID("100010"));
        }
    }
}

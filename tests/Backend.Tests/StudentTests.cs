/*
 * Exercises StudentBO on a fresh database: inserting students with a course and subjects through
 * NewStudent, reading them back with derived fields, moving them to another course, listing them
 * by course, subject, dropout, repeat and year, normalising stored text and deleting by entering
 * year. Each test builds its courses and subjects first, since reads such as stCourse and
 * stSubjects draw on them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BusinessObject;
using DataObject;
using Xunit;

namespace Backend.Tests
{
    public class StudentTests : TestDatabase
    {
        [Fact]
        public void KeepsStudentsWithCourseAndSubjects()
        {
            // A bare row keyed 99999 with only a last name sits in the table before any student is
            // inserted; the first inserted student still gets 100000.
            objDataBaseBO.ExecuteNoneQuery("insert into Student (st_id, stLastName) values ('99999', 'Vorlage')");
            CourseDO objCourse = NewCourse("BF1");
            CourseDO objNext = NewCourse("BF2");
            CourseSubjectDO objDeutsch = NewSubject(objCourse.co_id, "Deutsch");
            CourseSubjectDO objMathe = NewSubject(objCourse.co_id, "Mathematik");
            CourseSubjectDO objEnglisch = NewSubject(objNext.co_id, "Englisch");
            StudentBO objStudentBO = new StudentBO(Active);

            StudentDO objStudent = NewStudent("Becker", objCourse.co_id, objDeutsch, objMathe);
            // Insert writes the new id back into the object, here 100000, and the next id becomes
            // 100001.
            Assert.Equal("100000", objStudent.st_id);
            Assert.Equal("100001", new StudentBO(Active).GetNextID());

            StudentDO objRead = objStudentBO.SelectByID(new StudentDO("100000"));
            // stFullName joins last and first name with a space.
            Assert.Equal("Becker Anna", objRead.stFullName);
            Assert.Equal("BF1", objRead.stCourse);
            // On read Tag holds the course id, the same field NewStudent used to pass it in.
            Assert.Equal(objCourse.co_id, objRead.Tag);
            // The test expects this value while no average has been saved.
            Assert.Equal("#####", objRead.stAverage);
            // stSubjects is keyed by subject alias.
            Assert.Equal(new[] { "Deutsch", "Mathematik" }, objRead.stSubjects.Keys.OrderBy(s => s));

            // Update moves the student into the next course with its subjects
            objRead.stCity = "Kiel";
            objRead.stAverage = "2,3";
            objRead.Tag = objNext.co_id;
            objRead.stSubjects = new Dictionary<string, CourseSubjectDO> { { "Englisch", objEnglisch } };
            // One row is reported changed even though course and subjects change as well.
            Assert.Equal(1, objStudentBO.Update(objRead));
            objRead = objStudentBO.SelectByID(new StudentDO("100000"));
            Assert.Equal("Kiel", objRead.stCity);
            Assert.Equal("BF2", objRead.stCourse);
            Assert.Equal("2,3", objRead.stAverage);
            // The new subject list replaces the old one rather than adding to it: Deutsch and
            // Mathematik are gone.
            Assert.Equal(new[] { "Englisch" }, objRead.stSubjects.Keys);
            // The old course no longer lists the student once Tag points at the next course.
            Assert.Empty(objStudentBO.SelectByCourseID(objCourse.co_id));

            Assert.Equal(1, objStudentBO.Delete(objRead));
            Assert.Null(objStudentBO.SelectByID(new StudentDO("100000")));
        }

        [Fact]
        public void ListsStudentsByCourseSubjectAndYear()
        {
            CourseDO objCourse = NewCourse("BF1");
            CourseSubjectDO objDeutsch = NewSubject(objCourse.co_id, "Deutsch");
            StudentDO objBecker = NewStudent("Becker", objCourse.co_id, objDeutsch);
            NewStudent("Adam", objCourse.co_id);
            StudentDO objDropped = NewStudent("Clausen", objCourse.co_id);
            StudentDO objRepeater = NewStudent("Dahl", objCourse.co_id);
            // Dropped and repeat flags are set here and written with Update, since NewStudent
            // inserts neither.
            objDropped.stDropped = 1;
            objRepeater.stRepeat = 1;
            objRepeater.stEgress = "2026-2027";
            StudentBO objStudentBO = new StudentBO(Active);
            objStudentBO.Update(objDropped);
            objStudentBO.Update(objRepeater);

            // Without flags the list leaves out the dropped student, keeps the repeater and is
            // ordered by last name, although Becker was inserted before Adam.
            Assert.Equal(new[] { "Adam", "Becker", "Dahl" }, objStudentBO.SelectByCourseIDShort(objCourse.co_id).Select(s => s.stLastName));
            Assert.Equal(new[] { "Clausen" }, objStudentBO.SelectByCourseIDShort(objCourse.co_id, 1).Select(s => s.stLastName));
            // Passing 1 for both flags returns the dropped student and the repeater; Dahl is not
            // dropped, so the second flag is what adds him.
            Assert.Equal(new[] { "Clausen", "Dahl" }, objStudentBO.SelectByCourseIDShort(objCourse.co_id, 1, 1).Select(s => s.stLastName));
            // This list, SelectShort and the entering-year list all include the dropped student.
            Assert.Equal(4, objStudentBO.SelectShortByCourseID(objCourse.co_id).Count);
            Assert.Equal(new[] { objBecker.st_id }, objStudentBO.SelectShortBySubjectID(objDeutsch.su_id).Select(s => s.st_id));
            Assert.Equal(4, objStudentBO.SelectShort().Count);
            Assert.Equal(new[] { "Adam", "Becker", "Clausen", "Dahl" }, objStudentBO.SelectByEntering(Active).Select(s => s.stLastName));
            Assert.Equal(1, objStudentBO.SelectByEgrees("2026-2027").Single().stRepeat);
            Assert.Equal(4, objStudentBO.SelectByCourseID(objCourse.co_id).Count);
        }

        [Fact]
        public void NormalisesStudentRecordsAndPhoneNumbers()
        {
            // Each field carries stray spaces, a four-digit zip, mixed case or a slash without
            // spaces, so every normalising rule has input to act on.
            StudentDO objStudent = new StudentDO
            {
                stFirstName = " Anna ", stLastName = "Becker ", stCity = " Kiel", stZipCode = "4109", stEmail = " Anna.Becker@Example.DE ",
                stPhone = "0431/12 34", stMobile = "0170 / 98"
            };
            // An empty Tag inserts the student without a course.
            objStudent.Tag = "";
            StudentBO objStudentBO = new StudentBO(Active);
            objStudentBO.Insert(objStudent);
            // Clears stored birth dates so the last assert can see whether normalising leaves a
            // missing birth date missing.
            objDataBaseBO.ExecuteNoneQuery("update Student set stBirth=null");

            objStudentBO.NormalizeStudents();
            objStudentBO.UpdateAll();

            StudentDO objRead = objStudentBO.SelectByID(new StudentDO(objStudent.st_id));
            Assert.Equal("Anna", objRead.stFirstName);
            Assert.Equal("Becker", objRead.stLastName);
            Assert.Equal("Kiel", objRead.stCity);
            // The zip is left-padded to five digits, 4109 becoming 04109.
            Assert.Equal("04109", objRead.stZipCode);
            Assert.Equal("anna.becker@example.de", objRead.stEmail);
            // Spaces inside the number are dropped and the slash is padded, 0431/12 34 becoming
            // 0431 / 1234, while a value already in that form, like the mobile, stays as it is.
            Assert.Equal("0431 / 1234", objRead.stPhone);
            Assert.Equal("0170 / 98", objRead.stMobile);
            Assert.Equal(DBNull.Value, objDataBaseBO.SQLQuery("select stBirth from Student").Rows[0][0]); // no birth date stays none
        }

        [Fact]
        public void DeletesAllStudentsOfAnEnteringYear()
        {
            NewStudent("Becker", "");
            StudentDO objOlder = NewStudent("Adam", "");
            objOlder.stEntering = "2024-2025";
            // Moves Adam to the older entering year so only Becker matches the Active year.
            new StudentBO(Active).Update(objOlder);

            // Only rows whose entering year matches are deleted, one here.
            Assert.Equal(1, new StudentBO(Active).DeleteAllOnEntering(new StudentDO { stEntering = Active }));

            Assert.Equal(new[] { "Adam" }, new StudentBO(Active).SelectShort().Select(s => s.stLastName));
        }
    }
}

/*
 * Checks SubjectGradeBO, which keeps grade columns per subject, course and map, on a fresh
 * database. NewColumn inserts columns for a chosen year; the tests then show which queries keep to
 * the Active year and how a list of maps picks columns across a course's subjects.
 */
using System;
using System.Linq;
using BusinessObject;
using DataObject;
using Xunit;

namespace Backend.Tests
{
    public class SubjectGradeTests : TestDatabase
    {
        /// <summary>
        /// Fills the remaining fields with fixed values: period 1, weight 1, a grade name built
        /// from the map and a fixed change time.
        /// </summary>
        private static SubjectGradeDO NewColumn(string su_id, string co_id, string sMap, string sActive = Active)
        {
            SubjectGradeDO objSubjectGradeDO = new SubjectGradeDO
            {
                su_id = su_id, co_id = co_id, sgPeriod = "1", sgGrade = sMap + " Note", sgWeight = "1", sgDescription = "",
                sgMap = sMap, sgActive = sActive, sgChanged = new DateTime(2025, 9, 1)
            };
            new SubjectGradeBO(sActive).Insert(objSubjectGradeDO);
            return objSubjectGradeDO;
        }

        [Fact]
        public void KeepsGradeColumns()
        {
            SubjectGradeBO objSubjectGradeBO = new SubjectGradeBO(Active);
            SubjectGradeDO objColumn = NewColumn("200001", "100000", "HJ");
            NewColumn("200001", "100000", "JN");
            // The third column lands in the older year, yet the next id is still 100003, so
            // numbering runs across years.
            NewColumn("200002", "100000", "HJ", "2024-2025");
            Assert.Equal("100003", objSubjectGradeBO.GetNextID());

            Assert.Equal("HJ", objSubjectGradeBO.SelectByID(new SubjectGradeDO("100000")).sgMap);
            Assert.Equal("100001", objSubjectGradeBO.SelectBySubjectIDCourseIDMap(new SubjectGradeDO { su_id = "200001", co_id = "100000", sgMap = "JN" }).sg_id);
            // Only the two Active-year columns are counted.
            Assert.Equal(2, objSubjectGradeBO.SelectAllActive().Count);

            objColumn.sgDescription = "Halbjahr";
            Assert.Equal(1, objSubjectGradeBO.Update(objColumn));
            Assert.Equal("Halbjahr", objSubjectGradeBO.SelectByID(objColumn).sgDescription);
            Assert.Equal(1, objSubjectGradeBO.Delete(objColumn));
            Assert.Null(objSubjectGradeBO.SelectByID(objColumn));
            // After the HJ column is deleted only the JN column is left in the Active year, so one
            // row goes; the older-year column is outside this delete's count.
            Assert.Equal(1, objSubjectGradeBO.DeleteAllActive());
            Assert.Empty(objSubjectGradeBO.SelectAllActive());
        }

        [Fact]
        public void SelectsTheColumnsOfASubjectAndTheMapsOfACourse()
        {
            CourseSubjectDO objDeutsch = NewSubject("100000", "Deutsch");
            CourseSubjectDO objMathe = NewSubject("100000", "Mathematik");
            NewColumn(objDeutsch.su_id, "100000", "JN");
            NewColumn(objDeutsch.su_id, "100000", "HJ");
            NewColumn(objMathe.su_id, "100000", "Zeugnis");
            NewColumn(objMathe.su_id, "100000", "AE");
            SubjectGradeBO objSubjectGradeBO = new SubjectGradeBO(Active);
            SubjectGradeDO objSubject = new SubjectGradeDO { su_id = objDeutsch.su_id, co_id = "100000" };

            // Columns come back ordered by map, HJ before JN, though JN was inserted first.
            Assert.Equal(new[] { "HJ", "JN" }, objSubjectGradeBO.SelectBySubjectIDCourseID(objSubject).Select(s => s.sgMap));
            // The extra flag narrows Deutsch's columns to HJ alone.
            Assert.Equal(new[] { "HJ" }, objSubjectGradeBO.SelectBySubjectIDCourseID(objSubject, true).Select(s => s.sgMap));

            // The map list holds a quoted entry, spaces and a trailing comma, yet yields exactly
            // the HJ, JN and Zeugnis columns; AE is not listed, so Mathematik's AE column stays
            // out. Text carries the subject alias.
            Assert.Equal(new[] { "HJ Deutsch", "JN Deutsch", "Zeugnis Mathematik" },
                objSubjectGradeBO.SelectByMapsCourses("'JN', HJ,Zeugnis,", "100000").Select(s => s.sgMap + " " + s.Text).OrderBy(s => s));
        }

        [Fact]
        public void SelectsTheMapsOfOneCourseWhenTwoShareASubject()
        {
            CourseSubjectDO objDeutsch = NewSubject("100000", "Deutsch");
            // Puts Deutsch's su_id into a second course under another alias, and each course gets
            // its own HJ column.
            NewSubject("100001", "Deutsch/Kommunikation", su_id: objDeutsch.su_id);
            NewColumn(objDeutsch.su_id, "100000", "HJ");
            NewColumn(objDeutsch.su_id, "100001", "HJ");

            // One row comes back, with the alias used in course 100000, so the shared subject
            // neither doubles nor takes the other course's alias.
            Assert.Equal(new[] { "Deutsch" }, new SubjectGradeBO(Active).SelectByMapsCourses("HJ,JN", "100000").Select(s => s.Text));
        }
    }
}

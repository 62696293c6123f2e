/*
 * Exercises CourseSubjectBO against the test database that TestDatabase provides. The tests cover
 * how course subject ids and subject ids are numbered, how rows are updated and read back by
 * different key combinations, how deletes and selects are bound to the year passed to the
 * constructor, and which subset each select returns. Rows are built through the NewSubject helper,
 * so every asserted id depends on the order of inserts within a test.
 */
using System.Linq;
using BusinessObject;
using DataObject;
using Xunit;

namespace Backend.Tests
{
    public class CourseSubjectTests : TestDatabase
    {
        [Fact]
        public void KeepsTheSubjectsOfACourse()
        {
            CourseSubjectBO objCourseSubjectBO = new CourseSubjectBO(Active);
            // The first subject gets "100000" as both cs_id and su_id. GetLastSubjectID reports
            // the highest subject id, and GetNextSubjectID gives the one above it, "100001".
            CourseSubjectDO objDeutsch = NewSubject("100000", "Deutsch");
            Assert.Equal("100000", objDeutsch.cs_id);
            Assert.Equal("100000", objDeutsch.su_id);
            Assert.Equal("100000", objCourseSubjectBO.GetLastSubjectID());
            Assert.Equal("100001", new CourseSubjectBO(Active).GetNextSubjectID());

            objDeutsch.csSubjectAlias = "Deutsch/Kommunikation";
            // Update methods return the number of affected rows. Only one row matches here, so the
            // result is 1.
            Assert.Equal(1, objCourseSubjectBO.UpdateByCourseIDSubjectID(objDeutsch));
            Assert.Equal("Deutsch/Kommunikation", objCourseSubjectBO.SelectByID(new CourseSubjectDO(objDeutsch.cs_id)).csSubjectAlias);
            objDeutsch.csExam = "A";
            // UpdateBySubjectID matches on su_id alone. Only one row carries this subject id so
            // far, so it touches exactly one row.
            Assert.Equal(1, objCourseSubjectBO.UpdateBySubjectID(objDeutsch));
            Assert.Equal("A", objCourseSubjectBO.SelectByCourseIDSubjectID(new CourseSubjectDO { co_id = "100000", su_id = objDeutsch.su_id }).csExam);

            // a subject taken into other courses keeps its subject id and gets a course subject id of its own
            Assert.Equal("100001", new CourseSubjectBO(Active).GetNextID());
            // Insert writes the generated cs_id back into the object passed in. The two copies get
            // "100001" and "100002" in insert order, and SelectBySubjectID then finds the original
            // plus both copies, 3 rows.
            CourseSubjectDO objCopy = new CourseSubjectDO { co_id = "100005", su_id = objDeutsch.su_id, csActive = Active, csSubjectAlias = "Deutsch" };
            CourseSubjectDO objOtherCopy = new CourseSubjectDO { co_id = "100006", su_id = objDeutsch.su_id, csActive = Active, csSubjectAlias = "Deutsch" };
            new CourseSubjectBO(Active).Insert(objCopy);
            new CourseSubjectBO(Active).Insert(objOtherCopy);
            Assert.Equal(new[] { "100001", "100002" }, new[] { objCopy.cs_id, objOtherCopy.cs_id });
            Assert.Equal(3, objCourseSubjectBO.SelectBySubjectID(objDeutsch.su_id).Count);

            // Deletes remove the original and the copy in course 100005. That leaves the 100006
            // copy, which is why the count asserted below is 2.
            Assert.Equal(1, objCourseSubjectBO.DeleteByCourseSubjectID(objDeutsch));
            Assert.Equal(1, objCourseSubjectBO.DeleteByCourseID("100005"));
            NewSubject("100000", "Englisch");
            NewSubject("100000", "Englisch", sActive: "2024-2025");
            // The active-year rows left are the 100006 copy and the first Englisch, so
            // DeleteAllActive returns 2. The Englisch row of 2024-2025 survives as the single row
            // left in the table.
            Assert.Equal(2, objCourseSubjectBO.DeleteAllActive());
            Assert.Single(objCourseSubjectBO.SelectAll().Rows.Cast<object>());
        }

        [Fact]
        public void ANewSubjectIDFollowsTheHighestSubjectID()
        {
            // Subject ids follow the highest su_id, not the row count. With 300001 and 300002
            // stored, the next subject id is 300003, while cs_id simply continues to "100002".
            NewSubject("100000", "Deutsch", su_id: "300001");
            NewSubject("100001", "Deutsch", su_id: "300002");
            CourseSubjectBO objCourseSubjectBO = new CourseSubjectBO(Active);
            Assert.Equal("100002", objCourseSubjectBO.GetNextID());
            Assert.Equal("300003", objCourseSubjectBO.GetNextSubjectID());
            Assert.Equal("300003", NewSubject("100000", "Mathematik").su_id);
        }

        [Fact]
        public void SelectsBySubjectKind()
        {
            // The numeric argument sets the order: SelectByCourseID returns Mathematik (1),
            // Deutsch (2), Sport (3) and the rest, not the insert order.
            CourseSubjectDO objDeutsch = NewSubject("100000", "Deutsch", 2, te_id: "100009");
            CourseSubjectDO objMathe = NewSubject("100000", "Mathematik", 1);
            // An empty report value keeps Sport out of SelectReportByCourseID, although
            // SelectByCourseID still lists it.
            CourseSubjectDO objSport = NewSubject("100000", "Sport", 3, sReport: "");
            CourseSubjectDO objDrill = NewSubject("100000", "Übung Mathematik", 4, sElective: "U");
            CourseSubjectDO objElective = NewSubject("100000", "Spanisch", 5, sElective: "B");
            // This row belongs to another course and year. SelectByElectiveSubjectAlias counts it
            // (2), and so does SelectAll (6). SelectByElective and SelectAllActive leave it out (1
            // and 5).
            NewSubject("200000", "Spanisch", 1, sElective: "B", sActive: "2024-2025");
            CourseSubjectBO objCourseSubjectBO = new CourseSubjectBO(Active);
            // ma_id is set only after the insert. It has to be saved through UpdateByID before
            // SelectByMaID can find the row.
            objElective.ma_id = "99999";
            objCourseSubjectBO.UpdateByID(objElective);

            Assert.Equal(new[] { "Mathematik", "Deutsch", "Sport", "Übung Mathematik", "Spanisch" },
                objCourseSubjectBO.SelectByCourseID("100000").Select(s => s.csSubjectAlias));
            Assert.Equal(new[] { "Mathematik", "Deutsch", "Übung Mathematik", "Spanisch" },
                objCourseSubjectBO.SelectReportByCourseID("100000").Select(s => s.csSubjectAlias));
            Assert.Equal(objDrill.cs_id, objCourseSubjectBO.SelectDrillsByCourseID("100000").Single().cs_id);
            Assert.Equal(objElective.cs_id, objCourseSubjectBO.SelectByElective("B").Single().cs_id);
            Assert.Equal(2, objCourseSubjectBO.SelectByElectiveSubjectAlias("B", "Spanisch").Count);
            Assert.Equal(objElective.cs_id, objCourseSubjectBO.SelectByMaID("99999").Single().cs_id);
            Assert.Equal(objDeutsch.cs_id, objCourseSubjectBO.SelectByTeacherID("100009").Single().cs_id);
            Assert.Equal(objMathe.su_id, objCourseSubjectBO.SelectByCourseIDSubjectAlias(new CourseSubjectDO { co_id = "100000", csSubjectAlias = "Mathematik" }).su_id);
            Assert.Equal(5, objCourseSubjectBO.SelectAllActive().Count);
            Assert.Equal(6, objCourseSubjectBO.SelectAll().Rows.Count);

            // The tree variant also finds a row whose report value is empty.
            CourseSubjectDO objTree = objCourseSubjectBO.SelectByCourseIDSubjectID4Tree(new CourseSubjectDO { co_id = "100000", su_id = objSport.su_id });
            Assert.Equal("Sport", objTree.csSubjectAlias);
        }
    }
}

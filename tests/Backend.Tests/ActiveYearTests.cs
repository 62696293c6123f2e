/*
 * Checks ActiveYearBO against the database that TestDatabase provides: insert, lookup by name and
 * id, update, delete, ordering by start date, and the error a select gives when the database file
 * cannot be opened. Each test builds its own years through NewYear or a direct Insert.
 */
using System;
using System.Linq;
using BusinessObject;
using DataObject;
using Xunit;

namespace Backend.Tests
{
    public class ActiveYearTests : TestDatabase
    {
        /// <summary>
        /// Names the year from its start and inserts it: 2025 gives 2025-2026, running 1 September
        /// 2025 to 31 July 2026; the object passed to Insert is returned.
        /// </summary>
        private static ActiveYearDO NewYear(ActiveYearBO objActiveYearBO, int iStart)
        {
            ActiveYearDO objActiveYearDO = new ActiveYearDO
            {
                te_id = "", ayName = iStart + "-" + (iStart + 1), ayComplete = "None",
                ayStart = new DateTime(iStart, 9, 1), ayEnd = new DateTime(iStart + 1, 7, 31)
            };
            objActiveYearBO.Insert(objActiveYearDO);
            return objActiveYearDO;
        }

        [Fact]
        public void KeepsSchoolYears()
        {
            ActiveYearBO objActiveYearBO = new ActiveYearBO();
            NewYear(objActiveYearBO, 2025);
            NewYear(objActiveYearBO, 2024);
            // After two inserts GetNextID gives 100002, so ids count up from 100000 and the first
            // insert, 2025-2026, holds 100000 though it is the later year.
            Assert.Equal("100002", new ActiveYearBO().GetNextID());

            ActiveYearDO objFound = new ActiveYearBO().SelectByName(new ActiveYearDO { ayName = "2025-2026" });
            Assert.Equal("100000", objFound.ay_id);
            Assert.Equal(new DateTime(2025, 9, 1), objFound.ayStart);

            objFound.ayComplete = "Done";
            objFound.ayEnd = new DateTime(2026, 6, 30);
            Assert.Equal(1, objActiveYearBO.UpdateByID(objFound));
            ActiveYearDO objRead = objActiveYearBO.SelectByID(new ActiveYearDO("100000"));
            Assert.Equal("2025-2026", objRead.ayName);
            Assert.Equal("Done", objRead.ayComplete);
            Assert.Equal(new DateTime(2026, 6, 30), objRead.ayEnd);

            Assert.Equal(1, objActiveYearBO.DeleteByID(new ActiveYearDO("100000")));
            Assert.Equal(new[] { "2024-2025" }, objActiveYearBO.SelectAll().Select(y => y.ayName));
            Assert.Equal(1, objActiveYearBO.DeleteAll());
            Assert.Empty(objActiveYearBO.SelectAll());
        }

        [Fact]
        public void SelectAllSortsByStartAcrossYears()
        {
            ActiveYearBO objActiveYearBO = new ActiveYearBO();
            NewYear(objActiveYearBO, 2024);
            // Start days and months differ, so an order by the start date's text would fail:
            // month-first text sorts 10/15/2023 before 12/1/2022 before 9/1/2024.
            objActiveYearBO.Insert(new ActiveYearDO { ayName = "2023-2024", ayStart = new DateTime(2023, 10, 15), ayEnd = new DateTime(2024, 7, 31) });
            NewYear(objActiveYearBO, 2025);
            objActiveYearBO.Insert(new ActiveYearDO { ayName = "2022-2023", ayStart = new DateTime(2022, 12, 1), ayEnd = new DateTime(2023, 7, 31) });

            Assert.Equal(new[] { "2022-2023", "2023-2024", "2024-2025", "2025-2026" }, objActiveYearBO.SelectAll().Select(y => y.ayName));
        }

        [Fact]
        public void ASelectThatCannotRunGivesItsOwnError()
        {
            // Same provider, but a file name that does not exist, so each select fails on opening;
            // the asserts require the error message to name that file.
            objDataBaseBO.ConnectionString = "Provider=" + Provider + ";Data Source=" + sFile + ".missing";

            Assert.Contains(".missing", Record.Exception(() => new ActiveYearBO().SelectByName(new ActiveYearDO { ayName = Active })).Message);
            Assert.Contains(".missing", Record.Exception(() => new ActiveYearBO().SelectByID(new ActiveYearDO("100000"))).Message);
        }
    }
}

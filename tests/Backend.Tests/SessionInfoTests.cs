/*
 * Exercises SessionInfoBO, which logs sessions with a user, a start, an end and a log text. The
 * tests check id numbering, fetching a user's latest session, updates, filtered lists and tables,
 * deletes, and the logged-in check that removes the session it finds. The BO takes no year, and
 * the NewSession helper inserts each session through its own instance.
 */
using System;
using System.Linq;
using BusinessObject;
using DataObject;
using Xunit;

namespace Backend.Tests
{
    public class SessionInfoTests : TestDatabase
    {
        private static SessionInfoDO NewSession(string sUser, DateTime dStart, DateTime dEnd)
        {
            SessionInfoDO objSessionInfoDO = new SessionInfoDO { seUser = sUser, seIp = "127.0.0.1", seStart = dStart, seEnd = dEnd, seLog = "" };
            // Insert assigns se_id on the object, which is then returned to the test.
            new SessionInfoBO().Insert(objSessionInfoDO);
            return objSessionInfoDO;
        }

        [Fact]
        public void LogsSessions()
        {
            SessionInfoBO objSessionInfoBO = new SessionInfoBO();
            NewSession("anna", new DateTime(2026, 1, 9, 8, 0, 0), new DateTime(2026, 1, 9, 9, 0, 0));
            NewSession("anna", new DateTime(2025, 12, 24, 8, 0, 0), new DateTime(2025, 12, 24, 8, 30, 0));
            NewSession("bert", new DateTime(2026, 2, 1, 8, 0, 0), new DateTime(2026, 2, 1, 8, 0, 0));
            // Three sessions give ids 100000 to 100002, and GetNextID returns the one above the
            // highest.
            Assert.Equal("100002", objSessionInfoBO.GetLastID());
            Assert.Equal("100003", new SessionInfoBO().GetNextID());

            // Select by user returns the session with the latest start. That is the first one
            // inserted, 100000, not 100001.
            SessionInfoDO objLast = objSessionInfoBO.Select(new SessionInfoDO { seUser = "anna" });
            Assert.Equal("100000", objLast.se_id);
            Assert.Equal(new DateTime(2026, 1, 9, 9, 0, 0), objLast.seEnd);

            objLast.seLog = "logout";
            objLast.seEnd = new DateTime(2026, 1, 9, 11, 0, 0);
            Assert.Equal(1, objSessionInfoBO.Update(objLast));
            Assert.Equal("logout", objSessionInfoBO.Select(new SessionInfoDO { seUser = "anna" }).seLog);

            Assert.Equal(3, objSessionInfoBO.SelectAll2List().Count);
            // The filter text is passed into the query as a where clause.
            Assert.Equal(new[] { "100000", "100001" }, objSessionInfoBO.SelectAll2List("seUser='anna'").Cast<SessionInfoDO>().Select(s => s.se_id));
            Assert.Equal(3, objSessionInfoBO.SelectAll().Rows.Count);
            Assert.Equal("bert", objSessionInfoBO.SelectAll("se_id='100002'").Rows[0]["seUser"]);

            Assert.Equal(1, objSessionInfoBO.Delete(objLast));
            Assert.Equal(2, objSessionInfoBO.DeleteAll());
            // With the table empty, GetLastID returns null.
            Assert.Null(objSessionInfoBO.GetLastID());
        }

        [Fact]
        public void LoggedInTodayMeansAnOpenSessionOfTodayAndClearsIt()
        {
            SessionInfoBO objSessionInfoBO = new SessionInfoBO();
            DateTime dNow = DateTime.Now;
            NewSession("anna", dNow, dNow);
            NewSession("anna", dNow.AddDays(-1), dNow.AddDays(-1));
            NewSession("bert", dNow.AddMinutes(-5), dNow);

            // True for a session of today whose end equals its start. The match is removed, so
            // asking again gives false and three rows drop to two. A session whose end lies after
            // its start does not count.
            Assert.True(objSessionInfoBO.SelectLoggedIn("anna"));
            Assert.False(objSessionInfoBO.SelectLoggedIn("anna"));
            Assert.False(objSessionInfoBO.SelectLoggedIn("bert"));
            Assert.Equal(2, objSessionInfoBO.SelectAll().Rows.Count);
        }
    }
}

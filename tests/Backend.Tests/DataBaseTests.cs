/*
 * Checks DataBaseBO, the raw access layer. It builds connection strings from a provider, a file
 * and a password, and shares one connection string across instances and across the static
 * DataAccessBase. It also checks that failed connections yield false, and runs SQL statements,
 * readers, scalars, data sets and saved queries through OLE DB. The last test checks that text
 * comparison and sorting ignore case and follow the language's order. The extern alias ties the
 * OLE DB types to a specific referenced assembly.
 */
extern alias oledb;

using System;
using System.Data;
using System.IO;
using System.Linq;
using BusinessObject;
using DataAccess.Base;
using Xunit;
using OleDbCommand = oledb::System.Data.OleDb.OleDbCommand;
using OleDbDataReader = oledb::System.Data.OleDb.OleDbDataReader;

namespace Backend.Tests
{
    public class DataBaseTests : TestDatabase
    {
        [Fact]
        public void OpensByProviderAndDataSource()
        {
            // The three-argument constructor composes the provider, the data source and the
            // database password into one connection string.
            DataBaseBO objDataBase = new DataBaseBO(Provider, sFile, "secret");

            Assert.Equal("Provider=" + Provider + ";Data Source=" + sFile + ";Jet OLEDB:Database Password=secret", objDataBase.ConnectionString);
            Assert.True(objDataBase.CheckDBConnection());

            // a front end may set the connection string itself
            new DataBaseBO().ConnectionString = "Provider=" + Provider + ";Data Source=" + sFile;
            // The value set on a different instance shows up here, so the connection string is
            // shared rather than held per object.
            Assert.Equal("Provider=" + Provider + ";Data Source=" + sFile, objDataBase.ConnectionString);
            Assert.True(objDataBase.CheckDBConnection());

            // an installed name shorter than a ProgID's 19-character stem is taken as a server
            Assert.Equal("Server=Microsoft.ACE;Database=school;User Id=sa;Password=secret;", new DataBaseBO("Microsoft.ACE", "school", "secret").ConnectionString);
        }

        [Fact]
        public void TakesTheConnectionStringBeforeAnyDataAccessObject()
        {
            // a front end that sets it first thing at its start: a domain of its own, where no data access object was made yet
            AppDomain objStart = AppDomain.CreateDomain("start", null, new AppDomainSetup { ApplicationBase = AppContext.BaseDirectory });
            try
            {
                objStart.SetData("connection", "Provider=" + Provider + ";Data Source=" + sFile);
                objStart.DoCallBack(SetConnectionStringAtStart);
                Assert.True((bool)objStart.GetData("opened"));
            }
            finally
            {
                AppDomain.Unload(objStart);
            }
        }

        /// <summary>
        /// Runs inside the separate domain. It sets the static connection string before any
        /// DataBaseBO exists there, then records whether a fresh DataBaseBO can connect.
        /// </summary>
        private static void SetConnectionStringAtStart()
        {
            DataAccessBase.ConnectionString = (string)AppDomain.CurrentDomain.GetData("connection");
            AppDomain.CurrentDomain.SetData("opened", new DataBaseBO().CheckDBConnection());
        }

        [Fact]
        public void HarmlessMistakesGiveFalse()
        {
            // a provider that is not installed leaves the connection string empty
            DataBaseBO objNotInstalled = new DataBaseBO("Microsoft.Jet.OLEDB.4.0", sFile, "");
            Assert.Equal(string.Empty, objNotInstalled.ConnectionString);
            // With an empty connection string, CheckDBConnection returns false instead of
            // throwing.
            Assert.False(objNotInstalled.CheckDBConnection());

            // a missing file
            DataBaseBO objMissing = new DataBaseBO(Provider, sFile + ".missing", "");
            Assert.False(objMissing.CheckDBConnection());
            // Checking a missing file does not create it.
            Assert.False(File.Exists(sFile + ".missing"));
        }

        [Fact]
        public void RunsRawSql()
        {
            // The DateTime is concatenated into the SQL text using its default string form.
            // ExecuteNoneQuery accepts either a string or an OleDbCommand, and it returns the
            // affected row count.
            objDataBaseBO.ExecuteNoneQuery("insert into SessionInfo (se_id, seUser, seStart) values ('100001', 'anna', '" + new DateTime(2025, 3, 1, 8, 0, 0) + "')");
            Assert.Equal(1, objDataBaseBO.ExecuteNoneQuery(new OleDbCommand { CommandText = "insert into SessionInfo (se_id, seUser, seStart) values ('100000', 'bert', '" + new DateTime(2024, 12, 1, 9, 30, 0) + "')" }));

            // Rows are ordered by seStart, so the row inserted second sorts first.
            DataTable objTable = objDataBaseBO.SQLQuery("select se_id, seUser, seStart from SessionInfo order by seStart");
            Assert.Equal(2, objTable.Rows.Count);
            Assert.Equal("bert", objTable.Rows[0]["seUser"]);
            Assert.Equal(new DateTime(2024, 12, 1, 9, 30, 0), objTable.Rows[0]["seStart"]);

            OleDbDataReader objReader = objDataBaseBO.GetRecordSet("select seUser from SessionInfo where se_id='100001'");
            Assert.True(objReader.Read());
            Assert.Equal("anna", objReader["seUser"]);
            objReader.Close();

            objReader = objDataBaseBO.GetRecordSet(new OleDbCommand { CommandText = "select seStart from SessionInfo where seUser='anna'" });
            Assert.True(objReader.Read());
            Assert.Equal(new DateTime(2025, 3, 1, 8, 0, 0), objReader["seStart"]);
            objReader.Close();

            // With CommandBehavior.CloseConnection, closing the reader also closes its connection.
            // The "top 1" query yields exactly one row, so the second Read is false.
            objReader = objDataBaseBO.GetRecordSet(new OleDbCommand { CommandText = "select top 1 se_id from SessionInfo order by se_id" }, CommandBehavior.CloseConnection);
            Assert.True(objReader.Read());
            Assert.Equal("100000", objReader[0]);
            Assert.False(objReader.Read());
            objReader.Close();

            // The count comes back as a value equal to the integer 2.
            Assert.Equal(2, objDataBaseBO.ExecuteScalar(new OleDbCommand { CommandText = "select count(*) from SessionInfo" }));

            DataSet objDataSet = objDataBaseBO.GetDataSet(new OleDbCommand { CommandText = "select se_id from SessionInfo where seUser='anna'" });
            Assert.Equal("100001", objDataSet.Tables[0].Rows[0]["se_id"]);
        }

        [Fact]
        public void RunsASavedQueryByName()
        {
            objDataBaseBO.ExecuteNoneQuery("insert into SessionInfo (se_id, seUser) values ('100000', 'anna')");
            // The create procedure statement stores a named query. SQLProcedure runs it and
            // returns the affected row count: 1 here, and 0 for an unknown name rather than an
            // exception.
            objDataBaseBO.ExecuteNoneQuery("create procedure DeleteAnna as delete from SessionInfo where seUser='anna'");

            Assert.Equal(1, objDataBaseBO.SQLProcedure("DeleteAnna"));
            Assert.Equal(0, objDataBaseBO.ExecuteScalar(new OleDbCommand { CommandText = "select count(*) from SessionInfo" }));
            Assert.Equal(0, objDataBaseBO.SQLProcedure("NoSuchQuery"));
        }

        [Fact]
        public void ComparesAndSortsTextWithoutRegardToCaseInTheLanguagesOrder()
        {
            foreach (string sName in new[] { "Zeller", "von Aachen", "Becker" }) NewTeacher(sName);
            NewCourse("BF1");
            foreach (string sName in new[] { "Wagner", "Özdemir", "D'Angelo" }) NewStudent(sName, "100000");

            // Sorting ignores case, so a name with a lowercase prefix lands between the
            // capitalized ones. An umlaut sorts with its base letter, and the alias lookup "bf1"
            // matches "BF1".
            Assert.Equal(new[] { "Becker", "von Aachen", "Zeller" }, new TeacherBO(Active).SelectAllShort().Select(t => t.teLastName));
            Assert.Equal(new[] { "D'Angelo", "Özdemir", "Wagner" }, new StudentBO(Active).SelectShortByCourseID("100000").Select(s => s.stLastName));
            Assert.Equal(new[] { "100000" }, new CourseBO(Active).SelectIDByAlias("bf1"));
        }
    }
}

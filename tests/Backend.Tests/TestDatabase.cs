using System;
using System.IO;
using BusinessObject;

namespace Backend.Tests
{
    /// <summary>
    /// A new school database for each test, made from 002_DataAccess/schema.sql and opened as a front end does.
    /// </summary>
    public abstract class TestDatabase : IDisposable
    {
        public const string Provider = "Microsoft.ACE.OLEDB.12.0";
        public const string Active = "2025-2026";

        protected readonly string sFile;
        protected readonly DataBaseBO objDataBaseBO;

        protected TestDatabase()
        {
            sFile = Path.Combine(Path.GetTempPath(), "backend-test-" + Guid.NewGuid().ToString("N") + ".accdb");
            File.WriteAllBytes(sFile, new byte[0]);
            objDataBaseBO = new DataBaseBO(Provider, sFile, "");
            foreach (string sStatement in File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "schema.sql")).Split(';'))
            {
                if (sStatement.Trim().Length > 0) objDataBaseBO.ExecuteNoneQuery(sStatement);
            }
        }

        public void Dispose()
        {
            objDataBaseBO.ConnectionString = null;
            File.Delete(sFile);
        }
    }
}

/*
 * Round-trips one row through DBInterface on a fresh SQLite file: create a table, insert with
 * positional parameters bound by 1-based index, and read the row back as a DataTable, where the
 * integer column comes back as the string "42".
 */
using System;
using System.Data;
using System.IO;
using SqliteWrapper;
using Xunit;

namespace Tests.SqliteWrapper
{
    public class DBInterfaceTests
    {
        [Fact]
        public void OpensRunsParameterisedStatementsAndReadsRowsBack()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".db");
            DBInterface db = new DBInterface();
            Assert.True(db.OpenDataBase(path).IsSuccess);
            Assert.True(db.ExecuteDML("CREATE TABLE files (name TEXT, size INTEGER)").IsSuccess);
            DBCommand insert = (DBCommand)db.GetDBStatement("INSERT INTO files VALUES (?, ?)", false);
            Assert.True(insert.BindParameter(1, "a.txt", typeof(string)).IsSuccess);
            Assert.True(insert.BindParameter(2, 42, typeof(int)).IsSuccess);
            Assert.True(db.ExecuteNonQuery(insert).IsSuccess);
            DBResult rows = db.ExecuteQuery("SELECT name, size FROM files");
            Assert.True(rows.IsSuccess, rows.Message);
            DataTable table = (DataTable)rows.Data;
            Assert.Equal(1, table.Rows.Count);
            Assert.Equal("a.txt", table.Rows[0][0]);
            Assert.Equal("42", table.Rows[0][1]);
            // The database is closed before its file is deleted, so no open handle is left on it.
            db.CloseDatabase();
            File.Delete(path);
        }
    }
}

/*
 * xUnit tests of DBHelper on the shared test database. The forms without _Other are called with no
 * connection set up, while the _Other forms run inside TestDb.OnOpenConnection, which supplies an
 * open connection. The tests also cover reader and connection lifetimes, all-or-nothing
 * transactions and adding and dropping columns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using CylaTra;
using MelmeliaModel;
using SolsaBex;
using Xunit;

public class DBHelperTests
{
    public DBHelperTests()
    {
        // xUnit builds a new instance for each test, so every test starts with an empty
        // ShiWuFlTable.
        TestDb.Clear("ShiWuFlTable");
    }

    static void AddClass(string name, int sort)
    {
        // Only name and sort vary, so the first test can check that each of the seven values lands
        // in its own column.
        ShiwuClassService.AddShiwuClass(new ShiwuClass { BieName = "别名" + name, FatherId = 3, Image = "a.png", IsSys = 2, Name = name, Sort = sort, Type = 1 });
    }

    [Fact]
    public void StatementsAndReadsRunOnTheDatabase()
    {
        // ExecuteCommand (through the service) binds its seven parameters in order.
        AddClass("谷类", 5);
        DataTable table = DBHelper.GetTable("select * from ShiWuFlTable");
        Assert.Single(table.Rows);
        DataRow row = table.Rows[0];
        // The boxed ints must equal the column values, so whole-number columns have to come back
        // as Int32, not Int64.
        Assert.Equal(new object[] { "别名谷类", 3, "a.png", 2, "谷类", 5, 1 },
            new[] { row["BieName"], row["FatherId"], row["Image"], row["IsSys"], row["Name"], row["Sort"], row["Type"] });

        // Execute returns the number of rows it changed: the single row here.
        Assert.Equal(1, DBHelper.Execute("update ShiWuFlTable set Sort=9"));
        Assert.Equal(9, DBHelper.GetScalar("select Sort from ShiWuFlTable"));
        Assert.Equal(1, DBHelper.ExecuteScalar("select count(*) from ShiWuFlTable"));
        Assert.Equal(1, DBHelper.ExecuteScalar("select Type from ShiWuFlTable", CommandType.Text));
        // With no matching row, this ExecuteScalar overload returns 0, while ExecuteScalar1
        // returns null for the same case.
        Assert.Equal(0, DBHelper.ExecuteScalar("select Type from ShiWuFlTable where Id=-1", CommandType.Text));
        Assert.Equal("谷类", DBHelper.ExecuteScalar1("select Name from ShiWuFlTable", CommandType.Text));
        Assert.Null(DBHelper.ExecuteScalar1("select Name from ShiWuFlTable where Id=-1", CommandType.Text));
        Assert.Equal(0, DBHelper.GetTable("select * from ShiWuFlTable where Id=-1").Rows.Count);
    }

    [Fact]
    public void ClosingAReaderClosesTheSharedConnection()
    {
        AddClass("谷类", 5);
        // reader["name"] finds the Name column even though the case differs.
        using (var reader = DBHelper.GetReader("select Name from ShiWuFlTable"))
        {
            Assert.True(reader.Read());
            Assert.Equal("谷类", reader["name"]);
            // Until the reader closes, the _Other calls share its open connection.
            Assert.Equal(1, DBHelper.ExecuteScalar_Int_Other("select count(*) from ShiWuFlTable", CommandType.Text));
        }
        // Disposing the reader has closed the shared connection, so an _Other call now throws
        // InvalidOperationException.
        Assert.Throws<InvalidOperationException>(() => DBHelper.ExecuteScalar_Int_Other("select count(*) from ShiWuFlTable", CommandType.Text));
    }

    [Fact]
    public void OtherFormsUseTheConnectionTheCallerOpened()
    {
        AddClass("谷类", 5);
        TestDb.OnOpenConnection(() =>
        {
            // One row updated gives 1, and the reads that follow on the same connection see
            // Sort=2.
            Assert.Equal(1, DBHelper.Execute_Other("update ShiWuFlTable set Sort=2", CommandType.Text));
            Assert.Equal(2, DBHelper.ExecuteScalar_Int_Other("select Sort from ShiWuFlTable", CommandType.Text));
            Assert.Equal("谷类", DBHelper.ExecuteScalar_Object_Other("select Name from ShiWuFlTable", CommandType.Text));
            var kept = DBHelper.GetReader_Other2("select Sort from ShiWuFlTable", CommandType.Text);
            Assert.True(kept.Read());
            Assert.Equal(2, kept[0]);
            DBHelper.CloseReader(kept);
            // GetReader_Other2 left the connection open; GetReader_Other's reader closes it.
            var closing = DBHelper.GetReader_Other("select Sort from ShiWuFlTable", CommandType.Text);
            Assert.True(closing.Read());
            DBHelper.CloseReader(closing);
            // CloseReader on the GetReader_Other reader closed the connection, so this update
            // throws and Sort stays 2.
            Assert.Throws<InvalidOperationException>(() => DBHelper.Execute_Other("update ShiWuFlTable set Sort=3", CommandType.Text));
        });
    }

    [Fact]
    public void AMissingDatabaseFileIsAnOleDbException()
    {
        // The file is moved aside, not deleted, so the finally block can put it back for later
        // tests.
        string moved = TestDb.FilePath + ".moved";
        // Closing first makes GetScalar open the connection itself, and so meet the missing file.
        DBHelper.CloseCon();
        File.Move(TestDb.FilePath, moved);
        try
        {
            Exception ex = Assert.ThrowsAny<Exception>(() => DBHelper.GetScalar("select count(*) from ShiWuFlTable"));
            Assert.Equal("OleDbException", ex.GetType().Name);
        }
        finally
        {
            File.Move(moved, TestDb.FilePath);
        }
    }

    [Fact]
    public void ATransactionLandsAllItsStatementsOrNone()
    {
        // The blank and " ; " entries add nothing and raise no error: exactly two rows result.
        DBHelper.ExecuteSqlTran(new List<string> { "insert into ShiWuFlTable (Name) values ('甲')", " ; ", "", "insert into ShiWuFlTable (Name) values ('乙')" });
        Assert.Equal(2, DBHelper.GetScalar("select count(*) from ShiWuFlTable"));

        // The second statement names a missing table, so the batch fails with OleDbException and
        // the first insert is undone, leaving the count at 2.
        Exception ex = Assert.ThrowsAny<Exception>(() => DBHelper.ExecuteSqlTran(new List<string> { "insert into ShiWuFlTable (Name) values ('丙')", "insert into NoSuchTable (Name) values ('丁')" }));
        Assert.Equal("OleDbException", ex.GetType().Name);
        Assert.Equal(2, DBHelper.GetScalar("select count(*) from ShiWuFlTable"));

        TestDb.OnOpenConnection(() =>
        {
            DBHelper.ExecuteSqlTran_Other(new List<string> { "insert into ShiWuFlTable (Name) values ('戊')" });
            // The delete runs before the failing update, yet the count stays 3, so the failure
            // undoes it too.
            Assert.ThrowsAny<Exception>(() => DBHelper.ExecuteSqlTran_Other(new List<string> { "delete from ShiWuFlTable", "update NoSuchTable set Name=''" }));
            Assert.Equal(3, DBHelper.ExecuteScalar_Int_Other("select count(*) from ShiWuFlTable", CommandType.Text));
        });
    }

    [Fact]
    public void ColumnsAreAddedAndDropped()
    {
        // On an empty table GetMaxID gives 0, not null or an error.
        Assert.Equal(0, DBHelper.GetMaxID("Sort", "ShiWuFlTable"));
        AddClass("谷类", 5);
        AddClass("薯类", 8);
        DBHelper.AddColumn("Note", "ShiWuFlTable");
        DBHelper.AddColumn_Double("Rate", "ShiWuFlTable");
        try
        {
            DBHelper.Execute("update ShiWuFlTable set Note='说明', Rate=1.5");
            DataRow row = DBHelper.GetTable("select Note, Rate from ShiWuFlTable").Rows[0];
            Assert.Equal("说明", row["Note"]);
            Assert.Equal(1.5, row["Rate"]);
            // A blank name must not make DelColumn throw; the finally block still drops both new
            // columns.
            DBHelper.DelColumn(" ", "ShiWuFlTable");
        }
        finally
        {
            DBHelper.DelColumn("Note", "ShiWuFlTable");
            DBHelper.DelColumn("Rate", "ShiWuFlTable");
        }
        Assert.False(DBHelper.GetTable("select * from ShiWuFlTable").Columns.Contains("Note"));
        // The largest Sort of 5 and 8 is 8.
        Assert.Equal(8, DBHelper.GetMaxID("Sort", "ShiWuFlTable"));
    }
}

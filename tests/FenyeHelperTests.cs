/*
 * xUnit tests of FenyeHelper on a 60-row ShiWuFlTable. They check a page count that rounds up and
 * filtered row counts. Each paged table or reader must give the same ten ids as a Skip and Take
 * over the Type 1 ids, in ascending or descending order.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using SolsaBex;
using Xunit;

public class FenyeHelperTests
{
    // 60 rows, 45 of them Type 1: the pages below read only the Type 1 rows, 10 a page.
    readonly List<int> typeOneIds = new List<int>();

    public FenyeHelperTests()
    {
        TestDb.Clear("ShiWuFlTable");
        var inserts = new List<string>();
        for (int i = 0; i < 60; i++)
            inserts.Add(string.Format("insert into ShiWuFlTable (Name, Type) values ('类{0}', {1})", i, i % 4 == 3 ? 0 : 1));
        DBHelper.ExecuteSqlTran(inserts);
        // The expected ids are read back from the database in Id order, so the tests do not assume
        // the ids start at 1.
        foreach (DataRow row in DBHelper.GetTable("select Id from ShiWuFlTable where Type=1 order by Id").Rows)
            typeOneIds.Add((int)row["Id"]);
    }

    [Fact]
    public void PageCountRoundsUp()
    {
        // 45 rows at 10 a page are 4 full pages plus 5 rows, so 5 pages; 40 gives exactly 4, and 0
        // rows still counts as one page.
        Assert.Equal(5, FenyeHelper.GetPageCount(45, 10));
        Assert.Equal(4, FenyeHelper.GetPageCount(40, 10));
        Assert.Equal(1, FenyeHelper.GetPageCount(0, 10));
    }

    [Fact]
    public void CountsTheRowsThatMatch()
    {
        // An empty condition counts every row.
        Assert.Equal(60, FenyeHelper.GetXxTotalCount("ShiWuFlTable", "Id", ""));
        Assert.Equal(45, FenyeHelper.GetXxTotalCount("ShiWuFlTable", "Id", "Type=1"));
        TestDb.OnOpenConnection(() =>
        {
            // A null condition also counts every row, like the empty string above.
            Assert.Equal(60, FenyeHelper.GetXxTotalCount_Other("ShiWuFlTable", "Id", null));
            Assert.Equal(15, FenyeHelper.GetXxTotalCount_Other("ShiWuFlTable", "Id", "Type=0"));
        });
    }

    // Pages 1, 2, 4 and 5 of 5 reach PageView_Com's four branches: first, first half, second half, last.
    // The condition's OR must stay inside it.
    [Theory]
    [InlineData(1, true)]
    [InlineData(2, true)]
    [InlineData(4, true)]
    [InlineData(5, true)]
    [InlineData(1, false)]
    [InlineData(2, false)]
    [InlineData(4, false)]
    [InlineData(5, false)]
    public void EachPageHoldsItsRowsInOrder(int page, bool ascending)
    {
        // Descending pages take ids from the far end: page 1 descending holds the ten largest Type
        // 1 ids.
        IEnumerable<int> ordered = ascending ? typeOneIds : Enumerable.Reverse(typeOneIds);
        List<int> expected = ordered.Skip((page - 1) * 10).Take(10).ToList();

        // The trailing 10, 5 and 45 match the page size, GetPageCount(45, 10) and the Type 1 row
        // count set up above.
        DataTable table = FenyeHelper.PageView_Table("ShiWuFlTable", "Id,Name", "Id", "Type=2 or Type=1", "", ascending, 10, page, 5, 45);
        Assert.Equal(expected, table.Rows.Cast<DataRow>().Select(r => (int)r["Id"]).ToList());

        Assert.Equal(expected, ReadIds(FenyeHelper.PageView_Reader("ShiWuFlTable", "Id,Name", "Id", "Type=2 or Type=1", "", ascending, 10, page, 5, 45)));
        TestDb.OnOpenConnection(() =>
        {
            // The _Other readers run inside OnOpenConnection because they use a connection that is
            // already open.
            Assert.Equal(expected, ReadIds(FenyeHelper.PageView_Reader_Other2("ShiWuFlTable", "Id,Name", "Id", "Type=2 or Type=1", "", ascending, 10, page, 5, 45)));
            Assert.Equal(expected, ReadIds(FenyeHelper.PageView_Reader_Other("ShiWuFlTable", "Id,Name", "Id", "Type=2 or Type=1", "", ascending, 10, page, 5, 45)));
        });
    }

    /// <summary>
    /// Takes a dynamic reader so that one helper can read the result of every reader form; the
    /// using block disposes the reader once the rows have been read.
    /// </summary>
    static List<int> ReadIds(dynamic reader)
    {
        var ids = new List<int>();
        using (reader)
        {
            // The (int) cast unboxes, so Id must come back as Int32.
            while (reader.Read())
                ids.Add((int)reader["Id"]);
        }
        return ids;
    }
}

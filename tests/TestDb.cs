using System.IO;
using System.Linq;
using System.Windows.Forms;
using SolsaBex;
using Xunit;

// Every test shares DBHelper's one connection and data/data.mdb, so they run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

static class TestDb
{
    public static string FilePath
    {
        get { return Path.Combine(Application.StartupPath, "data", "data.mdb"); }
    }

    /// <summary>
    /// Empties the tables that a test works on, so that it starts from a known state.
    /// </summary>
    public static void Clear(params string[] tables)
    {
        DBHelper.CloseCon();
        foreach (string table in tables)
            DBHelper.Execute("delete from " + table);
    }

    /// <summary>
    /// Each public property of actual holds what expected holds, but those named in except.
    /// </summary>
    public static void AssertSameProperties(object expected, object actual, params string[] except)
    {
        foreach (var property in expected.GetType().GetProperties().Where(p => !except.Contains(p.Name)))
            Assert.True(Equals(property.GetValue(expected), property.GetValue(actual)),
                property.Name + ": " + property.GetValue(expected) + " <> " + property.GetValue(actual));
    }
}

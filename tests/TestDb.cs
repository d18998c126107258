using System;
using System.Collections.Generic;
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

    /// <summary>
    /// Runs a call of the _Other contract: on the shared connection, opened before and closed after.
    /// </summary>
    public static T OnOpenConnection<T>(Func<T> call)
    {
        DBHelper.OpenCon();
        try
        {
            return call();
        }
        finally
        {
            DBHelper.CloseCon();
        }
    }

    public static void OnOpenConnection(Action call)
    {
        OnOpenConnection(() => { call(); return 0; });
    }

    /// <summary>
    /// A service's record jobs: adds make(1) by add and make(2) by addOther on an open connection,
    /// reads both back, changes the first to make(3), deletes it as an object and the second by id.
    /// </summary>
    public static void RoundTrip<T>(Func<int, T> make, Action<T> add, Action<T> addOther, Func<IList<T>> all,
        Func<int, T> byId, Action<T> modify, Action<T> delete, Action<int> deleteById) where T : class
    {
        add(make(1));
        OnOpenConnection(() => addOther(make(2)));
        IList<T> rows = all();
        Assert.Equal(2, rows.Count);
        int first = Id(rows[0]), second = Id(rows[1]);
        AssertSameProperties(make(1), byId(first), "Id");
        AssertSameProperties(make(2), byId(second), "Id");
        Assert.Null(byId(-1));

        T changed = make(3);
        typeof(T).GetProperty("Id").SetValue(changed, first);
        modify(changed);
        AssertSameProperties(changed, byId(first));
        AssertSameProperties(make(2), byId(second), "Id");

        delete(changed);
        Assert.Equal(new[] { second }, all().Select(Id));
        deleteById(second);
        Assert.Empty(all());
    }

    static int Id(object record)
    {
        return (int)record.GetType().GetProperty("Id").GetValue(record);
    }
}

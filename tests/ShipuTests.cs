/*
 * Tests the Shipu, ShipuInfo and ShipuClass services on the shared database. Each constructor
 * empties the tables its tests use, and xUnit builds a new instance per test, so every test starts
 * from empty tables. Record handling goes through TestDb.RoundTrip. The other tests set rows up by
 * service call or raw SQL, check what the services return, and wrap _Other calls in
 * TestDb.OnOpenConnection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CylaTra;
using MelmeliaModel;
using MelmeliaModel.JustNeed;
using SolsaBex;
using Xunit;

public class ShipuServiceTests
{
    public ShipuServiceTests()
    {
        TestDb.Clear("Shipu", "ShipuAuto", "spfl");
    }

    /// <summary>
    /// Every property depends on n, so records made from different n differ field by field.
    /// </summary>
    static Shipu Recipe(int n)
    {
        return new Shipu
        {
            AddTime = "2024-01-0" + n, DayNum = n, DayType = n + 1, DoType = n + 2, Fid = n + 3, Name = "谱" + n, PersonNum = n + 4,
            PutoutId = n + 5, QishiTime = "2024-02-0" + n, Sid = n + 6, SpHeat = n + 0.5, UserId = n + 7, WeightDw = "克" + n
        };
    }

    [Fact]
    public void RecordsAreAddedReadModifiedAndDeleted()
    {
        // The added row is removed at once, since RoundTrip expects to find exactly its own two
        // rows.
        Assert.Equal(1, ShipuService.AddShipu(Recipe(9)));
        ShipuService.DeleteShipuById(ShipuService.GetAllShipus().Single().Id);
        TestDb.RoundTrip(Recipe, s => ShipuService.AddShipu(s), s => ShipuService.AddShipu(s, true),
            ShipuService.GetAllShipus, ShipuService.GetShipuById,
            ShipuService.ModifyShipu, ShipuService.DeleteShipu, ShipuService.DeleteShipuById);
    }

    [Fact]
    public void UnusedRecipesOutsideTheLibraryAreDeleted()
    {
        foreach (string name in new[] { "甲", "乙", "丙", "丁" })
            ShipuService.AddShipu(new Shipu { Name = name });
        int[] ids = TestDb.OnOpenConnection(() => new[] { "甲", "乙", "丙", "丁" }.Select(ShipuService.GetShipuIdByName).ToArray());
        // Setup: 甲 is marked 本库=1, 乙 and 丁 are referenced from ShipuAuto, and 丙 has neither.
        DBHelper.Execute("update Shipu set 本库=1 where Id=" + ids[0]);
        DBHelper.Execute("insert into ShipuAuto (UserShipuId) values (" + ids[1] + ")");
        DBHelper.Execute("insert into ShipuAuto (UserShipuId) values (" + ids[3] + ")");

        var sql = new List<string>();
        // The list only collects SQL. Once it runs as a transaction, 丁 and its ShipuAuto row are
        // gone, and only 乙's ShipuAuto row is left.
        ShipuService.GetDelShipuSqlList(sql, ids[3]);
        DBHelper.ExecuteSqlTran(sql);
        Assert.Equal(new[] { "甲", "乙", "丙" }, ShipuService.GetAllShipus().Select(s => s.Name));
        Assert.Equal(1, DBHelper.GetScalar("select count(*) from ShipuAuto"));

        // Only 丙 goes: 甲 is kept by 本库=1 and 乙 by its ShipuAuto row.
        ShipuService.DelShipu_NoUsed();
        Assert.Equal(new[] { "甲", "乙" }, ShipuService.GetAllShipus().Select(s => s.Name));
    }

    [Fact]
    public void RecipeListsArePagedAndFiltered()
    {
        foreach (string name in new[] { "原料", "早餐", "粥类", "汤类" })
            DBHelper.Execute("insert into spfl (name) values ('" + name + "')");
        Func<string, int> spfl = name => DBHelper.GetScalar("select id from spfl where name='" + name + "'");
        var recipes = new[]
        {
            new Shipu { Name = "小米粥", DayType = 1, DoType = 2, UserId = 5, PutoutId = spfl("原料"), Fid = spfl("早餐"), Sid = spfl("粥类") },
            new Shipu { Name = "白粥", DayType = 1, DoType = 3, UserId = 5, PutoutId = 0, Fid = spfl("早餐"), Sid = 0 },
            new Shipu { Name = "鸡汤", DayType = 2, DoType = 2, UserId = 6, PutoutId = 0, Fid = spfl("汤类"), Sid = 0 },
        };
        foreach (Shipu recipe in recipes)
            ShipuService.AddShipu(recipe);

        int xxCount = 0, pageCount = 0;
        // Three rows at page size 2 give xxCount 3 and pageCount 2. Rows come newest first, so
        // page 2 holds 小米粥 alone.
        IList<SpImport> page = ShipuService.GetShipu("", -1, -1, 2, 1, ref xxCount, ref pageCount);
        Assert.Equal(new[] { 3, 2 }, new[] { xxCount, pageCount });
        Assert.Equal(new[] { "鸡汤", "白粥" }, page.Select(s => s.Name));
        SpImport millet = ShipuService.GetShipu("", -1, -1, 2, 2, ref xxCount, ref pageCount).Single();
        // Type is the spfl name of PutoutId, SpType is 生产 for DoType 2, and Fl joins the Fid and
        // Sid names with 、.
        Assert.Equal(new[] { "小米粥", "原料", "生产", "早餐、粥类" }, new[] { millet.Name, millet.Type, millet.SpType, millet.Fl });
        // 白粥 has PutoutId 0, so its Type is empty. Its DoType 3 gives 材料, and with Sid 0 its Fl is
        // only the Fid name, with no separator.
        Assert.Equal(new[] { "", "材料", "早餐" }, new[] { page[1].Type, page[1].SpType, page[1].Fl });
        // Key 米 matches only 小米粥. The next call shows that -1 switches a filter off, while a third
        // argument of 2 keeps the two DoType 2 rows.
        Assert.Equal(new[] { "小米粥" }, ShipuService.GetShipu("米", 1, 2, 5, 1, ref xxCount, ref pageCount).Select(s => s.Name));
        Assert.Equal(new[] { "鸡汤", "小米粥" }, ShipuService.GetShipu("", -1, 2, 5, 1, ref xxCount, ref pageCount).Select(s => s.Name));

        Assert.Equal(new[] { "白粥", "小米粥" }, ShipuService.GetScjShipu("粥", 1, 5, 1, ref xxCount, ref pageCount).Select(s => s.Name));
        Assert.Equal("原料", ShipuService.GetScjShipu("", -1, 2, 2, ref xxCount, ref pageCount).Single().Type);
        Assert.Equal(new[] { 3, 2 }, new[] { xxCount, pageCount });

        // Only 小米粥 has UserId 5 and DoType 2, since 白粥 has DoType 3 and 鸡汤 has UserId 6. This list
        // shows its SpType as 加工或浓缩, unlike the 生产 in the next call.
        IList<Shipu_Cgx> mine = ShipuService.GetShipuByDoType("", 5, 2, 5, 1, ref xxCount, ref pageCount);
        Shipu_Cgx cgx = mine.Single();
        Assert.Equal(new[] { "小米粥", "5", "1", "加工或浓缩" }, new[] { cgx.Name, cgx.UserId, cgx.DayType, cgx.SpType });
        Assert.Equal("生产", ShipuService.GetShipuByDoType("鸡", 0, -1, 5, 1, ref xxCount, ref pageCount).Single().SpType);
        Assert.Equal(1, xxCount);

        // A quote in the key is searched for as text.
        Assert.Empty(ShipuService.GetShipu("Mom's", -1, -1, 5, 1, ref xxCount, ref pageCount));
        Assert.Empty(ShipuService.GetScjShipu("Mom's", -1, 5, 1, ref xxCount, ref pageCount));
        Assert.Empty(ShipuService.GetShipuByDoType("Mom's", 0, -1, 5, 1, ref xxCount, ref pageCount));
    }
}

public class ShipuInfoServiceTests
{
    public ShipuInfoServiceTests()
    {
        TestDb.Clear("shipu_info");
    }

    [Fact]
    public void RecordsAreAddedReadModifiedAndDeleted()
    {
        // AddShipuInfo serves as both add and addOther, so the same call is checked with and
        // without OnOpenConnection.
        TestDb.RoundTrip(n => new ShipuInfo { CanId = n, DayId = n + 1, ShipuId = n + 2, SwId = n + 3, SwName = "食物" + n, SwWeight = n * 10, SwTypeId = n + 4, YlList = "1,50|" + n },
            ShipuInfoService.AddShipuInfo, ShipuInfoService.AddShipuInfo, ShipuInfoService.GetAllShipuInfos, ShipuInfoService.GetShipuInfoById,
            ShipuInfoService.ModifyShipuInfo, ShipuInfoService.DeleteShipuInfo, ShipuInfoService.DeleteShipuInfoById);
    }

    [Fact]
    public void ItemsAreInsertedFromTheirSqlAndNullTextIsStoredEmpty()
    {
        // As read back below, 12 becomes SwId, 150 SwWeight, 3 CanId and 2 DayId; true gives
        // ShipuId 1 and false gives 0.
        DBHelper.Execute(ShipuInfoService.GetAddShipuInfoSql("12", 150, "3", 2, true));
        DBHelper.Execute(ShipuInfoService.GetAddShipuInfoSql("-4", 80, "1", 6, false));
        // The id text must parse as a number, so 12; throws instead of yielding SQL.
        Assert.ThrowsAny<FormatException>(() => ShipuInfoService.GetAddShipuInfoSql("12;", 1, "3", 2, true));
        IList<ShipuInfo> items = ShipuInfoService.GetShipuInfosBySql("select * from shipu_info order by sw_weight desc");
        Assert.Equal(new[] { 12, 150, 3, 2, 1 }, new[] { items[0].SwId, items[0].SwWeight, items[0].CanId, items[0].DayId, items[0].ShipuId });
        Assert.Equal(new[] { -4, 0 }, new[] { items[1].SwId, items[1].ShipuId });

        ShipuInfo item = items[0];
        // The inserts left sw_name and Yl_list unset, and writing the item back stores both as
        // empty strings.
        ShipuInfoService.ModifyShipuInfo(item);
        Assert.Equal("", DBHelper.ExecuteScalar1("select sw_name from shipu_info where id=" + item.Id, CommandType.Text));
        Assert.Equal("", DBHelper.ExecuteScalar1("select Yl_list from shipu_info where id=" + item.Id, CommandType.Text));
    }
}

public class ShipuClassServiceTests
{
    public ShipuClassServiceTests()
    {
        TestDb.Clear("ShipuClass");
    }

    [Fact]
    public void RecordsAreAddedReadModifiedAndDeleted()
    {
        TestDb.RoundTrip(n => new ShipuClass { FatherId = n, IsSys = n % 2, Name = "谱类" + n },
            ShipuClassService.AddShipuClass, c => ShipuClassService.AddShipuClass(c, true), ShipuClassService.GetAllShipuClasses,
            ShipuClassService.GetShipuClassById, ShipuClassService.ModifyShipuClass, ShipuClassService.DeleteShipuClass,
            ShipuClassService.DeleteShipuClassById);
    }

    [Fact]
    public void CategoriesAreFoundBySqlOrName()
    {
        ShipuClassService.AddShipuClass(new ShipuClass { Name = "早餐" });
        ShipuClassService.AddShipuClass(new ShipuClass { Name = "午餐", FatherId = 1 });
        // 父类ID holds FatherId, so only 午餐 matches. Index 1 below relies on 午餐 being listed second.
        Assert.Equal(new[] { "午餐" }, ShipuClassService.GetShipuClassesBySql("select * from ShipuClass where 父类ID=1").Select(c => c.Name));
        int lunch = ShipuClassService.GetAllShipuClasses()[1].Id;
        TestDb.OnOpenConnection(() =>
        {
            // The _Other lookup runs on the opened connection, and a null name gives 0.
            Assert.Equal(lunch, ShipuClassService.GetShipuClassIdByName_Other("午餐"));
            Assert.Equal(0, ShipuClassService.GetShipuClassIdByName_Other(null));
        });
    }
}

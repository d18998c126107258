/*
 * Integration tests for the medicine-side services, run against the test database through TestDb
 * and DBHelper. Each test class empties the tables it touches in its constructor. Most classes
 * also hand a record factory and their service's add, read, modify and delete methods to
 * TestDb.RoundTrip. The other tests insert a few named rows and check several things: name and id
 * lookups, some run inside TestDb.OnOpenConnection; delete SQL that a service builds and
 * DBHelper.Execute runs; and paged lists that return match and page counts by ref and fill in
 * category names from MedicineClass.
 */
using System.Collections.Generic;
using System.Linq;
using CylaTra;
using MelmeliaModel;
using MelmeliaModel.JustNeed;
using SolsaBex;
using Xunit;

public class MedicineClassServiceTests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so the table is emptied before each one and the
    /// ids and counts asserted below never include rows from another test.
    /// </summary>
    public MedicineClassServiceTests()
    {
        TestDb.Clear("MedicineClass");
    }

    [Fact]
    public void RecordsAreAddedReadModifiedAndDeleted()
    {
        // The factory turns each n into a record whose fields all differ, with IsSys alternating
        // between 0 and 1. The two add delegates pass false and true as the second argument, so
        // both forms of AddMedicineClass are exercised.
        TestDb.RoundTrip(n => new MedicineClass { FatherId = n, IsSys = n % 2, Name = "类" + n, Type = n + 1 },
            c => MedicineClassService.AddMedicineClass(c, false), c => MedicineClassService.AddMedicineClass(c, true),
            MedicineClassService.GetAllMedicineClasses, MedicineClassService.GetMedicineClassById,
            MedicineClassService.ModifyMedicineClass, MedicineClassService.DeleteMedicineClass, MedicineClassService.DeleteMedicineClassById);
    }

    [Fact]
    public void NamesAndIdsAreLookedUp()
    {
        MedicineClassService.AddMedicineClass(new MedicineClass { Name = "补益药" }, false);
        int id = MedicineClassService.GetMedicineClassIdByName("补益药");
        // A stored name must give a non-zero id, while a name with no row gives 0 rather than an
        // exception.
        Assert.NotEqual(0, id);
        Assert.Equal(0, MedicineClassService.GetMedicineClassIdByName("无"));
        // The two-argument lookup with true and the name-by-id lookup run while OnOpenConnection
        // holds the connection open; the true form must return the same id as the one-argument
        // form.
        TestDb.OnOpenConnection(() =>
        {
            Assert.Equal(id, MedicineClassService.GetMedicineClassIdByName("补益药", true));
            Assert.Equal("补益药", MedicineClassService.GetMedicineClassNameById(id.ToString()));
            // Ids are passed as strings: -1 matches no row and 补益 is not a number at all, and both
            // must come back as an empty string, not null.
            Assert.Equal("", MedicineClassService.GetMedicineClassNameById("-1"));
            Assert.Equal("", MedicineClassService.GetMedicineClassNameById("补益"));
        });
    }
}

public class Ch_yaocaiServiceTests
{
    public Ch_yaocaiServiceTests()
    {
        // MedicineClass is cleared as well because the list test adds categories and looks up
        // their ids by name.
        TestDb.Clear("Ch_yaocai", "MedicineClass");
    }

    /// <summary>
    /// Every field derives from n, so herbs built from different n never share a value; Fid and Sid
    /// are strings on this type and IsSys is always 1.
    /// </summary>
    static Ch_yaocai Herb(int n)
    {
        return new Ch_yaocai
        {
            AddTime = "2024-01-0" + n, BieName = "别名" + n, Fid = n.ToString(), Gn_zz = "功能" + n, Gongneng = "补气" + n, Image = n + ".png",
            IsShouchang = n % 2, IsSys = 1, Name = "药" + n, Notice = "注意" + n, Property = "性" + n, Shoupin = "Y" + n, Sid = (n + 1).ToString(),
            Sixing = "温", Type = n, Wuwei = "甘", Xwgj = "归经" + n, Yongfa = "煎服" + n
        };
    }

    [Fact]
    public void RecordsAreAddedReadModifiedAndDeleted()
    {
        TestDb.RoundTrip(Herb, h => Ch_yaocaiService.AddCh_yaocai(h, false), h => Ch_yaocaiService.AddCh_yaocai(h, true),
            Ch_yaocaiService.GetAllCh_yaocais, Ch_yaocaiService.GetCh_yaocaiById,
            Ch_yaocaiService.ModifyCh_yaocai, Ch_yaocaiService.DeleteCh_yaocai, Ch_yaocaiService.DeleteCh_yaocaiById);
    }

    [Fact]
    public void ASystemHerbIsFoundByItsNameOrOtherName()
    {
        Ch_yaocai ginseng = Herb(1);
        // The same object is added twice: first as a system herb named 人参 with other name 棒槌, then
        // with IsSys 0 and a new name, giving a user-made row that shares the other name.
        ginseng.Name = "人参";
        ginseng.BieName = "棒槌";
        Ch_yaocaiService.AddCh_yaocai(ginseng, false);
        ginseng.IsSys = 0;
        ginseng.Name = "自建参";
        Ch_yaocaiService.AddCh_yaocai(ginseng, false);

        // With false the lookup must find the system herb by its name and by its other name, but
        // the user-made row gives 0 even when asked for by its own name.
        int id = Ch_yaocaiService.GetIdByYaocaiName("人参", false);
        Assert.NotEqual(0, id);
        Assert.Equal(id, Ch_yaocaiService.GetIdByYaocaiName("棒槌", false));
        Assert.Equal(0, Ch_yaocaiService.GetIdByYaocaiName("自建参", false));
        TestDb.OnOpenConnection(() =>
        {
            Assert.Equal(id, Ch_yaocaiService.GetIdByYaocaiName("棒槌", true));
        });
        // GetDelCh_yaocaiSql only returns SQL text; the row is gone once DBHelper.Execute runs it,
        // so reading the id afterwards gives null.
        DBHelper.Execute(Ch_yaocaiService.GetDelCh_yaocaiSql(id));
        Assert.Null(Ch_yaocaiService.GetCh_yaocaiById(id));
    }

    [Fact]
    public void TheHerbListIsPagedFilteredAndNamesItsCategories()
    {
        MedicineClassService.AddMedicineClass(new MedicineClass { Name = "补虚药" }, false);
        MedicineClassService.AddMedicineClass(new MedicineClass { Name = "补气药" }, false);
        // Category ids become strings because the herb's Fid and Sid are string fields.
        string first = MedicineClassService.GetMedicineClassIdByName("补虚药").ToString();
        string second = MedicineClassService.GetMedicineClassIdByName("补气药").ToString();
        string[,] herbs = { { "人参", "RS", "温", "甘", "补气" }, { "黄芪", "HQ", "温", "甘", "补气" }, { "黄连", "HL", "寒", "苦", "清热" } };
        for (int i = 0; i < 3; i++)
        {
            // All three herbs share the first category and only 人参 (i == 0) gets a second one; the
            // others get Sid "0", which names no category.
            Ch_yaocaiService.AddCh_yaocai(new Ch_yaocai { Name = herbs[i, 0], Shoupin = herbs[i, 1], Sixing = herbs[i, 2], Wuwei = herbs[i, 3],
                Gn_zz = herbs[i, 4], Fid = first, Sid = i == 0 ? second : "0", IsSys = 1 }, false);
        }

        int xxCount = 0, pageCount = 0;
        // The four leading arguments are filters where an empty string means no filter, then page
        // size 2 and page 1. xxCount receives the total matches and pageCount the number of pages:
        // 3 matches in pages of 2 gives 2.
        IList<Ch_yaocaiInfo> page = Ch_yaocaiService.GetYaocaiInfosList("", "", "", "", 2, 1, ref xxCount, ref pageCount);
        Assert.Equal(new[] { 3, 2 }, new[] { xxCount, pageCount });
        // Rows come back in reverse insertion order, so the last herb added is first and 人参 is
        // left alone on page 2.
        Assert.Equal(new[] { "黄连", "黄芪" }, page.Select(h => h.Name));
        Ch_yaocaiInfo ginseng = Ch_yaocaiService.GetYaocaiInfosList("", "", "", "", 2, 2, ref xxCount, ref pageCount).Single();
        Assert.Equal(new[] { "人参", "补虚药", "补气药" }, new[] { ginseng.Name, ginseng.FirstFl, ginseng.SecondFl });
        // A Sid of "0" gives an empty second category name instead of null.
        Assert.Equal(new[] { "补虚药", "" }, new[] { page[0].FirstFl, page[0].SecondFl });
        Assert.Equal(1, ginseng.IsSys);

        // The lowercase first filter h matches the initials HQ and HL but not RS. The third filter
        // selects by nature, the fourth by flavour and the second by function text.
        Assert.Equal(new[] { "黄连", "黄芪" }, Ch_yaocaiService.GetYaocaiInfosList("h", "", "", "", 5, 1, ref xxCount, ref pageCount).Select(h => h.Name));
        Assert.Equal(new[] { "黄芪", "人参" }, Ch_yaocaiService.GetYaocaiInfosList("", "", "温", "", 5, 1, ref xxCount, ref pageCount).Select(h => h.Name));
        Assert.Equal(new[] { "黄连" }, Ch_yaocaiService.GetYaocaiInfosList("", "", "", "苦", 5, 1, ref xxCount, ref pageCount).Select(h => h.Name));
        Assert.Equal(new[] { "黄芪", "人参" }, Ch_yaocaiService.GetYaocaiInfosList("", "补气", "", "", 5, 1, ref xxCount, ref pageCount).Select(h => h.Name));
        // Each call overwrites the ref counts, so this is the count from the last,
        // function-filtered query.
        Assert.Equal(2, xxCount);
    }
}

public class PrescriptionTests
{
    public PrescriptionTests()
    {
        TestDb.Clear("Ch_chufang", "ChufangClass");
    }

    [Fact]
    public void PrescriptionRecordsAreAddedReadModifiedAndDeleted()
    {
        TestDb.RoundTrip(n => new Ch_chufang
            {
                AddTime = "2024-01-0" + n, BieName = "别名" + n, Fid = n.ToString(), Image = n + ".png", IsShouchang = n % 2, IsSys = 1, Jy_Sw = "忌" + n,
                Name = "方" + n, Shoupin = "F" + n, Sid = (n + 1).ToString(), Sl_fangan = "方案" + n, Sl_yuanze = "原则" + n, Sy_Sw = "宜" + n,
                Sym_desc = "描述" + n, Symptom = "症" + n, Type = n
            },
            Ch_chufangService.AddCh_chufang, Ch_chufangService.AddCh_chufang, Ch_chufangService.GetAllCh_chufangs, Ch_chufangService.GetCh_chufangById,
            Ch_chufangService.ModifyCh_chufang, Ch_chufangService.DeleteCh_chufang, Ch_chufangService.DeleteCh_chufangById);
    }

    [Fact]
    public void PrescriptionCategoryRecordsAreAddedReadModifiedAndDeleted()
    {
        TestDb.RoundTrip(n => new ChufangClass { FatherId = n, IsSys = n % 2, Name = "方类" + n, Type = n + 1 },
            ChufangClassService.AddChufangClass, ChufangClassService.AddChufangClass, ChufangClassService.GetAllChufangClasses,
            ChufangClassService.GetChufangClassById, ChufangClassService.ModifyChufangClass, ChufangClassService.DeleteChufangClass,
            ChufangClassService.DeleteChufangClassById);
    }
}

public class Baojian_SwServiceTests
{
    public Baojian_SwServiceTests()
    {
        TestDb.Clear("baojian_sw", "MedicineClass");
    }

    /// <summary>
    /// Weight is a decimal here, n + 0.5, so a fractional value has to survive the round trip.
    /// </summary>
    static Baojian_Sw Product(int n)
    {
        return new Baojian_Sw
        {
            AddTime = "2024-01-0" + n, BieName = "别名" + n, Bjgl = "功效" + n, Cpjs = "介绍" + n, Cptd = "特点" + n, Fid = n.ToString(), Guige = "规格" + n,
            Image = n + ".png", IsShouchang = n % 2, IsSys = 1, Name = "品" + n, Notice = "注意" + n, Pfzc = "配方" + n, Pro_area = "产地" + n,
            Pzwh = "文号" + n, Saveff = "贮藏" + n, Sbdw = "单位" + n, Shoupin = "P" + n, Sid = (n + 1).ToString(), Syff = "用法" + n,
            SyPerson = "人群" + n, Type = n, Weight = n + 0.5m
        };
    }

    [Fact]
    public void RecordsAreAddedReadModifiedAndDeleted()
    {
        TestDb.RoundTrip(Product, p => Baojian_SwService.AddBaojian_Sw(p, false), p => Baojian_SwService.AddBaojian_Sw(p, true),
            Baojian_SwService.GetAllBaojian_Sws, Baojian_SwService.GetBaojian_SwById,
            Baojian_SwService.ModifyBaojian_Sw, Baojian_SwService.DeleteBaojian_Sw, Baojian_SwService.DeleteBaojian_SwById);
    }

    [Fact]
    public void TheProductListIsPagedFilteredAndNamesItsCategories()
    {
        MedicineClassService.AddMedicineClass(new MedicineClass { Name = "保健品" }, false);
        string category = MedicineClassService.GetMedicineClassIdByName("保健品").ToString();
        foreach (string name in new[] { "蜂蜜", "蜂胶", "鱼油" })
        {
            // Each product starts from Product(1) and replaces only what the list depends on: the
            // name, initials computed by ComHelper.GetShoupin, the shared category as Fid, and no
            // second category.
            Baojian_Sw product = Product(1);
            product.Name = name;
            product.Shoupin = ComHelper.GetShoupin(name);
            product.Fid = category;
            product.Sid = "0";
            Baojian_SwService.AddBaojian_Sw(product, false);
        }

        int xxCount = 0, pageCount = 0;
        // This list takes a single keyword before page size and page number; 3 products in pages
        // of 2 give 2 pages, newest first.
        IList<BaoJian_SwInfo> page = Baojian_SwService.GetBaoJian_SwInfosList("", 2, 1, ref xxCount, ref pageCount);
        Assert.Equal(new[] { 3, 2 }, new[] { xxCount, pageCount });
        Assert.Equal(new[] { "鱼油", "蜂胶" }, page.Select(p => p.Name));
        Assert.Equal(new[] { "保健品", "" }, new[] { page[0].FirstFl, page[0].SecondFl });
        Assert.Equal(new[] { "蜂蜜" }, Baojian_SwService.GetBaoJian_SwInfosList("", 2, 2, ref xxCount, ref pageCount).Select(p => p.Name));
        // fj occurs in no product name, so the keyword is also matched against another field; the
        // full name 蜂蜜 selects only that product.
        Assert.Equal(new[] { "蜂胶", "蜂蜜" }, Baojian_SwService.GetBaoJian_SwInfosList("fj", 2, 1, ref xxCount, ref pageCount).Select(p => p.Name).Concat(
            Baojian_SwService.GetBaoJian_SwInfosList("蜂蜜", 2, 1, ref xxCount, ref pageCount).Select(p => p.Name)));

        // This form of OnOpenConnection returns the lambda's result, here the id found by name.
        int id = TestDb.OnOpenConnection(() => Baojian_SwService.GetBaojian_SwIdByFoodName("蜂胶"));
        DBHelper.Execute(Baojian_SwService.GetDelBaoJian_SwSql(id));
        // GetAllBaojian_Sws lists the remaining rows in insertion order, the opposite of the paged
        // list.
        Assert.Equal(new[] { "蜂蜜", "鱼油" }, Baojian_SwService.GetAllBaojian_Sws().Select(p => p.Name));
    }
}

public class YaoshanServiceTests
{
    public YaoshanServiceTests()
    {
        TestDb.Clear("tbYaoshan", "MedicineClass");
    }

    /// <summary>
    /// Unlike the herb and product builders, Fid and Sid are ints, Weight is a string and IsSys is
    /// 0.
    /// </summary>
    static Yaoshan Diet(int n)
    {
        return new Yaoshan
        {
            AddTime = "2024-01-0" + n, Fid = n, Fuliao = "辅" + n, Image = n + ".png", IsShouchang = n % 2, IsSys = 0, JkTip = "提示" + n,
            Kouwei = "味" + n, Name = "膳" + n, Shoupin = "S" + n, Sid = n + 1, SyEffct = "效" + n, Tiaoliao = "调" + n, Type = n,
            Weight = n + "00", XxJieshao = "介绍" + n, Zhuliao = "主" + n, Zuofa = "做法" + n
        };
    }

    [Fact]
    public void RecordsAreAddedReadModifiedAndDeleted()
    {
        TestDb.RoundTrip(Diet, d => YaoshanService.AddYaoshan(d, false), d => YaoshanService.AddYaoshan(d, true),
            YaoshanService.GetAllYaoshans, YaoshanService.GetYaoshanById,
            YaoshanService.ModifyYaoshan, YaoshanService.DeleteYaoshan, YaoshanService.DeleteYaoshanById);
    }

    [Fact]
    public void TheDietListShowsOwnAndUnfavouredSystemDiets()
    {
        MedicineClassService.AddMedicineClass(new MedicineClass { Name = "药粥" }, false);
        int category = MedicineClassService.GetMedicineClassIdByName("药粥");
        string[] names = { "山药粥", "枸杞粥", "红枣粥", "百合汤" };
        // Each row pairs IsSys with IsShouchang for the name at the same index: own and favoured,
        // system and not favoured, system and favoured, own and not favoured.
        int[,] sysAndFavourite = { { 0, 1 }, { 1, 0 }, { 1, 1 }, { 0, 0 } };
        for (int i = 0; i < names.Length; i++)
        {
            Yaoshan diet = Diet(1);
            diet.Name = names[i];
            diet.Shoupin = ComHelper.GetShoupin(names[i]);
            diet.IsSys = sysAndFavourite[i, 0];
            diet.IsShouchang = sysAndFavourite[i, 1];
            diet.Fid = category;
            diet.Sid = 0;
            // JkTip is set to null, so every diet is stored with a null text field.
            diet.JkTip = null;
            YaoshanService.AddYaoshan(diet, false);
        }

        int xxCount = 0, pageCount = 0;
        IList<YaoshanInfo> page = YaoshanService.GetYaoshanInfosList("", 2, 1, ref xxCount, ref pageCount);
        // Only three of the four diets are listed. The system diet marked as favourite (红枣粥) is
        // left out, while own diets appear whether favoured or not.
        Assert.Equal(new[] { 3, 2 }, new[] { xxCount, pageCount });
        Assert.Equal(new[] { "百合汤", "枸杞粥" }, page.Select(d => d.Name));
        // page[1] is the system diet 枸杞粥, whose Sid of 0 gives an empty second category name.
        Assert.Equal(new[] { "药粥", "" }, new[] { page[1].FirstFl, page[1].SecondFl });
        Assert.Equal(1, page[1].IsSys);
        Assert.Equal(new[] { "山药粥" }, YaoshanService.GetYaoshanInfosList("", 2, 2, ref xxCount, ref pageCount).Select(d => d.Name));
        Assert.Equal(new[] { "山药粥" }, YaoshanService.GetYaoshanInfosList("sy", 2, 1, ref xxCount, ref pageCount).Select(d => d.Name));

        // The name lookup still finds 红枣粥 although the list hides it, and the open-connection form
        // must agree with it.
        int id = YaoshanService.GetIdByYaoshanName("红枣粥", false);
        Assert.Equal(id, TestDb.OnOpenConnection(() => YaoshanService.GetIdByYaoshanName("红枣粥", true)));
        DBHelper.Execute(YaoshanService.GetDelYaoshanSql(id));
        Assert.Null(YaoshanService.GetYaoshanById(id));
    }
}

public class NatureAndFlavourTests
{
    public NatureAndFlavourTests()
    {
        TestDb.Clear("SixingTable", "Wuwei");
    }

    [Fact]
    public void NatureRecordsAreAddedReadModifiedAndDeleted()
    {
        // Type is a string on this record, unlike the int Type of the category records.
        TestDb.RoundTrip(n => new Sixing { Gongxiao = "功效" + n, Name = "性" + n, Type = "类" + n },
            s => SixingService.AddSixing(s, false), s => SixingService.AddSixing(s, true), SixingService.GetAllSixings, SixingService.GetSixingById,
            SixingService.ModifySixing, SixingService.DeleteSixing, SixingService.DeleteSixingById);
    }

    [Fact]
    public void FlavourRecordsAreAddedReadModifiedAndDeleted()
    {
        TestDb.RoundTrip(n => new Wuwei { DbYaocai = "药" + n, Dyqiguan = "脏" + n, Gongxiao = "功效" + n, Name = "味" + n, Notice = "注意" + n },
            w => WuweiService.AddWuwei(w, false), w => WuweiService.AddWuwei(w, true), WuweiService.GetAllWuweis, WuweiService.GetWuweiById,
            WuweiService.ModifyWuwei, WuweiService.DeleteWuwei, WuweiService.DeleteWuweiById);
    }
}

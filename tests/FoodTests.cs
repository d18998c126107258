/*
 * Exercises the food and food-category data services against a test database, with one xUnit class
 * per service group. Each class's constructor empties the tables its tests touch, and xUnit builds
 * a new instance for every test, so each test starts from empty tables. Foods come from
 * FoodServiceTests.NewFood, which the other classes reuse. Each is written through the service
 * under test and read back through its lookups, paged lists and delete statements. Calls that pass
 * a true flag, and the _Other lookups, are wrapped in TestDb.OnOpenConnection.
 */
using System.Collections.Generic;
using System.Linq;
using CylaTra;
using MelmeliaModel;
using MelmeliaModel.JustNeed;
using SolsaBex;
using Xunit;

public class FoodServiceTests
{
    public FoodServiceTests()
    {
        // The nutrient tables are cleared too, because their rows carry a food id and leftovers
        // from an earlier test would attach to the new foods.
        TestDb.Clear("food", "yyszd", "Food0", "ShiWuFlTable");
    }

    /// <summary>
    /// Builds a food with every text and number property set, so a round trip shows which columns
    /// are written and read. Shoupin is derived from the name so lookups by initials work. AddTime
    /// is the exact string GetFoodIdByFoodName_AddTime must match. IsOther starts at 5 so the tests
    /// can see AddFood overwrite it. YyValue and Fuliao are what the two services'
    /// GetFood_yuanliaoStrByFoodId return.
    /// </summary>
    public static Food NewFood(string name, int type)
    {
        return new Food
        {
            AddTime = "2024-01-02 03:04:05", BieName = name + "别名", BqImage = "bq.png", Fid = "3", Gongxiao = "补气", Image = "i.png",
            IsOther = 5, IsShouchang = 0, IsSys = 1, JkTip = "少吃", Kouwei = "咸", Leibie = "禽蛋", Name = name, PutOutId = 2,
            Shoupin = ComHelper.GetShoupin(name), ShState = 1, Sid = "4", SlImage = "sl.png", SyEffct = "养胃", SyRenqun = "老人",
            Tiaoliao = "盐", Type = type, Weight = "100", XxJieshao = name + "介绍", Fuliao = "葱", YyValue = "7,50|8,20",
            Zhuliao = "蛋", Zuofa = "煮"
        };
    }

    [Fact]
    public void RecordsAreAddedReadModifiedAndDeleted()
    {
        Food egg = NewFood("鸡蛋", 1);
        FoodService.AddFood(egg);
        // AddFood writes 0 into IsOther on the object passed in, replacing NewFood's 5;
        // Food_OtherService writes 1 instead.
        Assert.Equal(0, egg.IsOther);
        TestDb.OnOpenConnection(() => FoodService.AddFood(NewFood("鸭蛋", 2), true));

        IList<Food> all = FoodService.GetAllFoods();
        // GetAllFoods returns rows in the order they were added.
        Assert.Equal(new[] { "鸡蛋", "鸭蛋" }, all.Select(f => f.Name));
        Food read = FoodService.GetFoodById(all[0].Id);
        // Id is left out of the comparison because egg was built without one; every other property
        // must survive the round trip.
        TestDb.AssertSameProperties(egg, read, "Id");
        // An id with no row gives null rather than an exception.
        Assert.Null(FoodService.GetFoodById(-1));
        Assert.Equal("鸭蛋", FoodService.GetFoodsBySql("select * from food where Type=2").Single().Name);

        // Type 0, IsOther 1 and IsShouchang 1 all differ from the stored row, so the comparison
        // below proves ModifyFood writes each of them rather than keeping the old values.
        Food changed = NewFood("土鸡蛋", 0);
        changed.Id = read.Id;
        changed.IsOther = 1;
        changed.IsShouchang = 1;
        TestDb.OnOpenConnection(() =>
        {
            FoodService.ModifyFood(changed);
            TestDb.AssertSameProperties(changed, FoodService.GetFoodById_Other(read.Id));
            Assert.Null(FoodService.GetFoodById_Other(-1));
        });

        // Both delete paths are covered, one taking the object and one only its id, and afterwards
        // the table must be empty.
        FoodService.DeleteFood(changed);
        FoodService.DeleteFoodById(all[1].Id);
        Assert.Empty(FoodService.GetAllFoods());
    }

    [Fact]
    public void LookUpsFindAFoodByNameOrId()
    {
        FoodService.AddFood(NewFood("米饭", 0));
        FoodService.AddFood(NewFood("鸡蛋", 1));
        int id = 0;
        TestDb.OnOpenConnection(() =>
        {
            id = FoodService.GetFoodIdByFoodName("鸡蛋");
            Assert.NotEqual(0, id);
            Assert.Equal("鸡蛋", FoodService.GetFood_NameByFoodId(id.ToString()));
            // The add-time match needs the whole stored string: "2024-01-02" alone, without the
            // time, finds nothing and gives 0.
            Assert.Equal(id, FoodService.GetFoodIdByFoodName_AddTime("鸡蛋", "2024-01-02 03:04:05"));
            Assert.Equal(0, FoodService.GetFoodIdByFoodName_AddTime("鸡蛋", "2024-01-02"));
            Assert.Equal("100", FoodService.GetFood_weightByFoodId(id.ToString()));
            Assert.Equal("鸡蛋介绍", FoodService.GetFood_xxJieshaoByFoodId(id.ToString()));
            // An unknown id gives an empty string, not null.
            Assert.Equal("", FoodService.GetFood_xxJieshaoByFoodId("-1"));
            // The name is matched after its surrounding spaces go, and the type must match too:
            // the same name with type 0 gives 0.
            Assert.Equal(id, FoodService.GetIdByFoodName(" 鸡蛋 ", 1, true));
            Assert.Equal(0, FoodService.GetIdByFoodName("鸡蛋", 0, true));

            // GetFoodId_TypeByFoodName fills Id and Type into the object it is handed and returns
            // that same object; an unknown name or a null object gives null.
            var food = new Food();
            Assert.Same(food, FoodService.GetFoodId_TypeByFoodName("鸡蛋", food));
            Assert.Equal(new[] { id, 1 }, new[] { food.Id, food.Type });
            Assert.Null(FoodService.GetFoodId_TypeByFoodName("鸭蛋", new Food()));
            Assert.Null(FoodService.GetFoodId_TypeByFoodName("鸡蛋", null));
        });
        // With -1 and false the same name is found here, outside the wrapper; FoodListTests.Add
        // uses this form to read ids back.
        Assert.Equal(id, FoodService.GetIdByFoodName("鸡蛋", -1, false));
        // FoodService returns the YyValue text for this id, whereas Food_OtherService returns
        // Fuliao.
        Assert.Equal("7,50|8,20", FoodService.GetFood_yuanliaoStrByFoodId(id.ToString()));
    }

    [Fact]
    public void FavouritesAreMarkedAndListedInPages()
    {
        // Types alternate 0,1,0,1,0, so 食物0, 食物2 and 食物4 have type 0 and 食物1 and 食物3 type 1.
        for (int i = 0; i < 5; i++)
            FoodService.AddFood(NewFood("食物" + i, i % 2));
        IList<Food> all = FoodService.GetAllFoods();
        // Marks the first four as favourites and then unmarks all[3], leaving 食物0, 食物1 and 食物2.
        foreach (Food food in all.Take(4))
            FoodService.UpdateFood_ShouchangState(food.Id.ToString(), 1);
        FoodService.UpdateFood_ShouchangState(all[3].Id.ToString(), 0);
        Assert.Equal(0, FoodService.GetFoodById(all[3].Id).IsShouchang);

        int xxCount = 0, pageCount = 0;
        // The second argument is the page size and the third the page: 3 favourites over pages of
        // 2 gives pageCount 2, and page 2 holds only 食物2, the third by insertion.
        IList<FoodInfo_sc> page = FoodService.GetFoodInfos_Shouchang("", 2, 2, ref xxCount, ref pageCount);
        Assert.Equal(new[] { 3, 2 }, new[] { xxCount, pageCount });
        FoodInfo_sc third = page.Single();
        // Type is turned into text, 主食 for type 0, and IsOther also comes back as text.
        Assert.Equal(new[] { all[2].Id.ToString(), "食物2", "主食", "0" }, new[] { third.Id.ToString(), third.Name, third.Type, third.IsOther });
        // Page 0 returns the first page, whose second row is 食物1 with type 1, shown as 非主食.
        Assert.Equal("非主食", FoodService.GetFoodInfos_Shouchang("", 2, 0, ref xxCount, ref pageCount)[1].Type);
    }

    [Fact]
    public void DeleteStatementsRemoveTheFoodAndItsNutrientRows()
    {
        FoodService.AddFood(NewFood("鸡蛋", 1));
        FoodService.AddFood(NewFood("鸭蛋", 1));
        IList<Food> all = FoodService.GetAllFoods();
        foreach (Food food in all)
            DBHelper.Execute("insert into yyszd (foodId, yysId) values (" + food.Id + ", 1)");

        var sql = new List<string>();
        // GetDelFoodSqlList only appends statements to the list; nothing is deleted until
        // ExecuteSqlTran runs them together.
        FoodService.GetDelFoodSqlList(sql, all[0].Id.ToString());
        DBHelper.ExecuteSqlTran(sql);
        Assert.Equal("鸭蛋", FoodService.GetAllFoods().Single().Name);
        // The other food and its single yyszd row are untouched.
        Assert.Equal(all[1].Id, DBHelper.GetScalar("select foodId from yyszd"));
        Assert.Equal(1, DBHelper.GetScalar("select count(*) from yyszd"));
    }
}

public class FoodListTests
{
    /// <summary>
    /// Ids of the top category 谷类 and its two children, each read back by name right after its
    /// insert.
    /// </summary>
    readonly int grain, rice, noodle;
    /// <summary>
    /// Food ids by name, filled by Add so that filters can be written with the real ids.
    /// </summary>
    readonly Dictionary<string, int> ids = new Dictionary<string, int>();

    // Foods 鸡蛋 鸡肉 米饭 面条 and 白菜 with a nutrient 1 (the heat) row; 豆腐 has none.
    public FoodListTests()
    {
        TestDb.Clear("food", "yyszd", "Food0", "ShiWuFlTable");
        ShiwuClassService.AddShiwuClass(new ShiwuClass { Name = "谷类", Type = 0 });
        grain = ShiwuClassService.GetShiwuClassIdByName("谷类");
        ShiwuClassService.AddShiwuClass(new ShiwuClass { Name = "稻米", FatherId = grain, Type = 0 });
        rice = ShiwuClassService.GetShiwuClassIdByName("稻米");
        ShiwuClassService.AddShiwuClass(new ShiwuClass { Name = "面食", FatherId = grain, Type = 0 });
        noodle = ShiwuClassService.GetShiwuClassIdByName("面食");

        Add("鸡蛋", 1, 0, 0, 144);
        Add("鸡肉", 1, 0, 0, 167);
        Add("米饭", 0, grain, rice, 116);
        Add("面条", 0, grain, noodle, 109);
        Add("白菜", 2, 0, 0, 17);
        Add("豆腐", 2, 0, 0, -1);
        // Only 白菜 and 米饭 get a nutrient 2 row, so filtering on nutrient 2 can keep at most those
        // two.
        DBHelper.Execute("insert into yyszd (foodId, yysId) values (" + ids["白菜"] + ", 2)");
        DBHelper.Execute("insert into yyszd (foodId, yysId) values (" + ids["米饭"] + ", 2)");
    }

    void Add(string name, int type, int fid, int sid, int heat)
    {
        Food food = FoodServiceTests.NewFood(name, type);
        // Fid and Sid take the first and second category ids as text; 0 leaves the category names
        // empty in the list.
        food.Fid = fid.ToString();
        food.Sid = sid.ToString();
        FoodService.AddFood(food);
        ids[name] = FoodService.GetIdByFoodName(name, -1, false);
        // A negative heat adds the food with no nutrient rows at all, which is how 豆腐 ends up
        // outside the list.
        if (heat < 0)
            return;
        // Writes the heat as a yyszd row for nutrient 1 and as a Food0 Z_Heat value; the list
        // reports it as Heat text, such as 109 for 面条.
        DBHelper.Execute("insert into yyszd (foodId, yysId, yysName) values (" + ids[name] + ", 1, '热量')");
        DBHelper.Execute("insert into Food0 (foodId, Z_Heat) values (" + ids[name] + ", " + heat + ")");
    }

    static IList<FoodInfo> List(string key, int type, int fid, int sid, string yys, int page, out int xxCount, out int pageCount)
    {
        // The counts start at -1 so each assertion shows the method wrote them rather than leaving
        // the caller's values.
        xxCount = pageCount = -1;
        // Page size is fixed at 2, passed between the nutrient filter and the page number.
        return FoodService.GetFoodInfosList(key, type, fid, sid, yys, 2, page, ref xxCount, ref pageCount);
    }

    [Fact]
    public void PagesShowNewestFirstWithCategoryTypeAndHeat()
    {
        int xxCount, pageCount;
        // Five foods are counted because 豆腐 is left out; at 2 per page that is 3 pages, and newest
        // first puts 白菜 and 面条 on page 1.
        IList<FoodInfo> first = List("", -1, 0, 0, "", 1, out xxCount, out pageCount);
        Assert.Equal(new[] { 5, 3 }, new[] { xxCount, pageCount });
        Assert.Equal(new[] { "白菜", "面条" }, first.Select(f => f.FoodName));
        FoodInfo noodles = first[1];
        Assert.Equal(new[] { "谷类", "面食", "主食", "109" }, new[] { noodles.FirstFl, noodles.SecondFl, noodles.FoodType, noodles.Heat });
        // 白菜 has no categories and type 2, and all three fields come back as empty strings rather
        // than null.
        Assert.Equal(new[] { "", "", "" }, new[] { first[0].FirstFl, first[0].SecondFl, first[0].FoodType });
        Assert.Equal(1, noodles.IsSys);
        // Page 3 holds only the oldest listed food.
        Assert.Equal(new[] { "鸡蛋" }, List("", -1, 0, 0, "", 3, out xxCount, out pageCount).Select(f => f.FoodName));
    }

    [Fact]
    public void FiltersNarrowTheList()
    {
        int xxCount, pageCount;
        // The key matches the start of the name or of the pinyin initials.
        Assert.Equal(new[] { "鸡肉", "鸡蛋" }, List("鸡", -1, 0, 0, "", 1, out xxCount, out pageCount).Select(f => f.FoodName));
        // Lower-case "mf" still matches 米饭 through its initials MF, and xxCount counts only the
        // filtered rows.
        Assert.Equal(new[] { "米饭" }, List("mf", -1, 0, 0, "", 1, out xxCount, out pageCount).Select(f => f.FoodName));
        Assert.Equal(1, xxCount);
        // Type 2 alone leaves only 白菜, since 豆腐 is not listed at all.
        Assert.Equal(new[] { "白菜" }, List("", 2, 0, 0, "", 1, out xxCount, out pageCount).Select(f => f.FoodName));
        // fid goes first and leaves out sid and type; sid alone leaves out type.
        Assert.Equal(new[] { "面条", "米饭" }, List("", 2, grain, rice, "", 1, out xxCount, out pageCount).Select(f => f.FoodName));
        // With fid 0, the sid of 稻米 picks 米饭 even though its type is 0, not 2.
        Assert.Equal(new[] { "米饭" }, List("", 2, 0, rice, "", 1, out xxCount, out pageCount).Select(f => f.FoodName));
        // A nutrient keeps the foods of the page that have it.
        Assert.Equal(new[] { "白菜" }, List("", -1, 0, 0, "2", 1, out xxCount, out pageCount).Select(f => f.FoodName));
        // Before the nutrient filter, page 1 is 白菜 and 面条 and page 2 is 米饭 and 鸡肉, and each keeps
        // its one match; xxCount still counts all five foods.
        Assert.Equal(new[] { "米饭" }, List("", -1, 0, 0, "2", 2, out xxCount, out pageCount).Select(f => f.FoodName));
        Assert.Equal(5, xxCount);
    }
}

public class Food_OtherServiceTests
{
    public Food_OtherServiceTests()
    {
        // The unused-food test depends on Food_Help and Food_Relation starting empty, since their
        // FoodId rows decide what is kept.
        TestDb.Clear("Food_Other", "Food_Help", "Food_Relation");
    }

    [Fact]
    public void RecordsAreAddedReadModifiedAndDeleted()
    {
        Food egg = FoodServiceTests.NewFood("鸡蛋", 1);
        Food_OtherService.AddFood(egg);
        // This service sets IsOther to 1 on the object it adds.
        Assert.Equal(1, egg.IsOther);
        // Text left null is stored too.
        TestDb.OnOpenConnection(() => Food_OtherService.AddFood(new Food { Name = "鸭蛋", Type = 2 }, true));

        IList<Food> all = Food_OtherService.GetAllFoods();
        Assert.Equal(new[] { "鸡蛋", "鸭蛋" }, all.Select(f => f.Name));
        // Apart from Id, every property NewFood set is read back unchanged.
        TestDb.AssertSameProperties(egg, Food_OtherService.GetFoodById(all[0].Id), "Id");
        Assert.Null(Food_OtherService.GetFoodById(-1));
        Assert.Equal("鸭蛋", Food_OtherService.GetFoodsBySql("select * from Food_Other where Type=2").Single().Name);

        // Null text is stored as "".
        var changed = new Food { Id = all[0].Id, Name = "土鸡蛋", Type = 3 };
        Food_OtherService.ModifyFood(changed);
        // BieName is read straight from the table, so the "" is the stored value and not a
        // conversion made when a Food is built.
        Assert.Equal("", DBHelper.ExecuteScalar1("select BieName from Food_Other where Id=" + changed.Id, System.Data.CommandType.Text));
        TestDb.OnOpenConnection(() =>
        {
            Food read = Food_OtherService.GetFoodById_Other(changed.Id);
            // Properties the changed object left unset come back as "" for text and 0 for IsOther,
            // so ModifyFood overwrites them rather than keeping the earlier values.
            Assert.Equal(new object[] { "土鸡蛋", 3, "", 0 }, new object[] { read.Name, read.Type, read.Weight, read.IsOther });
            Assert.Null(Food_OtherService.GetFoodById_Other(-1));
        });

        Food_OtherService.DeleteFood(changed);
        Food_OtherService.DeleteFoodById(all[1].Id);
        Assert.Empty(Food_OtherService.GetAllFoods());
    }

    [Fact]
    public void LookUpsAndFavouritesWork()
    {
        Food_OtherService.AddFood(FoodServiceTests.NewFood("米饭", 0));
        Food_OtherService.AddFood(FoodServiceTests.NewFood("鸡蛋", 1));
        int id = 0;
        TestDb.OnOpenConnection(() =>
        {
            id = Food_OtherService.GetFoodIdByFoodName("鸡蛋");
            Assert.NotEqual(0, id);
            Assert.Equal("鸡蛋", Food_OtherService.GetFood_NameByFoodId(id.ToString()));
            Assert.Equal(id, Food_OtherService.GetFoodIdByFoodName_AddTime("鸡蛋", "2024-01-02 03:04:05"));
            // A year alone does not match the stored add time.
            Assert.Equal(0, Food_OtherService.GetFoodIdByFoodName_AddTime("鸡蛋", "2024"));
            Assert.Equal("100", Food_OtherService.GetFood_weightByFoodId(id.ToString()));
            Assert.Equal("鸡蛋介绍", Food_OtherService.GetFood_xxJieshaoByFoodId(id.ToString()));
            // An unknown id gives "" for the weight.
            Assert.Equal("", Food_OtherService.GetFood_weightByFoodId("-1"));

            var food = new Food();
            Assert.Same(food, Food_OtherService.GetFoodId_TypeByFoodName("鸡蛋", food));
            Assert.Equal(new[] { id, 1 }, new[] { food.Id, food.Type });
            Assert.Null(Food_OtherService.GetFoodId_TypeByFoodName("鸭蛋", new Food()));
            Assert.Null(Food_OtherService.GetFoodId_TypeByFoodName("鸡蛋", null));
        });
        // Here the raw-material text is Fuliao (葱), unlike FoodService, which returns YyValue.
        Assert.Equal("葱", Food_OtherService.GetFood_yuanliaoStrByFoodId(id.ToString()));
        // Marking a favourite is read back through GetFoodById as IsShouchang 1.
        Food_OtherService.UpdateFood_ShouchangState(id.ToString(), 1);
        Assert.Equal(1, Food_OtherService.GetFoodById(id).IsShouchang);
    }

    [Fact]
    public void UnusedFoodsGoWithTheirHelpRows()
    {
        var ids = new List<int>();
        foreach (string name in new[] { "甲", "乙", "丙", "丁" })
        {
            Food_OtherService.AddFood(FoodServiceTests.NewFood(name, 1));
            // The newest food is last in GetAllFoods, so this is the id of the food just added.
            ids.Add(Food_OtherService.GetAllFoods().Last().Id);
        }
        // The first food is renumbered to 1 after it is added, before any Food_Help rows point at
        // it, so that the rule keeping id 1 can be tested.
        DBHelper.Execute("update Food_Other set Id=1 where Id=" + ids[0]);
        ids[0] = 1;
        foreach (int id in ids)
            DBHelper.Execute("insert into Food_Help (FoodId) values (" + id + ")");
        // Only 乙 is referenced from Food_Relation.
        DBHelper.Execute("insert into Food_Relation (FoodId) values (" + ids[1] + ")");

        var sql = new List<string>();
        Food_OtherService.GetDelFoodSqlList(sql, ids[3]);
        // The help rows are deleted before the food itself, and both statements take the id as a
        // bare number.
        Assert.Equal(new[] { "delete from Food_Help where FoodId=" + ids[3], "delete from Food_Other where Id=" + ids[3] }, sql);
        DBHelper.ExecuteSqlTran(sql);
        Assert.Equal(new[] { "甲", "乙", "丙" }, Food_OtherService.GetAllFoods().Select(f => f.Name));

        // Id 1 stays, and so does a food that Food_Relation uses.
        Food_OtherService.DelFood_NoUsed();
        // Of 甲, 乙 and 丙, only 丙 is neither id 1 nor used by Food_Relation, so it goes along with
        // its help row, leaving two Food_Help rows.
        Assert.Equal(new[] { "甲", "乙" }, Food_OtherService.GetAllFoods().Select(f => f.Name));
        Assert.Equal(2, DBHelper.GetScalar("select count(*) from Food_Help"));
        Assert.Equal(0, DBHelper.GetScalar("select count(*) from Food_Help where FoodId=" + ids[2]));
    }
}

public class ShiwuClassServiceTests
{
    public ShiwuClassServiceTests()
    {
        TestDb.Clear("ShiWuFlTable");
    }

    /// <summary>
    /// Adds a category with every property set and reads its Id back by name, so names must be
    /// unique within a test.
    /// </summary>
    static ShiwuClass Add(string name, int fatherId, int sort, int type, int isSys)
    {
        var item = new ShiwuClass { Name = name, BieName = name + "别名", FatherId = fatherId, Image = name + ".png", IsSys = isSys, Sort = sort, Type = type };
        ShiwuClassService.AddShiwuClass(item);
        item.Id = ShiwuClassService.GetShiwuClassIdByName(name);
        return item;
    }

    [Fact]
    public void RecordsAreAddedReadModifiedAndDeleted()
    {
        ShiwuClass grain = Add("谷类", 0, 1, 0, 2);
        TestDb.OnOpenConnection(() =>
        {
            // A category with only Name and Sort set can still be added through the true overload.
            ShiwuClassService.AddShiwuClass(new ShiwuClass { Name = "蔬菜", Sort = 2 }, true);
            Assert.NotEqual(0, ShiwuClassService.GetShiwuClassIdByName_Other("蔬菜"));
        });

        // Every property, Id included, must match what Add wrote.
        TestDb.AssertSameProperties(grain, ShiwuClassService.GetShiwuClassById(grain.Id));
        Assert.Null(ShiwuClassService.GetShiwuClassById(-1));
        Assert.Equal(new[] { "谷类", "蔬菜" }, ShiwuClassService.GetAllShiwuClasses().Select(c => c.Name));

        grain.Name = "杂粮";
        grain.Sort = 9;
        // ModifyShiwuClass writes the changed Name and Sort to the row with the same Id.
        ShiwuClassService.ModifyShiwuClass(grain);
        TestDb.AssertSameProperties(grain, ShiwuClassService.GetShiwuClassById(grain.Id));

        ShiwuClassService.DeleteShiwuClass(grain);
        ShiwuClassService.DeleteShiwuClassById(ShiwuClassService.GetShiwuClassIdByName("蔬菜"));
        Assert.Empty(ShiwuClassService.GetAllShiwuClasses());
    }

    [Fact]
    public void ChildrenAndNamesAreLookedUp()
    {
        ShiwuClass grain = Add("谷类", 0, 1, 0, 2);
        Add("稻米", grain.Id, 1, 0, 2);
        Add("面食", grain.Id, 5, 1, 2);
        Add("杂豆", grain.Id, 3, 0, 1);
        Add("蔬菜", 0, 2, 0, 2);

        // Children of a father come back by Sort descending: 面食 5, 杂豆 3, 稻米 1; 蔬菜, a top category,
        // is not among them.
        Assert.Equal(new[] { "面食", "杂豆", "稻米" }, ShiwuClassService.GetShiwuClassesByFatherId(grain.Id.ToString()).Select(c => c.Name));
        // Type 0 drops 面食, which has type 1.
        Assert.Equal(new[] { "杂豆", "稻米" }, ShiwuClassService.GetShiwuClassesByFatherId_Type(grain.Id.ToString(), 0).Select(c => c.Name));
        Assert.Equal(new[] { "蔬菜" }, ShiwuClassService.GetShiwuClassesBySql("select * from ShiWuFlTable where Sort=2").Select(c => c.Name));
        // Sql-database (IsSys 2) children of a father, of one type or of any (-1).
        Assert.Equal(new[] { "稻米" }, ShiwuClassService.GetShiwuClassesBySql(ShiwuClassService.GetShowFlSql(grain.Id, 0)).Select(c => c.Name));
        Assert.Equal(new[] { "面食", "稻米" }, ShiwuClassService.GetShiwuClassesBySql(ShiwuClassService.GetShowFlSql(grain.Id, -1)).Select(c => c.Name));
        // Father 0 selects the top categories: 蔬菜 with Sort 2 before 谷类 with Sort 1.
        Assert.Equal(new[] { "蔬菜", "谷类" }, ShiwuClassService.GetShiwuClassesBySql(ShiwuClassService.GetShowFlSql(0, -1)).Select(c => c.Name));

        TestDb.OnOpenConnection(() =>
        {
            int rice = ShiwuClassService.GetShiwuClassIdByName_Other("稻米");
            // The _Other lookup resolves 稻米 back to its father, and an unknown id gives "" for the
            // name.
            Assert.Equal(grain.Id, ShiwuClassService.GetFatherIdByCid_Other(rice.ToString()));
            Assert.Equal("稻米", ShiwuClassService.GetShiwuClassNameById(rice.ToString()));
            Assert.Equal("", ShiwuClassService.GetShiwuClassNameById("-1"));
        });
    }

    [Fact]
    public void TheCategoryListIsPagedAndFiltered()
    {
        // 谷类 has type 1, 稻米 and 杂粮面 type 0 and 面食 type 1, and the raw insert adds a fifth row
        // whose FatherId is null.
        ShiwuClass grain = Add("谷类", 0, 1, 1, 2);
        Add("稻米", grain.Id, 1, 0, 2);
        Add("面食", grain.Id, 1, 1, 2);
        Add("杂粮面", grain.Id, 1, 0, 2);
        DBHelper.Execute("insert into ShiWuFlTable (Name, FatherId, Type) values ('无父', null, 0)");

        int xxCount = 0, pageCount = 0;
        // Arguments are key, type (-1 for any), father (0 for any), page size 3 and page: 5 rows
        // give 2 pages, newest first.
        IList<ShiwuClass_Man> page = ShiwuClassService.GetFLInfosList("", -1, 0, 3, 1, ref xxCount, ref pageCount);
        Assert.Equal(new[] { 5, 2 }, new[] { xxCount, pageCount });
        Assert.Equal(new[] { "无父", "杂粮面", "面食" }, page.Select(c => c.Name));
        // A null father shows as "-1", and a child shows its father's name.
        Assert.Equal(new[] { "-1", "谷类", "谷类" }, page.Select(c => c.FatherFl));
        // Type 0 is shown as 房产 and type 1 as 九类物业.
        Assert.Equal(new[] { "房产", "房产", "九类物业" }, page.Select(c => c.Type));
        ShiwuClass_Man top = ShiwuClassService.GetFLInfosList("", -1, 0, 3, 2, ref xxCount, ref pageCount)[1];
        // Page 2 holds 稻米 and then 谷类, the oldest row, and IsSys comes back as text.
        Assert.Equal(new[] { "谷类", "九类物业", "2" }, new[] { top.Name, top.FatherFl, top.IsSys });

        // Type 0 with grain as father keeps 杂粮面 and 稻米 and leaves out 无父, which has no father.
        Assert.Equal(new[] { "杂粮面", "稻米" }, ShiwuClassService.GetFLInfosList("", 0, grain.Id, 3, 1, ref xxCount, ref pageCount).Select(c => c.Name));
        // The key is found anywhere in the name, as 杂粮面 ends with 面, and xxCount counts the 2
        // matches.
        Assert.Equal(new[] { "杂粮面", "面食" }, ShiwuClassService.GetFLInfosList("面", -1, 0, 3, 1, ref xxCount, ref pageCount).Select(c => c.Name));
        Assert.Equal(2, xxCount);
    }
}

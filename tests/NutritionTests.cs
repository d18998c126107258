/*
 * Tests for nutrient lookups, dish nutrient totals, recommended-intake sets, weight rating and
 * analysis text. YysProperty maps a nutrient's display name to the column that holds it and to its
 * unit. Per-100 g food values are read from Food0 or Food1, chosen by a platform string, and dish
 * totals are written to foodCaiYao0 or foodCaiYao1. CaloryService's arithmetic and parsing helpers
 * are tested without the database, while the RnisService tests insert recommendation sets into
 * RNIS_RnisInfo and its detail table by SQL. Many lookups run inside TestDb.OnOpenConnection.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CylaTra;
using CylaTra.OtherService;
using MelmeliaModel;
using MelmeliaModel.JustNeed;
using MelmeliaModel.YzPlat;
using SolsaBex;
using Xunit;

public class YysPropertyServiceTests
{
    public YysPropertyServiceTests()
    {
        TestDb.Clear("YysProperty", "Yys_OtherName", "Food0", "Food1");
    }

    /// <summary>
    /// Adds a system nutrient (IsSys 1) with a display name, a column name, a unit and a type id.
    /// </summary>
    static void Nutrient(string name, string zdName, string unit, int type)
    {
        YysPropertyService.AddYysProperty(new YysProperty { Name = name, ZdName = zdName, DwName = unit, TypeId = type, IsSys = 1 });
    }

    [Fact]
    public void RecordsAreAddedReadModifiedAndDeleted()
    {
        // Both add delegates are the same single-argument method, since this service's add takes
        // no flag.
        TestDb.RoundTrip(n => new YysProperty { DwName = "g" + n, IsLimitUse = n % 2, IsSys = 1, Name = "营养素" + n, TypeId = n, ZdName = "Z_" + n },
            YysPropertyService.AddYysProperty, YysPropertyService.AddYysProperty, YysPropertyService.GetAllYysProperties,
            YysPropertyService.GetYysPropertyById, YysPropertyService.ModifyYysProperty, YysPropertyService.DeleteYysProperty,
            YysPropertyService.DeleteYysPropertyById);

        Nutrient("能量", "Z_Heat", "kcal", 1);
        int id = YysPropertyService.GetAllYysProperties().Single().Id;
        // Only Id and Name are set. Afterwards the stored unit is an empty string, because the
        // modify writes the object's unset unit over kcal rather than keeping the old value.
        YysPropertyService.ModifyYysProperty(new YysProperty { Id = id, Name = "热量" });
        Assert.Equal("", DBHelper.ExecuteScalar1("select DwName from YysProperty", CommandType.Text));
    }

    [Fact]
    public void NamesFieldsAndUnitsAreLookedUp()
    {
        Nutrient("能量", "Z_Heat", "kcal", 1);
        Nutrient("维生素A", "Z_VitA", "μg", 9);
        TestDb.OnOpenConnection(() =>
        {
            Assert.Equal("Z_Heat", YysPropertyService.GetZdNameFromYysProperty("能量"));
            Assert.Equal("", YysPropertyService.GetZdNameFromYysProperty("无"));
            // With false the lookup behaves like the plain one. With true, 维生素A (type 9) is not
            // found while 能量 (type 1) is, so the flag narrows the search by nutrient type.
            Assert.Equal("Z_VitA", YysPropertyService.GetZdNameFromYysProperty_Other("维生素A", false));
            Assert.Equal("", YysPropertyService.GetZdNameFromYysProperty_Other("维生素A", true));
            Assert.Equal("Z_Heat", YysPropertyService.GetZdNameFromYysProperty_Other("能量", true));
            Assert.Equal("能量", YysPropertyService.GetYysNameFromYysProperty("Z_Heat"));
            Assert.Equal("", YysPropertyService.GetYysNameFromYysProperty("Z_None"));
            Assert.Equal("kcal", YysPropertyService.GetDanweiFromYysProperty("能量"));
            Assert.Equal("", YysPropertyService.GetDanweiFromYysProperty("无"));
        });
    }

    [Fact]
    public void AFoodsNutrientsOfATypeAreListedWithTheirValues()
    {
        Nutrient("能量", "Z_Heat", "kcal", 1);
        Nutrient("蛋白质", "Z_Protein", "g", 1);
        Nutrient("脂肪", "Z_Fat", "g", 2);
        // Two other names for Z_Heat, used by the second listing below, which repeats a nutrient
        // once per other name.
        DBHelper.Execute("insert into Yys_OtherName (YzdName, OtherName) values ('Z_Heat', '热量')");
        DBHelper.Execute("insert into Yys_OtherName (YzdName, OtherName) values ('Z_Heat', '热能')");
        // Food 7 has different values on each platform so the platform argument can be told apart:
        // 144 in Food1 and 99 in Food0.
        DBHelper.Execute("insert into Food1 (foodId, Z_Heat, Z_Protein) values (7, 144, 13.3)");
        DBHelper.Execute("insert into Food0 (foodId, Z_Heat, Z_Protein) values (7, 99, 1)");

        TestDb.OnOpenConnection(() =>
        {
            // Only type-1 nutrients are listed, so 脂肪 (type 2) is absent. Each entry carries name,
            // unit, column and the food's value as text, and an empty platform string reads Food1.
            IList<Yys_FoodAdd> added = YysPropertyService.GetYys_FoodAddByYysType(1, 7, "");
            Assert.Equal(new[] { "能量|kcal|Z_Heat|144", "蛋白质|g|Z_Protein|13.3" }, added.Select(a => string.Join("|", a.YysName, a.Danwei, a.ZdName, a.Weight)));
            Assert.Equal("99", YysPropertyService.GetYys_FoodAddByYysType(1, 7, "0")[0].Weight);
            // Food id 0 has no row, so the nutrient is still listed but its value is null.
            Assert.Null(YysPropertyService.GetYys_FoodAddByYysType(1, 0, "")[0].Weight);
            Assert.Equal("144", YysPropertyService.GetYysInfoByFoodId("Z_Heat", 7, ""));
            Assert.Equal("99", YysPropertyService.GetYysInfoByFoodId("Z_Heat", 7, "0"));
            // A food with no row gives an empty string from the single-value lookup.
            Assert.Equal("", YysPropertyService.GetYysInfoByFoodId("Z_Heat", 8, "1"));

            // 能量 appears twice because Z_Heat has two rows in Yys_OtherName. YysWeight joins value
            // and unit, as in 144kcal.
            Assert.Equal(new[] { "能量", "能量", "蛋白质" }, YysPropertyService.GetYys_FoodAddByYysType2(1, 0, "").Select(v => v.YysName));
        });
        IList<Yys_FoodView> view = YysPropertyService.GetYys_FoodAddByYysType2(1, 7, "1");
        Assert.Equal(new[] { "144kcal", "144kcal", "13.3g" }, view.Select(v => v.YysWeight));
    }
}

public class CaloryServiceTests
{
    [Fact]
    public void ValuesAreScaledAndRounded()
    {
        // Tow_number rounds to two places and Round_number to the given number of places.
        // GetNewAcount(150, 20) = 150 × 20 / 100 = 30, and the string form gives 0 for text that
        // is not a number.
        Assert.Equal(1.24, CaloryService.Tow_number(1.236));
        Assert.Equal(1.2, CaloryService.Round_number(1.236, 1));
        Assert.Equal(30, CaloryService.GetNewAcount(150, 20));
        Assert.Equal(30, CaloryService.GetNewAcount2("150", 20));
        Assert.Equal(0, CaloryService.GetNewAcount2("一百", 20));
        // The numbers fit a × c / b, rounded: 100 × 10 / 90 = 11.11 by default or 11.1 with one
        // place, and 0 when b is 0. Likewise 50 × 20 / 200 = 5 for the string form, which gives 0
        // for an empty divisor.
        Assert.Equal(11.11, CaloryService.GetNewAcount_double(100, 90, 10));
        Assert.Equal(11.1, CaloryService.GetNewAcount_double(100, 90, 10, 1));
        Assert.Equal(0, CaloryService.GetNewAcount_double(100, 0, 10));
        Assert.Equal(5, CaloryService.GetNewAcount_double2(50, "200", 20));
        Assert.Equal(0, CaloryService.GetNewAcount_double2(50, "", 20));
    }

    [Fact]
    public void IngredientTextIsParsedAndJoined()
    {
        // Values are joined with |, and both an empty array and null give an empty string.
        Assert.Equal("1.5|2", CaloryService.GetFoodList_yyValueArrayString(new[] { 1.5, 2 }));
        Assert.Equal("", CaloryService.GetFoodList_yyValueArrayString(new double[0]));
        Assert.Equal("", CaloryService.GetFoodList_yyValueArrayString(null));
        // Ingredient text is id,weight pairs separated by |. An item without a weight, such as 9,
        // is dropped, and the int form gives 0 for 150.5. Empty or null text gives null rather
        // than an empty dictionary.
        Assert.Equal(new Dictionary<string, double> { { "3", 150.5 }, { "8", 20 } }, CaloryService.GetYuanliao_ht("3,150.5|8,20|9"));
        Assert.Equal(new Dictionary<string, int> { { "3", 0 }, { "8", 20 } }, CaloryService.GetYuanliao_ht_Int("3,150.5|8,20"));
        Assert.Null(CaloryService.GetYuanliao_ht(""));
        Assert.Null(CaloryService.GetYuanliao_ht_Int(null));
        // The total weight skips blank and weightless items and trims spaces around a weight:
        // 150.5 + 20 = 170.5.
        Assert.Equal(170.5, CaloryService.GetYuanliao_Weight("3,150.5| |8, 20 |9"));

        var totals = new Dictionary<string, double> { { "Z_Heat", 1 } };
        // An existing key is added to (1 + 2.5 = 3.5), a new key is inserted, and a null
        // dictionary is ignored without throwing.
        CaloryService.AddItemToDictionary(totals, "Z_Heat", 2.5);
        CaloryService.AddItemToDictionary(totals, "Z_Fat", 1);
        CaloryService.AddItemToDictionary(null, "Z_Fat", 1);
        Assert.Equal(new Dictionary<string, double> { { "Z_Heat", 3.5 }, { "Z_Fat", 1 } }, totals);
    }
}

public class DishNutrientTests
{
    public DishNutrientTests()
    {
        TestDb.Clear("YysProperty", "Food0", "Food1", "foodCaiYao0", "foodCaiYao1", "food");
        // The dish calculations below read whatever nutrients YysProperty holds, here only heat
        // and protein.
        YysPropertyService.AddYysProperty(new YysProperty { Name = "能量", ZdName = "Z_Heat", DwName = "kcal" });
        YysPropertyService.AddYysProperty(new YysProperty { Name = "蛋白质", ZdName = "Z_Protein", DwName = "g" });
        DBHelper.Execute("insert into Food0 (foodId, Z_Heat, Z_Protein) values (1, 100, 10)");
        DBHelper.Execute("insert into Food0 (foodId, Z_Heat, Z_Protein) values (2, 50, 4)");
        // The other platform's food 1 is not the food table's food 1.
        DBHelper.Execute("insert into Food1 (foodId, Z_Heat, Z_Protein) values (1, 999, 99)");
    }

    [Fact]
    public void ADishSumsItsIngredientsPerHundredGrams()
    {
        // An unknown food still yields every nutrient column, each with 0.
        Assert.Equal(new Dictionary<string, double> { { "Z_Heat", 100 }, { "Z_Protein", 10 } }, TestDb.OnOpenConnection(() => CaloryService.GetYysInfoByFoodId("1")));
        Assert.Equal(new Dictionary<string, double> { { "Z_Heat", 0 }, { "Z_Protein", 0 } }, TestDb.OnOpenConnection(() => CaloryService.GetYysInfoByFoodId("5")));

        // Per-100 g values are scaled by each ingredient's grams and summed. Food 1 at 150 g gives
        // 150 kcal and 15 g protein, food 2 at 10 g gives 5 kcal and 0.4 g, for totals of 155 and
        // 15.4.
        Dictionary<string, double> dish = TestDb.OnOpenConnection(() => CaloryService.GetCaiyao_yysInfo("1,150", "2,10", ""));
        Assert.Equal(new Dictionary<string, double> { { "Z_Heat", 155 }, { "Z_Protein", 15.4 } }, dish);

        var totals = new Dictionary<string, double> { { "Z_Heat", 1 } };
        TestDb.OnOpenConnection(() =>
        {
            // The totals are added to, not replaced: 1 + 50 × 50 / 100 = 26 kcal and 4 × 50 / 100
            // = 2 g protein. A null ingredient map changes nothing.
            CaloryService.DoGetCaiyao_yysInfo(new Dictionary<string, double> { { "2", 50 } }, totals);
            CaloryService.DoGetCaiyao_yysInfo(null, totals);
        });
        Assert.Equal(new Dictionary<string, double> { { "Z_Heat", 26 }, { "Z_Protein", 2 } }, totals);
    }

    [Fact]
    public void TheDishsValuesAreInsertedAndUpdated()
    {
        // The first flag chooses insert (false) or update (true) and the second chooses the table:
        // true writes foodCaiYao1 and false writes foodCaiYao0. That is why the second statement's
        // 50 kcal shows up only in foodCaiYao0.
        DBHelper.Execute(TestDb.OnOpenConnection(() => CaloryService.GetExecuteYysInfos_CY_SQL(false, true, 9, "1,150", "2,10", "")));
        DBHelper.Execute(TestDb.OnOpenConnection(() => CaloryService.GetExecuteYysInfos_CY_SQL(false, false, 9, "2,100", "", "")));
        DataRow row = DBHelper.GetTable("select * from foodCaiYao1").Rows.Cast<DataRow>().Single();
        Assert.Equal(new object[] { 9, 155.0, 15.4 }, new[] { row["foodId"], row["Z_Heat"], row["Z_Protein"] });

        // Updating dish 9 replaces its values with those of the new recipe, 50 g of food 1 giving
        // 50 kcal and 5 g, and leaves a single row.
        DBHelper.Execute(TestDb.OnOpenConnection(() => CaloryService.GetExecuteYysInfos_CY_SQL(true, true, 9, "1,50", "", "")));
        row = DBHelper.GetTable("select * from foodCaiYao1").Rows.Cast<DataRow>().Single();
        Assert.Equal(new object[] { 9, 50.0, 5.0 }, new[] { row["foodId"], row["Z_Heat"], row["Z_Protein"] });
        Assert.Equal(50.0, DBHelper.ExecuteScalar1("select Z_Heat from foodCaiYao0 where foodId=9", CommandType.Text));
    }

    [Fact]
    public void TheRemarkJoinsTheIngredientsIntroductions()
    {
        // The middle food has an empty introduction, which the remark must skip.
        foreach (string text in new[] { "鸡蛋介绍", "", "葱介绍" })
            FoodService.AddFood(new Food { Name = "食物", XxJieshao = text });
        int[] ids = FoodService.GetAllFoods().Select(f => f.Id).ToArray();
        // Each ingredient's introduction is looked up by food id, and the non-empty ones are
        // joined with commas in ingredient order.
        string remark = TestDb.OnOpenConnection(() => CaloryService.GetRemark_caiyao(ids[0] + ",100|" + ids[1] + ",5|" + ids[2] + ",5"));
        Assert.Equal("鸡蛋介绍,葱介绍", remark);
        Assert.Equal("", CaloryService.GetRemark_caiyao(""));
    }
}

public class RnisServiceTests
{
    public RnisServiceTests()
    {
        TestDb.Clear("RNIS_RnisInfo", "Rnis_RnisInfo_Detail", "OfficeUser", "YysProperty", "Body_Weight");
    }

    /// <summary>
    /// Inserts a recommendation set with category, time, fixed heat, per-kilogram group,
    /// per-kilogram heat and cap, then returns the highest RnisInfoId as the new set's id.
    /// </summary>
    static int AddRnis(string category, string initTime, double heat, string perKgPeople, double perKg, double cap)
    {
        DBHelper.Execute(string.Format("insert into RNIS_RnisInfo (Personcategory, InitTime, heat, Jdnl_gs_people, Jdnl_gs_value, Jdnl_wz) values ('{0}', '{1}', {2}, '{3}', {4}, {5})",
            category, initTime, heat, perKgPeople, perKg, cap));
        return DBHelper.GetMaxID("RnisInfoId", "RNIS_RnisInfo");
    }

    [Fact]
    public void AnRniSetsNutrientColumnsAreNamedWithTheirMarks()
    {
        int set = AddRnis("男背景18~44岁轻身体活动水平", "2024-01-01 08:00:00", 2250, "", 0, 0);
        DBHelper.Execute("insert into Rnis_RnisInfo_Detail (Rnis_RnisInfoId, heat, Protein_zongliang, heat未综合活动水平, heat未综合活动水平为中, Protein_zongliang性别为女孕晚期) values ("
            + set + ", 2250, 65, 2100, 2400, 85)");
        YysPropertyService.AddYysProperty(new YysProperty { Name = "能量", ZdName = "heat", DwName = "kcal" });
        YysPropertyService.AddYysProperty(new YysProperty { Name = "蛋白质", ZdName = "Protein_zongliang", DwName = "g" });

        // The set yields 12 items, led by energy and protein named from YysProperty; the second
        // item has no name or unit and a value of 0.
        IList<Rnis_zice> items = RnisService.GetRnis_xxInfo_zice(set);
        Assert.Equal(12, items.Count);
        Assert.Equal(new[] { "能量|kcal|2250", "|0", "蛋白质|g|65" }, items.Take(3).Select(i => i.Name + "|" + (i.Danwei == "" ? "" : i.Danwei + "|") + i.RnisVal));
        // A column named after a nutrient column plus a suffix becomes that nutrient's name with a
        // bracketed mark, keeping its unit. An unknown set gives an empty list.
        Assert.Equal(new[] { "能量（轻）|kcal|2100", "能量（中）|kcal|2400", "蛋白质（孕晚期）|g|85" },
            items.Skip(9).Select(i => i.Name + "|" + i.Danwei + "|" + i.RnisVal));
        Assert.Empty(RnisService.GetRnis_xxInfo_zice(set + 1));
    }

    [Fact]
    public void ADinersMainValuesAreRead()
    {
        int set = AddRnis("女", "2024-01-01", 0, "", 0, 0);
        DBHelper.Execute("insert into Rnis_RnisInfo_Detail (Rnis_RnisInfoId, heat, Carbohydrate, Protein_zongliang, Far_zongliang, Calcium, Iron, Vpoint_view, Vita_view, Vitc_view) values ("
            + set + ", 1800, 250, 55, 60, 800, 20, 1, 700, 100)");
        DBHelper.Execute("insert into OfficeUser (DepartmentName, Rnis_RnisInfoId) values ('李四', " + set + ")");

        // The person is found in OfficeUser by DepartmentName, and their set's detail row is read
        // into a dictionary keyed by Rnis_mainItem. Sorted by key, the values follow the insert's
        // column order, and an empty or unknown name gives null.
        Dictionary<RnisService.Rnis_mainItem, double> values = RnisService.GetRNISInfo("李四");
        Assert.Equal(new double[] { 1800, 250, 55, 60, 800, 20, 1, 700, 100 }, values.OrderBy(v => v.Key).Select(v => v.Value));
        Assert.Null(RnisService.GetRNISInfo(""));
        Assert.Null(RnisService.GetRNISInfo("王五"));
    }

    [Fact]
    public void TheHeatIsFixedOrPerKilogramUpToItsCap()
    {
        string fixedHeat = AddRnis("甲", "2024", 2000, "", 40, 0).ToString();
        string perKg = AddRnis("乙", "2024", 0, "成人", 40, 2400).ToString();
        string uncapped = AddRnis("丙", "2024", 0, "成人", 40, 0).ToString();
        TestDb.OnOpenConnection(() =>
        {
            // A non-zero fixed heat wins whatever the weight. Otherwise heat is 40 per kilogram:
            // 40 × 50 = 2000, and 40 × 70 = 2800 is capped at 2400, while a cap of 0 means no cap.
            // An unknown or empty id gives 0.
            Assert.Equal(2000, RnisService.GetRNISInfo_Heat(fixedHeat, 70));
            Assert.Equal(2000, RnisService.GetRNISInfo_Heat(perKg, 50));
            Assert.Equal(2400, RnisService.GetRNISInfo_Heat(perKg, 70));
            Assert.Equal(2800, RnisService.GetRNISInfo_Heat(uncapped, 70));
            Assert.Equal(0, RnisService.GetRNISInfo_Heat("-1", 70));
            Assert.Equal(0, RnisService.GetRNISInfo_Heat("", 70));
        });
    }

    [Fact]
    public void TheNewestSetOfACategoryIsFound()
    {
        AddRnis("男背景18~44岁轻身体活动水平", "2020-01-01 08:00:00", 0, "", 0, 0);
        AddRnis("女背景18~44岁轻身体活动水平", "2024-05-01 08:00:00", 0, "", 0, 0);
        int newest = AddRnis("男背景18~44岁轻身体活动水平", "2024-05-01 08:00:00", 0, "", 0, 0);
        AddRnis("女背景18~44岁轻身体活动水平", "2025-01-01 08:00:00", 0, "", 0, 0);
        TestDb.OnOpenConnection(() =>
        {
            // Part of the category text is enough to match. Of the two matching sets the later one
            // is returned, not the later set of the other sex, and no match or empty text gives an
            // empty string.
            Assert.Equal(newest.ToString(), RnisService.GetRnisInfoIdByPersonName("男背景18~44岁"));
            Assert.Equal("", RnisService.GetRnisInfoIdByPersonName("儿童"));
            Assert.Equal("", RnisService.GetRnisInfoIdByPersonName(""));
            Assert.Equal("男背景18~44岁轻身体活动水平", RnisService.GetPersonNameByRnisInfoId(newest.ToString()));
            Assert.Equal("", RnisService.GetPersonNameByRnisInfoId("-1"));
            Assert.Equal("", RnisService.GetPersonNameByRnisInfoId(null));
        });
    }

    [Fact]
    public void CategoriesEnergyAndMonthNamesFollowTheRules()
    {
        // Sex is trimmed. Young children get an age span and level, older people a background span
        // with an activity-level suffix, but the 45 to 49 and over-80 bands carry no level.
        Assert.Equal("男1~2岁轻", RnisService.GetRNIS_Person(1, " 男 ", "轻"));
        Assert.Equal("女4~5岁中", RnisService.GetRNIS_Person(5, "女", "中"));
        Assert.Equal("男背景14~16岁轻身体活动水平", RnisService.GetRNIS_Person(15, "男", "轻"));
        Assert.Equal("男背景18~44岁中身体活动水平", RnisService.GetRNIS_Person(30, "男", "中"));
        Assert.Equal("女背景45~49岁", RnisService.GetRNIS_Person(47, "女", "轻"));
        Assert.Equal("女背景70~79岁轻身体活动水平", RnisService.GetRNIS_Person(79, "女", "轻"));
        Assert.Equal("男背景大于80岁", RnisService.GetRNIS_Person(85, "男", "轻"));

        // The last Assert.Equal argument is a precision of 6 decimal places. Each age band and sex
        // has its own weight factor and constant, and a leading space in the sex is ignored.
        Assert.Equal(60.9 * 10 - 54, RnisService.GetRNIS_heat_other(2, "男", 10), 6);
        Assert.Equal(61 * 10 - 51, RnisService.GetRNIS_heat_other(2, "女", 10), 6);
        Assert.Equal(22.7 * 20 + 495, RnisService.GetRNIS_heat_other(6, "男", 20), 6);
        Assert.Equal(12.2 * 40 + 746, RnisService.GetRNIS_heat_other(15, "女", 40), 6);
        Assert.Equal(1517.15, RnisService.GetRNIS_heat_other(25, "男", 60), 6);
        Assert.Equal(1496.25, RnisService.GetRNIS_heat_other(40, "男", 60), 6);
        Assert.Equal(10.5 * 55 + 596, RnisService.GetRNIS_heat_other(65, " 男", 55), 6);

        // Month 0 has no name.
        Assert.Equal("", RnisService.GetYerName(0));
        Assert.Equal("出生1个月内", RnisService.GetYerName(1));
        Assert.Equal("大于5个月", RnisService.GetYerName(5));
    }

    /// <summary>
    /// Forwards to RnisService.GetBMI_BzWeight so the many calls below stay short.
    /// </summary>
    static string Bmi(double weight, double height, int age, string ageGroup, bool isBoy, out double result, out string bzWeight)
    {
        return RnisService.GetBMI_BzWeight(weight, height, age, ageGroup, isBoy, out result, out bzWeight);
    }

    [Fact]
    public void WeightIsRatedByAgeBand()
    {
        // Band 5 gives boys 16-20 and girls 15-19; the 1岁 band is used when passed explicitly as
        // ageGroup.
        DBHelper.Execute("insert into Body_Weight (ageGroup, boy, girl) values ('5', '16-20', '15-19')");
        DBHelper.Execute("insert into Body_Weight (ageGroup, boy, girl) values ('1岁', '9', '8')");
        double result;
        string bzWeight;
        // Under 11: Body_Weight's range, normal up to 1.19 times its top.
        Assert.Equal("偏瘦", Bmi(15, 110, 5, "", true, out result, out bzWeight));
        Assert.Equal("16-20", bzWeight);
        // A null ageGroup acts like an empty one. 23 kg is within 20 × 1.19 = 23.8 for a boy but
        // over 19 × 1.19 = 22.61 for a girl.
        Assert.Equal("正常", Bmi(23, 110, 5, null, true, out result, out bzWeight));
        Assert.Equal("超重", Bmi(23, 110, 5, "", false, out result, out bzWeight));
        Assert.Equal("15-19", bzWeight);
        // 11 kg is over 9 × 1.19 = 10.71.
        Assert.Equal("超重", Bmi(11, 75, 1, "1岁", true, out result, out bzWeight));
        // Age 7 has no Body_Weight row, so the rating is 正常 and bzWeight is empty.
        Assert.Equal("正常", Bmi(40, 110, 7, "", true, out result, out bzWeight));
        Assert.Equal("", bzWeight);

        // 11 to 16: age*2+8; 1.194 and 1.35 times it fall between the bands' tops.
        Assert.Equal("偏瘦", Bmi(30, 150, 12, "", true, out result, out bzWeight));
        // For age 12 the standard weight is 32, and 30 kg below it rates 偏瘦.
        Assert.Equal("32", bzWeight);
        Assert.Equal(new[] { "正常", "轻度肥胖", "轻度肥胖", "中度肥胖", "中度肥胖", "重度肥胖" },
            new double[] { 35, 38.2, 40, 43.2, 45, 60 }.Select(w => Bmi(w, 150, 12, "", true, out result, out bzWeight)));

        // 17 to 59: BMI bands.
        Assert.Equal("超重", Bmi(70, 170, 30, "", true, out result, out bzWeight));
        // BMI is 70 / 1.7² ≈ 24.22, in the overweight band, and the standard weight for 170 cm is
        // 65.
        Assert.Equal(new object[] { 24.22, "65" }, new object[] { result, bzWeight });
        Assert.Equal(new[] { "偏瘦", "正常", "轻度肥胖", "中度肥胖", "重度肥胖" },
            new double[] { 50, 60, 80, 90, 110 }.Select(w => Bmi(w, 170, 30, "", true, out result, out bzWeight)));
        // Height 0 gives a result of 0 and the thinnest rating instead of a division error.
        Assert.Equal("偏瘦", Bmi(70, 0, 30, "", true, out result, out bzWeight));
        Assert.Equal(0, result);

        // Above: the height formula.
        Assert.Equal("偏瘦", Bmi(50, 170, 65, "", true, out result, out bzWeight));
        // For men the standard weight is 0.6465 × 170 − 48.68 ≈ 61.2, so 50 kg rates 偏瘦. Women use
        // 0.559 × 160 − 33.41 ≈ 56, so 60 kg is 正常.
        Assert.Equal(0.6465 * 170 - 48.68, double.Parse(bzWeight), 6);
        Assert.Equal("正常", Bmi(60, 160, 65, "", false, out result, out bzWeight));
        Assert.Equal(0.559 * 160 - 33.41, double.Parse(bzWeight), 6);
    }
}

public class JkfxServiceTests
{
    [Fact]
    public void TheAnalysisTextComparesIntakeWithTheRecommendation()
    {
        // One model is reused across calls, and each call sets Name, NuliValue and NowValue. When
        // intake equals the recommendation, Mark keeps its old text and the value is labelled the
        // same way as a higher one.
        var model = new Jkfx_model1 { Mark = "旧" };
        JkfxService.GetJkfx_model1_typeName("能量(kcal)", 2000, 2000, model);
        Assert.Equal(new[] { "能量(kcal)", "2000", "2000（高于", "旧" }, new[] { model.Name, model.NuliValue, model.NowValue, model.Mark });

        // Energy above the recommendation replaces Mark with advice about staple foods.
        JkfxService.GetJkfx_model1_typeName("能量(kcal)", 2000, 2100, model);
        Assert.Equal(new[] { "2100（高于", "周菜单设计较合理，简单调节主食类食物即可。" }, new[] { model.NowValue, model.Mark });
        // Vitamin C per energy below the recommendation labels the value as lower and gives advice
        // naming vitamin C.
        JkfxService.GetJkfx_model1_typeName("维生素C/能量(mg/kcal)", 0.05, 0.04, model);
        Assert.Equal("0.04（低于", model.NowValue);
        Assert.StartsWith("周菜单设计较合理，建议多选择富含维生素C", model.Mark);
        // For calcium below its recommendation, Mark is cleared to an empty string.
        JkfxService.GetJkfx_model1_typeName("钙(mg)", 800, 700, model);
        Assert.Equal(new[] { "钙(mg)", "800", "" }, new[] { model.Name, model.NuliValue, model.Mark });
    }
}

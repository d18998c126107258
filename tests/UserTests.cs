/*
 * Tests the UserInfo, UserZiceInfo and Peican services on the shared database. Constructors empty
 * each class's tables before every test. Rows go in through the services, several of them wrapped
 * in TestDb.OnOpenConnection, or through raw SQL. The tests then check record round trips, lookups
 * by id, name or user, the SQL that builders emit, the paged user list and its filters, and the
 * meal ratio array and dictionary.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CylaTra;
using CylaTra.OtherService;
using MelmeliaModel;
using MelmeliaModel.JustNeed;
using SolsaBex;
using Xunit;

public class UserInfoServiceTests
{
    public UserInfoServiceTests()
    {
        TestDb.Clear("T_UserInfo");
    }

    /// <summary>
    /// Sex is 男 for even n and 女 for odd n, and Shengao is 160 + n, so User(2) gives the 男 and 162
    /// checked later.
    /// </summary>
    static UserInfo User(int n)
    {
        return new UserInfo
        {
            Address = "地址" + n, Age = n * 10, BirthDay = "1990-01-0" + n, Email = n + "@a.cn", FromPlace = "籍贯" + n, GzDw = "单位" + n,
            IsYer = (n % 2).ToString(), Jianfei = "减肥" + n, Jibing = "疾病" + n, Name = "用户" + n, Phone = "1380000000" + n, Photo = n + ".jpg",
            Qq = "1000" + n, Region = "地区" + n, Sex = n % 2 == 0 ? "男" : "女", SfzCard = "11010" + n, Shengao = 160 + n, Shoupin = "YH" + n,
            Tizhong = 50 + n, Work = "工作" + n, WorkHard = "轻", Xwei = 70 + n, Yunqi = "无"
        };
    }

    [Fact]
    public void RecordsAreAddedReadModifiedAndDeleted()
    {
        // The add is wrapped in OnOpenConnection while addOther is passed bare, because RoundTrip
        // wraps that one itself. The list is reversed because GetAllUserInfos returns newest
        // first, and RoundTrip expects make(1) at rows[0].
        TestDb.RoundTrip(User, u => TestDb.OnOpenConnection(() => UserInfoService.AddUserInfo(u)), UserInfoService.AddUserInfo,
            () => UserInfoService.GetAllUserInfos().Reverse().ToList(), UserInfoService.GetUserInfoById,
            u => TestDb.OnOpenConnection(() => UserInfoService.ModifyUserInfo(u)), UserInfoService.DeleteUserInfo, UserInfoService.DeleteUserInfoById);

        TestDb.OnOpenConnection(() => UserInfoService.AddUserInfo(User(1)));
        int id = UserInfoService.GetAllUserInfos().Single().Id;
        // A modify that sets only Name stores the other text fields as empty strings, as Address
        // shows.
        TestDb.OnOpenConnection(() => UserInfoService.ModifyUserInfo(new UserInfo { Id = id, Name = "新名" }));
        Assert.Equal("", DBHelper.ExecuteScalar1("select Address from T_UserInfo where Id=" + id, CommandType.Text));
    }

    [Fact]
    public void ListedUsersAreLookedUp()
    {
        string[] names = { "张三", "李四", "张丽", "王五" };
        int[] ages = { 0, 5, 12, 30 };
        for (int i = 0; i < names.Length; i++)
        {
            UserInfo user = User(i + 1);
            user.Name = names[i];
            user.Age = ages[i];
            TestDb.OnOpenConnection(() => UserInfoService.AddUserInfo(user));
        }
        // 王五 gets Yxfs=2 and drops out of GetAllUserInfos, whose remaining rows come newest first.
        DBHelper.Execute("update T_UserInfo set Yxfs=2 where Name='王五'");
        Assert.Equal(new[] { "张丽", "李四", "张三" }, UserInfoService.GetAllUserInfos().Select(u => u.Name));
        Assert.Equal(new[] { "李四" }, UserInfoService.GetUserInfosBySql("select * from T_UserInfo where Age=5").Select(u => u.Name));

        int id = 0;
        TestDb.OnOpenConnection(() =>
        {
            id = UserInfoService.GetUserIdByName("李四");
            Assert.Equal("李四", UserInfoService.GetUserInfoById_Other(id).Name);
            Assert.Null(UserInfoService.GetUserInfoById_Other(-1));
        });
        Assert.Null(UserInfoService.GetUserInfoById(-1));
        // The lookup closed the connection that it opened.
        Assert.Throws<InvalidOperationException>(() => DBHelper.ExecuteScalar_Int_Other("select count(*) from T_UserInfo", CommandType.Text));
        // An unknown id gives an empty name. CheckUserIdIsExist gives 1 for an existing id and 0
        // for an unknown or null one.
        Assert.Equal("李四", UserInfoService.GetUserNameById(id));
        Assert.Equal("", UserInfoService.GetUserNameById(-1));
        Assert.Equal(new[] { 1, 0, 0 }, new[] { UserInfoService.CheckUserIdIsExist(id), UserInfoService.CheckUserIdIsExist(-1), UserInfoService.CheckUserIdIsExist(null) });

        // 李四 is User(2) with Age 5, so the first builder's row shows 男 and the second builder's
        // row shows Shengao 162.
        DataRow basic = DBHelper.GetTable(UserInfoService.GetPcBasicUserInfoSql(id.ToString())).Rows[0];
        Assert.Equal(new object[] { "李四", 5, "男" }, new[] { basic["Name"], basic["Age"], basic["Sex"] });
        Assert.Equal(162, DBHelper.GetTable(UserInfoService.GetPcBasicUserInfoSql2(id.ToString())).Rows[0]["Shengao"]);
        // Non-numeric id text such as 2 or 1=1 ends up as id=0, and the second builder matches no
        // row when given a name.
        Assert.EndsWith("id=0", UserInfoService.GetPcBasicUserInfoSql("2 or 1=1"));
        Assert.Equal(0, DBHelper.GetTable(UserInfoService.GetPcBasicUserInfoSql2("李四")).Rows.Count);
    }

    [Fact]
    public void TheUserListIsPagedAndFilteredBySexAndName()
    {
        string[] names = { "张三", "李四", "张丽" };
        int[] ages = { 0, 5, 12 };
        for (int i = 0; i < names.Length; i++)
        {
            // User(i + 2) makes 张三 and 张丽 男 and 李四 女, with ages 0, 5 and 12.
            UserInfo user = User(i + 2);
            user.Name = names[i];
            user.Age = ages[i];
            TestDb.OnOpenConnection(() => UserInfoService.AddUserInfo(user));
        }

        int xxCount = 0, pageCount = 0;
        // Three rows at page size 2 give pageCount 2, and page 1 holds the two newest rows, 张丽 and
        // 李四.
        IList<Userinfo_Man> page = UserInfoService.GetUserInfosList("", "", 2, 1, ref xxCount, ref pageCount);
        Assert.Equal(new[] { 3, 2 }, new[] { xxCount, pageCount });
        Assert.Equal(new[] { "张丽", "李四" }, page.Select(u => u.Name));
        // Age comes back as text: 12 and 5 read 大于12个月 and 大于5个月, while 张三's 0 on page 2 stays 0.
        Assert.Equal(new[] { "大于12个月", "大于5个月" }, page.Select(u => u.Age));
        Assert.Equal(new[] { "男", "女" }, page.Select(u => u.Sex));
        Assert.Equal("0", UserInfoService.GetUserInfosList("", "", 2, 2, ref xxCount, ref pageCount).Single().Age);
        // The first filter matches names with 张 and the second matches the sex. 李 with 男 matches
        // nothing, so xxCount is 0.
        Assert.Equal(new[] { "张丽", "张三" }, UserInfoService.GetUserInfosList("张", "", 5, 1, ref xxCount, ref pageCount).Select(u => u.Name));
        Assert.Equal(new[] { "李四" }, UserInfoService.GetUserInfosList("", "女", 5, 1, ref xxCount, ref pageCount).Select(u => u.Name));
        Assert.Empty(UserInfoService.GetUserInfosList("李", "男", 5, 1, ref xxCount, ref pageCount));
        Assert.Equal(0, xxCount);
    }
}

public class UserZiceInfoServiceTests
{
    public UserZiceInfoServiceTests()
    {
        TestDb.Clear("UserZiceInfo", "PingCePerson");
    }

    static UserZiceInfo Assessment(int n)
    {
        return new UserZiceInfo
        {
            BMI = "2" + n, BzTz = "6" + n, Jcdxl = "基础" + n, Lxtdfw = "范围" + n, PcPerson = "评测" + n, Tixing = "体型" + n, UserId = n,
            Vervack = "反馈" + n, VervackRes = "结果" + n, Ydxl = "运动" + n
        };
    }

    /// <summary>
    /// GetUserZiceInfoById runs inside OnOpenConnection here, and this wrapper serves as
    /// RoundTrip's byId.
    /// </summary>
    static UserZiceInfo ById(int id)
    {
        return TestDb.OnOpenConnection(() => UserZiceInfoService.GetUserZiceInfoById(id));
    }

    [Fact]
    public void RecordsAreAddedReadModifiedAndDeleted()
    {
        TestDb.RoundTrip(Assessment, a => TestDb.OnOpenConnection(() => UserZiceInfoService.AddUserZiceInfo(a)),
            UserZiceInfoService.AddUserZiceInfo, UserZiceInfoService.GetAllUserZiceInfos, ById,
            UserZiceInfoService.ModifyUserZiceInfo, UserZiceInfoService.DeleteUserZiceInfo, UserZiceInfoService.DeleteUserZiceInfoById);
    }

    [Fact]
    public void AUsersAssessmentIsFoundAndChangedByUserId()
    {
        // changed has Assessment(3)'s text but UserId 2, so it replaces the bare row added for
        // user 2.
        UserZiceInfo changed = Assessment(3);
        changed.UserId = 2;
        TestDb.OnOpenConnection(() =>
        {
            UserZiceInfoService.AddUserZiceInfo(Assessment(1));
            // Text left null is stored too.
            UserZiceInfoService.AddUserZiceInfo(new UserZiceInfo { UserId = 2 });
            UserZiceInfoService.ModifyUserZiceInfoByUserId(changed);
        });

        // Every field but Id matches changed, user 1's row is untouched, and user 9 gives null.
        // The SQL query finds a single UserId 2 row, so the modify added none.
        TestDb.AssertSameProperties(changed, UserZiceInfoService.GetUserZiceInfoByUserId(2), "Id");
        TestDb.AssertSameProperties(Assessment(1), UserZiceInfoService.GetUserZiceInfoByUserId(1), "Id");
        Assert.Null(UserZiceInfoService.GetUserZiceInfoByUserId(9));
        Assert.Equal(new[] { "评测3" }, UserZiceInfoService.GetUserZiceInfosBySql("select * from UserZiceInfo where UserId=2").Select(a => a.PcPerson));

        // GetPcPersonByUserId returns the PingCePerson Id for user 2 and 0 for user 1, who has no
        // row there.
        DBHelper.Execute("insert into PingCePerson (UserId) values (2)");
        int person = DBHelper.GetScalar("select Id from PingCePerson");
        TestDb.OnOpenConnection(() =>
        {
            Assert.Equal(person, UserZiceInfoService.GetPcPersonByUserId(2));
            Assert.Equal(0, UserZiceInfoService.GetPcPersonByUserId(1));
        });
    }
}

public class PeicanServiceTests
{
    [Fact]
    public void AUsersMealRatiosAreReadAndPlacedUnderTheirMeals()
    {
        // No constructor clears platform_rebi for this class, so the test clears it itself.
        TestDb.Clear("platform_rebi");
        DBHelper.Execute("insert into platform_rebi (userid, rebi_zc, rebi_wc, rebi_wanc) values (7, 0.3, 0.4, 0.3)");
        object rebiId;
        // The array holds rebi_zc, rebi_wc and rebi_wanc in that order, and rebiId gets the row's
        // rebi_id. User 8 has no row, so null comes back and rebiId is 0.
        double[] ratios = PeicanService.GetUserSetRebiArray(7, out rebiId);
        Assert.Equal(new[] { 0.3, 0.4, 0.3 }, ratios);
        Assert.Equal(DBHelper.GetScalar("select rebi_id from platform_rebi"), rebiId);
        Assert.Null(PeicanService.GetUserSetRebiArray(8, out rebiId));
        Assert.Equal(0, rebiId);

        var meals = new Dictionary<int, double>();
        // The ratios land under keys 0, 2 and 4, in the order they were passed.
        PeicanService.SetDict_CanBie_reBi(meals, ratios[0], ratios[1], ratios[2]);
        Assert.Equal(new[] { 0, 2, 4 }, meals.Keys);
        Assert.Equal(ratios, meals.Values);
    }
}

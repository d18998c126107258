/*
 * Tests the shared helpers: the program's appSettings, text-to-value conversion and input
 * cleaning, string, date and pinyin formatting, fixed option lists, file moves and deletes, and
 * property-by-property cloning. Most tests call static helpers with fixed inputs and compare the
 * exact output. ConfigHelperTests writes the executable's .config file and checks it both as XML
 * and through a fresh application domain. FileHelperTests works in a temporary folder made for
 * each test and removed by Dispose.
 */
using System;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using CylaTra;
using CylaTra.OtherService;
using MelmeliaModel;
using SolsaBex;
using Xunit;

public class ConfigHelperTests
{
    [Fact]
    public void SetValueChangesOrAddsAKeyThatTheProgramReadsAtItsNextStart()
    {
        // Setting DbName twice must change its one entry, and Theme adds a second, so the file
        // ends with exactly two add elements; this needs a .config with no other appSettings
        // entries.
        ConfigHelper.SetValue("DbName", "data.mdb");
        ConfigHelper.SetValue("DbName", "食物.mdb");
        ConfigHelper.SetValue("Theme", "blue");

        var doc = new XmlDocument();
        // The settings file sits beside the executable, under its name plus .config.
        doc.Load(Application.ExecutablePath + ".config");
        Assert.Equal(2, doc.SelectNodes("//appSettings/add").Count);
        Assert.Equal("食物.mdb", ReadAtStart("DbName"));
        Assert.Equal("blue", ReadAtStart("Theme"));
        // A missing key reads as null.
        Assert.Null(ReadAtStart("NoSuchKey"));
    }

    // A new application domain reads the program's .config afresh, as the program does when it starts.
    static string ReadAtStart(string key)
    {
        // Reuses the current domain's setup so the new domain loads the same .config file; the key
        // and result cross between domains through SetData and GetData, because the callback takes
        // no arguments.
        AppDomain domain = AppDomain.CreateDomain("restart", null, AppDomain.CurrentDomain.SetupInformation);
        try
        {
            domain.SetData("key", key);
            domain.DoCallBack(ReadSetting);
            return (string)domain.GetData("value");
        }
        finally
        {
            // Unloading in finally removes the domain even when the read throws.
            AppDomain.Unload(domain);
        }
    }

    /// <summary>
    /// Runs inside the new domain, so ConfigHelper there reads the settings as that domain loaded
    /// them, not as the test's own domain already had them.
    /// </summary>
    static void ReadSetting()
    {
        AppDomain domain = AppDomain.CurrentDomain;
        domain.SetData("value", ConfigHelper.GetAppSettingsString((string)domain.GetData("key")));
    }

    [Fact]
    public void ConnectionStringsAreReadByName()
    {
        // Mono's machine.config, which every program's settings extend, names LocalSqlServer.
        Assert.NotEmpty(ConfigHelper.GetConnectionStringsString("LocalSqlServer"));
        // An unknown connection name gives "" rather than null.
        Assert.Equal("", ConfigHelper.GetConnectionStringsString("NoSuchConnection"));
    }
}

public class StringHelperTests
{
    [Fact]
    public void ConvertsTextToDatesAndNumbers()
    {
        Assert.Equal(new DateTime(2015, 5, 19, 8, 30, 0), StringHelper.StringToDateTime("2015-05-19 08:30"));
        // Text that does not parse, and null, give the fixed value 1977-01-29 06:00 instead of an
        // exception.
        Assert.Equal(new DateTime(1977, 1, 29, 6, 0, 0), StringHelper.StringToDateTime("明天"));
        Assert.Equal(new DateTime(1977, 1, 29, 6, 0, 0), StringHelper.StringToDateTime(null));
        // StringToInt accepts a leading sign but not a decimal point or a leading space; those,
        // and null, give 0.
        Assert.Equal(-12, StringHelper.StringToInt("-12"));
        Assert.Equal(7, StringHelper.StringToInt("+7"));
        Assert.Equal(0, StringHelper.StringToInt("1.5"));
        Assert.Equal(0, StringHelper.StringToInt(" 3"));
        Assert.Equal(0, StringHelper.StringToInt(null));
        // String2Double gives 0 for empty or non-numeric text.
        Assert.Equal(2.5, StringHelper.String2Double("2.5"));
        Assert.Equal(0, StringHelper.String2Double(""));
        Assert.Equal(0, StringHelper.String2Double("二"));
        // ToString turns null into "" and anything else into its text.
        Assert.Equal("", StringHelper.ToString(null));
        Assert.Equal("3", StringHelper.ToString(3));
    }

    [Fact]
    public void InputTextsStripsTagsAndSqlWords()
    {
        Assert.Equal("", StringHelper.InputTexts(null));
        // Tags are removed, the word drop and the ; and -- go, and the rest is trimmed, leaving
        // "table x".
        Assert.Equal("table x", StringHelper.InputTexts(" <p>drop table x;</p> -- "));
        // A quote or semicolon inside a word stays; one at a word's edge goes.
        Assert.Equal("O'Li 1=1", StringHelper.InputTexts("<b>O'Li</b> '1'='1"));
        // The select inside selection is kept, because keywords are removed only as whole words.
        Assert.Equal("selection", StringHelper.InputTexts("selection"));
    }
}

public class ComHelperTests
{
    [Fact]
    public void FunStrTakesOutScriptsAndSqlWords()
    {
        // The script element goes with its contents, select and null go as words, and the ends are
        // trimmed.
        Assert.Equal("鸡蛋", ComHelper.FunStr("  <SCRIPT>x</script>鸡蛋 select null "));
        // Keywords go only as whole words, not out of other words.
        Assert.Equal("Popcorn  fromage", ComHelper.FunStr("Popcorn and fromage"));
    }

    [Fact]
    public void LikeWhereComparesTwoNormalisedFields()
    {
        // The quote in o'k is doubled for SQL. The first field is compared with the key as given
        // and the second with it upper-cased. Each field is normalised by upper-casing, removing
        // spaces and ◇ and turning full-width brackets into ASCII ones, and a trailing % makes
        // each a prefix match.
        Assert.Equal(" (replace(replace(replace(replace(upper(Name),' ',''),'（','('),'）',')'),'◇','') like 'o''k%'"
            + " or replace(replace(replace(replace(upper(Shoupin),' ',''),'（','('),'）',')'),'◇','') like 'O''K%')",
            ComHelper.GetLikeNameWhere("o'k", "Name", "Shoupin"));
        // With one field name or none the result is 1=2, which matches no row.
        Assert.Equal(" 1=2 ", ComHelper.GetLikeNameWhere("ok", "Name"));
        Assert.Equal(" 1=2 ", ComHelper.GetLikeNameWhere("ok"));
    }

    [Fact]
    public void TextIsCheckedCutAndConverted()
    {
        // IsInt trims spaces but rejects a minus sign.
        Assert.True(ComHelper.IsInt(" 12 "));
        Assert.False(ComHelper.IsInt("-1"));
        // 21 characters pass the limit of 20, so 18 are kept and ... appended, while 20 characters
        // pass unchanged.
        string long21 = new string('长', 21);
        Assert.Equal(new string('长', 18) + "...", ComHelper.TruncateWithEllipsis(long21));
        Assert.Equal(new string('长', 20), ComHelper.TruncateWithEllipsis(new string('长', 20)));
        // Truncate cuts to the same 18 characters without the dots.
        Assert.Equal(new string('长', 18), ComHelper.Truncate(long21));
        Assert.Equal("abc...", ComHelper.TruncateWithEllipsisAt("abcdef", 3));
        Assert.Equal("abc", ComHelper.TruncateAt("abcdef", 3));
        // TruncateAt returns null for null.
        Assert.Null(ComHelper.TruncateAt(null, 3));
        // SubString takes a start and a length and stops at the end, so from 4 with length 5 only
        // ef remains.
        Assert.Equal("cde", ComHelper.SubString("abcdef", 2, 3));
        Assert.Equal("ef", ComHelper.SubString("abcdef", 4, 5));
        Assert.Equal("", ComHelper.SubString("", 0, 5));
        // Full-width letters, digits and the ideographic space become their ASCII forms.
        Assert.Equal("AB1 2", ComHelper.ToDBC("ＡＢ１　２"));
        // GetkeyIds appends an id after a comma, adding no comma to an empty list.
        Assert.Equal("3", ComHelper.GetkeyIds("", "3"));
        Assert.Equal("1,2,3", ComHelper.GetkeyIds("1,2", "3"));
        // An empty image path falls back to the placeholder image.
        Assert.Equal("/86Img/zanwu.jpg", ComHelper.GetDefaultImage(""));
        Assert.Equal("/a.jpg", ComHelper.GetDefaultImage("/a.jpg"));
        // The nutrient name is trimmed and wrapped in underscores to form a field name.
        Assert.Equal("_热量_", ComHelper.GetNewZdName(" 热量 "));
        Assert.Equal(new[] { "Z_Heat_sx", "Z_Heat_rb", "Z_Heat_rbsx" },
            new[] { ComHelper.GetYys_sx_colName("Z_Heat"), ComHelper.GetYys_rb_colName("Z_Heat"), ComHelper.GetYys_rbsx_colName("Z_Heat") });
    }

    [Fact]
    public void DatesPrintInChineseFormats()
    {
        var day = new DateTime(2015, 5, 19, 13, 4, 5);
        Assert.Equal("2015/5/19", ComHelper.GetNewDate2(day));
        Assert.Equal("2015/5/19", ComHelper.GetNewDate(day));
        Assert.Equal("2015/5/19", ComHelper.GetNewTime("2015-05-19 13:04"));
        Assert.Equal("", ComHelper.GetNewTime(""));
        Assert.Equal("2015-01-19", ComHelper.GetNewDate3("2015/1/19"));
        Assert.Equal("2015-05-19 13:04:05", ComHelper.GetNewDate4(day));
        Assert.Equal("2015/05/19", ComHelper.DateFormat(day));

        DateTime now = DateTime.Now;
        Assert.Equal(now.ToString("yyyy/M/d"), ComHelper.GetCurrentDate());
        Assert.Equal(now.ToString("yyyy/M/d"), ComHelper.GetNowShortDate());
        Assert.Equal(now.ToString("yyyy/MM/dd"), ComHelper.GetNowDate_Short());
        foreach (string text in new[] { ComHelper.GetNewDate5(), ComHelper.GetNowLongDate() })
            Assert.InRange(DateTime.ParseExact(text, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture), now.AddSeconds(-2), now.AddSeconds(2));
        Assert.InRange(DateTime.Parse(ComHelper.GetNowTime()), now.AddSeconds(-2), now.AddSeconds(2));
        Assert.InRange(ComHelper.GetNowDate(), now.AddSeconds(-2), now.AddSeconds(2));
    }

    [Fact]
    public void PinyinInitialsComeFromTheGbkCodes()
    {
        // Each Chinese character becomes its upper-case initial, while letters, digits and
        // punctuation pass through, as in a1-JD.
        Assert.Equal("BJKY", ComHelper.GetShoupin("北京烤鸭"));
        Assert.Equal("a1-JD", ComHelper.GetShoupin("a1-鸡蛋"));
        Assert.Equal("", ComHelper.GetShoupin(null));
        Assert.Equal("", ComHelper.GetShoupin(""));
        // GetSpell gives the initial of a single character.
        Assert.Equal("Z", ComHelper.GetSpell("张"));
        // A character past the common table (GB2312 level 2) has no initial.
        Assert.Equal("", ComHelper.GetSpell("亍"));
    }

    [Fact]
    public void Md5GivesTheSixteenMiddleDigits()
    {
        Assert.Equal("7a57a5a743894a0e", ComHelper.MD5("admin"));
    }
}

public class OptionListTests
{
    [Fact]
    public void FixedListsAreFilledAndLookedUp()
    {
        // GetRnisMark turns a label into its code and gives 0 for a label it does not know.
        Assert.Equal(1, ComHelper.GetRnisMark("已检查"));
        Assert.Equal(7, ComHelper.GetRnisMark("无检验计价"));
        Assert.Equal(0, ComHelper.GetRnisMark("未知"));
        var combo = new ComboBox();
        // Init_DllKxx fills the combo box with three fixed items.
        ComHelper.Init_DllKxx(combo);
        Assert.Equal(new object[] { "1控制", "2控制", "3控制" }, combo.Items.Cast<object>().ToArray());

        Assert.Equal("未知", ComHelper.GetWorkArray()[11]);
        Assert.Equal(6, ComHelper.GetCanTypeArray().Length);
        Assert.Equal(new[] { 1, 3, 5 }, ComHelper.GetFuCanNumArray());
        Assert.Equal("第7天", ComHelper.GetWeekArray()[6]);
        Assert.Equal("腰围", ComHelper.GetTzTypeArray()[8]);
        Assert.Equal("(无) ", YysPropertyOperate.GetYysDanWei_Array()[0]);
        Assert.Equal(5, YysPropertyOperate.GetYysTypeName_Array().Length);
        Assert.Equal("中药性质", YysPropertyOperate.GetPartOtherYys_zdNameArray()[5]);
        Assert.Equal(2, ShiliaoPartService.GetSicai_GongnengArray().Length);
        Assert.Equal(7, JkfxService.GetOtherZwxFood_SwFlArray().Length);
        Assert.Equal("猪肝", JkfxService.GetDwxFood_SwFlArray()[1]);
        Assert.Equal("蔬菜制品", JkfxService.GetDanbz_Xg_flNameArray()[4]);

        // Each call returns a new array, so a caller's change stays in its copy.
        string[] mine = YysPropertyOperate.GetYysTypeName_Array();
        mine[0] = "改";
        Assert.Equal("常用", YysPropertyOperate.GetYysTypeName_Array()[0]);
    }

    [Fact]
    public void TheFirstListedNatureOrFlavourInTheTextIsFound()
    {
        // GetSixingOrWuwei returns the array entry found in the text, so 性 in 性平 is passed over
        // and 平 comes back.
        Assert.Equal("温", ShiliaoPartService.GetSixingOrWuwei("温热", ShiliaoPartService.GetSixingArray()));
        // The array order decides: 苦 is listed before 甘.
        Assert.Equal("苦", ShiliaoPartService.GetSixingOrWuwei("味甘微苦", ShiliaoPartService.GetWuweiArray()));
        Assert.Equal("平", ShiliaoPartService.GetSixingOrWuwei("性平", ShiliaoPartService.GetSixingArray()));
    }
}

public class FileHelperTests : IDisposable
{
    /// <summary>
    /// A fresh GUID gives each test instance its own folder, so tests never see one another's
    /// files.
    /// </summary>
    readonly string folder = Path.Combine(Path.GetTempPath(), "filehelper-" + Guid.NewGuid().ToString("N"));

    public FileHelperTests()
    {
        // The sub folder lets AllDelete be shown to leave nested files alone.
        Directory.CreateDirectory(Path.Combine(folder, "sub"));
    }

    public void Dispose()
    {
        // xUnit calls Dispose after each test, and the recursive delete removes anything the test
        // left behind.
        Directory.Delete(folder, true);
    }

    string Write(string name, string text)
    {
        string path = Path.Combine(folder, name);
        File.WriteAllText(path, text);
        return path;
    }

    [Fact]
    public void FilesAreMovedCopiedAndDeleted()
    {
        string a = Write("a.txt", "甲");
        string b = Path.Combine(folder, "b.txt");
        FileHelper.MoveAndReNameFile(a, b);
        Assert.False(FileHelper.IsExist(a));
        Assert.Equal("甲", File.ReadAllText(b));
        string c = Write("c.txt", "丙");
        // Moving onto an existing file throws, and ThrowsAny accepts any IOException subtype.
        Assert.ThrowsAny<IOException>(() => FileHelper.MoveAndReNameFile(c, b));
        // CopyFile replaces the existing target.
        FileHelper.CopyFile(c, b);
        Assert.Equal("丙", File.ReadAllText(b));

        FileHelper.Delete(b);
        Assert.False(FileHelper.IsExist(b));
        // Deleting a file that no longer exists does not throw.
        FileHelper.Delete(b);

        string nested = Write(Path.Combine("sub", "d.txt"), "丁");
        // AllDelete empties the folder's own files but leaves those in sub.
        FileHelper.AllDelete(folder);
        Assert.Empty(Directory.GetFiles(folder));
        Assert.True(FileHelper.IsExist(nested));
    }
}

public class CloneHelperTests
{
    [Fact]
    public void CloneCopiesEveryPublicProperty()
    {
        var food = new Food { Id = 3, Name = "鸡蛋", Type = 1, Weight = "50" };
        // Clone returns a new Food with each property copied; Zuofa, never set, stays null.
        var copy = (Food)CloneHelper.Clone(food);
        Assert.NotSame(food, copy);
        Assert.Equal(new object[] { 3, "鸡蛋", 1, "50", null }, new object[] { copy.Id, copy.Name, copy.Type, copy.Weight, copy.Zuofa });
    }

    [Fact]
    public void PropertiesWithNoSetterAreLeftToTheCopy()
    {
        var copy = (Portion)CloneHelper.Clone(new Portion { Name = "鸡蛋", Grams = 50 });
        // Label has no setter, so it is not copied, yet the copy's Label is right because it is
        // computed from the copied Name and Grams.
        Assert.Equal("鸡蛋50", copy.Label);
    }

    /// <summary>
    /// Test type whose only getter-only property is computed from the other two.
    /// </summary>
    public class Portion
    {
        public string Name { get; set; }
        public int Grams { get; set; }
        public string Label { get { return Name + Grams; } }
    }
}

-- The database that DBHelper opens as data\data.mdb, in SQLite's DDL (the Jet OLE DB stand-in,
-- stubs/OleDb, runs it on SQLite). Each table, column and view that the library's SQL names.

CREATE TABLE ShiWuFlTable (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    BieName TEXT,
    FatherId INTEGER DEFAULT 0,
    Image TEXT,
    IsSys INTEGER DEFAULT 0,
    Name TEXT,
    Sort INTEGER DEFAULT 0,
    Type INTEGER DEFAULT 0
);

CREATE TABLE food (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    AddTime TEXT,
    BieName TEXT,
    BqImage TEXT,
    Fid INTEGER DEFAULT 0,
    Gongxiao TEXT,
    Image TEXT,
    IsOther INTEGER DEFAULT 0,
    IsShouchang INTEGER DEFAULT 0,
    IsSys INTEGER DEFAULT 0,
    JkTip TEXT,
    Kouwei TEXT,
    Leibie TEXT,
    Name TEXT,
    PutOutId INTEGER DEFAULT 0,
    Shoupin TEXT,
    ShState INTEGER DEFAULT 0,
    Sid INTEGER DEFAULT 0,
    SlImage TEXT,
    SyEffct TEXT,
    SyRenqun TEXT,
    Tiaoliao TEXT,
    Type INTEGER DEFAULT 0,
    Weight TEXT,
    XxJieshao TEXT,
    Fuliao TEXT,
    YyValue TEXT,
    Zhuliao TEXT,
    Zuofa TEXT
);

-- Food_Other holds the other platform's foods, in the same columns as food.
CREATE TABLE Food_Other (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    AddTime TEXT,
    BieName TEXT,
    BqImage TEXT,
    Fid INTEGER DEFAULT 0,
    Gongxiao TEXT,
    Image TEXT,
    IsOther INTEGER DEFAULT 0,
    IsShouchang INTEGER DEFAULT 0,
    IsSys INTEGER DEFAULT 0,
    JkTip TEXT,
    Kouwei TEXT,
    Leibie TEXT,
    Name TEXT,
    PutOutId INTEGER DEFAULT 0,
    Shoupin TEXT,
    ShState INTEGER DEFAULT 0,
    Sid INTEGER DEFAULT 0,
    SlImage TEXT,
    SyEffct TEXT,
    SyRenqun TEXT,
    Tiaoliao TEXT,
    Type INTEGER DEFAULT 0,
    Weight TEXT,
    XxJieshao TEXT,
    Fuliao TEXT,
    YyValue TEXT,
    Zhuliao TEXT,
    Zuofa TEXT
);

-- Which nutrients (yysId) a food has; the food list keeps the foods with nutrient 1.
CREATE TABLE yyszd (
    foodId INTEGER,
    yysId INTEGER,
    yysName TEXT
);

-- Rows that hang on an other-platform food, and the uses of one.
CREATE TABLE Food_Help (
    FoodId INTEGER
);

CREATE TABLE Food_Relation (
    FoodId INTEGER
);

-- A food's nutrient values, one column per nutrient field name (YysProperty.ZdName): Food0 for
-- the foods of the food table (IsOther 0), Food1 for the other platform's (IsOther 1), and
-- foodCaiYao0 / foodCaiYao1 for the dishes whose values are summed from their ingredients.
CREATE TABLE Food0 (
    foodId INTEGER,
    Z_Heat DOUBLE,
    Z_Protein DOUBLE,
    Z_Fat DOUBLE,
    Z_Carbohydrate DOUBLE
);

CREATE TABLE Food1 (
    foodId INTEGER,
    Z_Heat DOUBLE,
    Z_Protein DOUBLE,
    Z_Fat DOUBLE,
    Z_Carbohydrate DOUBLE
);

CREATE TABLE foodCaiYao0 (
    foodId INTEGER,
    Z_Heat DOUBLE,
    Z_Protein DOUBLE,
    Z_Fat DOUBLE,
    Z_Carbohydrate DOUBLE
);

CREATE TABLE foodCaiYao1 (
    foodId INTEGER,
    Z_Heat DOUBLE,
    Z_Protein DOUBLE,
    Z_Fat DOUBLE,
    Z_Carbohydrate DOUBLE
);

-- Medicine categories (the names of herb, health product and medicinal diet categories).
CREATE TABLE MedicineClass (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    父类ID INTEGER DEFAULT 0,
    是否系统带入 INTEGER DEFAULT 0,
    名称 TEXT,
    类型 INTEGER DEFAULT 0
);

CREATE TABLE Ch_yaocai (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    AddTime TEXT,
    BieName TEXT,
    Fid INTEGER DEFAULT 0,
    Gn_zz TEXT,
    Gongneng TEXT,
    Image TEXT,
    IsShouchang INTEGER DEFAULT 0,
    IsSys INTEGER DEFAULT 0,
    Name TEXT,
    Notice TEXT,
    Property TEXT,
    Shoupin TEXT,
    Sid INTEGER DEFAULT 0,
    Sixing TEXT,
    Type INTEGER DEFAULT 0,
    Wuwei TEXT,
    Xwgj TEXT,
    Yongfa TEXT
);

-- The herb list reads the herbs as Ch_Yaocai1.
CREATE VIEW Ch_Yaocai1 AS SELECT * FROM Ch_yaocai;

CREATE TABLE Ch_chufang (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    AddTime TEXT,
    BieName TEXT,
    Fid INTEGER DEFAULT 0,
    Image TEXT,
    IsShouchang INTEGER DEFAULT 0,
    IsSys INTEGER DEFAULT 0,
    Jy_Sw TEXT,
    Name TEXT,
    Shoupin TEXT,
    Sid INTEGER DEFAULT 0,
    Sl_fangan TEXT,
    Sl_yuanze TEXT,
    Sy_Sw TEXT,
    Sym_desc TEXT,
    Symptom TEXT,
    Type INTEGER DEFAULT 0
);

CREATE TABLE ChufangClass (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    FatherId INTEGER DEFAULT 0,
    IsSys INTEGER DEFAULT 0,
    Name TEXT,
    Type INTEGER DEFAULT 0
);

CREATE TABLE baojian_sw (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    AddTime TEXT,
    BieName TEXT,
    Bjgl TEXT,
    Cpjs TEXT,
    Cptd TEXT,
    Fid INTEGER DEFAULT 0,
    Guige TEXT,
    Image TEXT,
    IsShouchang INTEGER DEFAULT 0,
    IsSys INTEGER DEFAULT 0,
    Name TEXT,
    Notice TEXT,
    Pfzc TEXT,
    Pro_area TEXT,
    Pzwh TEXT,
    Saveff TEXT,
    Sbdw TEXT,
    Shoupin TEXT,
    Sid INTEGER DEFAULT 0,
    Syff TEXT,
    SyPerson TEXT,
    Type INTEGER DEFAULT 0,
    Weight DOUBLE DEFAULT 0
);

-- The health product list: FirstFl and SecondFl are MedicineClass ids.
CREATE VIEW vi_baojian_sw AS
    SELECT Id, IsSys, Name, Shoupin, Fid AS FirstFl, Sid AS SecondFl FROM baojian_sw;

CREATE TABLE tbYaoshan (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    AddTime TEXT,
    Fid INTEGER DEFAULT 0,
    Fuliao TEXT,
    Image TEXT,
    IsShouchang INTEGER DEFAULT 0,
    IsSys INTEGER DEFAULT 0,
    JkTip TEXT,
    Kouwei TEXT,
    Name TEXT,
    Shoupin TEXT,
    Sid INTEGER DEFAULT 0,
    SyEffct TEXT,
    Tiaoliao TEXT,
    Type INTEGER DEFAULT 0,
    Weight TEXT,
    XxJieshao TEXT,
    Zhuliao TEXT,
    Zuofa TEXT
);

-- Natures (四性) and flavours (五味).
CREATE TABLE SixingTable (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    Gongxiao TEXT,
    Name TEXT,
    Type TEXT
);

CREATE TABLE Wuwei (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    DbYaocai TEXT,
    Dyqiguan TEXT,
    Gongxiao TEXT,
    Name TEXT,
    Notice TEXT
);

-- Recipes; 本库 marks the recipes of the program's own library, which are kept when unused.
CREATE TABLE Shipu (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    AddTime TEXT,
    DayNum INTEGER DEFAULT 0,
    DayType INTEGER DEFAULT 0,
    DoType INTEGER DEFAULT 0,
    Fid INTEGER DEFAULT 0,
    Name TEXT,
    PersonNum INTEGER DEFAULT 0,
    PutoutId INTEGER DEFAULT 0,
    QishiTime TEXT,
    Sid INTEGER DEFAULT 0,
    SpHeat DOUBLE DEFAULT 0,
    UserId INTEGER DEFAULT 0,
    WeightDw TEXT,
    本库 INTEGER DEFAULT 0
);

-- Recipe categories, and the recipes that users' meal plans use.
CREATE TABLE spfl (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    name TEXT
);

CREATE TABLE ShipuAuto (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    UserShipuId INTEGER
);

-- The recipe lists: ptName is the name of the recipe's PutoutId in spfl; doTypeName and
-- sanfaName are its two category ids (Fid, Sid), whose spfl names the list joins; a 0 id
-- (no category set) gives none.
CREATE VIEW vi_shipu AS
    SELECT s.*, p.name AS ptName, NULLIF(s.Fid, 0) AS doTypeName, NULLIF(s.Sid, 0) AS sanfaName
    FROM Shipu s LEFT JOIN spfl p ON p.id = s.PutoutId;

CREATE TABLE shipu_info (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    can_id INTEGER DEFAULT 0,
    day_id INTEGER DEFAULT 0,
    Shipu_id INTEGER DEFAULT 0,
    sw_id INTEGER DEFAULT 0,
    sw_name TEXT,
    sw_weight INTEGER DEFAULT 0,
    sw_type_id INTEGER DEFAULT 0,
    Yl_list TEXT
);

CREATE TABLE ShipuClass (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    父类ID INTEGER DEFAULT 0,
    是否系统带入 INTEGER DEFAULT 0,
    名称 TEXT
);

-- Users; Yxfs 0 or 1 is a listed user, and a new user (AddUserInfo writes no Yxfs) is listed.
CREATE TABLE T_UserInfo (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    Address TEXT,
    Age INTEGER DEFAULT 0,
    BirthDay TEXT,
    Email TEXT,
    FromPlace TEXT,
    GzDw TEXT,
    IsYer TEXT,
    Jianfei TEXT,
    Jibing TEXT,
    Name TEXT,
    Phone TEXT,
    Photo TEXT,
    Qq TEXT,
    Region TEXT,
    Sex TEXT,
    SfzCard TEXT,
    Shengao INTEGER DEFAULT 0,
    Shoupin TEXT,
    Tizhong INTEGER DEFAULT 0,
    Work TEXT,
    WorkHard TEXT,
    Xwei INTEGER DEFAULT 0,
    Yunqi TEXT,
    Yxfs INTEGER DEFAULT 0
);

-- Users' self-assessments, and the assessed person of each user.
CREATE TABLE UserZiceInfo (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    BMI TEXT,
    BzTz TEXT,
    Jcdxl TEXT,
    Lxtdfw TEXT,
    PcPerson TEXT,
    Tixing TEXT,
    UserId INTEGER DEFAULT 0,
    Vervack TEXT,
    VervackRes TEXT,
    Ydxl TEXT
);

CREATE TABLE PingCePerson (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    UserId INTEGER
);

-- A user's energy ratios of breakfast, lunch and dinner.
CREATE TABLE platform_rebi (
    rebi_id INTEGER PRIMARY KEY AUTOINCREMENT,
    userid INTEGER,
    rebi_zc DOUBLE,
    rebi_wc DOUBLE,
    rebi_wanc DOUBLE
);

-- Nutrients: ZdName is the nutrient's column in the Food tables, DwName its unit.
CREATE TABLE YysProperty (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    DwName TEXT,
    IsLimitUse INTEGER DEFAULT 0,
    IsSys INTEGER DEFAULT 0,
    Name TEXT,
    TypeId INTEGER DEFAULT 0,
    ZdName TEXT
);

CREATE TABLE Yys_OtherName (
    YzdName TEXT,
    OtherName TEXT
);

-- RNI sets: a fixed heat, or a heat per kg of weight (Jdnl_gs_value) capped at Jdnl_wz.
CREATE TABLE RNIS_RnisInfo (
    RnisInfoId INTEGER PRIMARY KEY AUTOINCREMENT,
    Personcategory TEXT,
    InitTime TEXT,
    heat DOUBLE,
    Jdnl_gs_people TEXT,
    Jdnl_gs_value DOUBLE,
    Jdnl_wz DOUBLE
);

CREATE VIEW VW_RNISINFO AS
    SELECT RnisInfoId AS RNISInfoId, Personcategory, InitTime FROM RNIS_RnisInfo;

-- An RNI set's values. The first six columns describe the row; each later column holds one
-- nutrient, named by its ZdName, with a mark for late pregnancy or the activity level after it.
CREATE TABLE Rnis_RnisInfo_Detail (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    Rnis_RnisInfoId INTEGER,
    Personcategory TEXT,
    Sex TEXT,
    Age INTEGER,
    LdLevel TEXT,
    heat DOUBLE,
    Carbohydrate DOUBLE,
    Protein_zongliang DOUBLE,
    Far_zongliang DOUBLE,
    Calcium DOUBLE,
    Iron DOUBLE,
    Vpoint_view DOUBLE,
    Vita_view DOUBLE,
    Vitc_view DOUBLE,
    heat未综合活动水平 DOUBLE,
    heat未综合活动水平为中 DOUBLE,
    Protein_zongliang性别为女孕晚期 DOUBLE
);

-- The RNI set of each diner (department) name.
CREATE TABLE OfficeUser (
    DepartmentName TEXT,
    Rnis_RnisInfoId INTEGER
);

CREATE VIEW VW_OfficeUser AS
    SELECT DepartmentName, Rnis_RnisInfoId FROM OfficeUser;

-- Standard weight ranges ("min-max" kg) of children by age group.
CREATE TABLE Body_Weight (
    ageGroup TEXT,
    boy TEXT,
    girl TEXT
);

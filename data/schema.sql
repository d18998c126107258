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
-- the foods of the food table (IsOther 0).
CREATE TABLE Food0 (
    foodId INTEGER,
    Z_Heat REAL
);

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

/*
 * Reads and writes rows of the food table through DBHelper, mapping each row to and from a Food
 * object. Inserts, updates and deletes build parameterized statements, and some of them can be
 * routed through the helper's "_Other" methods instead of its default ones. Full-row reads go
 * through fix, which turns the current reader row into a new Food. Smaller lookups fetch a single
 * column as a scalar by id or name. GetFoodInfosList builds a where clause from keyword and
 * category filters, counts and pages a join of food with yyszd, and can narrow the page to foods
 * that have a chosen yyszd entry. Favourites are paged in memory, and GetDelFoodSqlList only
 * collects delete statements for a caller to run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.OleDb;
using SolsaBex;
using MelmeliaModel;
using MelmeliaModel.JustNeed;

namespace CylaTra
{
    /// <summary>
    /// 食物业务操作类
    /// </summary>
    public static class FoodService
    {
        #region 增删改
        /// <summary>
        /// 添加一种食物
        /// </summary>
        /// <param name="food">食物</param>
        public static void AddFood(Food food)
        {
            // Delegates with IsDoOther false, so the insert goes through DBHelper.ExecuteCommand.
            AddFood(food, false);
        }


        // 添加一种食物
        public static void AddFood(Food food, bool IsDoOther)
        {
            // The placeholders appear in the same order as the column list. The parameter array
            // below must keep that order, because OLE DB binds parameters by position, not by
            // name.
            string strSql = "insert into food (AddTime,BieName,BqImage,Fid,Gongxiao, "
               + "Image,IsOther,IsShouchang,IsSys,JkTip, "
               + "Kouwei,Leibie,Name,PutOutId,Shoupin, "
               + "ShState,Sid,SlImage,SyEffct,SyRenqun, "
               + "Tiaoliao,Type,Weight,XxJieshao,Fuliao, "
               + "YyValue,Zhuliao,Zuofa) values (@AddTime,@BieName,@BqImage,@Fid,@Gongxiao,@Image,@IsOther,@IsShouchang,@IsSys,@JkTip,@Kouwei,@Leibie,@Name,@PutOutId,@Shoupin,@ShState,@Sid,@SlImage,@SyEffct,@SyRenqun,@Tiaoliao,@Type,@Weight,@XxJieshao,@Fuliao,@YyValue,@Zhuliao,@Zuofa)";
            try
            {
                // Forces IsOther to 0 on the caller's object before the parameters are built. As a
                // result, every row inserted here stores IsOther 0 whatever value was passed in.
                food.IsOther = 0;
                OleDbParameter[] param = 
                { 
                    new OleDbParameter("@AddTime",food.AddTime),
                    new OleDbParameter("@BieName",food.BieName),
                    new OleDbParameter("@BqImage",food.BqImage),
                    new OleDbParameter("@Fid",food.Fid),
                    new OleDbParameter("@Gongxiao",food.Gongxiao),
                    new OleDbParameter("@Image",food.Image),
                    new OleDbParameter("@IsOther",food.IsOther),
                    new OleDbParameter("@IsShouchang",food.IsShouchang),
                    new OleDbParameter("@IsSys",food.IsSys),
                    new OleDbParameter("@JkTip",food.JkTip),
                    new OleDbParameter("@Kouwei",food.Kouwei),
                    new OleDbParameter("@Leibie",food.Leibie),
                    new OleDbParameter("@Name",food.Name),
                    new OleDbParameter("@PutOutId",food.PutOutId),
                    new OleDbParameter("@Shoupin",food.Shoupin),
                    new OleDbParameter("@ShState",food.ShState),
                    new OleDbParameter("@Sid",food.Sid),
                    new OleDbParameter("@SlImage",food.SlImage),
                    new OleDbParameter("@SyEffct",food.SyEffct),
                    new OleDbParameter("@SyRenqun",food.SyRenqun),
                    new OleDbParameter("@Tiaoliao",food.Tiaoliao),
                    new OleDbParameter("@Type",food.Type),
                    new OleDbParameter("@Weight",food.Weight),
                    new OleDbParameter("@XxJieshao",food.XxJieshao),
                    new OleDbParameter("@Fuliao",food.Fuliao),
                    new OleDbParameter("@YyValue",food.YyValue),
                    new OleDbParameter("@Zhuliao",food.Zhuliao),
                    new OleDbParameter("@Zuofa",food.Zuofa)
                };
                // The choice only changes which DBHelper method runs the statement. The SQL text
                // and the parameter array are the same in both branches.
                if (IsDoOther)
                {
                    DBHelper.Execute_Other(strSql, CommandType.Text, param);
                }
                else
                {
                    DBHelper.ExecuteCommand(strSql, param);
                }

            }
            catch (Exception ex)
            {
                // The message is written to the console, then the exception is rethrown so the
                // caller still sees the failure.
                Console.WriteLine(ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// 删除一种食物
        /// </summary>
        /// <param name="food">食物</param>
        public static void DeleteFood(Food food)
        {
            // Only the Id of the passed Food is used; none of its other fields affect which row is
            // deleted.
            DeleteFoodById(food.Id);
        }

        /// <summary>
        /// 根据id删除一种食物
        /// </summary>
        /// <param name="id">食物id</param>
        public static void DeleteFoodById(int id)
        {
            // Deletes at most the rows whose id matches. An id with no row simply affects nothing.
            string strSql = "delete from food where id = @id";
            try
            {
                OleDbParameter[] param = 
                {
                    new OleDbParameter("@id",id)
                };
                DBHelper.ExecuteCommand(strSql, param);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// 修改食物
        /// </summary>
        /// <param name="model">食物</param>
        public static void ModifyFood(Food model)
        {
            // Every column except Id is overwritten from the model. A model built with only a few
            // fields set will therefore blank or reset the others in the stored row.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update food set ");
            strSql.Append("Name=@Name,");
            strSql.Append("BieName=@BieName,");
            strSql.Append("Fid=@Fid,");
            strSql.Append("Sid=@Sid,");
            strSql.Append("IsOther=@IsOther,");
            strSql.Append("Gongxiao=@Gongxiao,");
            strSql.Append("PutOutId=@PutOutId,");
            strSql.Append("Type=@Type,");
            strSql.Append("BqImage=@BqImage,");
            strSql.Append("Image=@Image,");
            strSql.Append("SlImage=@SlImage,");
            strSql.Append("XxJieshao=@XxJieshao,");
            strSql.Append("YyValue=@YyValue,");
            strSql.Append("SyEffct=@SyEffct,");
            strSql.Append("SyRenqun=@SyRenqun,");
            strSql.Append("Weight=@Weight,");
            strSql.Append("Fuliao=@Fuliao,");
            strSql.Append("Zhuliao=@Zhuliao,");
            strSql.Append("Tiaoliao=@Tiaoliao,");
            strSql.Append("Leibie=@Leibie,");
            strSql.Append("Kouwei=@Kouwei,");
            strSql.Append("JkTip=@JkTip,");
            strSql.Append("Zuofa=@Zuofa,");
            strSql.Append("ShState=@ShState,");
            strSql.Append("IsSys=@IsSys,");
            strSql.Append("IsShouchang=@IsShouchang,");
            strSql.Append("AddTime=@AddTime,");
            strSql.Append("Shoupin=@Shoupin");
            // The where clause uses @Id last, so @Id must also be the last entry of the parameter
            // array for positional binding to line up.
            strSql.Append(" where Id=@Id");
            try
            {
                OleDbParameter[] param = 
                {
                    new OleDbParameter("@Name",model.Name),
                    new OleDbParameter("@BieName",model.BieName),
                    new OleDbParameter("@Fid",model.Fid),
                    new OleDbParameter("@Sid",model.Sid),
                    new OleDbParameter("@IsOther",model.IsOther),
                    new OleDbParameter("@Gongxiao",model.Gongxiao),
                    new OleDbParameter("@PutOutId",model.PutOutId),
                    new OleDbParameter("@Type",model.Type),
                    new OleDbParameter("@BqImage",model.BqImage),
                    new OleDbParameter("@Image",model.Image),
                    new OleDbParameter("@SlImage",model.SlImage),
                    new OleDbParameter("@XxJieshao",model.XxJieshao),
                    new OleDbParameter("@YyValue",model.YyValue),
                    new OleDbParameter("@SyEffct",model.SyEffct),
                    new OleDbParameter("@SyRenqun",model.SyRenqun),
                    new OleDbParameter("@Weight",model.Weight),
                    new OleDbParameter("@Fuliao",model.Fuliao),
                    new OleDbParameter("@Zhuliao",model.Zhuliao),
                    new OleDbParameter("@Tiaoliao",model.Tiaoliao),
                    new OleDbParameter("@Leibie",model.Leibie),
                    new OleDbParameter("@Kouwei",model.Kouwei),
                    new OleDbParameter("@JkTip",model.JkTip),
                    new OleDbParameter("@Zuofa",model.Zuofa),
                    new OleDbParameter("@ShState",model.ShState),
                    new OleDbParameter("@IsSys",model.IsSys),
                    new OleDbParameter("@IsShouchang",model.IsShouchang),
                    new OleDbParameter("@AddTime",model.AddTime),
                    new OleDbParameter("@Shoupin",model.Shoupin),
                    new OleDbParameter("@Id",model.Id)
                };
                // Unlike AddFood, updates always go through Execute_Other; there is no flag to
                // choose ExecuteCommand.
                DBHelper.Execute_Other(strSql.ToString(), CommandType.Text, param);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                throw ex;
            }
        }
        #endregion

        #region 查询
        /// <summary>
        /// 查询所有食物
        /// </summary>
        /// <returns>食物列表</returns>
        public static IList<Food> GetAllFoods()
        {
            // Returns every row mapped by fix. An empty table gives an empty list, not null.
            string strSql = "select * from food";
            return GetFoodsBySql(strSql);
        }

        /// <summary>
        /// 通过id查询食物
        /// </summary>
        /// <param name="id">查询的食物标识</param>
        /// <returns>食物</returns>
        public static Food GetFoodById(int id)
        {
            string safeSql = "select * from food where id=@id";
            OleDbDataReader reader = null;
            try
            {
                OleDbParameter[] param = 
                {
                    new OleDbParameter("@id",id)
                };
                // The using block disposes the reader on every path, including the early returns
                // inside it.
                using (reader = DBHelper.GetReader(safeSql, param))
                {
                    // Only the first matching row is read. Since id is used as the key, at most
                    // one row is expected.
                    if (reader.Read())
                    {
                        Food food = null;
                        // The null passed in is ignored, because fix always creates its own Food.
                        food = fix(reader, food);
                        return food;
                    }
                    else
                    {
                        return null;
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Same lookup as GetFoodById, but through GetReader_Other2 with an explicit command type.
        /// The reader is released in the finally block by DBHelper.CloseReader instead of a using
        /// block.
        /// </summary>
        public static Food GetFoodById_Other(int id)
        {
            string safeSql = "select * from food where id=@id";
            OleDbDataReader reader = null;
            try
            {
                OleDbParameter[] param = 
                {
                    new OleDbParameter("@id",id)
                };
                reader = DBHelper.GetReader_Other2(safeSql, CommandType.Text, param);
                if (reader.Read())
                {
                    Food food = null;
                    food = fix(reader, food);
                    return food;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Runs after either return, so the reader is closed whether a row was found or
                // not.
                DBHelper.CloseReader(reader);
            }
        }

        /// <summary>
        /// 执行安全的SQL语句
        /// </summary>
        /// <param name="safeSql"></param>
        /// <returns></returns>
        public static IList<Food> GetFoodsBySql(string safeSql)
        {
            // The list starts empty, so a query with no rows returns an empty list.
            List<Food> foodList = new List<Food>();
            Food food = null;
            try
            {
                // The text is run as given, with no parameters. Any values in it must already be
                // part of the string.
                using (OleDbDataReader r = DBHelper.GetReader(safeSql))
                {
                    while (r.Read())
                    {
                        // fix returns a new Food on each call, so every list entry is a separate
                        // object even though one variable is reused.
                        food = fix(r, food);
                        foodList.Add(food);
                    }
                    return foodList;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// 统一放置取记录的代码：方便维护
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="food"></param>
        /// <returns></returns>
        static Food fix(OleDbDataReader reader, Food food)
        {
            // The incoming food argument is replaced immediately; only the returned object carries
            // the row.
            food = new Food();
            // Columns are looked up by name, so the column order of a "select *" does not matter.
            // Convert.ToString turns a DBNull field into an empty string, while the
            // Convert.ToInt32 fields below throw InvalidCastException on DBNull.
            food.BieName = Convert.ToString(reader["bieName"]);
            food.BqImage = Convert.ToString(reader["bqImage"]);
            food.Fid = Convert.ToString(reader["fid"]);
            food.Gongxiao = Convert.ToString(reader["gongxiao"]);
            food.IsOther = Convert.ToInt32(reader["isOther"]);
            food.Id = Convert.ToInt32(reader["id"]);
            food.Image = Convert.ToString(reader["image"]);
            food.JkTip = Convert.ToString(reader["jkTip"]);
            food.Kouwei = Convert.ToString(reader["kouwei"]);
            food.Leibie = Convert.ToString(reader["leibie"]);
            food.Name = Convert.ToString(reader["name"]);
            food.PutOutId = Convert.ToInt32(reader["putOutId"]);
            food.Shoupin = Convert.ToString(reader["shoupin"]);
            food.ShState = Convert.ToInt32(reader["shState"]);
            food.Sid = Convert.ToString(reader["sid"]);
            food.SlImage = Convert.ToString(reader["slImage"]);
            food.SyEffct = Convert.ToString(reader["syEffct"]);
            food.SyRenqun = Convert.ToString(reader["syRenqun"]);
            food.Tiaoliao = Convert.ToString(reader["tiaoliao"]);
            food.Type = Convert.ToInt32(reader["type"]);
            food.Weight = Convert.ToString(reader["weight"]);
            food.XxJieshao = Convert.ToString(reader["xxJieshao"]);
            food.Fuliao = Convert.ToString(reader["fuliao"]);
            food.YyValue = Convert.ToString(reader["yyValue"]);
            food.Zhuliao = Convert.ToString(reader["zhuliao"]);
            food.Zuofa = Convert.ToString(reader["zuofa"]);
            food.IsSys = Convert.ToInt32(reader["isSys"]);
            food.IsShouchang = Convert.ToInt32(reader["isShouchang"]);
            food.AddTime = Convert.ToString(reader["addTime"]);
            return food;
        }
        #endregion

        /// <summary>
        /// 通过食物id查询对应的食物名称
        /// </summary>
        /// <param name="foodId">食物id</param>
        /// <returns>食物名称</returns>
        public static string GetFood_NameByFoodId(string foodId)
        {
            // The id text is converted by StringHelper.StringToInt and written into the SQL as a
            // number, so no parameter is needed.
            string strSql = "select name from food where id=" + StringHelper.StringToInt(foodId);
            object objName = DBHelper.ExecuteScalar_Object_Other(strSql, CommandType.Text);
            if (objName != null)
            {
                // The as-cast gives null, not an empty string, when the helper returns a
                // non-string object such as DBNull.
                return objName as string;
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// 查询食物id
        /// </summary>
        /// <param name="foodName">食物名称</param>
        /// <returns>食物id</returns>
        public static int GetFoodIdByFoodName(string foodName)
        {
            // When several foods share a name, the scalar is the id of the first row the database
            // returns.
            string strSql = "select id FROM food where name=@name";
            return DBHelper.ExecuteScalar_Int_Other(strSql, CommandType.Text, new OleDbParameter[] { new OleDbParameter("@name", foodName) });
        }

        /// <summary>
        /// 查询食物id
        /// </summary>
        /// <param name="foodName">食物名称</param>
        /// <returns>食物id</returns>
        public static int GetFoodIdByFoodName_AddTime(string foodName, string addTime)
        {
            // Adding AddTime picks one row out of several with the same name. The parameter order
            // name then addTime matches the placeholder order.
            string strSql = "select id from food where name=@name and AddTime=@addTime";
            OleDbParameter[] param = 
            {
                new OleDbParameter("@name",foodName),
                new OleDbParameter("@addTime",addTime)
            };
            return DBHelper.ExecuteScalar_Int_Other(strSql, CommandType.Text, param);
        }

        /// <summary>
        /// 通过食物名称查询食物的id、种类
        /// </summary>
        /// <param name="foodName">食物名称</param>
        /// <param name="food">食物对象</param>
        /// <returns>食物</returns>
        public static Food GetFoodId_TypeByFoodName(string foodName, Food food)
        {
            // The caller supplies the Food to fill. Without one there is nothing to populate, so
            // null is returned before any query runs.
            if (food == null)
            {
                return null;
            }
            // A scalar is the first column of the first row, so the query joins id and type into
            // one "id|type" text for the split below.
            string strSql = "select id & '|' & type from food where name=@name";
            try
            {
                object objFoodInfo = DBHelper.ExecuteScalar_Object_Other(strSql, CommandType.Text, new OleDbParameter[] { new OleDbParameter("@name", foodName) });
                if (objFoodInfo == null)
                {
                    return null;
                }
                string strFoodInfo = objFoodInfo.ToString();
                // For example, "12|0" splits into ["12", "0"], giving Id 12 and Type 0.
                string[] arrFoodInfo = strFoodInfo.Split('|');
                // Fewer than two parts means the text had no separator, so no id/type pair can be
                // read.
                if (arrFoodInfo.Length < 2)
                {
                    return null;
                }
                // Only Id and Type are changed; every other field of the passed Food keeps its
                // value.
                food.Id = StringHelper.StringToInt(arrFoodInfo[0]);
                food.Type = StringHelper.StringToInt(arrFoodInfo[1]);
                return food;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }



        /// <summary>
        /// 通过食物的Id查询对应的原料
        /// </summary>
        /// <param name="foodid">食物Id</param>
        /// <returns>原料字符串</returns>
        public static string GetFood_yuanliaoStrByFoodId(string foodid)
        {
            // Reads the yyValue column through DBHelper.ExecuteScalar1, not the _Other scalar
            // helper used by the neighbouring lookups.
            string strSql = "select yyValue from food where id=" + StringHelper.StringToInt(foodid);
            object yuanLiaostr = DBHelper.ExecuteScalar1(strSql, CommandType.Text);
            if (yuanLiaostr != null)
            {
                // As with the name lookup, a non-string scalar such as DBNull becomes null here
                // rather than an empty string.
                return yuanLiaostr as string;
            }
            else
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// 修改食物的收藏状态
        /// </summary>
        /// <param name="foodId">食物id</param>
        /// <param name="state">收藏状态</param>
        public static void UpdateFood_ShouchangState(string foodId, int state)
        {
            // Both values are formatted into the text. For example, state 1 with foodId converted
            // to 7 gives "update food set isShouchang=1 where id=7".
            string strSql = string.Format("update food set isShouchang={0} where id={1}", state, StringHelper.StringToInt(foodId));
            DBHelper.Execute(strSql);
        }

        /// <summary>
        /// 通过食物id查询对应食物重量
        /// </summary>
        /// <param name="foodId">食物id</param>
        /// <returns>食物重量</returns>
        public static string GetFood_weightByFoodId(string foodId)
        {
            string strSql = "select weight from food where id=" + StringHelper.StringToInt(foodId);
            object objWeight = DBHelper.ExecuteScalar_Object_Other(strSql, CommandType.Text);
            if (objWeight != null)
            {
                // ToString is used instead of an as-cast, so a DBNull scalar comes back as an
                // empty string.
                return objWeight.ToString();
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// 通过食物id查询对应食物介绍
        /// </summary>
        /// <param name="foodId">食物id</param>
        /// <returns>食物介绍</returns>
        public static string GetFood_xxJieshaoByFoodId(string foodId)
        {
            string strSql = "select xxJieshao from food where id=" + StringHelper.StringToInt(foodId);
            object objXxJieshao = DBHelper.ExecuteScalar_Object_Other(strSql, CommandType.Text);
            if (objXxJieshao != null)
            {
                // ToString means a DBNull introduction also comes back as an empty string, the
                // same as a missing row.
                return objXxJieshao.ToString();
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// 通过食物名称查询食物id
        /// </summary>
        /// <param name="name">食物名称</param>
        /// <param name="type">食物分类</param>
        /// <param name="isOther">是否有其它平台数据</param>
        /// <returns>食物id</returns>
        public static int GetIdByFoodName(string name, int type, bool isOther)
        {
            // The name is passed through ComHelper.FunStr before it is bound, so the lookup uses
            // the processed text.
            name = ComHelper.FunStr(name);
            string sql = "select id from food where name=@name";
            // A type of -1 means no type filter. For example, type 0 produces "select id from food
            // where name=@name and type=0".
            if (type != -1 && type.ToString() != "")
            {
                sql += " and type=" + type;
            }
            // isOther false runs DBHelper.GetScalar; isOther true runs ExecuteScalar_Int_Other
            // with CommandType.Text. Both use the same SQL and parameter.
            if (!isOther)
            {
                return DBHelper.GetScalar(sql, new OleDbParameter("@name", name));
            }
            else
            {
                return DBHelper.ExecuteScalar_Int_Other(sql, CommandType.Text, new OleDbParameter("@name", name));
            }
        }

        /// <summary>
        /// 通过指定条件筛选符合的列表
        /// </summary>
        /// <param name="key">关键字</param>
        /// <param name="type">食物类型</param>
        /// <param name="fid">食物父分类</param>
        /// <param name="sid">食物子分类</param>
        /// <param name="pageSize">每页记录数</param>
        /// <param name="currentPage">当前页数</param>
        /// <param name="xxCount">总记录数</param>
        /// <param name="pageCount">总页数</param>
        /// <returns></returns>
        public static IList<FoodInfo> GetFoodInfosList(string key, int type, int fid, int sid, string yysZdName, int pageSize, int currentPage, ref int xxCount, ref int pageCount)
        {
            List<FoodInfo> foodInfosList = new List<FoodInfo>();
            // Both ref outputs are reset first, so they read 0 if a later step throws before
            // assigning them.
            xxCount = 0;
            pageCount = 0;
            //是否有筛选出要的营养素
            bool IsHaveYysSk = false;
            Dictionary<int, FoodInfo> dictZdInfos = null;
            // A non-empty yysZdName switches on a second filtering pass. Page rows are then
            // collected in dictZdInfos keyed by id instead of going straight into the result list.
            if (!string.IsNullOrEmpty(yysZdName))
            {
                dictZdInfos = new Dictionary<int, FoodInfo>();
                IsHaveYysSk = true;
            }
            // Caches category names for the length of this one call, so each distinct fId or sId
            // is resolved at most once per page.
            Dictionary<string, string> dictFlName = new Dictionary<string, string>();
            string pageIdLimit = string.Empty;
            string flName = string.Empty;
            string flName2 = string.Empty;
            // The left join is restricted to yysId=1 by the where clause, so only foods that have
            // a yyszd row with yysId 1 are listed. The paging helper takes the tables, the fields
            // and a where text without "where" apart.
            string strSql = "food f left join yyszd z1 on f.id=z1.foodId";
            string where = " z1.yysId=1";

            // The keyword is processed by ComHelper.FunStr before the empty check. Text that
            // becomes empty after processing adds no Name/Shoupin condition.
            key = ComHelper.FunStr(key);
            if (!string.IsNullOrEmpty(key))
            {
                where = where + " and " + ComHelper.GetLikeNameWhere(key, "Name", "Shoupin");
            }
            // fid takes precedence over sid, and either one replaces the type filter. For example,
            // fid 3 with sid 5 adds only " and FID=3". Both zero with type 0 adds " and Type =0",
            // and type -1 adds nothing.
            if (fid > 0 || sid > 0)
            {
                where += fid > 0 ? " and FID=" + fid + "" : " and SID=" + sid + "";
            }
            else
            {
                where += type != -1 ? " and Type =" + type : "";
            }
            //传入字符串必须包含ID和IS_Sys两个字段
            //分页参数：pagSize:页面记录数:20 currentPage:当前页数:0 pageCount:总页数:0 xxCounts:总记录数:0 count:操作总数
            OleDbDataReader reader = null;
            try
            {
                // The connection is opened once for the count and the page query. The finally
                // block closes it.
                DBHelper.OpenCon();
                // The count uses the same join and where text as the page query. xxCount and
                // pageCount therefore describe the page query's rows, before any yysZdName
                // filtering.
                xxCount = GetFoodInfosListCount(where);
                pageCount = FenyeHelper.GetPageCount(xxCount, pageSize);
                FoodInfo foodInfo = null;
                // Pages by the "id" key with the given page size and page number. Along with the
                // where text, the paging helper receives the count and page total computed just
                // above.
                reader = FenyeHelper.PageView_Reader_Other2(strSql, "f.*,z1.yysName Z_Heat", "id", where, "", false, pageSize, currentPage, pageCount, xxCount);
                while (reader.Read())
                {
                    foodInfo = new FoodInfo();
                    // The direct (int) casts need the columns to hold boxed Int32 values; DBNull
                    // or another numeric type throws InvalidCastException.
                    foodInfo.Id = (int)reader["id"];
                    foodInfo.IsSys = (int)reader["isSys"];
                    foodInfo.FoodName = reader["name"].ToString();
                    flName = reader["fId"].ToString();
                    // flName2 is always empty and is overwritten inside GetFlName, so it
                    // carries no value in or out.
                    foodInfo.FirstFl = GetFlName(dictFlName, flName, flName2);
                    flName = reader["sId"].ToString();
                    foodInfo.SecondFl = GetFlName(dictFlName, flName, flName2);
                    // Only type "0" gets a label here; every other type is left as an empty
                    // string.
                    foodInfo.FoodType = reader["type"].ToString() == "0" ? "主食" : "";
                    // The Heat value comes from a separate YysPropertyService call for each row,
                    // not from the Z_Heat column selected in the page query: the food's Z_Heat
                    // value in the nutrient table of its own platform (Food0 for isOther 0).
                    foodInfo.Heat = YysPropertyService.GetYysInfoByFoodId("Z_Heat", foodInfo.Id, reader["isOther"].ToString());
                    if (IsHaveYysSk)
                    {
                        // Dictionary.Add throws ArgumentException if the joined page holds the
                        // same food id twice.
                        dictZdInfos.Add(foodInfo.Id, foodInfo);
                        // Builds a comma-separated id list for the IN clause. For example, ids 4,
                        // 9 and 15 give "4,9,15".
                        pageIdLimit += string.IsNullOrEmpty(pageIdLimit) ? foodInfo.Id.ToString() : "," + foodInfo.Id;
                    }
                    else
                    {
                        foodInfosList.Add(foodInfo);
                    }
                }
                //是否有筛选出要的营养素
                if (IsHaveYysSk && !string.IsNullOrEmpty(pageIdLimit))
                {
                    // The page reader is closed before the second reader is opened on the same
                    // connection.
                    DBHelper.CloseReader(reader);
                    // Keeps only the page's foods that have a yyszd row whose yysId equals
                    // yysZdName, which is bound as a parameter.
                    reader = DBHelper.GetReader_Other2("select foodId from yyszd where foodId in(" + pageIdLimit + ") and yysId=@yysId", CommandType.Text, new OleDbParameter("@yysId", yysZdName));
                    int foodId = 0;
                    // The list is rebuilt from the second reader. Result order follows that
                    // reader, and the page can end up shorter than pageSize.
                    foodInfosList.Clear();
                    while (reader.Read())
                    {
                        foodId = (int)reader["foodId"];
                        foodInfo = new FoodInfo();
                        if (dictZdInfos.TryGetValue(foodId, out foodInfo))
                        {
                            foodInfosList.Add(foodInfo);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // The reader is closed before the connection, on success and on failure alike.
                DBHelper.CloseReader(reader);
                DBHelper.CloseCon();
                dictZdInfos = null;
            }
            return foodInfosList;
        }

        /// <summary>
        /// 用食物小分类查询第一种食物id组成的食物大分类名称
        /// </summary>
        /// <param name="dictFlName">查过的分类</param>
        /// <param name="sFlName">要查询的name</param>
        /// <param name="flName">要查询的食物名称</param>
        /// <returns>食物名称</returns>
        static string GetFlName(Dictionary<string, string> dictFlName, string sFlName, string flName)
        {
            // Whatever the caller passed in is discarded; the result is carried only by the return
            // value.
            flName = string.Empty;
            // An empty id or "0" means no category, and returns an empty string without a lookup.
            if (!string.IsNullOrEmpty(sFlName) && sFlName != "0")
            {
                if (!dictFlName.TryGetValue(sFlName, out flName))
                {
                    // On a cache miss the name is fetched from ShiwuClassService and stored,
                    // including an empty name, so the same id is not looked up again in this call.
                    flName = ShiwuClassService.GetShiwuClassNameById(sFlName);
                    dictFlName.Add(sFlName, flName);
                }
            }
            return flName;
        }
        /// <summary>
        /// 查询收藏食物列表
        /// </summary>
        /// <returns>食物列表</returns>
        public static IList<FoodInfo_sc> GetFoodInfos_Shouchang(string key, int pageSize, int currentPage, ref int xxCount, ref int pageCount)
        {
            List<FoodInfo_sc> foodInfoList = new List<FoodInfo_sc>();
            xxCount = 0;
            pageCount = 0;
            //传入字符串必须包含ID和IS_Sys两个字段
            try
            {
                //分页参数：pagSize:页面记录数:20 currentPage:当前页数:0 pageCount:总页数:0 xxCounts:总记录数:0 count:操作总数
                DataTable dt = DBHelper.GetTable("select id,type,name,isOther,addTime from food where isShouchang=1");
                // The total is the full favourite count, not the size of the returned page.
                xxCount = dt.Rows.Count;
                pageCount = FenyeHelper.GetPageCount(xxCount, pageSize);
                FoodInfo_sc foodInfo = null;
                DataRow row = null;
                // Pages are numbered from 1, so 0 or a negative page number is treated as the
                // first page.
                if (currentPage < 1)
                {
                    currentPage = 1;
                }
                // Takes rows (currentPage-1)*pageSize up to but not including
                // currentPage*pageSize, stopping at the last row. For example, with 45 rows and
                // pageSize 20, page 2 covers rows 20 to 39 and page 3 covers rows 40 to 44.
                for (int i = ((currentPage - 1) * pageSize); i < (currentPage * pageSize) && i < xxCount; i++)
                {
                    row = dt.Rows[i];
                    foodInfo = new FoodInfo_sc();
                    foodInfo.Id = (int)row["id"];
                    foodInfo.Type = row["type"].ToString();
                    // The raw type text is replaced by a label: "0" gives 主食, and any other value
                    // gives 非主食.
                    foodInfo.Type = foodInfo.Type == "0" ? "主食" : "非主食";
                    foodInfo.Name = row["name"].ToString();
                    foodInfo.IsOther = row["isOther"].ToString();
                    foodInfo.AddTime = row["addTime"].ToString();
                    foodInfoList.Add(foodInfo);
                }

                return foodInfoList;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 获取食物信息列表的总记录数
        /// </summary>
        /// <param name="where">条件</param>
        /// <returns>总记录数</returns>
        static int GetFoodInfosListCount(string where)
        {
            // Uses the same join as the page query in GetFoodInfosList, so the count and the paged
            // rows come from the same row set.
            return FenyeHelper.GetXxTotalCount_Other("food f left join yyszd z1 on f.id=z1.foodId", "f.id", where);
        }

        #region 添加多深度的食物列表
        /// <summary>
        /// 获取删除食物的Sql列表
        /// </summary>
        /// <param name="listSql">Sql列表</param>
        /// <param name="id">食物id</param>
        public static void GetDelFoodSqlList(List<string> listSql, object id)
        {
            // Convert.ToInt32 turns a null id into 0 and throws on text that is not a number.
            int foodId = Convert.ToInt32(id);
            // Only adds statements; nothing runs here. For example, id 12 adds "delete from food
            // where Id=12" and then "delete from YYSZD WHERE foodId=12", in that order, for the
            // caller to execute.
            listSql.Add("delete from food where Id=" + foodId + "");
            listSql.Add("delete from YYSZD WHERE foodId=" + foodId);
        }
        #endregion


    }
}

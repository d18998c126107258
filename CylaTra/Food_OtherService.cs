/*
 * Reads and writes rows of the Food_Other table as Food objects through the static DBHelper, using
 * OLE DB commands whose parameter arrays follow the placeholder order in each SQL string. Inserts,
 * updates and deletes go through DBHelper execute methods, and AddFood picks between two of them
 * by a flag. Single-row and list reads map each row with GetFoodByReader, which builds a fresh
 * Food per row. Other lookups return one scalar value by Id or by name. DelFood_NoUsed opens the
 * connection, collects delete statements for foods with no Food_Relation rows, and runs them as
 * one list before closing the reader and then the connection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Data.OleDb;
using SolsaBex;
using MelmeliaModel;

namespace CylaTra
{
    /// <summary>
    /// The class has no fields, so each call depends only on its arguments and on DBHelper.
    /// </summary>
    public static class Food_OtherService
    {
        /// <summary>
        /// Inserts through the ExecuteCommand path, the same as calling AddFood with IsDoOther set
        /// to false.
        /// </summary>
        public static void AddFood(Food food_Other)
        {
            AddFood(food_Other, false);
        }

        /// <summary>
        /// 添加食物
        /// </summary>
        public static void AddFood(Food food_Other, bool IsDoOther)
        {
            // The column list, the VALUES placeholders and the parameter array below share one
            // order. OLE DB binds parameters by position, so reordering any one of them without
            // the others would store values in the wrong columns.
            string sql = @"insert into Food_Other(AddTime,BieName,BqImage,Fid,Gongxiao,Image,IsOther,IsShouchang,IsSys,JkTip,Kouwei,Leibie,Name,PutOutId,
                         Shoupin,ShState,Sid,SlImage,SyEffct,SyRenqun,Tiaoliao,Type,Weight,XxJieshao,fuliao,YyValue,zhuliao,zuofa) values(
                         @AddTime,@BieName,@BqImage,@Fid,@Gongxiao,@Image,@IsOther,@IsShouchang,@IsSys,@JkTip,@Kouwei,@Leibie,@Name,@PutOutId,
                         @Shoupin,@ShState,@Sid,@SlImage,@SyEffct,@SyRenqun,@Tiaoliao,@Type,@Weight,@XxJieshao,@Fuliao,@YyValue,@Zhuliao,@Zuofa)";
            try
            {
                // The caller's object is changed before binding, so both the stored row and the
                // passed object carry IsOther 1, whatever value the caller had set.
                food_Other.IsOther = 1;
                // Unlike ModifyFood, text properties are passed as they are, without replacing
                // null with an empty string.
                OleDbParameter[] parameters = 
                {
                    new OleDbParameter("@AddTime",food_Other.AddTime),
                    new OleDbParameter("@BieName",food_Other.BieName),
                    new OleDbParameter("@BqImage",food_Other.BqImage),
                    new OleDbParameter("@Fid",food_Other.Fid),
                    new OleDbParameter("@Gongxiao",food_Other.Gongxiao),
                    new OleDbParameter("@Image",food_Other.Image),
                    new OleDbParameter("@IsOther",food_Other.IsOther),
                    new OleDbParameter("@IsShouchang",food_Other.IsShouchang),
                    new OleDbParameter("@IsSys",food_Other.IsSys),
                    new OleDbParameter("@JkTip",food_Other.JkTip),
                    new OleDbParameter("@Kouwei",food_Other.Kouwei),
                    new OleDbParameter("@Leibie",food_Other.Leibie),
                    new OleDbParameter("@Name",food_Other.Name),
                    new OleDbParameter("@PutOutId",food_Other.PutOutId),
                    new OleDbParameter("@Shoupin",food_Other.Shoupin),
                    new OleDbParameter("@ShState",food_Other.ShState),
                    new OleDbParameter("@Sid",food_Other.Sid),
                    new OleDbParameter("@SlImage",food_Other.SlImage),
                    new OleDbParameter("@SyEffct",food_Other.SyEffct),
                    new OleDbParameter("@SyRenqun",food_Other.SyRenqun),
                    new OleDbParameter("@Tiaoliao",food_Other.Tiaoliao),
                    new OleDbParameter("@Type",food_Other.Type),
                    new OleDbParameter("@Weight",food_Other.Weight),
                    new OleDbParameter("@XxJieshao",food_Other.XxJieshao),
                    new OleDbParameter("@Fuliao",food_Other.Fuliao),
                    new OleDbParameter("@YyValue",food_Other.YyValue),
                    new OleDbParameter("@Zhuliao",food_Other.Zhuliao),
                    new OleDbParameter("@Zuofa",food_Other.Zuofa)
                };

                // When IsDoOther is true, the insert goes to DBHelper.Execute_Other with
                // CommandType.Text. When it is false, it goes to ExecuteCommand.
                if (IsDoOther)
                {
                    DBHelper.Execute_Other(sql, System.Data.CommandType.Text,parameters);
                }
                else
                {
                    DBHelper.ExecuteCommand(sql, parameters);
                }
            }
            catch (Exception ex)
            {
                // The message is written to the console and the same exception still reaches the
                // caller, so a failed insert is not swallowed here.
                Console.WriteLine(ex.Message);
                throw ex;
            }
        }

        public static void DeleteFood(Food food_Other)
        {
            // Only the Id of the passed object is used, and its other properties are ignored.
            DeleteFoodById(food_Other.Id);
        }

        public static void DeleteFoodById(int id)
        {
            // No check is made that a row with this Id exists before the delete runs.
            string sql = "delete from Food_Other where Id=@Id";
            try
            {
                OleDbParameter[] parameters = 
                {
                   new OleDbParameter("@Id",id)
                };
                DBHelper.ExecuteCommand(sql, parameters);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                throw ex;
            }
        }

        public static void ModifyFood(Food model)
        {
            // Every listed column of the row whose Id equals model.Id is overwritten from the
            // model, not only the changed fields. Id itself is never updated.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update [Food_Other] set ");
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
            // @Id appears last in the SQL, so it must stay last in the parameter array, because
            // the provider matches parameters by position.
            strSql.Append(" where Id=@Id");
            // Text properties that are null are bound as empty strings, so the row stores empty
            // text rather than a database null, while integer properties are bound as they are.
            // Example: a model with Name null writes Name=''.
            OleDbParameter[] parameters = 
            {
                new OleDbParameter("@Name", model.Name ?? string.Empty),
                new OleDbParameter("@BieName", model.BieName ?? string.Empty),
                new OleDbParameter("@Fid", model.Fid ?? string.Empty),
                new OleDbParameter("@Sid", model.Sid ?? string.Empty),
                new OleDbParameter("@IsOther", model.IsOther),
                new OleDbParameter("@Gongxiao", model.Gongxiao ?? string.Empty),
                new OleDbParameter("@PutOutId", model.PutOutId),
                new OleDbParameter("@Type", model.Type),
                new OleDbParameter("@BqImage", model.BqImage ?? string.Empty),
                new OleDbParameter("@Image", model.Image ?? string.Empty),
                new OleDbParameter("@SlImage", model.SlImage ?? string.Empty),
                new OleDbParameter("@XxJieshao", model.XxJieshao ?? string.Empty),
                new OleDbParameter("@YyValue", model.YyValue ?? string.Empty),
                new OleDbParameter("@SyEffct", model.SyEffct ?? string.Empty),
                new OleDbParameter("@SyRenqun", model.SyRenqun ?? string.Empty),
                new OleDbParameter("@Weight", model.Weight ?? string.Empty),
                new OleDbParameter("@Fuliao", model.Fuliao ?? string.Empty),
                new OleDbParameter("@Zhuliao", model.Zhuliao ?? string.Empty),
                new OleDbParameter("@Tiaoliao", model.Tiaoliao ?? string.Empty),
                new OleDbParameter("@Leibie", model.Leibie ?? string.Empty),
                new OleDbParameter("@Kouwei", model.Kouwei ?? string.Empty),
                new OleDbParameter("@JkTip", model.JkTip ?? string.Empty),
                new OleDbParameter("@Zuofa", model.Zuofa ?? string.Empty),
                new OleDbParameter("@ShState", model.ShState),
                new OleDbParameter("@IsSys", model.IsSys),
                new OleDbParameter("@IsShouchang", model.IsShouchang),
                new OleDbParameter("@AddTime", model.AddTime ?? string.Empty),
                new OleDbParameter("@Shoupin", model.Shoupin ?? string.Empty),
                new OleDbParameter("@Id", model.Id)
            };
            try
            {
                DBHelper.ExecuteCommand(strSql.ToString(), parameters);               
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                throw ex;
            }
        }

        public static IList<Food> GetAllFoods()
        {
            string sql = "select * from Food_Other";
            // Returns every row through GetFoodsBySql, in whatever order the database yields,
            // since the query has no ORDER BY.
            return GetFoodsBySql(sql);
        }

        public static Food GetFoodById(int id)
        {
            string sql = "select * from Food_Other where Id=@Id";
            try
            {
                using (var reader = DBHelper.GetReader(sql, new OleDbParameter("@Id", id)))
                {
                    // Only the first matching row is mapped, and no match returns null. The using
                    // block disposes the reader on both returns and on an exception.
                    if (reader.Read())
                    {
                        Food food_Other = null;
                        food_Other = GetFoodByReader(reader, food_Other);
                        return food_Other;
                    }
                    return null;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Performs the same lookup as GetFoodById but through GetReader_Other2, and releases the
        /// reader in finally with DBHelper.CloseReader instead of a using block.
        /// </summary>
        public static Food GetFoodById_Other(int id)
        {
            string sql = "select * from Food_Other where Id=@Id";
            OleDbDataReader reader = null;
            try
            {
                reader = DBHelper.GetReader_Other2(sql, CommandType.Text, new OleDbParameter("@Id", id));
                if (reader.Read())
                {
                    Food food_Other = null;
                    food_Other = GetFoodByReader(reader, food_Other);
                    return food_Other;
                }
                return null;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Runs on every exit path, including the returns inside try. The reader is still
                // null here if GetReader_Other2 threw.
                DBHelper.CloseReader(reader);
            }
        }

        /// <summary>
        /// Runs the given SQL text with no parameters, so callers must pass a complete statement.
        /// Each row becomes a new Food, and a query with no rows gives an empty list, not null.
        /// </summary>
        public static IList<Food> GetFoodsBySql(string safeSql)
        {
            List<Food> foods = new List<Food>();
            try
            {
                using (var reader = DBHelper.GetReader(safeSql))
                {
                    Food food_Other = null;
                    while (reader.Read())
                    {
                        // The variable is reassigned to a newly created object on each pass, so
                        // the list entries are distinct instances even though one variable is
                        // reused.
                        food_Other = GetFoodByReader(reader, food_Other);
                        foods.Add(food_Other);
                    }
                    return foods;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Creates a new Food and fills it from the current reader row. The incoming food_Other
        /// value is replaced on the first line and never read. Text columns go through
        /// Convert.ToString, which turns a database null into an empty string. Integer columns go
        /// through Convert.ToInt32, which throws on a database null.
        /// </summary>
        private static Food GetFoodByReader(OleDbDataReader reader,Food food_Other)
        {
            food_Other = new Food();
            food_Other.BieName = Convert.ToString(reader["BieName"]);
            food_Other.BqImage = Convert.ToString(reader["BqImage"]);
            food_Other.Fid = Convert.ToString(reader["Fid"]);
            food_Other.Gongxiao = Convert.ToString(reader["Gongxiao"]);
            food_Other.IsOther = Convert.ToInt32(reader["IsOther"]);
            food_Other.Id = Convert.ToInt32(reader["Id"]);
            food_Other.Image = Convert.ToString(reader["Image"]);
            food_Other.JkTip = Convert.ToString(reader["JkTip"]);
            food_Other.Kouwei = Convert.ToString(reader["Kouwei"]);
            food_Other.Leibie = Convert.ToString(reader["Leibie"]);
            food_Other.Name = Convert.ToString(reader["Name"]);
            food_Other.PutOutId = Convert.ToInt32(reader["PutOutId"]);
            food_Other.Shoupin = Convert.ToString(reader["Shoupin"]);
            food_Other.ShState = Convert.ToInt32(reader["ShState"]);
            food_Other.Sid = Convert.ToString(reader["Sid"]);
            food_Other.SlImage = Convert.ToString(reader["SlImage"]);
            food_Other.SyEffct = Convert.ToString(reader["SyEffct"]);
            food_Other.SyRenqun = Convert.ToString(reader["SyRenqun"]);
            food_Other.Tiaoliao = Convert.ToString(reader["Tiaoliao"]);
            food_Other.Type = Convert.ToInt32(reader["Type"]);
            food_Other.Weight = Convert.ToString(reader["Weight"]);
            food_Other.XxJieshao = Convert.ToString(reader["XxJieshao"]);
            // The fuliao, zhuliao and zuofa columns are read by their lower-case names, matching
            // the INSERT column list.
            food_Other.Fuliao = Convert.ToString(reader["fuliao"]);
            food_Other.YyValue = Convert.ToString(reader["YyValue"]);
            food_Other.Zhuliao = Convert.ToString(reader["zhuliao"]);
            food_Other.Zuofa = Convert.ToString(reader["zuofa"]);
            food_Other.IsSys = Convert.ToInt32(reader["IsSys"]);
            food_Other.IsShouchang = Convert.ToInt32(reader["IsShouchang"]);
            food_Other.AddTime = Convert.ToString(reader["AddTime"]);
            return food_Other;
        }

        public static string GetFood_NameByFoodId(string foodId)
        {
            string sql = "select Name from Food_Other where Id=@Id";
            // foodId is bound as a string to @Id. A null from the helper gives an empty string;
            // any other value is cast with as, which yields null when the value is not a string.
            object obj = DBHelper.ExecuteScalar_Object_Other(sql, CommandType.Text, new OleDbParameter("@Id", foodId));
            if (obj != null)
                return obj as string;
            return string.Empty;
        }

        /// <summary>
        /// 根据食物名称获取一个食物的ID
        /// </summary>
        public static int GetFoodIdByFoodName(string foodName)
        {
            // When several rows share the name, top 1 without ORDER BY returns one of their Ids
            // with no defined choice.
            string sql = "select top 1 Id from Food_Other where [Name] = @Name";
            return DBHelper.ExecuteScalar_Int_Other(sql, System.Data.CommandType.Text, new OleDbParameter("@Name", foodName));
        }

        /// <summary>
        /// 根据食物名称 + 保存时间获取一个食物的ID
        /// </summary>
        public static int GetFoodIdByFoodName_AddTime(string foodName, string addTime)
        {
            // Both the name and AddTime must match exactly. AddTime is compared as the string
            // passed in, so it must match the stored text form.
            string sql = "select top 1 Id from Food_Other where [Name] = @Name and [AddTime] = @AddTime";
            OleDbParameter[] parameters = { new OleDbParameter("@Name", foodName), new OleDbParameter("@AddTime", addTime) };
            return DBHelper.ExecuteScalar_Int_Other(sql, System.Data.CommandType.Text, parameters);
        }

        /// <summary>
        /// 根据食物名称获取一个食物的数据分类Id
        /// </summary>
        public static Food GetFoodId_TypeByFoodName(string foodName,Food food_Other)
        {
            // A null target returns null before any query runs, because the result is written into
            // the caller's object.
            if (food_Other == null)
            {
                return null;
            }
            // The & operator joins Id and Type into one text value, so a single scalar call
            // returns both.
            string sql = "select top 1 Id & '|' & [Type] from Food_Other where [Name] = @Name";
            try
            {
                object obj = DBHelper.ExecuteScalar_Object_Other(sql, System.Data.CommandType.Text, new OleDbParameter("@Name", foodName));
                if (obj == null)
                    return null;
                string str = obj.ToString();
                // Id and Type are read by splitting the scalar "Id|Type" on '|'; fewer than two
                // parts give null.
                string[] strs = str.Split('|');
                if (strs.Length < 2)
                    return null;
                // Example: a scalar of "42|3" sets Id to 42 and Type to 3 on the passed object,
                // which is then returned as that same instance.
                food_Other.Id = StringHelper.StringToInt(strs[0]);
                food_Other.Type = StringHelper.StringToInt(strs[1]);
                return food_Other;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 根据ID查询主料辅料、调料
        /// </summary>
        public static string GetFood_yuanliaoStrByFoodId(string foodid)
        {
            string sql = "select fuliao,zhuliao,tiaoliao from Food_Other where Id=@Id";
            // foodid is bound as a string to @Id. A null result gives an empty string; otherwise
            // the as cast gives null for a value that is not a string.
            object obj = DBHelper.ExecuteScalar1(sql, CommandType.Text, new OleDbParameter("@Id", foodid));
            if (obj != null)
                return obj as string;
            return string.Empty;
        }

        /// <summary>
        /// 修改收藏状态
        /// </summary>
        public static void UpdateFood_ShouchangState(string foodId, int state)
        {
            // Example: foodId "5" with state 1 gives update Food_Other set [IsShouchang]='1' where
            // [Id]='5'. Single quotes in foodId are doubled so they stay inside the quoted
            // literal, and a null foodId formats as nothing, producing [Id]=''.
            string sql = string.Format("update Food_Other set [IsShouchang]='{0}' where [Id]='{1}'", state, foodId == null ? null : foodId.Replace("'", "''"));
            DBHelper.Execute(sql);
        }

        /// <summary>
        /// 根据食物Id获取食物信息
        /// </summary>
        public static string GetFood_weightByFoodId(string foodId)
        {
            // The scalar is the first column, the weight, as a string, or an empty string when it
            // is null.
            string strsql = "select [Weight],[Name],[zuofa],[Shoupin],[Image] from Food_Other where Id=@Id";
            object obj = DBHelper.ExecuteScalar_Object_Other(strsql, CommandType.Text, new OleDbParameter("@Id", foodId));
            if (obj != null)
                return obj.ToString();
            return string.Empty;
        }

        /// <summary>
        /// 根据食物Id获取食物信息
        /// </summary>
        public static string GetFood_xxJieshaoByFoodId(string foodId)
        {
            // The scalar is the first column, the introduction. A null scalar result gives an
            // empty string rather than null.
            string sql = "select  [XxJieshao],[Name], [Gongxiao],[Tiaoliao] ,[Image],[Shoupin]  from Food_Other where Id=@Id";
            object obj = DBHelper.ExecuteScalar_Object_Other(sql, CommandType.Text, new OleDbParameter("@Id", foodId));
            if (obj != null)
                return obj.ToString();
            return string.Empty;
        }

        /// <summary>
        /// 删除“无用食物食物”
        /// </summary>
        public static void GetDelFoodSqlList(List<string> listSql, object id)
        {
            // The Food_Help statement is added before the Food_Other one, so rows referring to the
            // food by FoodId come first when the list runs in order. For id 7 the two statements
            // are delete from Food_Help where FoodId=7 and delete from Food_Other where Id=7.
            listSql.Add("delete from Food_Help where FoodId=" + id + "");
            listSql.Add("delete from Food_Other where Id=" + id + "");
        }

        /// <summary>
        /// 删除“无用食物食物”
        /// </summary>
        public static void DelFood_NoUsed()
        {
            // The connection is opened explicitly before reading, and it is closed after the
            // reader in finally.
            OleDbDataReader dr = null;
            List<string> listSql = new List<string>();
            try
            {
                DBHelper.OpenCon();
                // Selects foods that have no Food_Relation row with a matching FoodId, and always
                // keeps Id 1 even when it has none.
                dr = DBHelper.GetReader_Other2("select Id from Food_Other where (select COUNT(FoodId) from Food_Relation where Food_Relation.FoodId=Food_Other.Id)<1 and Food_Other.Id not in (1)",CommandType.Text);
                while (dr.Read())
                {
                    // Only statements are collected while reading. Nothing is deleted until the
                    // whole list is passed to ExecuteSqlTran_Other.
                    Food_OtherService.GetDelFoodSqlList(listSql, dr[0]);
                }
                // This call runs while the reader is still open. When there are no unused foods,
                // the list passed is empty.
                DBHelper.ExecuteSqlTran_Other(listSql);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                listSql = null;
                // The reader is closed before the connection, and both steps run even after an
                // exception.
                DBHelper.CloseReader(dr);
                DBHelper.CloseCon();
            }
        }
    }
}

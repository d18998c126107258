/*
 * Reads and writes the YysProperty table, where each row describes a value column through its
 * Name, unit DwName, column name ZdName, TypeId and two integer flags. The create, update, delete
 * and list methods go through DBHelper with OleDb parameters and map rows with DataReaderToEntity.
 * The remaining methods translate between Name, ZdName and DwName, or use a row's ZdName as a
 * column of a Food table to read one food's value; the type-filtered lists use this to attach a
 * food's values to each property. The write methods and the entity reads print the exception
 * message to the console and rethrow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.OleDb;
using System.Data;
using MelmeliaModel;
using MelmeliaModel.JustNeed;
using SolsaBex;

namespace CylaTra
{
    public static class YysPropertyService
    {
        /// <summary>
        /// 增加
        /// </summary>
        /// <param name="yysProperty"></param>
        public static void AddYysProperty(YysProperty yysProperty)
        {
            // The OleDb provider binds parameters by position, not by name, so the array below
            // must list values in the same order as the VALUES placeholders.
            string cmdText = "INSERT INTO [YysProperty] ([DwName],[IsLimitUse],[IsSys],[Name],[TypeId],[ZdName] ) "
                + " VALUES(@DwName,@IsLimitUse,@IsSys,@Name,@TypeId,@ZdName)";
            try
            {
                OleDbParameter[] parameters = {
                    new OleDbParameter("@DwName", yysProperty.DwName),
                    new OleDbParameter("@IsLimitUse", yysProperty.IsLimitUse),
                    new OleDbParameter("@IsSys", yysProperty.IsSys),
                    new OleDbParameter("@Name", yysProperty.Name),
                    new OleDbParameter("@TypeId", yysProperty.TypeId),
                    new OleDbParameter("@ZdName", yysProperty.ZdName)
				};

                DBHelper.ExecuteCommand(cmdText, parameters);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                throw ex;
            }

        }

        /// <summary>
        /// 删除
        /// </summary>
        public static void DeleteYysProperty(YysProperty yysProperty)
        {
            // Only the entity's Id is used.
            DeleteYysPropertyById(yysProperty.Id);
        }

        /// <summary>
        /// 删除
        /// </summary>
        public static void DeleteYysPropertyById(int id)
        {
            string cmdText = "Delete  from YysProperty where id=@id";
            try
            {
                OleDbParameter[] parameters = { new OleDbParameter("@id", id) 
											};

                DBHelper.ExecuteCommand(cmdText, parameters);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                throw ex;
            }

        }
        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="yysProperty"></param>
        public static void ModifyYysProperty(YysProperty yysProperty)
        {
            string cmdText = "update YysProperty set "
                + "DwName =@DwName"
                + ",IsLimitUse =@IsLimitUse"
                + ",IsSys =@IsSys"
                + ",[Name] =@Name"
                + ",TypeId =@TypeId"
                + ",[ZdName]=@ZdName"
                + " where id=@id";
            try
            {
                // Because binding is positional, @id must stay last to match the where clause;
                // null strings are stored as empty text.
                OleDbParameter[] parameters = {
                    new OleDbParameter("@DwName", yysProperty.DwName ?? string.Empty),
                    new OleDbParameter("@IsLimitUse", yysProperty.IsLimitUse),
                    new OleDbParameter("@IsSys", yysProperty.IsSys),
                    new OleDbParameter("@Name", yysProperty.Name ?? string.Empty),
                    new OleDbParameter("@TypeId", yysProperty.TypeId),
                    new OleDbParameter("@ZdName", yysProperty.ZdName ?? string.Empty),
                    new OleDbParameter("@id", yysProperty.Id)
                };

                DBHelper.ExecuteCommand(cmdText, parameters);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                throw ex;
            }
        }



        /// <summary>
        /// 得到全部实体
        /// </summary>
        public static IList<YysProperty> GetAllYysProperties()
        {
            string commandText = "select * from YysProperty";
            return GetYysPropertys(commandText);
        }

        /// <summary>
        /// 根据Id号得到一个实体
        /// </summary>
        /// <param name="id">Id号</param>
        public static YysProperty GetYysPropertyById(int id)
        {
            string cmdText = "Select * From YysProperty Where id=@id";
            YysProperty yysProperty = null;
            try
            {

                // The using block disposes the reader on both return paths; the first matching row
                // wins, and no row gives null.
                using (OleDbDataReader reader = DBHelper.GetReader(cmdText,
							new OleDbParameter("@id", id))
						)
                {
                    if (reader.Read())
                    {
                        yysProperty = new YysProperty();
                        yysProperty = DataReaderToEntity(reader, yysProperty);
                        return yysProperty;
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
        /// Runs any select over YysProperty with optional parameters and maps every row; no rows
        /// gives an empty list, not null.
        /// </summary>
        private static IList<YysProperty> GetYysPropertys(String commandText, params OleDbParameter[] paramValues)
        {
            List<YysProperty> list = new List<YysProperty>();
            try
            {
                YysProperty yysProperty = null;
                using (OleDbDataReader reader = DBHelper.GetReader(commandText, paramValues))
                {

                    while (reader.Read())
                    {
                        yysProperty = new YysProperty();
                        yysProperty = DataReaderToEntity(reader, yysProperty);
                        list.Add(yysProperty);
                    }
                    return list;
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                throw ex;
            }

        }


        private static YysProperty DataReaderToEntity(OleDbDataReader reader, YysProperty yysProperty)
        {
            // A new instance always replaces the one passed in, so callers must use the return
            // value; Convert.ToString turns DBNull into an empty string, while Convert.ToInt32
            // throws InvalidCastException on DBNull.
            yysProperty = new YysProperty();
            yysProperty.DwName = Convert.ToString(reader["DwName"]);
            yysProperty.Id = Convert.ToInt32(reader["Id"]);
            yysProperty.IsLimitUse = Convert.ToInt32(reader["IsLimitUse"]);
            yysProperty.IsSys = Convert.ToInt32(reader["IsSys"]);
            yysProperty.Name = Convert.ToString(reader["Name"]);
            yysProperty.TypeId = Convert.ToInt32(reader["TypeId"]);
            yysProperty.ZdName = Convert.ToString(reader["ZdName"]);
            return yysProperty;
        }


        /// <summary>
        /// Lists the properties of one TypeId as Yys_FoodAdd items; when foodId is positive, Weight
        /// gets that food's value text from the Food table chosen by isOther, otherwise Weight is
        /// left unset.
        /// </summary>
        public static IList<Yys_FoodAdd> GetYys_FoodAddByYysType(int type, int foodId,string isOther)
        {
            List<Yys_FoodAdd> list = new List<Yys_FoodAdd>();

            string cmdText = @"select * from YysProperty where typeid=" + type;
            Yys_FoodAdd entity = null;

            OleDbDataReader reader = null;
            try
            {
                reader = DBHelper.GetReader_Other2(cmdText, CommandType.Text);
                while (reader.Read())
                {
                    entity = new Yys_FoodAdd();
                    entity.YysName = reader["Name"].ToString();
                    entity.Danwei =  reader["DwName"].ToString();
                    entity.ZdName = reader["Zdname"].ToString();

                    if (foodId > 0)
                    {
                        // Costs one extra scalar query per property row.
                        entity.Weight = GetYysInfoByFoodId(entity.ZdName, foodId, isOther);
                    }
                    
                    list.Add(entity);                    
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // CloseReader runs in finally, so the reader is released even if a value lookup
                // throws.
                DBHelper.CloseReader(reader);
            }

            return list;
        }



        /// <summary>
        /// Uses the same type filter as GetYys_FoodAddByYysType, joined with Yys_OtherName; the
        /// left outer join keeps properties without a match, and a property with several matches
        /// appears once per match.
        /// </summary>
        public static IList<Yys_FoodView> GetYys_FoodAddByYysType2(int type, int foodId, string isOther)
        {
            List<Yys_FoodView> list = new List<Yys_FoodView>();

            string cmdText = "SELECT y.Zdname ,y.Name,y.DwName AS DanWei,o.OtherName FROM YysProperty AS y " +
                            " LEFT OUTER JOIN Yys_OtherName AS o ON y.zdName = o.YzdName WHERE y.typeid=" + type;

            Yys_FoodView entity = null;
            string zdName = string.Empty;
            try
            {
                if(foodId > 0)
                {
                    // The connection is opened only when per-food lookups will follow, while
                    // CloseCon in finally runs either way.
                    DBHelper.OpenCon();
                }

               using (OleDbDataReader reader = DBHelper.GetReader_Other(cmdText, CommandType.Text))
                {
                    while (reader.Read())
                    {
                        entity = new Yys_FoodView();
                        entity.YysName = reader["Name"].ToString(); 
                        
                        zdName = reader["Zdname"].ToString();
                        if (foodId > 0)
                        {
                            // The unit, read through the DanWei alias of DwName, is appended to
                            // the value text, so "30" and "g" give "30g"; an empty value leaves
                            // only the unit.
                            entity.YysWeight = GetYysInfoByFoodId(zdName, foodId, isOther)+ reader["Danwei"].ToString();                                               
                        }

                        list.Add(entity);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                DBHelper.CloseCon();
            }

            return list;
        }





        /// <summary>
        /// Builds the query from text, with zdName as the column and isOther as the table suffix,
        /// defaulting to "1" when null or empty; for example "X", 5 and "0" give select [X] from
        /// [Food0] where foodId=5.
        /// </summary>
        public static string GetYysInfoByFoodId(string zdName, int foodId,string isOther)
        {
            if (string.IsNullOrEmpty(isOther))
            {
                isOther = "1";
            }

            object obj = DBHelper.ExecuteScalar_Object_Other(string.Format("select [{0}] from [Food{2}] where foodId={1}", EscapeName(zdName), foodId, EscapeName(isOther)), CommandType.Text);
            if (obj != null)
            {
                return obj.ToString();
            }
            // A null scalar gives an empty string, and a DBNull cell also converts to empty text
            // through ToString.
            return string.Empty;
        }


        /// <summary>
        /// Doubles every ']' so a name cannot end the bracketed identifier; null becomes an empty
        /// name.
        /// </summary>
        private static string EscapeName(string name)
        {
            return (name ?? string.Empty).Replace("]", "]]");
        }




        /// <summary>
        /// 根据YysProperty的name得到zdName
        /// </summary>
        /// <param name="yysName"></param>
        /// <returns></returns>
        public static string GetZdNameFromYysProperty(string yysName)
        {
            // The name is passed as a parameter, with null sent as empty text; a null result gives
            // an empty string.
            object obj = DBHelper.ExecuteScalar_Object_Other("select zdName from YysProperty where name=@name", CommandType.Text,
                new OleDbParameter[] { new OleDbParameter("@name", yysName ?? string.Empty) });
            if (obj != null)
            {
                return obj.ToString();
            }
            return "";
        }



        public static string GetZdNameFromYysProperty_Other(string yysName, bool isFilter)
        {
            string cmdStr = "select zdName from YysProperty where name=@name";

            if (isFilter)
            {
                // With isFilter set, rows whose typeId is 9, 11 or 12 are excluded from the match.
                cmdStr += " and typeId not in(9,11,12)";
            }

            object obj = DBHelper.ExecuteScalar_Object_Other(cmdStr, CommandType.Text,
                new OleDbParameter[] { new OleDbParameter("@name", yysName ?? string.Empty) });
            if (obj != null)
            {
                return obj.ToString();
            }
            return "";
        }




        /// <summary>
        /// 根据YysProperty的zdName得到name
        /// </summary>
        /// <param name="zdName"></param>
        /// <returns></returns>
        public static string GetYysNameFromYysProperty(string zdName)
        {
            // Reverses GetZdNameFromYysProperty by looking a row up by zdName and returning its
            // name, or an empty string when the result is null.
            object obj = DBHelper.ExecuteScalar_Object_Other("select name from YysProperty where zdName=@zdName", CommandType.Text,
                new OleDbParameter[] { new OleDbParameter("@zdName", zdName ?? string.Empty) });
            if (obj != null)
            {
                return obj.ToString();
            }
            return "";
        }




        public static string GetDanweiFromYysProperty(string yysName)
        {
            // Does the same lookup by name as GetZdNameFromYysProperty but returns the DwName
            // column instead.
            object obj = DBHelper.ExecuteScalar_Object_Other("select DwName from YysProperty where name=@name", CommandType.Text,
                new OleDbParameter[] { new OleDbParameter("@name", yysName ?? string.Empty) });
            if (obj != null)
            {
                return obj.ToString();
            }
            return "";
        }


      

    }
}

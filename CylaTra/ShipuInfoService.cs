/*
 * Maps ShipuInfo objects to and from rows of the shipu_info table through DBHelper, with insert,
 * delete, update and query operations. Writes go through DBHelper.ExecuteCommand and reads through
 * DBHelper.GetReader, and both read paths end in FillObject, which turns one reader row into a new
 * ShipuInfo. The methods that touch the database write any exception message to the console and
 * then rethrow it to the caller. GetAddShipuInfoSql only builds an INSERT statement as text and
 * leaves running it to the caller.
 */
using System;
using System.Data.OleDb;
using System.Collections.Generic;
using MelmeliaModel;
using SolsaBex;

namespace CylaTra
{
    public static class ShipuInfoService
    {
         public static void AddShipuInfo(ShipuInfo shipuInfo)
        {
            string strSql = "INSERT INTO shipu_info (can_id,day_id,Shipu_id,sw_id,sw_name,sw_weight,sw_type_id,Yl_list) VALUES (@can_id,@day_id,@Shipu_id,@sw_id,@sw_name,@sw_weight,@sw_type_id,@Yl_list)"; 
            try
            {
                // Values are listed in the same order as the placeholders in the VALUES clause, so
                // keep the two in step when adding a column. The id column is not inserted.
                OleDbParameter[] parameters = {
					new OleDbParameter("@can_id", shipuInfo.CanId),
					new OleDbParameter("@day_id", shipuInfo.DayId),
					new OleDbParameter("@Shipu_id", shipuInfo.ShipuId),
					new OleDbParameter("@sw_id", shipuInfo.SwId),
					new OleDbParameter("@sw_name", shipuInfo.SwName),
					new OleDbParameter("@sw_weight", shipuInfo.SwWeight),
					new OleDbParameter("@sw_type_id", shipuInfo.SwTypeId),
					new OleDbParameter("@Yl_list", shipuInfo.YlList)			};
                DBHelper.ExecuteCommand(strSql, parameters);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                throw e;
            }
        }

         public static void DeleteShipuInfo(ShipuInfo shipuInfo)
        {
            // Only the Id of the passed object is used to pick the row.
            DeleteShipuInfoById(shipuInfo.Id);
        }

        public static void DeleteShipuInfoById(int id)
        {
            string strSql = "DELETE FROM shipu_info WHERE id=@id"; 
            try
            {
                OleDbParameter[] parameters = {
					new OleDbParameter("@id", id)			};
                DBHelper.ExecuteCommand(strSql, parameters);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                throw e;
            }
        }

         public static void ModifyShipuInfo(ShipuInfo model)
        {
            // Every column except sw_name and Yl_list is written straight into the SQL text from
            // the model's values. Only those two text columns are passed as parameters.
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
           
            strSql.Append("UPDATE shipu_info SET ");
            strSql.Append("sw_id=" + model.SwId + ",");
			strSql.Append("sw_name=@sw_name,");
			strSql.Append("Yl_list=@Yl_list,");
			strSql.Append("sw_weight=" + model.SwWeight + ",");
			strSql.Append("can_id=" + model.CanId + ",");
			strSql.Append("day_id=" + model.DayId + ",");
			strSql.Append("sw_type_id=" + model.SwTypeId + ",");
			strSql.Append("Shipu_id=" + model.ShipuId);
			strSql.Append(" WHERE ");
            // The row whose id equals model.Id is updated, and every listed column is overwritten.
            strSql.Append("id=" + model.Id + " ");
            try
            {
                // A null SwName or YlList is stored as an empty string. The order matches @sw_name
                // and then @Yl_list in the SET list.
                OleDbParameter[] parameters = {
					new OleDbParameter("@sw_name", model.SwName ?? string.Empty),
					new OleDbParameter("@Yl_list", model.YlList ?? string.Empty)			};
                DBHelper.ExecuteCommand(strSql.ToString(), parameters);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                throw e;
            }
        }

         public static IList<ShipuInfo> GetAllShipuInfos()
        {
            string strSql ="SELECT id,can_id,day_id,sw_type_id,Shipu_id,sw_id,sw_name,sw_weight,Yl_list FROM shipu_info";
            return GetShipuInfosBySql(strSql);
        }

         public static ShipuInfo GetShipuInfoById(int id)
        {
            string strSql = "SELECT id,can_id,day_id,sw_type_id,Shipu_id,sw_id,sw_name,sw_weight,Yl_list FROM shipu_info WHERE id=@id";
            try
            {
                OleDbParameter[] parameters = {
					new OleDbParameter("@id", id)			};
                using (OleDbDataReader objReader = DBHelper.GetReader(strSql, parameters))
                {
                    // Only the first matching row is read. If no row has this id, the method
                    // returns null rather than throwing.
                    if (objReader.Read())
                    {
                        return FillObject(objReader, null);
                    }
                    else
                        return null;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                throw e;
            }
        }

         /// <param name="safeSql">构造完整带条件的安全Sql语句</param>
         public static IList<ShipuInfo> GetShipuInfosBySql(string safeSql)
        {
            // The SQL text is run as given, with no parameters. A query that matches nothing
            // returns an empty list, not null.
            IList<ShipuInfo> list = new List<ShipuInfo>();
            try
            {
                using (OleDbDataReader objReader = DBHelper.GetReader(safeSql))
                {
                    ShipuInfo model = null;
                    while (objReader.Read())
                    {
                        // FillObject creates a new object on each call, so every list entry is a
                        // separate ShipuInfo even though the variable is reused.
                        model = FillObject(objReader, model);
                        list.Add(model);
                    }
                    return list;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                throw e;
            }
        }

         /// <summary>
        /// 使用OleDbDataReader 给一个强类型对象赋值，提高性能
        /// </summary>
        /// <param name="objReader">查询数据库返回的OleDbDataReader对象</param>
        private static ShipuInfo FillObject(OleDbDataReader objReader, ShipuInfo model)
        {
            // The incoming model argument is replaced, never filled in. A DBNull in an integer
            // column makes Convert.ToInt32 throw InvalidCastException, while a DBNull text column
            // becomes an empty string.
            model = new ShipuInfo();
            model.CanId = Convert.ToInt32(objReader["can_id"]);
			model.DayId = Convert.ToInt32(objReader["day_id"]);
			model.Id = Convert.ToInt32(objReader["id"]);
			model.ShipuId = Convert.ToInt32(objReader["Shipu_id"]);
			model.SwId = Convert.ToInt32(objReader["sw_id"]);
			model.SwName = Convert.ToString(objReader["sw_name"]);
			model.SwWeight = Convert.ToInt32(objReader["sw_weight"]);
			model.SwTypeId = Convert.ToInt32(objReader["sw_type_id"]);
			model.YlList = Convert.ToString(objReader["Yl_list"]);
			   return model;
        }

        public static string GetAddShipuInfoSql(string swId, int SwWeight, string canId, int dayId, bool isOther)
        {
            // isOther true gives Shipu_id 1, and false gives 0.
            int shipuId = isOther ? 1 : 0;
            // Parsing uses the invariant culture. Non-numeric text throws FormatException, and
            // values outside the int range throw OverflowException.
            int swIdValue = int.Parse(swId, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture);
            int canIdValue = int.Parse(canId, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture);
            // For example, swId "12", SwWeight 150, canId "3", dayId 2 and isOther false produce
            // VALUES (12,150,3,2,0). sw_name, sw_type_id and Yl_list are not set by this
            // statement.
            return "INSERT INTO shipu_info (sw_id,sw_weight,can_id,day_id,Shipu_id) VALUES (" +
                swIdValue + "," +
                SwWeight + "," +
                canIdValue + "," + 
                dayId + "," +
                shipuId + ")";
        }
    }
}

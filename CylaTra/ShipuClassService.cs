/*
 * Reads and writes rows of the ShipuClass table through DBHelper, using the columns 父类ID, ID,
 * 是否系统带入 and 名称 and the ShipuClass model. Writes pass positional OLE DB parameters. Reads open a
 * reader, turn each row into a model through FillModel and dispose the reader. The two-argument
 * AddShipuClass and GetShipuClassIdByName_Other go through DBHelper's _Other methods, while the
 * rest use the default helpers. Failures inside the try blocks are printed to the console and
 * rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.OleDb;
using SolsaBex;
using MelmeliaModel;
using System.Data;

namespace CylaTra
{
    /// <summary>
    /// 食谱类别表操作类
    /// </summary>
    public static class ShipuClassService
    {
        #region 函数


        /// <summary>
        /// 添加食谱分类
        /// </summary>
        /// <param name="shipuClass"></param>
        public static void AddShipuClass(ShipuClass shipuClass)
        {
            // Passing false keeps the insert on DBHelper.ExecuteCommand.
            AddShipuClass(shipuClass, false);
        }

        /// <summary>
        /// 添加食谱分类
        /// </summary>
        /// <param name="shipuClass"></param>
        /// <param name="IsDoOther">是否操作其他库</param>
        public static void AddShipuClass(ShipuClass shipuClass,bool IsDoOther)
        {
            // Placeholders bind by position, so the array below must give 父类ID, 是否系统带入 and 名称 in
            // that order.
            string sql = @"INSERT INTO ShipuClass ([父类ID],[是否系统带入],[名称]) 
                                VALUES (?,?,?)";

            try
            {
                OleDbParameter[] param = new OleDbParameter[]{
                    new OleDbParameter("[父类ID]", shipuClass.FatherId),
                    new OleDbParameter("[是否系统带入]", shipuClass.IsSys),
                    new OleDbParameter("[名称]",shipuClass.Name)
                };

                // True sends the insert through DBHelper.Execute_Other and false uses
                // DBHelper.ExecuteCommand, with identical SQL and parameters.
                if (IsDoOther == true)
                {
                    DBHelper.Execute_Other(sql, CommandType.Text, param);
                }
                else
                {
                    DBHelper.ExecuteCommand(sql, param);
                }
            }
            catch (Exception exc)
            {
                // The message is printed and the same exception is thrown on to the caller.
                System.Console.WriteLine(exc.Message);
                throw exc;
            }
        }

        /// <summary>
        /// 删除食谱分类
        /// </summary>
        /// <param name="shipuClass"></param>
        /// <returns></returns>
        public static void DeleteShipuClass(ShipuClass shipuClass)
        {
            // Only Id is read from the passed object.
            DeleteShipuClassById(shipuClass.Id);
        }

        /// <summary>
        /// 删除食谱分类
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static void DeleteShipuClassById(int id)
        {
            string sql = "DELETE FROM ShipuClass WHERE ID=?";

            try
            {
                OleDbParameter[] param = new OleDbParameter[]{ 
                    new OleDbParameter("[ID]",id)
                };

                DBHelper.ExecuteCommand(sql, param);
            }
            catch (Exception exc)
            {
                System.Console.WriteLine(exc.Message);
                throw exc;
            }
        }

        /// <summary>
        /// 根据ID修改该行数据
        /// </summary>
        /// <param name="model"></param>
        public static void ModifyShipuClass(ShipuClass model)
        {
            // The assembled statement is UPDATE ShipuClass SET [名称] = ?,[父类ID] = ? ,[是否系统带入] = ?
            // WHERE (ID = ?). Its column order differs from the insert, so the parameter array
            // must follow this order and not the insert's.
            StringBuilder sb = new StringBuilder();

            sb.Append("UPDATE ShipuClass ");

            sb.Append(" SET [名称] = ?");

            sb.Append(",[父类ID] = ? ");

            sb.Append(",[是否系统带入] = ?");

            sb.Append("  WHERE (ID = ?)");

            try
            {
                // A null Name is sent as an empty string. The values follow the SET order, with ID
                // last for the WHERE clause.
                OleDbParameter[] param = new OleDbParameter[]{
                    new OleDbParameter("[名称]", model.Name ?? string.Empty),
                    new OleDbParameter("[父类ID]", model.FatherId),
                    new OleDbParameter("[是否系统带入]", model.IsSys),
                    new OleDbParameter("[ID]", model.Id)
                };

                DBHelper.ExecuteCommand(sb.ToString(), param);
            }
            catch (Exception exc)
            {
                System.Console.WriteLine(exc.Message);
                throw exc;
            }
        }

        /// <summary>
        /// 取得食谱分类表所有行
        /// </summary>
        /// <returns></returns>
        public static IList<ShipuClass> GetAllShipuClasses()
        {
            // Rows come back ordered by ID, and an empty table gives an empty list.
            string sql = @"select * from ShipuClass ORDER BY ID";
            return GetShipuClassesBySql(sql);
        }

        /// <summary>
        /// 根据ID返回ShipuClass模型
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static ShipuClass GetShipuClassById(int id)
        {
            string sql = @"select * from ShipuClass WHERE ID=?";

            try
            {
                OleDbParameter[] param = new OleDbParameter[]{ 
                    new OleDbParameter("[ID]",id)
                };

                // The reader is disposed on both the found and the not-found return.
                using( OleDbDataReader reader = DBHelper.GetReader(sql, param))
                {
                    
                    // Only the first matching row is mapped, and with no match the method returns
                    // null.
                    if (reader.Read())
                    {
                       return FillModel(reader, null); 
                    }
                    else
                    {
                        return null;
                    }
                }
            }
            catch (Exception exc)
            {
                System.Console.WriteLine(exc.Message);
                throw exc;
            }
        }

        /// <summary>
        /// 根据传入的合法Sql获取当前表行
        /// </summary>
        /// <param name="safeSql"></param>
        /// <returns></returns>
        public static IList<ShipuClass> GetShipuClassesBySql(string safeSql)
        {
            List<ShipuClass> returnValue = new List<ShipuClass>();
            try
            {
                // The given text runs with no parameters, and every row it returns must carry the
                // four columns that FillModel reads, or the read throws.
                using (OleDbDataReader reader = DBHelper.GetReader(safeSql))
                {
                    ShipuClass mc = null;

                    while (reader.Read())
                    {
                        // Each FillModel call returns a new ShipuClass, so every list entry is a
                        // separate object.
                        mc = FillModel(reader, mc );
                        returnValue.Add(mc);
                    }
                    return returnValue;
                }
            }
            catch (Exception exc)
            {
                System.Console.WriteLine(exc.Message);
                throw exc;
            }
        }

        /// <summary>
        /// 传入OleDBDataReader传出模型
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        static ShipuClass FillModel(OleDbDataReader reader, ShipuClass sc)
        {
            sc = new ShipuClass();
            // A DBNull in 父类ID, ID or 是否系统带入 makes Convert.ToInt32 throw, while a DBNull 名称
            // becomes an empty string.
            sc.FatherId = Convert.ToInt32(reader["父类ID"]);
            sc.Id = Convert.ToInt32(reader["ID"]);
            sc.IsSys = Convert.ToInt32(reader["是否系统带入"]);
            sc.Name = Convert.ToString(reader["名称"]);

            return sc;
        }

        /// <summary>
        /// 根据Name取得ID
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static int GetShipuClassIdByName_Other(string name)
        {
            // A null name is sent as an empty string. If several rows share a name, TOP 1 without
            // ORDER BY does not fix which ID is returned.
            string sql = @"SELECT TOP 1 ID FROM ShipuClass WHERE 名称 = ?";

            return DBHelper.ExecuteScalar_Int_Other(sql, CommandType.Text,
                new OleDbParameter("名称", name ?? string.Empty));
        }



        #endregion
    }
}

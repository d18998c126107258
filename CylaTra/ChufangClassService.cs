/*
 * Reads and writes rows of the ChufangClass table over OLE DB, passing SQL with positional ?
 * placeholders to DBHelper. The insert, update and delete methods build a parameter array and call
 * ExecuteCommand, while the query methods open a reader through GetReader and turn each row into
 * an entity with GetChufangClass. Every public method writes the exception message to the console
 * and then rethrows it, so callers still see the failure. The class keeps no state between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.OleDb;
using SolsaBex;

namespace CylaTra
{
    public static class ChufangClassService
    {
        #region 增加一条处方分类信息
        /// <summary>
        ///写入一条处方分类信息
        /// </summary>
        public static void AddChufangClass(MelmeliaModel.ChufangClass chufangClass)
        {
            //写入处方分类信息
            string cmdText = "insert into ChufangClass(FatherId,IsSys,Name,Type)values(?,?,?,?)";
            try
            {
                // OLE DB binds placeholders by position, not by name, so this array must follow
                // the column order FatherId, IsSys, Name, Type in the insert text.
                OleDbParameter[] pras = { new OleDbParameter("FatherId", chufangClass.FatherId), 
                                          new OleDbParameter("IsSys", chufangClass.IsSys), 
                                          new OleDbParameter("Name", chufangClass.Name), 
                                          new OleDbParameter("Type", chufangClass.Type), 
                                        };
                DBHelper.ExecuteCommand(cmdText, pras);
            }
            catch (Exception er)
            {
                // The message is only logged here; the rethrow below passes the failure on to the
                // caller.
                Console.WriteLine(er.Message);
                throw er;
            }
        }
        #endregion

        #region 删除一条处方分类信息
        /// <summary>
        /// 根据ChufangClass.Id删除表中本条记录
        /// </summary>
        /// <param name="chufangClass"></param>
        public static void DeleteChufangClass(MelmeliaModel.ChufangClass chufangClass)
        {
            // Only the Id of the passed object is used, and a null argument throws before any
            // database call is made.
            DeleteChufangClassById(chufangClass.Id);
        }
        /// <summary>
        /// 根据id删除数据
        /// </summary>
        /// <param name="id"></param>
        public static void DeleteChufangClassById(int id)
        {
            string cmdText = "delete from ChufangClass where id = ?";
            try
            {
                // The parameter name is not matched against the SQL; this single value fills the
                // one placeholder.
                OleDbParameter[] pras = { new OleDbParameter("Id", id) };
                DBHelper.ExecuteCommand(cmdText, pras);
            }
            catch (Exception er)
            {
                Console.WriteLine(er.Message);
                throw er;
            }
        }
        #endregion

        #region 修改一条处方分类信息
        public static void ModifyChufangClass(MelmeliaModel.ChufangClass chufangClass)
        {
            // All four columns are overwritten from the object, so any field the caller left at
            // its default is stored as that default.
            string cmdText = "update ChufangClass set FatherId=?,IsSys=?,Name=?,Type=? where Id=?";
            try
            {
                // Id comes last because its placeholder is in the where clause, after the four set
                // values; reordering this array would write values into the wrong columns.
                OleDbParameter[] pras = { new OleDbParameter("FatherId", chufangClass.FatherId), 
                                        new OleDbParameter("IsSys", chufangClass.IsSys), 
                                        new OleDbParameter("Name", chufangClass.Name), 
                                        new OleDbParameter("Type", chufangClass.Type), 
                                        new OleDbParameter("Id", chufangClass.Id) 
                                         };
                DBHelper.ExecuteCommand(cmdText, pras);
            }
            catch (Exception er)
            {
                Console.WriteLine(er.Message);
                throw er;
            }
        }
        #endregion

        #region 查询处方分类信息
        public static IList<MelmeliaModel.ChufangClass> GetAllChufangClasses()
        {
            // There is no filter, so a table with no rows gives an empty list rather than null.
            string cmdText = "select * from ChufangClass";
            return GetChufangClassList(cmdText);
        }
        public static MelmeliaModel.ChufangClass GetChufangClassById(int id)
        {
            // Callers must check for null, which is returned when no row has this Id.
            string cmdText = "select * from ChufangClass where Id = ?";
            try
            {
                OleDbParameter[] pras = { new OleDbParameter("Id", id) };
                using (OleDbDataReader reader = DBHelper.GetReader(cmdText, pras))
                {
                    // Read moves to the first matching row; if it returns false there was no
                    // match. Only the first row is mapped.
                    if (reader.Read())
                    {
                        return GetChufangClass(reader);
                    }
                    else
                    {
                        return null;
                    }
                }
            }
            catch (Exception er)
            {
                Console.WriteLine(er.Message);
                throw er;
            }
        }
        /// <summary>
        /// 根据查询语句，返回实体列表
        /// </summary>
        /// <param name="cmdText"></param>
        /// <returns>实体数据列表</returns>
        private static IList<MelmeliaModel.ChufangClass> GetChufangClassList(string cmdText)
        {
            // The list is created before the query runs, so it stays empty when the reader yields
            // no rows.
            List<MelmeliaModel.ChufangClass> chufangClassList = new List<MelmeliaModel.ChufangClass>();
            try
            {
                // An empty parameter array is passed because this overload only runs SQL that has
                // no placeholders.
                using (OleDbDataReader reader = DBHelper.GetReader(cmdText, new OleDbParameter[0]))
                {
                    while (reader.Read())
                    {
                        MelmeliaModel.ChufangClass chufangClass = GetChufangClass(reader);
                        chufangClassList.Add(chufangClass);
                    }
                    // Returning inside the using block disposes the reader only after every row
                    // has been copied into the list.
                    return chufangClassList;
                }
            }
            catch (Exception er)
            {
                Console.WriteLine(er.Message);
                throw er;
            }
        }
        /// <summary>
        /// This is the same loop as the overload above, but the caller supplies the values, which
        /// must match the ? placeholders in order.
        /// </summary>
        private static IList<MelmeliaModel.ChufangClass> GetChufangClassList(string cmdText, params OleDbParameter[] paramValues)
        {
            List<MelmeliaModel.ChufangClass> chufangClassList = new List<MelmeliaModel.ChufangClass>();
            try
            {
                using (OleDbDataReader reader = DBHelper.GetReader(cmdText, paramValues))
                {
                    while (reader.Read())
                    {
                        MelmeliaModel.ChufangClass chufangClass = GetChufangClass(reader);
                        chufangClassList.Add(chufangClass);
                    }
                    return chufangClassList;
                }
            }
            catch (Exception er)
            {
                Console.WriteLine(er.Message);
                throw er;
            }
        }
        /// <summary>
        /// 将DataReader转换为实体对象
        /// </summary>
        private static MelmeliaModel.ChufangClass GetChufangClass(OleDbDataReader reader)
        {
            MelmeliaModel.ChufangClass chufangClass = new MelmeliaModel.ChufangClass();
            // Each column must be present in the result set. A DBNull in an integer column makes
            // Convert.ToInt32 throw InvalidCastException, while a DBNull Name becomes an empty
            // string.
            chufangClass.FatherId = Convert.ToInt32(reader["FatherId"]);
            chufangClass.Id = Convert.ToInt32(reader["Id"]);
            chufangClass.IsSys = Convert.ToInt32(reader["IsSys"]);
            chufangClass.Name = Convert.ToString(reader["Name"]);
            chufangClass.Type = Convert.ToInt32(reader["Type"]);
            return chufangClass;
        }
        #endregion
    }
}

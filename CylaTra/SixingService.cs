/*
 * Reads and writes rows of SixingTable with parameterised OLE DB commands handed to DBHelper. List
 * reads go through one of two private GetSixingsBySql overloads, single reads through
 * GetSixingById, and GetSixing maps each row to a new Sixing in both cases. The caller's flag
 * decides whether an add runs through DBHelper's ExecuteCommand or its Execute_Other. Failures are
 * printed to the console and rethrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using SolsaBex;
using MelmeliaModel;

namespace CylaTra
{
    /// <summary>
    /// 四型Service类
    /// </summary>
    public static class SixingService
    {
        /// <summary>
        /// 添加四型信息
        /// </summary>
        /// <param name="sixing">四型对象</param>
        /// <param name="isDoOther">是否进行ADO.NET操作</param>
        public static void AddSixing(Sixing sixing, bool isDoOther)
        {
            string sql = @"insert into [SixingTable] ([Gongxiao],[Name],[Type])
                            values(@Gongxiao,@Name,@Type)";
            try
            {
                // Values must stay in the same order as the placeholders in the insert, because
                // OLE DB binds text-command parameters by position.
                OleDbParameter[] paramValues = new OleDbParameter[]{
                    new OleDbParameter("@Gongxiao",sixing.Gongxiao),
                    new OleDbParameter("@Name",sixing.Name),
                    new OleDbParameter("@Type",sixing.Type)
                };
                if (isDoOther)
                    DBHelper.Execute_Other(sql, CommandType.Text, paramValues);
                else
                    DBHelper.ExecuteCommand(sql, paramValues);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                throw (ex);
            }
        }

        /// <summary>
        /// 根据四型对象删除四型
        /// </summary>
        /// <param name="sixing">四型对象</param>
        public static void DeleteSixing(Sixing sixing)
        {
            // Only Id is read from the passed object.
            SixingService.DeleteSixingById(sixing.Id);
        }

        /// <summary>
        /// 根据四型的id删除四型
        /// </summary>
        /// <param name="id">四型的id</param>
        public static void DeleteSixingById(int id)
        {
            string sql = @"delete * from [SixingTable] where [Id]=@Id";
            try
            {
                OleDbParameter[] paramValues = new OleDbParameter[]{
                    new OleDbParameter("@Id",id)
                    };
                DBHelper.ExecuteCommand(sql, paramValues);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                throw (ex);
            }
        }

        /// <summary>
        /// 根据四型对象修改四型
        /// </summary>
        /// <param name="sixing">四型对象</param>
        public static void ModifySixing(Sixing sixing)
        {
            string sql = @"update [SixingTable]  Set [Gongxiao]=@Gongxiao,[Name]=@Name,[Type]=@Type where [Id]=@Id";
            try
            {
                // @Id is last to match the where clause that follows the three set columns.
                OleDbParameter[] paramValues = new OleDbParameter[]{
                    new OleDbParameter("@Gongxiao",sixing.Gongxiao),
                    new OleDbParameter("@Name",sixing.Name),
                    new OleDbParameter("@Type",sixing.Type),
                    new OleDbParameter("@Id",sixing.Id)
                };
                DBHelper.ExecuteCommand(sql, paramValues);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                throw (ex);
            }
        }

        /// <summary>
        /// 获取所有的四型
        /// </summary>
        /// <returns>四型</returns>
        public static IList<Sixing> GetAllSixings()
        {
            string sql = @"select * from [SixingTable]";
            return GetSixingsBySql(sql);
        }

        /// <summary>
        /// 根据四型ID值来获取四型类
        /// </summary>
        /// <param name="id">四型表id</param>
        /// <returns>Sixing对象</returns>
        public static Sixing GetSixingById(int id)
        {
            string sql = @"select * from [SixingTable] where [Id]=@Id";
            try
            {
                OleDbParameter[] paramValues = new OleDbParameter[]{
                    new OleDbParameter("@Id",id)
                    };
                // The using block closes the reader on both returns, and a missing Id gives null.
                using (OleDbDataReader reader = DBHelper.GetReader(sql, paramValues))
                {
                    if (reader.Read())
                    {
                        return GetSixing(reader);
                    }
                    return null;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                throw (ex);
            }

        }

        private static IList<Sixing> GetSixingsBySql(string sql)
        {
            List<Sixing> sixings = new List<Sixing>();
            try
            {
                // This overload calls GetReader with no parameters; GetAllSixings uses it because
                // a single-argument call resolves here rather than to the params overload.
                using (OleDbDataReader reader = DBHelper.GetReader(sql))
                {
                    while (reader.Read())
                    {
                        Sixing sixing = GetSixing(reader);
                        sixings.Add(sixing);
                    }
                    // An empty list is returned when no rows match.
                    return sixings;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                throw (ex);
            }
        }

        /// <summary>
        /// Runs the same loop as the overload above, but passes the parameter values on to
        /// GetReader.
        /// </summary>
        private static IList<Sixing> GetSixingsBySql(string sql, params OleDbParameter[] paramValues)
        {
            List<Sixing> sixings = new List<Sixing>();
            try
            {
                using (OleDbDataReader reader = DBHelper.GetReader(sql, paramValues))
                {
                    while (reader.Read())
                    {
                        Sixing sixing = GetSixing(reader);
                        sixings.Add(sixing);
                    }
                    return sixings;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                throw (ex);
            }
        }

        private static Sixing GetSixing(OleDbDataReader reader)
        {
            // Type is kept as text here. Null text columns become empty strings through
            // Convert.ToString, while a null Id makes Convert.ToInt32 throw.
            Sixing sixing = new Sixing();
            sixing.Gongxiao = Convert.ToString(reader["Gongxiao"]);
            sixing.Id = Convert.ToInt32(reader["Id"]);
            sixing.Name = Convert.ToString(reader["Name"]);
            sixing.Type = Convert.ToString(reader["Type"]);
            return sixing;
        }
    }
}

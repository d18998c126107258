/*
 * Maps rows of the Wuwei table to and from Wuwei objects by sending parameterized OleDb SQL
 * through DBHelper. Writes build an OleDbParameter array whose order matches the placeholders in
 * the SQL text. Reads open a reader and turn each row into an entity with ConvertToEntity. Each
 * method that touches the database catches any exception, writes its message to the console and
 * rethrows it to the caller, and no state is kept between calls.
 */
using System;
using System.Collections.Generic;
using MelmeliaModel;
using SolsaBex;
using System.Data.OleDb;
using System.Data;

namespace CylaTra
{
    public static class WuweiService
    {
        /// <summary>
        /// 增加五味信息
        /// </summary>
        /// <param name="isDoOther">执行另外的数据库时使用</param>
        public static void AddWuwei(Wuwei wuwei, bool isDoOther)
        {
            // The five column names and the five placeholders are listed in the same order, and
            // the parameter array below must follow that order too.
            string sql = @"INSERT INTO Wuwei (DbYaocai, Dyqiguan, Gongxiao, Name, Notice ) VALUES (@DbYaocai, @Dyqiguan, @Gongxiao, @Name, @Notice  )";
            try
            {
                // The OleDb provider binds parameters in plain SQL text by position rather than by
                // name, so reordering this array would put values in the wrong columns.
                OleDbParameter[] oledbParameter = {
                                                    new OleDbParameter("@DbYaocai",wuwei.DbYaocai),
                                                    new OleDbParameter("@Dyqiguan",wuwei.Dyqiguan),
                                                    new OleDbParameter("@Gongxiao",wuwei.Gongxiao),
                                                    new OleDbParameter("@Name",wuwei.Name),
                                                    new OleDbParameter("@Notice",wuwei.Notice)
                                                  };
                // When isDoOther is true, the insert goes through Execute_Other with
                // CommandType.Text, which the parameter doc ties to another database; otherwise it
                // goes through ExecuteCommand like the other writes here.
                if (isDoOther)
                {
                    DBHelper.Execute_Other(sql, CommandType.Text, oledbParameter);
                }
                else
                {
                    DBHelper.ExecuteCommand(sql, oledbParameter);
                }
            }
            catch (Exception e)
            {
                // The failure is only logged here; rethrowing means the caller still sees the
                // insert as failed.
                Console.WriteLine(e.Message);
                throw e;
            }

        }

        /// <summary>
        /// 删除五味信息
        /// </summary>
        /// <param name="wuwei">five的对象</param>
        public static void DeleteWuwei(Wuwei wuwei)
        {
            // Only the Id of the object is used, so its other fields have no effect on which row
            // is deleted.
            DeleteWuweiById(wuwei.Id);
        }

        /// <summary>
        /// 删除五味信息
        /// </summary>
        /// <param name="id">five的id</param>
        public static void DeleteWuweiById(int id)
        {
            string sql = @"DELETE FROM Wuwei WHERE Id =@Id";
            try
            {
                OleDbParameter[] oledbParameter = { new OleDbParameter("@Id", id) };

                DBHelper.ExecuteCommand(sql, oledbParameter);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                throw e;
            }
        }

        /// <summary>
        /// 修改五味信息
        /// </summary>
        public static void ModifyWuwei(Wuwei wuwei)
        {
            // Id is matched in the WHERE clause and is not written, so the row's key never changes
            // through this update.
            string sql = @"UPDATE Wuwei SET  DbYaocai=@DbYaocai, Dyqiguan=@Dyqiguan, Gongxiao=@Gongxiao, Name=@Name, Notice=@Notice WHERE  Id=@Id";
            try
            {
                // @Id comes last because its placeholder comes after all the SET placeholders, and
                // the parameters bind by position.
                OleDbParameter[] oledbParameter = {
                                                    new OleDbParameter("@DbYaocai",wuwei.DbYaocai),
                                                    new OleDbParameter("@Dyqiguan",wuwei.Dyqiguan),
                                                    new OleDbParameter("@Gongxiao",wuwei.Gongxiao),
                                                    new OleDbParameter("@Name",wuwei.Name),
                                                    new OleDbParameter("@Notice",wuwei.Notice),
                                                    new OleDbParameter("@Id",wuwei.Id)
                                                  };

                DBHelper.ExecuteCommand(sql, oledbParameter);

            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                throw e;
            }
        }

        /// <summary>
        /// 获取全部的五味信息
        /// </summary>
        public static IList<Wuwei> GetAllWuweis()
        {
            // No filter or ordering is applied, so every row comes back in whatever order the
            // database returns.
            String sql = @"SELECT * FROM Wuwei";
            return Select(sql);
        }

        /// <summary>
        /// 根据主键获取五味对象
        /// </summary>
        public static Wuwei GetWuweiById(int id)
        {
            string sql = @"SELECT * FROM Wuwei WHERE Id=@Id";
            try
            {
                // The using block disposes the reader on both return paths and when an exception
                // is thrown.
                using (OleDbDataReader reader = DBHelper.GetReader(sql, new OleDbParameter("@Id", id)))
                {
                    // Only the first row is read; if no row matches the id, the method returns
                    // null instead of throwing.
                    if (reader.Read())
                    {
                        return ConvertToEntity(reader);
                    }
                    return null;
                }

            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                throw e;
            }

        }

        /// <summary>
        /// 执行当前sql语句(无参数),返回Entity数据
        /// </summary>
        /// <param name="sql">查询语句</param>
        /// <returns>IList&lt;TEntity&gt;</returns>
        private static IList<Wuwei> Select(string sql)
        {
            // If the query returns no rows, the result is an empty list, not null.
            List<Wuwei> list = new List<Wuwei>();
            try
            {
                // An empty parameter array is passed because this overload runs SQL that has no
                // placeholders.
                using (OleDbDataReader dataReader = DBHelper.GetReader(sql, new OleDbParameter[0]))
                {
                    while (dataReader.Read())
                    {
                        list.Add(ConvertToEntity(dataReader));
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
        /// 执行当前sql语句,返回Entity数据
        /// </summary>
        /// <param name="sql">查询语句</param>
        /// <param name="paramValues">参数</param>
        /// <returns>IList&lt;TEntity&gt;</returns>
        private static IList<Wuwei> Select(string sql, params OleDbParameter[] paramValues)
        {
            List<Wuwei> result = new List<Wuwei>();
            try
            {
                using (OleDbDataReader reader = DBHelper.GetReader(sql, paramValues))
                {
                    while (reader.Read())
                    {
                        // Rows are added in reader order, so the list keeps the order the query
                        // produced.
                        Wuwei t = ConvertToEntity(reader);
                        result.Add(t);
                    }
                    return result;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                throw e;
            }
        }

        static Wuwei ConvertToEntity(OleDbDataReader dataRow)
        {
            // Convert.ToString turns a DBNull text column into an empty string, while
            // Convert.ToInt32 on a DBNull Id throws InvalidCastException, so Id must always be
            // filled in.
            Wuwei entity = new Wuwei()
            {
                DbYaocai = Convert.ToString(dataRow["DbYaocai"]),
                Dyqiguan = Convert.ToString(dataRow["Dyqiguan"]),
                Gongxiao = Convert.ToString(dataRow["Gongxiao"]),
                Id = Convert.ToInt32(dataRow["Id"]),
                Name = Convert.ToString(dataRow["Name"]),
                Notice = Convert.ToString(dataRow["Notice"])
            };
            return entity;
        }

    }
}

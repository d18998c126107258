/*
 * Reads and writes rows of the ShiWuFlTable category table through static helpers that build
 * parameterised OLE DB commands and pass them to DBHelper. Single-row and list reads both map each
 * reader row to a new ShiwuClass through GetShiwuClass, and GetShiwuClassesBySql serves all of the
 * list queries. Members with an IsDoOther flag or an _Other suffix use DBHelper's Execute_Other or
 * ExecuteScalar_*_Other calls instead of the default ones. GetFLInfosList builds a filter string,
 * opens DBHelper's connection, counts the matching rows, reads one page through FenyeHelper and
 * closes the connection in a finally block. Errors are printed to the console and rethrown, so
 * callers still see every failure.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using SolsaBex;
using MelmeliaModel;
using MelmeliaModel.JustNeed;
namespace CylaTra
{
    /// <summary>
    /// 事物分类Service类
    /// </summary>
    public static class ShiwuClassService
    {
        /// <summary>
        /// 添加事物分类
        /// </summary>
        /// <param name="shiwuClass">事物分类ShiwuClass类对象</param>
        public static void AddShiwuClass(ShiwuClass shiwuClass)
        {
            // Uses the ExecuteCommand path; call the overload with true to route the insert
            // through Execute_Other instead.
            AddShiwuClass(shiwuClass, false);
        }
        /// <summary>
        /// 添加事物分类
        /// </summary>
        /// <param name="shiwuClass">事物分类ShiwuClass类对象</param>
        /// <param name="IsDoOther">IsDoOther为true时调用ADO.NET对象进行操作</param>
        public static void AddShiwuClass(ShiwuClass shiwuClass, bool IsDoOther)
        {
            string sql = @"insert into [ShiWuFlTable] ([BieName],[FatherId],[Image],[IsSys],[Name],[Sort],[Type])
                            values(@BieName,@FatherId,@Image,@IsSys,@Name,@Sort,@Type)";
            try
            {
                // OLE DB binds text-command parameters by position, not by name, so this array
                // must list values in the same order as the placeholders in the insert statement;
                // reordering one without the other stores values in the wrong columns.
                OleDbParameter[] paramValues = new OleDbParameter[]{
                    new OleDbParameter("@BieName",shiwuClass.BieName),
                    new OleDbParameter("@FatherId",shiwuClass.FatherId),
                    new OleDbParameter("@Image",shiwuClass.Image),
                    new OleDbParameter("@IsSys",shiwuClass.IsSys),
                    new OleDbParameter("@Name",shiwuClass.Name),
                    new OleDbParameter("@Sort",shiwuClass.Sort),
                    new OleDbParameter("@Type",shiwuClass.Type)
                };
                if (IsDoOther)
                {
                    DBHelper.Execute_Other(sql, CommandType.Text, paramValues);
                }
                else
                {
                    DBHelper.ExecuteCommand(sql, paramValues);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                throw (ex);
            }
        }
        /// <summary>
        /// 根据事物分类ShiwuClass类对象来删除事物分类
        /// </summary>
        /// <param name="shiwuClass">事物分类ShiwuClass类对象</param>
        public static void DeleteShiwuClass(ShiwuClass shiwuClass)
        {
            // Only the Id of the passed object is used; its other fields play no part in the
            // delete.
            DeleteShiwuClassById(shiwuClass.Id);
        }
        /// <summary>
        /// 根据编号Id来删除事物分类
        /// </summary>
        /// <param name="id">事物分类主键Id</param>
        public static void DeleteShiwuClassById(int id)
        {
            string sql = @"delete from [ShiWuFlTable] where [Id]=@Id";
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
        /// 根据事物分类 ShiwuClass类对象来修改事物分类
        /// </summary>
        /// <param name="shiwuClass">事物分类ShiwuClass类对象</param>
        public static void ModifyShiwuClass(ShiwuClass shiwuClass)
        {
            string sql = "update [ShiWuFlTable] set [BieName]=@BieName," +
                "[FatherId]=@FatherId," +
                "[Image]=@Image," +
                "[IsSys]=@IsSys," +
                "[Name]=@Name," +
                "[Sort]=@Sort," +
                "[Type]=@Type where [Id]=@Id";
            try
            {
                // @Id comes last because the where clause follows the set list, which keeps
                // positional binding aligned with the statement.
                OleDbParameter[] paramValues = new OleDbParameter[]{
                    new OleDbParameter("@BieName",shiwuClass.BieName),
                    new OleDbParameter("@FatherId",shiwuClass.FatherId),
                    new OleDbParameter("@Image",shiwuClass.Image),
                    new OleDbParameter("@IsSys",shiwuClass.IsSys),
                    new OleDbParameter("@Name",shiwuClass.Name),
                    new OleDbParameter("@Sort",shiwuClass.Sort),
                    new OleDbParameter("@Type",shiwuClass.Type),
                    new OleDbParameter("@Id",shiwuClass.Id)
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
        /// 获取所有事物分类
        /// </summary>
        /// <returns>事物分类列表IList<ShiwuClass></returns>
        public static IList<ShiwuClass> GetAllShiwuClasses()
        {
            string sql = @"select * from [ShiWuFlTable]";
            return GetShiwuClassesBySql(sql);
        }

        /// <summary>
        /// 通过编号Id获取事物分类
        /// </summary>
        /// <param name="id">事物分类对象中的关键Id</param>
        public static ShiwuClass GetShiwuClassById(int id)
        {
            string sql = "select * from [ShiWuFlTable] where [Id]=@Id";
            ShiwuClass shiwuClass = null;
            try
            {
                OleDbParameter[] paramValues = new OleDbParameter[]{
                    new OleDbParameter("@Id",id)
                    };
                // The using block disposes the reader on both the found and the not-found return.
                using (OleDbDataReader reader = DBHelper.GetReader(sql, paramValues))
                {
                    // Only the first matching row is mapped, and a missing Id yields null rather
                    // than an exception.
                    if (reader.Read())
                    {
                        shiwuClass = GetShiwuClass(shiwuClass, reader);
                        return shiwuClass;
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
        /// <summary>
        /// 通过查询语句返回事物分类列表
        /// </summary>
        /// <param name="sql">查询语句，尽量使用select * from ShiWuFlTable translate</param>
        /// <param name="paramValues">OleDbParameter传参</param>
        /// <returns>IList<ShiwuClass></returns>
        public static IList<ShiwuClass> GetShiwuClassesBySql(string sql, params OleDbParameter[] paramValues)
        {
            // An empty list, not null, comes back when the query matches no rows.
            List<ShiwuClass> list = new List<ShiwuClass>();
            try
            {
                ShiwuClass shiwuClass = null;
                using (OleDbDataReader reader = DBHelper.GetReader(sql, paramValues))
                {
                    while (reader.Read())
                    {
                        // GetShiwuClass creates a fresh object for each row, so every list entry
                        // is a separate instance even though the same local is reused.
                        shiwuClass = GetShiwuClass(shiwuClass, reader);
                        list.Add(shiwuClass);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                throw (ex);
            }
            return list;
        }

        //获取事物分类
        private static ShiwuClass GetShiwuClass(ShiwuClass shiwuClass, OleDbDataReader reader)
        {
            // Whatever the caller passed in is replaced by a new object. Convert.ToString turns a
            // null text column into an empty string, but Convert.ToInt32 throws on a null, so
            // FatherId, Id, IsSys, Sort and Type must be non-null in every row read here.
            shiwuClass = new ShiwuClass();
            shiwuClass.BieName = Convert.ToString(reader["BieName"]);
            shiwuClass.FatherId = Convert.ToInt32(reader["FatherId"]);
            shiwuClass.Id = Convert.ToInt32(reader["Id"]);
            shiwuClass.Image = Convert.ToString(reader["Image"]);
            shiwuClass.IsSys = Convert.ToInt32(reader["IsSys"]);
            shiwuClass.Name = Convert.ToString(reader["Name"]);
            shiwuClass.Sort = Convert.ToInt32(reader["Sort"]);
            shiwuClass.Type = Convert.ToInt32(reader["Type"]);
            return shiwuClass;
        }
        /// <summary>
        /// 通过父分类来返回子分类
        /// </summary>
        /// <param name="fatherId">父分类Id</param>
        /// <returns>事物分类</returns>
        public static IList<ShiwuClass> GetShiwuClassesByFatherId(string fatherId)
        {
            // fatherId is bound as a parameter, and child rows come back with the highest Sort
            // first.
            string sql = @"select * from ShiWuFlTable where FatherId=@FatherId order by Sort desc";
            return GetShiwuClassesBySql(sql, new OleDbParameter("@FatherId", fatherId));
        }

        //根据父类ID返回子类集合
        public static IList<ShiwuClass> GetShiwuClassesByFatherId_Type(string fatherId, int type)
        {
            // The numeric type is written straight into the SQL text while fatherId stays a
            // parameter; for type 2 the filter reads "where Type=2 and FatherId=@FatherId".
            string sql = @"select * from ShiWuFlTable where Type=" + type.ToString() + " and FatherId=@FatherId order by Sort desc";
            return GetShiwuClassesBySql(sql, new OleDbParameter("@FatherId", fatherId));
        }

        //通过事物名称获取事物分类Id
        public static int GetShiwuClassIdByName(string name)
        {
            // Sorting by Sort descending puts the highest-sorted match first when several rows
            // share a name, so that row's Id is the one a first-row scalar read would return.
            string sql = @"select Id from [ShiWuFlTable] where Name=@Name order by Sort desc";
            return DBHelper.GetScalar(sql, new OleDbParameter("@Name", name));
        }

        //通过事物名称获取事物分类Id
        public static int GetShiwuClassIdByName_Other(string name)
        {
            string sql = @"select Id from [ShiWuFlTable] where Name=@Name order by Sort desc";
            // Runs the same query as GetShiwuClassIdByName, but through DBHelper's
            // ExecuteScalar_Int_Other instead of GetScalar.
            return DBHelper.ExecuteScalar_Int_Other(sql, CommandType.Text, new OleDbParameter("@Name", name));
        }

        //通过事物小类id获取父类Id
        public static int GetFatherIdByCid_Other(string cid)
        {
            string sql = "select FatherId from [ShiWuFlTable] where Id=@Id";
            return DBHelper.ExecuteScalar_Int_Other(sql, CommandType.Text, new OleDbParameter("@Id",cid));
        }

        //根据父类的ID和文物的类型输出个类下的子类
        public static string GetShowFlSql(int fatherId, int type)
        {
            // Only builds and returns the query text and executes nothing. For example, fatherId 5
            // with type -1 skips the Type filter and gives "select * from ShiWuFlTable where
            // IsSys=2 And FatherId=5  Order By Sort Desc ".
            string sql = @"select * from ShiWuFlTable where IsSys=2";   //IsSys=1代表是ZDK的，2代表是sql数据库的产品资料
            if (type != -1)
            {
                sql += " and Type=" + type;
            }
            sql += " And FatherId=" + fatherId + "  Order By Sort Desc ";
            return sql;
        }

        /// <summary>
        /// 根据id获取产品类型
        /// </summary>
        /// <param name="id">产品类型id</param>
        /// <returns>产品类型名称</returns>
        public static string GetShiwuClassNameById(string id)
        {
            object objId = DBHelper.ExecuteScalar_Object_Other("select Name from  ShiWuFlTable where Id=@Id", CommandType.Text, new OleDbParameter("@Id", id));
            // A null scalar, such as when no row has this Id, gives an empty string instead of an
            // exception.
            if (objId != null)
            {
                return objId.ToString();
            }
            return "";
        }

        /// <summary>
        /// Sets xxCount to the number of matching rows and pageCount from that total, then returns
        /// only the rows on currentPage. Both ref values are reset to zero first, so they stay zero
        /// if the count fails.
        /// </summary>
        public static IList<ShiwuClass_Man> GetFLInfosList(string key, int type, int fatherId, int pageSize, int currentPage, ref int xxCount, ref int pageCount)
        {
            List<ShiwuClass_Man> list = new List<ShiwuClass_Man>();
            xxCount = 0;
            pageCount = 0;
            string columns = "[Id],[Name],[FatherId],[image],[IsSys],[Type]";
            //条件
            string where = "1=1";
            //父ID
            if (fatherId > 0)
            {
                where += " and [FatherId]=" + fatherId;
            }
            //物业类型
            if (type != -1)
            {
                where += " and [Type]=" + type;
            }
            // The filter starts as "1=1" so that each optional clause can be appended with "and";
            // fatherId 3 with type 1 gives "1=1 and [FatherId]=3 and [Type]=1". The search text
            // passes through ComHelper.FunStr and then has its single quotes doubled, so O'Hara
            // becomes "[Name] Like '%O''Hara%'".
            key = SolsaBex.ComHelper.FunStr(key);
            if (!string.IsNullOrEmpty(key))
            {
                where = where + " AND [Name] Like '%" + key.Replace("'", "''") + "%'";
            }
            try
            {
                // One connection is opened for both the count and the paged read, and the finally
                // block closes it whether or not they succeed.
                DBHelper.OpenCon();
                xxCount = GetOleDbCount(where);
                // FenyeHelper derives the page count from the total and pageSize, and the paged
                // reader below receives both values.
                pageCount = FenyeHelper.GetPageCount(xxCount, pageSize);
                ShiwuClass_Man shiwuClass_Man = null;
                using (OleDbDataReader reader = FenyeHelper.PageView_Reader_Other(" [ShiWuFlTable] ", columns, "Id", where, "", false, pageSize, currentPage, pageCount, xxCount))
                {
                    while (reader.Read())
                    {
                        shiwuClass_Man = new ShiwuClass_Man();
                        // The direct int cast requires Id to come back as a 32-bit integer, while
                        // the other columns here are read as text.
                        shiwuClass_Man.Id = (int)reader["Id"];
                        shiwuClass_Man.Name = reader["Name"].ToString();
                        shiwuClass_Man.FatherFl = reader["FatherId"].ToString();
                        // FatherId is shown as a name: an empty value becomes "-1", 0 becomes
                        // "九类物业", and any other value is looked up with GetShiwuClassNameById,
                        // which costs one extra query per row.
                        shiwuClass_Man.FatherFl = string.IsNullOrEmpty(shiwuClass_Man.FatherFl)
                                                      ? "-1"
                                                      : (shiwuClass_Man.FatherFl == "0" ? "九类物业" : GetShiwuClassNameById(shiwuClass_Man.FatherFl));
                        shiwuClass_Man.IsSys = reader["IsSys"].ToString();
                        // Any Type value other than 1 is labelled "房产".
                        shiwuClass_Man.Type = (reader["Type"].ToString() == "1" ? "九类物业" : "房产");

                        list.Add(shiwuClass_Man);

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

        private static int GetOleDbCount(string where)
        {
            // Counts with the same where string as the page query, so the total and the page rows
            // describe the same set.
            return FenyeHelper.GetXxTotalCount_Other("[ShiWuFlTable]", "ID", where);
        }


    }
}

/*
 * Static OleDb data access for the Ch_yaocai table: insert, update and delete by Id, reads of one
 * row or all rows, a name-to-Id lookup, a filtered paged listing, and a builder for a delete
 * statement. Each write builds a parameter array in the same order as the placeholders in its SQL
 * text and passes both to DBHelper. Reads go through DBHelper.GetReader, and GetCh_yaocai maps
 * each row. Insert and the name lookup can run against a second database through the isDoOther
 * flag. The paged listing opens the connection with DBHelper.OpenCon before any FenyeHelper call
 * and closes the reader and then the connection in finally.
 */
using System;
using System.Data;
using System.Collections.Generic;


using System.Data.OleDb;

using SolsaBex;
using MelmeliaModel;
using MelmeliaModel.JustNeed;

namespace CylaTra
{
    /// <summary>
    /// Holds no state of its own, so every call builds its SQL and parameters afresh, and calls do
    /// not depend on each other's order.
    /// </summary>
    public static class Ch_yaocaiService
    {
        #region 基本操作 增删改
        /// <summary>
        /// 添加
        /// <param name="isDoOther">是否是处理Other数据库</param>
        /// </summary>
        public static void AddCh_yaocai(Ch_yaocai Ch_yaocai, bool isDoOther)
        {
            // Id is left out of the column list, so the new row's Id is not taken from the passed
            // object.
            string strSql = "insert into Ch_yaocai (AddTime,BieName,Fid,Gn_zz,Gongneng,Image,IsShouchang,IsSys,Name,Notice,Property,Shoupin,Sid,Sixing,Type,Wuwei,Xwgj,Yongfa) values (@AddTime,@BieName,@Fid,@Gn_zz,@Gongneng,@Image,@IsShouchang,@IsSys,@Name,@Notice,@Property,@Shoupin,@Sid,@Sixing,@Type,@Wuwei,@Xwgj,@Yongfa)";
            
            try
            {
                // OleDb binds parameters by position rather than by name, so this array must keep
                // the same order as the placeholders in the VALUES list; swapping two entries
                // would store each value in the other's column.
                OleDbParameter[] paramValues = new OleDbParameter[] 
                {
                    new OleDbParameter("@AddTime", Ch_yaocai.AddTime),
			        new OleDbParameter("@BieName", Ch_yaocai.BieName),
			        new OleDbParameter("@Fid", Ch_yaocai.Fid),
			        new OleDbParameter("@Gn_zz", Ch_yaocai.Gn_zz),
			        new OleDbParameter("@Gongneng", Ch_yaocai.Gongneng),
			        new OleDbParameter("@Image", Ch_yaocai.Image),
			        new OleDbParameter("@IsShouchang", Ch_yaocai.IsShouchang),
			        new OleDbParameter("@IsSys", Ch_yaocai.IsSys),
			        new OleDbParameter("@Name", Ch_yaocai.Name),
			        new OleDbParameter("@Notice", Ch_yaocai.Notice),
			        new OleDbParameter("@Property", Ch_yaocai.Property),
			        new OleDbParameter("@Shoupin", Ch_yaocai.Shoupin),
			        new OleDbParameter("@Sid", Ch_yaocai.Sid),
			        new OleDbParameter("@Sixing", Ch_yaocai.Sixing),
			        new OleDbParameter("@Type", Ch_yaocai.Type),
			        new OleDbParameter("@Wuwei", Ch_yaocai.Wuwei),
			        new OleDbParameter("@Xwgj", Ch_yaocai.Xwgj),
			        new OleDbParameter("@Yongfa", Ch_yaocai.Yongfa),
                };

                // When isDoOther is true the statement goes through Execute_Other with
                // CommandType.Text; otherwise it goes through the default ExecuteCommand.
                if (isDoOther)
                {
                    DBHelper.Execute_Other(strSql, CommandType.Text, paramValues);
                }
                else
                {
                    DBHelper.ExecuteCommand(strSql, paramValues);
                }
            }
            catch (Exception ex)
            {
                // The message is written to the console and the exception is thrown again, so
                // callers still see the failure.
                Console.WriteLine(ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// 删除
        ///</summary> 
        public static void DeleteCh_yaocai(Ch_yaocai Ch_yaocai)
        {
            // Only the object's Id is used; every other field is ignored. A null object fails
            // here, before any SQL runs.
            DeleteCh_yaocaiById(Ch_yaocai.Id);
        }

        /// <summary>
        /// 根据id删除
        /// </summary>
        public static void DeleteCh_yaocaiById(int id)
        {
            // Removes only rows whose Id equals the argument; an Id that matches nothing deletes
            // nothing.
            string strSql = "delete from Ch_yaocai where Id = @Id";

            try
            {
                OleDbParameter[] paramValues = new OleDbParameter[] 
                {
                    new OleDbParameter("@Id", id),
                };

                DBHelper.ExecuteCommand(strSql, paramValues);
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
        public static void ModifyCh_yaocai(Ch_yaocai Ch_yaocai)
        {
            // Id sits in the WHERE clause after all the SET placeholders, which is why it is the
            // last entry in the parameter array below.
            string strSql = "update Ch_yaocai set AddTime = @AddTime, BieName = @BieName, Fid = @Fid, Gn_zz = @Gn_zz, Gongneng = @Gongneng, Image = @Image, IsShouchang = @IsShouchang, IsSys = @IsSys, Name = @Name, Notice = @Notice, Property = @Property, Shoupin = @Shoupin, Sid = @Sid, Sixing = @Sixing, Type = @Type, Wuwei = @Wuwei, Xwgj = @Xwgj, Yongfa = @Yongfa where Id = @Id";

            try
            {
                // Must mirror the placeholder order above, as with insert; moving @Id earlier
                // would bind it to a SET column.
                OleDbParameter[] paramValues = new OleDbParameter[] 
                {
                    new OleDbParameter("@AddTime", Ch_yaocai.AddTime),
                    new OleDbParameter("@BieName", Ch_yaocai.BieName),
                    new OleDbParameter("@Fid", Ch_yaocai.Fid),
                    new OleDbParameter("@Gn_zz", Ch_yaocai.Gn_zz),
                    new OleDbParameter("@Gongneng", Ch_yaocai.Gongneng),
                    new OleDbParameter("@Image", Ch_yaocai.Image),
                    new OleDbParameter("@IsShouchang", Ch_yaocai.IsShouchang),
                    new OleDbParameter("@IsSys", Ch_yaocai.IsSys),
                    new OleDbParameter("@Name", Ch_yaocai.Name),
                    new OleDbParameter("@Notice", Ch_yaocai.Notice),
                    new OleDbParameter("@Property", Ch_yaocai.Property),
                    new OleDbParameter("@Shoupin", Ch_yaocai.Shoupin),
                    new OleDbParameter("@Sid", Ch_yaocai.Sid),
                    new OleDbParameter("@Sixing", Ch_yaocai.Sixing),
                    new OleDbParameter("@Type", Ch_yaocai.Type),
                    new OleDbParameter("@Wuwei", Ch_yaocai.Wuwei),
                    new OleDbParameter("@Xwgj", Ch_yaocai.Xwgj),
                    new OleDbParameter("@Yongfa", Ch_yaocai.Yongfa),
                    new OleDbParameter("@Id", Ch_yaocai.Id),
                };

                // All eighteen columns are overwritten, so a field left unset on the object
                // replaces whatever the row held.
                DBHelper.ExecuteCommand(strSql, paramValues);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                throw ex;
            }
        }
        #endregion

        #region 基本方法
        /// 获取查询信息
        public static IList<Ch_yaocai> GetAllCh_yaocais()
        {
            // No filter and no ORDER BY, so every row is returned in whatever order the database
            // yields.
            string strSql = "select * from Ch_yaocai";

            return GetIListBySql(strSql);
        }
        /// 获取单个
        public static Ch_yaocai GetCh_yaocaiById(int id)
        {
            string strSql = "select * from Ch_yaocai where Id = @Id";
            Ch_yaocai Ch_yaocaiInfo;

            try
            {
                OleDbParameter[] paramValues = new OleDbParameter[] 
                {
                    new OleDbParameter("@Id", id)
                };

                // The using block disposes the reader even when mapping throws.
                using (OleDbDataReader reader = DBHelper.GetReader(strSql, paramValues))
                {
                    // Only the first matching row is read and mapped.
                    if (reader.Read())
                    {
                        Ch_yaocaiInfo = GetCh_yaocai(reader);
                    }
                    else
                    {
                        // When no row has this Id the method returns null, so callers must check
                        // for it.
                        Ch_yaocaiInfo = null;
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                throw ex;
            }

            return Ch_yaocaiInfo;
        }
        #endregion

        #region 根据传入Sql获取数据IList,DataTable

        /// <summary>
        /// 根据传入的Sql返回泛型实体
        ///</summary>
        static IList<Ch_yaocai> GetIListBySql(string strSql)
        {
            // Stays empty when the query returns no rows, so callers get an empty list rather than
            // null.
            IList<Ch_yaocai> lstCh_yaocai = new List<Ch_yaocai>();

            try
            {
                // This overload runs the SQL text exactly as given, with no parameters.
                using (OleDbDataReader reader = DBHelper.GetReader(strSql))
                {
                    while (reader.Read())
                    {
                        Ch_yaocai Ch_yaocaiInfo = GetCh_yaocai(reader);
                        lstCh_yaocai.Add(Ch_yaocaiInfo);
                    }
                    return lstCh_yaocai;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// 根据传入的Sql返回泛型实体
        ///</summary>
        static IList<Ch_yaocai> GetIListBySql(string strSql, params OleDbParameter[] paramValues)
        {
            IList<Ch_yaocai> lstCh_yaocai = new List<Ch_yaocai>();

            try
            {
                // Same loop as the overload above, with the extra parameters handed to
                // DBHelper.GetReader.
                using (OleDbDataReader reader = DBHelper.GetReader(strSql, paramValues))
                {
                    while (reader.Read())
                    {
                        Ch_yaocai Ch_yaocaiInfo = GetCh_yaocai(reader);
                        lstCh_yaocai.Add(Ch_yaocaiInfo);
                    }
                    return lstCh_yaocai;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                throw ex;
            }
        }
        #endregion

        #region 读取记录

        /// <summary>
        /// 记录从数据库读取到类中
        /// </summary>
        static Ch_yaocai GetCh_yaocai(OleDbDataReader reader)
        {
            // Reads columns by name, so the query must return all nineteen of them.
            // Convert.ToString turns DBNull into an empty string, so a null BieName becomes "".
            Ch_yaocai Ch_yaocaiInfo = new Ch_yaocai();

            Ch_yaocaiInfo.AddTime = Convert.ToString(reader["AddTime"]);
            Ch_yaocaiInfo.BieName = Convert.ToString(reader["BieName"]);
            Ch_yaocaiInfo.Fid = Convert.ToString(reader["Fid"]);
            Ch_yaocaiInfo.Gn_zz = Convert.ToString(reader["Gn_zz"]);
            Ch_yaocaiInfo.Gongneng = Convert.ToString(reader["Gongneng"]);
            // Id, IsShouchang, IsSys and Type go through Convert.ToInt32, which throws on DBNull,
            // so a null in any of these columns makes the whole read fail.
            Ch_yaocaiInfo.Id = Convert.ToInt32(reader["Id"]);
            Ch_yaocaiInfo.Image = Convert.ToString(reader["Image"]);
            Ch_yaocaiInfo.IsShouchang = Convert.ToInt32(reader["IsShouchang"]);
            Ch_yaocaiInfo.IsSys = Convert.ToInt32(reader["IsSys"]);
            Ch_yaocaiInfo.Name = Convert.ToString(reader["Name"]);
            Ch_yaocaiInfo.Notice = Convert.ToString(reader["Notice"]);
            Ch_yaocaiInfo.Property = Convert.ToString(reader["Property"]);
            Ch_yaocaiInfo.Shoupin = Convert.ToString(reader["Shoupin"]);
            Ch_yaocaiInfo.Sid = Convert.ToString(reader["Sid"]);
            Ch_yaocaiInfo.Sixing = Convert.ToString(reader["Sixing"]);
            Ch_yaocaiInfo.Type = Convert.ToInt32(reader["Type"]);
            Ch_yaocaiInfo.Wuwei = Convert.ToString(reader["Wuwei"]);
            Ch_yaocaiInfo.Xwgj = Convert.ToString(reader["Xwgj"]);
            Ch_yaocaiInfo.Yongfa = Convert.ToString(reader["Yongfa"]);
            
            return Ch_yaocaiInfo;
        }
        #endregion

        #region 根据药材名称获取药材Id

        /// <summary>
        /// 根据药材名称获取药材Id
        /// <remark>
        /// <param name="isDoOther">是否处理本地化数据</param>
        /// </remark>
        /// </summary>
        public static int GetIdByYaocaiName(string name, bool isDoOther)
        {
            // The name passes through ComHelper.FunStr before it is bound.
            name = ComHelper.FunStr(name);

            // Matches the value against either Name or BieName, but only in rows with IsSys = 1.
            // With no ORDER BY, which Id top 1 returns is unspecified when several rows match.
            string strSql = "select top 1 id from ch_yaocai where IsSys = 1 and (Name = @Name or BieName = @Name);";

            // Each branch builds its own parameter object. isDoOther picks ExecuteScalar_Int_Other
            // with CommandType.Text; otherwise GetScalar is used.
            return isDoOther ? DBHelper.ExecuteScalar_Int_Other(strSql, CommandType.Text, new OleDbParameter("@Name", name)) : DBHelper.GetScalar(strSql, new OleDbParameter("@Name", name));
        }
        #endregion

        #region 获取药材集合-分页

        /// <summary>
        /// 获取药材集合-根据条件
        /// </summary>
        /// <param name="pageSize">每页显示的记录条数</param>
        /// <param name="currentPage">当前页</param>
        /// <param name="xxCount">总记录数</param>
        /// <param name="pageCount">总页数</param>
        public static IList<Ch_yaocaiInfo> GetYaocaiInfosList(string key, string gn, string sixing, string wuwei, int pageSize, int currentPage, ref int xxCount, ref int pageCount)
        {
            // Each entry carries only Id, IsSys, Name and the two class names resolved from Fid
            // and Sid.
            IList<Ch_yaocaiInfo> infolist = new List<Ch_yaocaiInfo>();

            // Both outputs are reset to zero before counting, so values left from an earlier call
            // never survive into this one.
            xxCount = 0;
            pageCount = 0;

            // A cache that lives for one call, mapping a class id to its name, so each distinct
            // Fid or Sid value is looked up once per page rather than once per row.
            Dictionary<string, string> dictFlName = new Dictionary<string, string>();
            string flName = string.Empty, firstFlName = string.Empty;

            // Only these columns are selected for the page; they are all that the loop below
            // reads.
            string fldName = "Id,IsSys,Name,Fid,Sid";

            //传入的查询条件
            String strWhere = " 1 = 1 ";

            #region //传入的查询条件

            // The key is cleaned with ComHelper.FunStr first; a key that is empty afterwards adds
            // no condition.
            key = ComHelper.FunStr(key);
            if (!string.IsNullOrEmpty(key))
            {
                strWhere = strWhere + " and " + ComHelper.GetLikeNameWhere(key, "Name", "Shoupin");
            }

            if (!string.IsNullOrEmpty(sixing))
            {
                // These filters are embedded as literals, so each single quote is doubled: a value
                // a'b becomes 'a''b'. Null or empty filters are skipped, and the rest are joined
                // with AND.
                strWhere = strWhere + " and Ch_Yaocai1.Sixing = '" + sixing.Replace("'", "''") + "'";
            }

            if (!string.IsNullOrEmpty(wuwei))
            {
                strWhere = strWhere + " and Ch_Yaocai1.Wuwei = '" + wuwei.Replace("'", "''") + "'";
            }

            if (!string.IsNullOrEmpty(gn))
            {
                strWhere = strWhere + " and Ch_Yaocai1.Gn_zz = '" + gn.Replace("'", "''") + "'";
            }      
            #endregion     

            OleDbDataReader reader = null;
            try
            {
                // The connection is opened here because the count and page calls below run on it;
                // finally closes it.
                DBHelper.OpenCon();

                //取得总记录数
                xxCount = FenyeHelper.GetXxTotalCount_Other("Ch_Yaocai1", "id", strWhere);

                //取得总页数
                pageCount = FenyeHelper.GetPageCount(xxCount, pageSize);

                Ch_yaocaiInfo info = null;
                // Fetches one page from Ch_Yaocai1 keyed on Id, using the count and page total
                // just computed.
                reader = FenyeHelper.PageView_Reader_Other2("Ch_Yaocai1", fldName, "Id", strWhere, "", false, pageSize, currentPage, pageCount, xxCount);

                while (reader.Read())
                {
                    info = new Ch_yaocaiInfo();

                    // Direct casts require IsSys and Id to be non-null integers; unlike
                    // GetCh_yaocai there is no Convert fallback.
                    info.Id = (int)reader["Id"];
                    info.IsSys = (int)reader["IsSys"];
                    info.Name = reader["Name"].ToString();
                    // Fid and Sid are each turned into a class name through the shared cache.
                    flName = reader["Fid"].ToString();
                    info.FirstFl = GetMedicineClassName(dictFlName, flName, firstFlName);
                    flName = reader["Sid"].ToString();
                    info.SecondFl = GetMedicineClassName(dictFlName, flName, firstFlName);

                    infolist.Add(info);
                }
            }
            catch (Exception ex)
            {
                // Rethrows without writing to the console, unlike the other methods.
                throw ex;
            }
            finally
            {
                // Runs on success and on failure, closing the reader before the connection it
                // uses.
                DBHelper.CloseReader(reader);
                DBHelper.CloseCon();
            }

            return infolist;
        }

        /// <summary>
        /// Returns an empty string without a lookup when flName is null, empty or "0". Otherwise it
        /// returns the cached name, or on a miss calls MedicineClassService and caches the result.
        /// Example: the first row with Fid "12" triggers a service call; later rows with "12" are
        /// served from the dictionary.
        /// </summary>
        static string GetMedicineClassName(Dictionary<string, string> dictFlName, string flName, string firstFlName)
        {
            firstFlName = string.Empty;
            // The && chain short-circuits, so TryGetValue only runs for a real id. On a miss it
            // sets firstFlName to null, and the service call then replaces that value.
            if (!string.IsNullOrEmpty(flName) && flName != "0" && !dictFlName.TryGetValue(flName, out firstFlName))
            {
                firstFlName = MedicineClassService.GetMedicineClassNameById(flName);
                dictFlName.Add(flName, firstFlName);
            }
            return firstFlName;
        }
        #endregion

        #region 删除sql

        /// <summary>
        /// 生成删除语句
        /// </summary>
        /// <returns></returns>
        public static string GetDelCh_yaocaiSql(int id)
        {
            // Only builds the SQL and does not run it. Because id is an int, the text holds only a
            // number: id 5 gives "Delete from Ch_yaocai where Id = 5".
            return string.Format("Delete from Ch_yaocai where Id = {0}", id);
        }
        #endregion
    }
}

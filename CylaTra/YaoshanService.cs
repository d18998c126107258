/*
 * Maps rows of the tbYaoshan table to Yaoshan objects and back through parameterized OLE DB
 * commands run by DBHelper. Insert and name lookup switch to the "_Other" helper calls when
 * isDoOther is true. Update, delete and the full-table and by-id reads use only the default
 * DBHelper calls. Reads go through GetReader and FunYaoshanFromReader, which builds one object per
 * row. The paged listing opens a connection, counts matching rows, reads one page through
 * FenyeHelper, resolves class names with a per-call cache, and closes reader and connection in a
 * finally block.
 */
using System;
using System.Collections.Generic;
using MelmeliaModel;
using System.Data.OleDb;
using SolsaBex;
using System.Data;


namespace CylaTra
{
    /// <summary>
    /// 药膳的业务操作类:负责向数据库添加药膳、修改药膳、删除药膳、获取所有药膳、根据编号获取对应的药膳、根据名称获取药膳编号
    /// </summary>
    public static class YaoshanService
    {
        /// <summary>
        /// 向数据库添加药膳
        /// </summary>
        /// <param name="yaoshan">要添加的药膳</param>
        /// <param name="isDoOther">是否执行别的数据提供程序</param>
        public static void AddYaoshan(Yaoshan yaoshan,bool isDoOther)
        {
            // The column list and the value placeholders line up one to one, and OLE DB binds
            // parameters by position rather than by name, so the array below must keep this same
            // order, AddTime first and Zuofa last; Id is not inserted.
            string sql = "insert into tbYaoshan(AddTime,Fid,Fuliao,Image,IsShouchang,IsSys,JkTip,Kouwei,Name,Shoupin,Sid,SyEffct,Tiaoliao,Type,Weight,XxJieshao,Zhuliao,Zuofa) values(@AddTime,@Fid,@Fuliao,@Image,@IsShouchang,@IsSys,@JkTip,@Kouwei,@Name,@Shoupin,@Sid,@SyEffct,@Tiaoliao,@Type,@Weight,@XxJieshao,@Zhuliao,@Zuofa)";
            try
            {
                OleDbParameter[] paramValues ={
                      new OleDbParameter("@AddTime",yaoshan.AddTime),
new OleDbParameter("@Fid",yaoshan.Fid),
new OleDbParameter("@Fuliao",yaoshan.Fuliao),
new OleDbParameter("@Image",yaoshan.Image),
new OleDbParameter("@IsShouchang",yaoshan.IsShouchang),
new OleDbParameter("@IsSys",yaoshan.IsSys),
new OleDbParameter("@JkTip",yaoshan.JkTip),
new OleDbParameter("@Kouwei",yaoshan.Kouwei),
new OleDbParameter("@Name",yaoshan.Name),
new OleDbParameter("@Shoupin",yaoshan.Shoupin),
new OleDbParameter("@Sid",yaoshan.Sid),
new OleDbParameter("@SyEffct",yaoshan.SyEffct),
new OleDbParameter("@Tiaoliao",yaoshan.Tiaoliao),
new OleDbParameter("@Type",yaoshan.Type),
new OleDbParameter("@Weight",yaoshan.Weight),
new OleDbParameter("@XxJieshao",yaoshan.XxJieshao),
new OleDbParameter("@Zhuliao",yaoshan.Zhuliao),
new OleDbParameter("@Zuofa",yaoshan.Zuofa) };
                // Both branches run the same SQL and parameters; true goes through Execute_Other
                // with an explicit CommandType.Text, false through ExecuteCommand.
                if (isDoOther)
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
                // The message is written to the console and the same exception is rethrown, so
                // callers still see the failure; the other catch blocks with logging follow this
                // pattern.
                Console.WriteLine(ex.Message); throw ex;
            }
        }

        /// <summary>
        /// 从数据库中删除药膳
        /// </summary>
        /// <param name="yaoshan">要删除的药膳</param>
        public static void DeleteYaoshan(Yaoshan yaoshan)
        {
            // Only the Id of the passed object is used; its other fields are ignored.
            DeleteYaoshanById(yaoshan.Id);
        }

        /// <summary>
        /// 从数据库根据编号删除药膳
        /// </summary>
        /// <param name="id">要删除药膳的编号</param>
        public static void DeleteYaoshanById(int id)
        {
            string sql = "delete from tbYaoshan where Id=@Id";
            try
            {
                OleDbParameter[] paramValues ={
                      new OleDbParameter("@Id",id) };
                // Runs only through ExecuteCommand; there is no isDoOther choice here, unlike
                // AddYaoshan.
                DBHelper.ExecuteCommand(sql, paramValues);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message); throw ex;
            }
        }

        /// <summary>
        /// 修改药膳
        /// </summary>
        /// <param name="yaoshan">要修改的药膳</param>
        public static void ModifyYaoshan(Yaoshan yaoshan)
        {
            // Every column of the matched row is rewritten; @Id is the last placeholder, in the
            // where clause, so it must stay the last parameter in the array because binding is
            // positional.
            string sql = "update tbYaoshan set AddTime=@AddTime,Fid=@Fid,Fuliao=@Fuliao,Image=@Image,IsShouchang=@IsShouchang,IsSys=@IsSys,JkTip=@JkTip,Kouwei=@Kouwei,Name=@Name,Shoupin=@Shoupin,Sid=@Sid,SyEffct=@SyEffct,Tiaoliao=@Tiaoliao,Type=@Type,Weight=@Weight,XxJieshao=@XxJieshao,Zhuliao=@Zhuliao,Zuofa=@Zuofa where Id=@Id";
            try
            {
                // Null string properties are sent as empty strings, so those columns become ""
                // rather than keeping their old values; the numeric fields Fid, IsShouchang,
                // IsSys, Sid, Type and Id are passed as they are.
                OleDbParameter[] paramValues ={
                      new OleDbParameter("@AddTime",yaoshan.AddTime ?? string.Empty),
new OleDbParameter("@Fid",yaoshan.Fid),
new OleDbParameter("@Fuliao",yaoshan.Fuliao ?? string.Empty),
new OleDbParameter("@Image",yaoshan.Image ?? string.Empty),
new OleDbParameter("@IsShouchang",yaoshan.IsShouchang),
new OleDbParameter("@IsSys",yaoshan.IsSys),
new OleDbParameter("@JkTip",yaoshan.JkTip ?? string.Empty),
new OleDbParameter("@Kouwei",yaoshan.Kouwei ?? string.Empty),
new OleDbParameter("@Name",yaoshan.Name ?? string.Empty),
new OleDbParameter("@Shoupin",yaoshan.Shoupin ?? string.Empty),
new OleDbParameter("@Sid",yaoshan.Sid),
new OleDbParameter("@SyEffct",yaoshan.SyEffct ?? string.Empty),
new OleDbParameter("@Tiaoliao",yaoshan.Tiaoliao ?? string.Empty),
new OleDbParameter("@Type",yaoshan.Type),
new OleDbParameter("@Weight",yaoshan.Weight ?? string.Empty),
new OleDbParameter("@XxJieshao",yaoshan.XxJieshao ?? string.Empty),
new OleDbParameter("@Zhuliao",yaoshan.Zhuliao ?? string.Empty),
new OleDbParameter("@Zuofa",yaoshan.Zuofa ?? string.Empty),
new OleDbParameter("@Id",yaoshan.Id) };
                DBHelper.ExecuteCommand(sql, paramValues);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message); throw ex;
            }
        }

        /// <summary>
        /// 获取数据库中所有的药膳
        /// </summary>
        /// <returns>数据库中所有的药膳</returns>
        public static IList<Yaoshan> GetAllYaoshans()
        {
            // No where or order by clause, so every row comes back in whatever order the provider
            // yields.
            string sql = "select * from tbYaoshan ";
            return GetYaoshansBySql(sql);
        }
        /// <summary>
        /// 根据编号获取药膳
        /// </summary>
        /// <param name="id">要获取的药膳的编号</param>
        /// <returns>编号为该值的药膳</returns>
        public static Yaoshan GetYaoshanById(int id)
        {
            string sql = "select * from tbYaoshan where Id=@Id";
            try
            {
                using (OleDbDataReader reader = DBHelper.GetReader(sql, new OleDbParameter("@Id",id)))
                {
                    // Only the first row is mapped; when the query yields no row the caller gets
                    // null.
                    if (reader.Read())
                    {
                        return FunYaoshanFromReader(reader);
                    }
                    return null;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message); throw ex;
            }
        }
        /// <summary>
        /// 通过读取部分函数执行查询，并返回查询得到的药膳集合。
        /// </summary>
        /// <param name="sql">带查询的SQL语句</param>
        /// <param name="paramValues">SQL语句所带的参数值。</param>
        /// <returns>带查询的SQL语句的函数所得到的药膳集合。</returns>
        private static IList<Yaoshan> GetYaoshansBySql(string sql, params OleDbParameter[] paramValues)
        {
            // An empty list, not null, is returned when nothing matches.
            List<Yaoshan> yaoshanList = new List<Yaoshan>();//创建药膳集合
            try
            {
                // The using block disposes the reader even when mapping a row throws.
                using (OleDbDataReader reader = DBHelper.GetReader(sql, paramValues))//查询
                {
                    while (reader.Read())//读取每一项
                    {
                        Yaoshan yaoshan = FunYaoshanFromReader(reader);//根据当前所读取的项创建药膳
                        yaoshanList.Add(yaoshan);
                    }
                    return yaoshanList;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message); throw ex;
            }
        }
        /// <summary>
        /// 通过读取结果的一个项创建药膳
        /// </summary>
        /// <param name="reader">数据读取流</param>
        /// <returns>药膳对象</returns>
        private static Yaoshan FunYaoshanFromReader(OleDbDataReader reader)
        {
            Yaoshan yaoshan = new Yaoshan();//创建药膳
            // Convert.ToString turns DBNull into an empty string, but Convert.ToInt32 on DBNull
            // throws InvalidCastException, so a null in Fid, Id, IsShouchang, IsSys, Sid or Type
            // fails the whole read; columns are found by name, so the query must return all of
            // them.
            yaoshan.AddTime = Convert.ToString(reader["AddTime"]);
            yaoshan.Fid = Convert.ToInt32(reader["Fid"]);
            yaoshan.Fuliao = Convert.ToString(reader["Fuliao"]);
            yaoshan.Id = Convert.ToInt32(reader["Id"]);
            yaoshan.Image = Convert.ToString(reader["Image"]);
            yaoshan.IsShouchang = Convert.ToInt32(reader["IsShouchang"]);
            yaoshan.IsSys = Convert.ToInt32(reader["IsSys"]);
            yaoshan.JkTip = Convert.ToString(reader["JkTip"]);
            yaoshan.Kouwei = Convert.ToString(reader["Kouwei"]);
            yaoshan.Name = Convert.ToString(reader["Name"]);
            yaoshan.Shoupin = Convert.ToString(reader["Shoupin"]);
            yaoshan.Sid = Convert.ToInt32(reader["Sid"]);
            yaoshan.SyEffct = Convert.ToString(reader["SyEffct"]);
            yaoshan.Tiaoliao = Convert.ToString(reader["Tiaoliao"]);
            yaoshan.Type = Convert.ToInt32(reader["Type"]);
            yaoshan.Weight = Convert.ToString(reader["Weight"]);
            yaoshan.XxJieshao = Convert.ToString(reader["XxJieshao"]);
            yaoshan.Zhuliao = Convert.ToString(reader["Zhuliao"]);
            yaoshan.Zuofa = Convert.ToString(reader["Zuofa"]);
            return yaoshan;
        }
        /// <summary>
        /// 根据药膳名称获取药膳编号
        /// </summary>
        /// <param name="name">药膳名称</param>
        /// <param name="isDoOther">是否执行别的数据提供程序</param>
        /// <returns>药膳编号</returns>
        public static int GetIdByYaoshanName(string name, bool isDoOther)
        {
            // The name is normalized with FunStr, the same step applied to the keyword in the
            // paged listing.
            name = ComHelper.FunStr(name);
            string sql = "select Id from tbYaoshan where Name=@Name";
            if (!isDoOther)
            {
                // Returns the int that GetScalar yields for the Id column; the other branch uses
                // ExecuteScalar_Int_Other with CommandType.Text and the same parameter.
                return DBHelper.GetScalar(sql, new OleDbParameter("@Name", name));
            }
            else
            {
                return DBHelper.ExecuteScalar_Int_Other(sql, CommandType.Text, new OleDbParameter("@Name", name));
            }
        }

        /// <summary>
        /// 分页获取药膳信息列表
        /// </summary>
        /// <param name="key">查询的关键字</param>
        /// <param name="pageSize">页面大小</param>
        /// <param name="currentPage">当前页面</param>
        /// <param name="xxCount">[out]执行SQL的结果数量</param>
        /// <param name="pageCount">[out]共分多少页</param>
        /// <returns>分页获取得到的药膳信息列表</returns>
        public static IList<MelmeliaModel.JustNeed.YaoshanInfo> GetYaoshanInfosList(string key, int pageSize, int currentPage, ref int xxCount, ref int pageCount)
        {
            IList<MelmeliaModel.JustNeed.YaoshanInfo> yaoshanInfoList = new List<MelmeliaModel.JustNeed.YaoshanInfo>();
            // The ref counts are reset before any query, so no caller value survives into the
            // result.
            xxCount = 0;
            pageCount = 0;
            // Maps class id to class name, shared by all rows and by both the first and second
            // class lookups of this call, so each distinct id is queried at most once per call.
            Dictionary<string, string> dictFlName = new Dictionary<string, string>();
            string firstFid = string.Empty;
            string firstFlName = string.Empty;

            // Fid and Sid are aliased FirstFId and SecondFId; the loop reads them by these
            // aliases.
            string column = "tbYaoshan.Id As Id,tbYaoshan.Name As Name,tbYaoshan.Fid As FirstFId,tbYaoshan.Sid As SecondFId,tbYaoshan.IsSys As IsSys";//查询的列

            // Keeps rows with IsSys 0, plus rows with IsSys 1 only when IsShouchang is 0; for
            // example IsSys=1 with IsShouchang=1 is excluded.
            string where = "((tbYaoshan.IsSys=0) or (tbYaoshan.IsSys=1 and tbYaoshan.IsShouchang=0))";//查询条件
            key = ComHelper.FunStr(key);//null转化为""
            // The keyword condition is ANDed on, so it can only narrow the base filter; its text
            // comes from GetLikeNameWhere over Name and Shoupin.
            if (!string.IsNullOrEmpty(key))//添加关键字条件
            {
                where += " and " + ComHelper.GetLikeNameWhere(key, "Name", "Shoupin");
            }
            OleDbDataReader reader = null;
            try
            {
                // The connection opened here spans the count and the page read and is closed in
                // the finally block.
                DBHelper.OpenCon();//打开连接
                // The count uses the same where string as the page query, so xxCount and pageCount
                // describe the same rows before both are passed to the page reader.
                xxCount = GetXxCount(where);//获取数量
                pageCount = FenyeHelper.GetPageCount(xxCount, pageSize);//获取页面

                MelmeliaModel.JustNeed.YaoshanInfo yaoshanInfo = null;
                // Arguments are the table, the column list, Id as key column, the filter, then
                // page size, current page and the two counts computed above.
                reader = FenyeHelper.PageView_Reader_Other2(
                    "tbYaoshan",
                    column,
                    "Id",
                    where, "", false, pageSize,
                    currentPage, pageCount, xxCount);//获取读取流

                while (reader.Read())
                {
                    yaoshanInfo = new MelmeliaModel.JustNeed.YaoshanInfo();
                    // The direct (int) casts unbox, so Id and IsSys must come back as Int32;
                    // DBNull or another numeric type throws here, unlike the Convert calls in
                    // FunYaoshanFromReader.
                    yaoshanInfo.Id = (int)reader["Id"];
                    yaoshanInfo.IsSys = (int)reader["IsSys"];
                    yaoshanInfo.Name = reader["Name"].ToString();
                    // firstFid is reused for the second class id two lines down; both ids resolve
                    // through the same cache.
                    firstFid = reader["FirstFId"].ToString();
                    yaoshanInfo.FirstFl = GetMedicineName(dictFlName, firstFid, firstFlName);
                    firstFid = reader["SecondFId"].ToString();
                    yaoshanInfo.SecondFl = GetMedicineName(dictFlName, firstFid, firstFlName);
                    yaoshanInfoList.Add(yaoshanInfo);
                }
            }
            catch (Exception ex)
            {
                // Rethrown without console logging; the finally block still closes reader and
                // connection.
                throw ex;
            }
            finally
            {
                // reader is still null here if the failure came before PageView_Reader_Other2
                // returned; CloseReader receives it as is.
                DBHelper.CloseReader(reader);//关闭读取流
                DBHelper.CloseCon();//关闭连接
            }
            return yaoshanInfoList;
        }
        /// <summary>
        /// 根据药膳分类的编号获取药膳分类名称
        /// </summary>
        /// <param name="dictFlName">药膳分类名称,key:药膳分类编号,value:药膳分类名称</param>
        /// <param name="flIds">药膳分类编号</param>
        /// <param name="flName">药膳分类名称</param>
        /// <returns>药膳分类名称</returns>
        private static string GetMedicineName(Dictionary<string, string> dictFlName, string flIds, string flName)
        {
            // The incoming flName value is discarded; the parameter only acts as a local and as
            // the out target of TryGetValue.
            flName = string.Empty;
            // Empty ids and the literal "无" give an empty string with no lookup, a cached id gives
            // its stored name, and only an unseen id queries MedicineClassService and is then
            // cached; for example two rows with class id "3" cause one query.
            if (!string.IsNullOrEmpty(flIds) && flIds != "无" && !dictFlName.TryGetValue(flIds, out flName))
            {
                flName = MedicineClassService.GetMedicineClassNameById(flIds);
                dictFlName.Add(flIds, flName);
            }
            return flName;
        }

        /// <summary>
        /// 获取数据表中目标记录的数目(药膳)
        /// </summary>
        /// <param name="where">条件</param>
        /// <returns>数据表中目标记录的数目</returns>
        private static int GetXxCount(string where)
        {
            // Counts tbYaoshan.Id over rows matching the where text, which is passed exactly as
            // built by the caller.
            return FenyeHelper.GetXxTotalCount_Other("tbYaoshan", "tbYaoshan.Id", where);
        }

        /// <summary>
        /// 获取删除药膳的SQL
        /// </summary>
        /// <param name="id">药膳的编号</param>
        /// <returns>删除药膳的SQL字符串</returns>
        public static string GetDelYaoshanSql(int id)
        {
            // Unlike DeleteYaoshanById this only builds the text and executes nothing; the int is
            // written in directly, so id 42 gives "delete from tbYaoshan where Id=42".
            return string.Format("delete from tbYaoshan where Id={0}", id);
        }
    }
}

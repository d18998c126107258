/*
 * Reads and writes person records in the T_UserInfo table by building OleDb parameter arrays and
 * passing them to DBHelper, then maps reader rows back into UserInfo or Userinfo_Man objects.
 * Single-record and whole-table reads share FillModelInfo for the row-to-object mapping.
 * GetUserInfoById and GetUserInfosList wrap their work in DBHelper.OpenCon and a CloseCon in
 * finally, so the shared connection is closed even when a step throws. The listing queries keep
 * only rows whose Yxfs is 0 or 1. The paged list also narrows by sex and by part of the name, then
 * counts, computes the page count and fetches one page, in that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MelmeliaModel;
using MelmeliaModel.JustNeed;
using SolsaBex;
using CylaTra.OtherService;
using System.Data.OleDb;
using System.Data;


namespace CylaTra
{
    /// <summary>
    /// Holds no state of its own; every member is static and works against the T_UserInfo table.
    /// </summary>
    public static class UserInfoService
    {
        #region [人物信息录入]

        /// <summary>
        /// 添加人物基本信息
        /// </summary>
        /// <param name="userInfo"></param>
        public static void AddUserInfo(UserInfo userInfo)
        {
            try
            {
                // Twenty-three columns are listed in the same order as the parameter array below;
                // OleDb binds parameters by position rather than by name, so reordering one list
                // without the other writes values into the wrong columns. Id and Yxfs are not set
                // here.
                string sql = "insert into T_UserInfo (Address,Age,BirthDay,Email,FromPlace,GzDw,IsYer,Jianfei,Jibing,Name,Phone,Photo,Qq,Region,Sex,SfzCard,Shengao,Shoupin,Tizhong,Work,WorkHard,Xwei,Yunqi) values (@Address,@Age,  @BirthDay,@Email,@FromPlace,@GzDw,  @IsYer,@Jianfei,@Jibing,@Name,  @Phone,@Photo,@Qq,@Region,  @Sex,@SfzCard,@Shengao,@Shoupin,@Tizhong,@Work,@WorkHard,@Xwei,@Yunqi)";

                // Values go in as they stand, without the empty-string substitution that
                // ModifyUserInfo applies to null strings.
                OleDbParameter[] paramList ={
											  new OleDbParameter("@Address",userInfo.Address),
											  new OleDbParameter("@Age",userInfo.Age),
											  new OleDbParameter("@BirthDay",userInfo.BirthDay),
											  new OleDbParameter("@Email",userInfo.Email),
											  new OleDbParameter("@FromPlace",userInfo.FromPlace),
											  new OleDbParameter("@GzDw",userInfo.GzDw),
											  new OleDbParameter("@IsYer",userInfo.IsYer),
											  new OleDbParameter("@Jianfei",userInfo.Jianfei),
											  new OleDbParameter("@Jibing",userInfo.Jibing),
											  new OleDbParameter("@Name",userInfo.Name),
											  new OleDbParameter("@Phone",userInfo.Phone),
											  new OleDbParameter("@Photo",userInfo.Photo),
											  new OleDbParameter("@Qq",userInfo.Qq),
											  new OleDbParameter("@Region",userInfo.Region),
											  new OleDbParameter("@Sex",userInfo.Sex),
											  new OleDbParameter("@SfzCard",userInfo.SfzCard),
											  new OleDbParameter("@Shengao",userInfo.Shengao),
											  new OleDbParameter("@Shoupin",userInfo.Shoupin),
											  new OleDbParameter("@Tizhong",userInfo.Tizhong),
											  new OleDbParameter("@Work",userInfo.Work),
											  new OleDbParameter("@WorkHard",userInfo.WorkHard),
											  new OleDbParameter("@Xwei",userInfo.Xwei),
											  new OleDbParameter("@Yunqi",userInfo.Yunqi),
                                              
										  };

                DBHelper.Execute_Other(sql, CommandType.Text, paramList);
            }
            catch (Exception ex)
            {
                // Writes the message to the console and rethrows, so callers still see the
                // failure.
                Console.WriteLine(ex.Message);
                throw ex;
            }
        }

        #endregion



        #region [删除人物信息]

        /// <summary>
        /// 删除人物信息，根据ID
        /// </summary>
        /// <param name="userInfo"></param>
        public static void DeleteUserInfo(UserInfo userInfo)
        {
            // Only the Id of the passed object is used and its other fields are ignored; a null
            // userInfo throws here before any SQL runs.
            DeleteUserInfoById(userInfo.Id);
        }


        /// <summary>
        /// 根据ID删除红娘征婚人物记录
        /// </summary>
        public static void DeleteUserInfoById(int id)
        {
            // An Id with no matching row deletes nothing, and the statement does not report that
            // case.
            string sql = "delete from T_UserInfo where Id=@Id";

            try
            {
                OleDbParameter[] paramList ={ 
						new OleDbParameter("@Id", id )
												};

                DBHelper.ExecuteCommand(sql, paramList);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                throw ex;
            }
        }


        #endregion

        #region [更新人物信息]

        /// <summary>
        /// 修改征婚人物基本资料
        /// </summary>
        /// <param name="model"></param>
        public static void ModifyUserInfo(UserInfo model)
        {
            //更新人物基本信息
            StringBuilder sqlScript = new StringBuilder();
            // Sets the same 23 columns the insert writes, matched by Id; the order of these
            // fragments must stay in step with paramList because binding is positional.
            sqlScript.Append("update T_UserInfo set ");
            sqlScript.Append(" Name=@Name");
            sqlScript.Append(",Sex=@Sex");
            sqlScript.Append("," + " Age=@Age");
            sqlScript.Append(",IsYer=@IsYer");
            sqlScript.Append(",BirthDay=@BirthDay");
            sqlScript.Append("," + " Shengao=@Shengao");
            sqlScript.Append("," + " Tizhong=@Tizhong");
            sqlScript.Append("," + " Xwei=@Xwei");
            sqlScript.Append(",FromPlace=@FromPlace");
            sqlScript.Append(",WorkHard=@WorkHard");
            sqlScript.Append(",Yunqi=@Yunqi");
            sqlScript.Append(",Jibing=@Jibing");
            sqlScript.Append(",Jianfei=@Jianfei");
            sqlScript.Append(",Address=@Address");
            sqlScript.Append(",Email=@Email");
            sqlScript.Append(",GzDw=@GzDw");
            sqlScript.Append(",Phone=@Phone");
            sqlScript.Append(",Qq=@Qq");
            sqlScript.Append(",Region=@Region");
            sqlScript.Append(",SfzCard=@SfzCard");
            sqlScript.Append(",Work=@Work");
            sqlScript.Append(",Shoupin=@Shoupin");
            sqlScript.Append(",Photo=@Photo");
            // The Id placeholder comes last in the text, so @Id must stay last in paramList.
            sqlScript.Append(" where Id=@Id");

            // Null strings become empty strings, so a partly filled model overwrites those columns
            // with "" rather than keeping the old values; the numeric fields are sent as they are.
            OleDbParameter[] paramList ={
                                              new OleDbParameter("@Name",model.Name ?? string.Empty),
                                              new OleDbParameter("@Sex",model.Sex ?? string.Empty),
                                              new OleDbParameter("@Age",model.Age),
                                              new OleDbParameter("@IsYer",model.IsYer ?? string.Empty),
                                              new OleDbParameter("@BirthDay",model.BirthDay ?? string.Empty),
                                              new OleDbParameter("@Shengao",model.Shengao),
                                              new OleDbParameter("@Tizhong",model.Tizhong),
                                              new OleDbParameter("@Xwei",model.Xwei),
                                              new OleDbParameter("@FromPlace",model.FromPlace ?? string.Empty),
                                              new OleDbParameter("@WorkHard",model.WorkHard ?? string.Empty),
                                              new OleDbParameter("@Yunqi",model.Yunqi ?? string.Empty),
                                              new OleDbParameter("@Jibing",model.Jibing ?? string.Empty),
                                              new OleDbParameter("@Jianfei",model.Jianfei ?? string.Empty),
                                              new OleDbParameter("@Address",model.Address ?? string.Empty),
                                              new OleDbParameter("@Email",model.Email ?? string.Empty),
                                              new OleDbParameter("@GzDw",model.GzDw ?? string.Empty),
                                              new OleDbParameter("@Phone",model.Phone ?? string.Empty),
                                              new OleDbParameter("@Qq",model.Qq ?? string.Empty),
                                              new OleDbParameter("@Region",model.Region ?? string.Empty),
                                              new OleDbParameter("@SfzCard",model.SfzCard ?? string.Empty),
                                              new OleDbParameter("@Work",model.Work ?? string.Empty),
                                              new OleDbParameter("@Shoupin",model.Shoupin ?? string.Empty),
                                              new OleDbParameter("@Photo",model.Photo ?? string.Empty),
                                              new OleDbParameter("@Id",model.Id)
                                          };

            try
            {
                DBHelper.Execute_Other(sqlScript.ToString(), CommandType.Text, paramList);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                throw ex;
            }
        }

        #endregion


        #region [查询人物信息]

        /// <summary>
        /// 获取红娘征婚人物信息
        /// </summary>
        public static IList<UserInfo> GetAllUserInfos()
        {
            // Rows come back newest Id first, so Ids 7, 3 and 12 are returned as 12, 7, 3. Rows
            // whose Yxfs is null, or any value other than 0 or 1, are left out.
            string sqlScript = "select  * from T_UserInfo where (Yxfs=1 or Yxfs=0) order by Id desc";
            return GetUserInfosBySql(sqlScript);
        }

        /// <summary>
        /// 根据ID查询人物信息
        /// </summary>
        public static UserInfo GetUserInfoById(int id)
        {
            try
            {
                // Opens the shared connection that GetUserInfoById_Other borrows, and closes it
                // afterwards, whether the lookup succeeds or fails.
                DBHelper.OpenCon();
                return GetUserInfoById_Other(id);
            }
            finally
            {
                DBHelper.CloseCon();
            }
        }

        /// <summary>
        /// 根据ID查询人物信息 Other【借用其他数据库链接对象】
        /// </summary>
        public static UserInfo GetUserInfoById_Other(int id)
        {
            // Only the first matching row is read; a null result means no row has that Id.
            string sql = "select * from T_UserInfo where Id=@Id";

            OleDbDataReader dr = null;
            try
            {
                OleDbParameter[] paramList ={ 
						new OleDbParameter("@Id", id )
												};

                // GetUserInfoById calls this between OpenCon and CloseCon, so the reader comes
                // from that bracketed connection.
                dr = DBHelper.GetReader_Other2(sql, CommandType.Text, paramList);

                if (dr.Read())
                {
                    UserInfo model = null;
                    model = FillModelInfo(model, dr);

                    return model;
                }
                else
                {
                    return null;
                }
            }
            finally
            {
                // Runs on every path, including the early return of a model or of null.
                DBHelper.CloseReader(dr);
            }
        }
       

        /// <summary>
        /// 查询人物信息
        /// </summary>
        public static IList<UserInfo> GetUserInfosBySql(string safeSql)
        {
            // An empty result set yields an empty list, not null.
            IList<UserInfo> lists = new List<UserInfo>();

            try
            {
                // The caller's text is run as given with an empty parameter array. The reader is
                // disposed when the loop ends or throws.
                using (OleDbDataReader dr = DBHelper.GetReader(safeSql, new OleDbParameter[] { }))
                {
                    UserInfo model = null;
                    while (dr.Read())
                    {
                        // FillModelInfo returns a fresh object each time, so every list entry is a
                        // distinct UserInfo even though the same variable is reused.
                        model = FillModelInfo(model, dr);

                        lists.Add(model);
                    }
                }

                return lists;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// 没有读取第一行语句，根据数据查询器，填充值对象信息
        /// </summary>
        /// <returns></returns>
        private static UserInfo FillModelInfo(UserInfo model, OleDbDataReader dr)
        {
            // The incoming model is discarded and replaced, which is why callers can pass null.
            model = new UserInfo();

            // Convert.ToString turns a DBNull text column into an empty string. Convert.ToInt32
            // throws InvalidCastException on DBNull, so a null Age, Id, Shengao, Tizhong or Xwei
            // makes the whole read fail.
            model.Address = Convert.ToString(dr["Address"]);
            model.Age = Convert.ToInt32(dr["Age"]);
            model.BirthDay = Convert.ToString(dr["BirthDay"]);
            model.Email = Convert.ToString(dr["Email"]);
            model.FromPlace = Convert.ToString(dr["FromPlace"]);
            model.GzDw = Convert.ToString(dr["GzDw"]);
            model.Id = Convert.ToInt32(dr["Id"]);
            model.IsYer = Convert.ToString(dr["IsYer"]);
            model.Jianfei = Convert.ToString(dr["Jianfei"]);
            model.Jibing = Convert.ToString(dr["Jibing"]);
            model.Name = Convert.ToString(dr["Name"]);
            model.Phone = Convert.ToString(dr["Phone"]);
            model.Photo = Convert.ToString(dr["Photo"]);
            model.Qq = Convert.ToString(dr["Qq"]);
            model.Region = Convert.ToString(dr["Region"]);
            model.Sex = Convert.ToString(dr["Sex"]);
            model.SfzCard = Convert.ToString(dr["SfzCard"]);
            model.Shengao = Convert.ToInt32(dr["Shengao"]);
            model.Shoupin = Convert.ToString(dr["Shoupin"]);
            model.Tizhong = Convert.ToInt32(dr["Tizhong"]);
            model.Work = Convert.ToString(dr["Work"]);
            model.WorkHard = Convert.ToString(dr["WorkHard"]);
            model.Xwei = Convert.ToInt32(dr["Xwei"]);
            model.Yunqi = Convert.ToString(dr["Yunqi"]);

            return model;
        }

        #endregion



        #region [扩展服务]
        /// <summary>
        /// 获取人物信息列表(男生)
        /// </summary>
        public static IList<Userinfo_Man> GetUserInfosList(string hyName, string sex, int pageSize, int currentPage, ref int xxCount, ref int pageCount)
        {
            IList<Userinfo_Man> lists = new List<Userinfo_Man>();

            // Reset first, so the caller's variables hold 0 if the count query throws.
            xxCount = 0;
            pageCount = 0;

            string myFields = "Id,Name,Age,Sex";
            string queryStr = " (Yxfs=1 or Yxfs=0) ";
            if (!string.IsNullOrEmpty(sex))
            {
                // Single quotes are doubled to keep the value inside the literal: a'b becomes
                // Sex='a''b'.
                queryStr = queryStr + " and Sex='" + sex.Replace("'", "''") + "' ";
            }
            // The name passes through ComHelper.FunStr before the empty check, so the name filter
            // is skipped when that result is null or empty.
            hyName = ComHelper.FunStr(hyName);
            if (!string.IsNullOrEmpty(hyName))
            {
                // For hyName abc the condition becomes and (Name like '%abc%'), which matches any
                // name containing abc.
                string hyNameLiteral = hyName.Replace("'", "''");
                // The escaped text matches a partial name through like.
                queryStr = queryStr + " and (Name like '%" + hyNameLiteral + "%')";
            }

            try
            {
                // The count, the page count and the page reader all run on this one connection.
                // The finally block closes it only after the using block has disposed the reader.
                DBHelper.OpenCon();

                //获取记录总数
                xxCount = GetXxcountFromDb(queryStr);

                //计算页数
                pageCount = FenyeHelper.GetPageCount(xxCount, pageSize);

                //获取指定条数
                using (OleDbDataReader dr = FenyeHelper.PageView_Reader_Other("T_UserInfo", myFields, "id", queryStr, string.Empty, false, pageSize, currentPage, pageCount, xxCount))
                {
                    Userinfo_Man model = null;
                    string age = string.Empty;

                    while (dr.Read())
                    {
                        model = new Userinfo_Man();

                        // Id goes through Convert.ToInt32 and throws on DBNull, while Name and Sex
                        // use ToString and become empty strings.
                        model.Id = Convert.ToInt32(dr["Id"]);
                        model.Name = dr["Name"].ToString();
                        age = dr["Age"].ToString();
                        // Age shows the raw text when it is empty or "0": a DBNull Age gives ""
                        // and an Age of 0 gives "0". Any other value, such as 28, is converted
                        // with StringHelper.StringToInt and shown as whatever
                        // RnisService.GetYerName returns for it.
                        model.Age = (string.IsNullOrEmpty(age) || age == "0") ? dr["Age"].ToString() : RnisService.GetYerName(StringHelper.StringToInt(age));   //显示年龄，
                        model.Sex = dr["Sex"].ToString();

                        lists.Add(model);
                    }
                }

                return lists;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                DBHelper.CloseCon();
            }
        }


        /// <summary>
        /// 获取征婚人物记录条数
        /// </summary>
        /// <param name="queryStr">查询条件</param>
        private static int GetXxcountFromDb(string queryStr)
        {
            // Uses the same where text as the page query, so the total and the page agree on which
            // rows qualify. Its only caller is GetUserInfosList, which calls it after OpenCon.
            return FenyeHelper.GetXxTotalCount_Other("T_UserInfo","id",queryStr);
        }



        #endregion



        #region [用于 红娘端 用户端 人物基本信息 前台]

        /// <summary>
        /// 用户端  Pc客户端 查询人物基本信息
        /// </summary>
        public static string GetPcBasicUserInfoSql(string userId)
        {
            // A userId that does not parse leaves id at 0, so "abc" yields where id=0. Only the
            // parsed int is formatted into the text, so no other characters from userId reach the
            // SQL.
            int id;
            int.TryParse(userId, out id);
            return string.Format("select Name,Age,Sex from T_UserInfo where id={0}", id);
        }

        /// <summary>
        /// 用户端  Pc客户端 查询人物基本信息
        /// </summary>
        public static string GetPcBasicUserInfoSql2(string userId)
        {
            // Parses the same way as GetPcBasicUserInfoSql and selects more columns; like that
            // method, it only builds the text and runs nothing.
            int id;
            int.TryParse(userId, out id);
            return string.Format("select Name,Age,Sex,BirthDay,Jianfei,Jibing,Shengao,Shoupin,Tizhong from T_UserInfo where id={0}", id);
        }

        #endregion

        /// <summary>
        /// 根据名称获取用户ID
        /// </summary>
        public static int GetUserIdByName(string name)
        {
            // The name must match exactly, because no wildcard is added.
            string sql = "select id from T_UserInfo where name=@name";
            return DBHelper.ExecuteScalar_Int_Other(sql, CommandType.Text, new OleDbParameter("@name", name));

        }

        /// <summary>
        /// 通过id获取姓名
        /// </summary>
        /// <param name="uid">用户id</param>
        /// <returns></returns>
        public static string GetUserNameById(int uid)
        {
            string sql = "select name from T_UserInfo where id=@uid";
            object obj = DBHelper.ExecuteScalar1(sql, CommandType.Text, new OleDbParameter("@uid", uid));
            // A null scalar result comes back as an empty string rather than null.
            return obj != null ? obj.ToString() : string.Empty;
        }

        /// <summary>
        /// 根据ID查询人物记录条数
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static int CheckUserIdIsExist(object id)
        {
            // A null id is sent as DBNull, and id=NULL is never true in SQL, so the count is 0.
            // Otherwise the count is the number of rows with that id.
            return DBHelper.ExecuteScalar("select count(*) from T_UserInfo where id=@id", CommandType.Text, new OleDbParameter[] { new OleDbParameter("@id", id ?? (object)DBNull.Value) });
        }
    }
}

/*
 * Reads and writes rows of the UserZiceInfo table through OLE DB, plus one lookup of an Id in the
 * PingCePerson table. Writes build SQL text with placeholders and pass an OleDbParameter array to
 * DBHelper. Reads open a data reader through DBHelper and turn each row into a UserZiceInfo with
 * GenerateEntityFromDataReader, the one row mapper they all share. OLE DB binds text-command
 * parameters by position, not by name, so each parameter array is listed in the same order as its
 * placeholders. Most catch blocks write the exception message to the console and then rethrow it
 * to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SolsaBex;
using MelmeliaModel;
using System.Data.OleDb;
using System.Data;

namespace CylaTra
{
    public static class UserZiceInfoService
    {

        /// <summary>
        /// 添加自测信息
        /// </summary>
        /// <param name="userZiceInfo"></param>
        public static void AddUserZiceInfo(UserZiceInfo userZiceInfo)
        {
            // The ten placeholders follow the column list one to one, and the parameters below
            // must keep exactly that order because OLE DB matches them by position.
            string strSql = @"insert into UserZiceInfo
                             ( BMI, BzTz, Jcdxl, Lxtdfw, PcPerson, Tixing, UserId, Vervack, VervackRes, Ydxl )
                        values (@BMI, @BzTz, @Jcdxl, @Lxtdfw, @PcPerson, @Tixing, @UserId, @Vervack, @VervackRes, @Ydxl);";

            try
            {
                // Values are passed as they are on the model, without the null-to-empty
                // replacement the update methods apply.
                OleDbParameter[] parameters = {
                	new OleDbParameter("@BMI", userZiceInfo.BMI),
					new OleDbParameter("@BzTz", userZiceInfo.BzTz),
					new OleDbParameter("@Jcdxl", userZiceInfo.Jcdxl),
					new OleDbParameter("@Lxtdfw", userZiceInfo.Lxtdfw),
					new OleDbParameter("@PcPerson", userZiceInfo.PcPerson),
					new OleDbParameter("@Tixing", userZiceInfo.Tixing),
					new OleDbParameter("@UserId", userZiceInfo.UserId),
					new OleDbParameter("@Vervack", userZiceInfo.Vervack),
					new OleDbParameter("@VervackRes", userZiceInfo.VervackRes),
					new OleDbParameter("@Ydxl", userZiceInfo.Ydxl)                    
					};
                DBHelper.Execute_Other(strSql, CommandType.Text, parameters);
            }
            catch (Exception ex)
            {
                // Only the message is printed here; the exception still propagates to the caller.
                Console.WriteLine(ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// 删除维护记录
        /// </summary>
        /// <param name="userZiceInfo"></param>
        public static void DeleteUserZiceInfo(UserZiceInfo userZiceInfo)
        {
            // Only the Id of the passed record is used and every other field is ignored, so a
            // model with just Id set is enough.
            DeleteUserZiceInfoById(userZiceInfo.Id);
        }

        /// <summary>
        /// 根据Id删除维护记录
        /// </summary>
        /// <param name="id"></param>
        public static void DeleteUserZiceInfoById(int id)
        {
            // The method returns nothing, so a caller cannot tell whether a row with this Id
            // existed.
            string strsql = @"delete from UserZiceInfo where Id = @id";
            try
            {
                OleDbParameter[] parameters = {
					new OleDbParameter("@id", id)};
                DBHelper.ExecuteCommand(strsql, parameters);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// 根据UserId修改记录
        /// </summary>
        /// <param name="model"></param>
        public static void ModifyUserZiceInfoByUserId(UserZiceInfo model)
        {
            // Every row whose UserId equals model.UserId is overwritten with the model's nine text
            // fields, so a user with several rows ends up with identical rows apart from Id.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update UserZiceInfo set ");
            strSql.Append("PcPerson=@PcPerson,");
            strSql.Append("BMI=@BMI,");
            strSql.Append("Tixing=@Tixing,");
            strSql.Append("Vervack=@Vervack,");
            strSql.Append("VervackRes=@VervackRes,");
            strSql.Append("Lxtdfw=@Lxtdfw,");
            strSql.Append("BzTz=@BzTz,");
            strSql.Append("Jcdxl=@Jcdxl,");
            strSql.Append("Ydxl=@Ydxl,");
            // UserId is set from the same value used in the filter, so it stays as it was. Two
            // separate parameters are needed because each positional placeholder takes its own
            // array entry.
            strSql.Append(" UserId =@UserId where UserId=@WhereUserId");
            // Null text fields are stored as empty strings. For example, a model with BMI null
            // writes BMI = '' rather than NULL.
            OleDbParameter[] parameters = {
                new OleDbParameter("@PcPerson", model.PcPerson ?? string.Empty),
                new OleDbParameter("@BMI", model.BMI ?? string.Empty),
                new OleDbParameter("@Tixing", model.Tixing ?? string.Empty),
                new OleDbParameter("@Vervack", model.Vervack ?? string.Empty),
                new OleDbParameter("@VervackRes", model.VervackRes ?? string.Empty),
                new OleDbParameter("@Lxtdfw", model.Lxtdfw ?? string.Empty),
                new OleDbParameter("@BzTz", model.BzTz ?? string.Empty),
                new OleDbParameter("@Jcdxl", model.Jcdxl ?? string.Empty),
                new OleDbParameter("@Ydxl", model.Ydxl ?? string.Empty),
                new OleDbParameter("@UserId", model.UserId),
                new OleDbParameter("@WhereUserId", model.UserId)
                };
            try
            {
                DBHelper.Execute_Other(strSql.ToString(), CommandType.Text, parameters);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// 根据Id修改记录
        /// </summary>
        /// <param name="model"></param>
        public static void ModifyUserZiceInfo(UserZiceInfo model)
        {
            // This method targets one row by Id. Unlike the UserId variant, it really assigns
            // model.UserId, so it can move a record to another user.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update UserZiceInfo set ");
            strSql.Append("PcPerson=@PcPerson,");
            strSql.Append("BMI=@BMI,");
            strSql.Append("Tixing=@Tixing,");
            strSql.Append("Vervack=@Vervack,");
            strSql.Append("VervackRes=@VervackRes,");
            strSql.Append("Lxtdfw=@Lxtdfw,");
            strSql.Append("BzTz=@BzTz,");
            strSql.Append("Jcdxl=@Jcdxl,");
            strSql.Append("Ydxl=@Ydxl,");
            strSql.Append(" UserId =@UserId");
            strSql.Append(" where Id=@Id");
            OleDbParameter[] parameters = {
                new OleDbParameter("@PcPerson", model.PcPerson ?? string.Empty),
                new OleDbParameter("@BMI", model.BMI ?? string.Empty),
                new OleDbParameter("@Tixing", model.Tixing ?? string.Empty),
                new OleDbParameter("@Vervack", model.Vervack ?? string.Empty),
                new OleDbParameter("@VervackRes", model.VervackRes ?? string.Empty),
                new OleDbParameter("@Lxtdfw", model.Lxtdfw ?? string.Empty),
                new OleDbParameter("@BzTz", model.BzTz ?? string.Empty),
                new OleDbParameter("@Jcdxl", model.Jcdxl ?? string.Empty),
                new OleDbParameter("@Ydxl", model.Ydxl ?? string.Empty),
                new OleDbParameter("@UserId", model.UserId),
                new OleDbParameter("@Id", model.Id)
                };
            try
            {
                DBHelper.ExecuteCommand(strSql.ToString(), parameters);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// 得到全部维护记录
        /// </summary>
        /// <returns>UserZiceInfo[]</returns>
        public static IList<UserZiceInfo> GetAllUserZiceInfos()
        {
            // The query selects every column, which the shared mapper needs, and orders the rows
            // by ascending ID.
            string safeSql = @"SELECT * FROM UserZiceInfo order by ID";
            return GetUserZiceInfosBySql(safeSql);
        }

        /// <summary>
        /// 得到维护记录
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static UserZiceInfo GetUserZiceInfoById(int id)
        {
            string safeSql = "SELECT * FROM UserZiceInfo Where Id=@id";
            // The reader is declared outside try so that finally can close it. That finally runs
            // after the entity is built, on both return paths.
            OleDbDataReader reader = null;
            try
            {
                OleDbParameter[] parameter = { new OleDbParameter("@id", id) };
                reader = DBHelper.GetReader_Other2(safeSql, CommandType.Text, parameter);
                // Only the first row is mapped. The method returns null when no row has that Id.
                if (reader.Read())
                {
                    UserZiceInfo info = null;
                    info = GenerateEntityFromDataReader(reader, info);
                    return info;
                }
                return null;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                //关闭数据库连接用的
                DBHelper.CloseReader(reader);
            }
        }

        /// <summary>
        /// 根据UserId获取签到人
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public static int GetPcPersonByUserId(int userId)
        {
						// The ? placeholder is positional, so the parameter name "@UserId" is only
						// a label. The Id found in PingCePerson is returned as an int.
						string safeSql = @"SELECT Id FROM PingCePerson Where UserId=?";
            // 参数化查询
            OleDbParameter[] prams = { new OleDbParameter("@UserId", userId) };
            return DBHelper.ExecuteScalar_Int_Other(safeSql, CommandType.Text, prams);
        }

        /// <summary>
        /// 根据UserId获取测量信息
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public static UserZiceInfo GetUserZiceInfoByUserId(int userId)
        {
						string safeSql = @"SELECT * FROM UserZiceInfo Where UserId=@UserId";
            // 参数化查询
            OleDbParameter[] prams = { new OleDbParameter("@UserId", userId) };
            // 执行查询 
            try
            {
                // The using block disposes the reader when it ends, including when the method
                // returns from inside it.
                using (OleDbDataReader reader = DBHelper.GetReader(safeSql, prams))
                {
                    // Only the first row is mapped. The query has no ORDER BY, so for a user with
                    // several rows the result depends on the order the database returns them in.
                    if (reader.Read())
                    {
                        UserZiceInfo info = null;
                        info = GenerateEntityFromDataReader(reader, info);
                        return info;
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
        /// 由SQL语句得到维护记录
        /// </summary>
        /// <param name="safeSql"></param>
        /// <returns></returns>
        public static IList<UserZiceInfo> GetUserZiceInfosBySql(string safeSql)
        {
            // Callers must pass SQL with no placeholders, because an empty parameter array is
            // supplied. The SQL must also return every column the mapper reads, or the reader
            // indexer throws.
            List<UserZiceInfo> info = new List<UserZiceInfo>();
            try
            {
                using (OleDbDataReader reader = DBHelper.GetReader(safeSql, new OleDbParameter[0]))
                {
                    UserZiceInfo entity = null;
                    while (reader.Read())
                    {
                        // The mapper ignores the entity passed in and creates a new one for each
                        // row. Each list element is therefore a separate object, even though the
                        // variable is reused.
                        entity = GenerateEntityFromDataReader(reader, entity);
                        info.Add(entity);
                    }
                    // An empty result set gives an empty list, not null.
                    return info;
                }
            }
            catch (Exception ex)
            {

                Console.WriteLine(ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// 将记录集转实体
        /// </summary>
        /// <param name="dataReader"></param>
        /// <param name="InfoEntity"></param>
        /// <returns></returns>
        private static UserZiceInfo GenerateEntityFromDataReader(OleDbDataReader dataReader,
                                                        UserZiceInfo InfoEntity)
        {
			// The incoming argument is replaced straight away, so its value never affects the
			// result.
			InfoEntity = new UserZiceInfo();
			// Convert.ToString turns a DBNull column into an empty string, so NULL text columns
			// come back as "".
			InfoEntity.BMI = System.Convert.ToString(dataReader["BMI"]);
			InfoEntity.BzTz = System.Convert.ToString(dataReader["BzTz"]);
			// Convert.ToInt32 throws InvalidCastException on DBNull, so Id and UserId must be
			// non-null in every row read here.
			InfoEntity.Id = System.Convert.ToInt32(dataReader["Id"]);
			InfoEntity.Jcdxl = System.Convert.ToString(dataReader["Jcdxl"]);
			InfoEntity.Lxtdfw = System.Convert.ToString(dataReader["Lxtdfw"]);
			InfoEntity.PcPerson = System.Convert.ToString(dataReader["PcPerson"]);
			InfoEntity.Tixing = System.Convert.ToString(dataReader["Tixing"]);
			InfoEntity.UserId = System.Convert.ToInt32(dataReader["UserId"]);
			InfoEntity.Vervack = System.Convert.ToString(dataReader["Vervack"]);
			InfoEntity.VervackRes = System.Convert.ToString(dataReader["VervackRes"]);
			InfoEntity.Ydxl = System.Convert.ToString(dataReader["Ydxl"]);
            return InfoEntity;
        }
    }
}

/*
 * Maps rows of the Ch_chufang table to Ch_chufang objects and back through OleDb, with static
 * methods to insert, delete, update and read that all hand their SQL to DBHelper. Writes build an
 * OleDbParameter array and call DBHelper.ExecuteCommand. Reads take an OleDbDataReader from
 * DBHelper.GetReader and pass each row to ReaderToModel, the one place where columns are turned
 * into properties. Every try block here prints the exception message to the console and rethrows,
 * so callers still get the failure. No state is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.OleDb;
using SolsaBex;
using MelmeliaModel;

namespace CylaTra
{
    public static class Ch_chufangService
    {
        /// <summary>
        /// 增加一条记录
        /// </summary>
        public static void AddCh_chufang(Ch_chufang ch_chufang)
        {
            // Id is not in the column list, so any Id already set on the object is ignored by the
            // insert.
            string strSql = "insert into Ch_chufang ([AddTime],[BieName],[Fid],[Image],[IsShouchang],[IsSys],[Jy_Sw],[Name],[Shoupin],[Sid],[Sl_fangan],[Sl_yuanze],[Sy_Sw],[Sym_desc],[Symptom],[Type]) values (@AddTime,@BieName,@Fid,@Image,@IsShouchang,@IsSys,@Jy_Sw,@Name,@Shoupin,@Sid,@Sl_fangan,@Sl_yuanze,@Sy_Sw,@Sym_desc,@Symptom,@Type)";
            try
            {  
                   // The parameters are in the same order as the placeholders in the SQL. OleDb
                   // binds command parameters by position rather than by name, so reordering
                   // either list without the other would store values in the wrong columns.
                   OleDbParameter[] paramValues =  
                   {  
                       new OleDbParameter("@AddTime",ch_chufang.AddTime),new OleDbParameter("@BieName",ch_chufang.BieName),new OleDbParameter("@Fid",ch_chufang.Fid),new OleDbParameter("@Image",ch_chufang.Image),new OleDbParameter("@IsShouchang",ch_chufang.IsShouchang),new OleDbParameter("@IsSys",ch_chufang.IsSys),new OleDbParameter("@Jy_Sw",ch_chufang.Jy_Sw),new OleDbParameter("@Name",ch_chufang.Name),new OleDbParameter("@Shoupin",ch_chufang.Shoupin),new OleDbParameter("@Sid",ch_chufang.Sid),new OleDbParameter("@Sl_fangan",ch_chufang.Sl_fangan),new OleDbParameter("@Sl_yuanze",ch_chufang.Sl_yuanze),new OleDbParameter("@Sy_Sw",ch_chufang.Sy_Sw),new OleDbParameter("@Sym_desc",ch_chufang.Sym_desc),new OleDbParameter("@Symptom",ch_chufang.Symptom),new OleDbParameter("@Type",ch_chufang.Type)
                   }; 

                   DBHelper.ExecuteCommand(strSql,paramValues);
            }
            catch (Exception ex)
            {										
                // Only the message goes to the console; the exception is still rethrown, so the
                // insert never fails silently.
                Console.WriteLine(ex.Message);
                throw (ex);
            }
        }
        
        /// <summary>
        /// 删除一条记录
        /// </summary>
        public static void DeleteCh_chufang(Ch_chufang ch_chufang)
        {
            // Only the object's Id is used to find the row, and its other properties play no part.
            DeleteCh_chufangById(ch_chufang.Id);
        }

        /// <summary>
        /// 删除一条记录
        /// </summary>
        public static void DeleteCh_chufangById(int id)
        {
            // If no row has this Id, nothing is deleted, and this method does not check the
            // affected row count or report it.
            string strSql = "delete from Ch_chufang where Id=@Id";
            try
            {  
                   OleDbParameter[] paramValues =  
                   {  
                       new OleDbParameter("@Id",id)
                   };
                   DBHelper.ExecuteCommand(strSql,paramValues);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                throw (ex);
            }
        }

        /// <summary>
        /// 修改一条记录
        /// </summary>
        public static void ModifyCh_chufang(Ch_chufang ch_chufang)
        {
            // Every column except Id is overwritten. A caller should start from a fully loaded
            // object, for example one from GetCh_chufangById, or properties it never set will be
            // written over the stored values.
            string strSql = "update Ch_chufang set [AddTime]=@AddTime,[BieName]=@BieName,[Fid]=@Fid,[Image]=@Image,[IsShouchang]=@IsShouchang,[IsSys]=@IsSys,[Jy_Sw]=@Jy_Sw,[Name]=@Name,[Shoupin]=@Shoupin,[Sid]=@Sid,[Sl_fangan]=@Sl_fangan,[Sl_yuanze]=@Sl_yuanze,[Sy_Sw]=@Sy_Sw,[Sym_desc]=@Sym_desc,[Symptom]=@Symptom,[Type]=@Type where Id = @Id";
            try
            {  
                   // @Id comes last because the where clause comes after all the set placeholders,
                   // and OleDb matches parameters by position.
                   OleDbParameter[] paramValues =  
                   {  
                       new OleDbParameter("@AddTime",ch_chufang.AddTime),new OleDbParameter("@BieName",ch_chufang.BieName),new OleDbParameter("@Fid",ch_chufang.Fid),new OleDbParameter("@Image",ch_chufang.Image),new OleDbParameter("@IsShouchang",ch_chufang.IsShouchang),new OleDbParameter("@IsSys",ch_chufang.IsSys),new OleDbParameter("@Jy_Sw",ch_chufang.Jy_Sw),new OleDbParameter("@Name",ch_chufang.Name),new OleDbParameter("@Shoupin",ch_chufang.Shoupin),new OleDbParameter("@Sid",ch_chufang.Sid),new OleDbParameter("@Sl_fangan",ch_chufang.Sl_fangan),new OleDbParameter("@Sl_yuanze",ch_chufang.Sl_yuanze),new OleDbParameter("@Sy_Sw",ch_chufang.Sy_Sw),new OleDbParameter("@Sym_desc",ch_chufang.Sym_desc),new OleDbParameter("@Symptom",ch_chufang.Symptom),new OleDbParameter("@Type",ch_chufang.Type),new OleDbParameter("@Id",ch_chufang.Id)
                   };
                   DBHelper.ExecuteCommand(strSql,paramValues);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                throw (ex);
            }
        }

        /// <summary>
        /// There is no filter, so every row is returned; an empty table gives an empty list, not
        /// null.
        /// </summary>
        public static IList<Ch_chufang> GetAllCh_chufangs()
        {
            string strSql = "select * from Ch_chufang";
            return GetList(strSql);
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public static Ch_chufang GetCh_chufangById(int id)
        {
            string strSql = "select * from Ch_chufang where Id = @Id";
            try
            {  
                   OleDbParameter[] paramValues =  
                   {  
                       new OleDbParameter("@Id",id)
                   };
                   // The using block closes the reader on every exit path, including the early
                   // returns below.
                   using (OleDbDataReader reader = DBHelper.GetReader(strSql, paramValues))
                    {
                        // Only the first matching row is read. A missing Id gives null, so callers
                        // must check for it before use.
                        if (reader.Read())
                        {
                            return ReaderToModel(reader);
                        }
                        else
                        {
                            return null;
                        }
                    }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                throw (ex);
            }
        }

 

        /// <summary>
        /// 得到对象列表
        /// </summary>
        private static IList<Ch_chufang> GetList(string strSql)
        {
            // The list is created before the query runs, so a query with no rows returns an empty
            // list.
            IList<Ch_chufang> arrayList = new List<Ch_chufang>();
            try
            {
                using (OleDbDataReader reader = DBHelper.GetReader(strSql))
                {
                    while (reader.Read())
                    {
                        Ch_chufang ch_chufang = ReaderToModel(reader);
                        arrayList.Add(ch_chufang);
                    }
                    // The return is inside the using block, so the reader is disposed only after
                    // every row has been mapped.
                    return arrayList;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                throw (ex);
            }
        }

        /// <summary>
        /// 得到对象列表
        /// </summary>
        private static IList<Ch_chufang> GetListByParameter(string strSql, params OleDbParameter[] paramValues)
        {
            IList<Ch_chufang> arrayList = new List<Ch_chufang>();
            try
            {
                // This works like GetList, except that the parameters are passed through to the
                // reader for a filtered query.
                using (OleDbDataReader reader = DBHelper.GetReader(strSql, paramValues))
                {
                    while (reader.Read())
                    {
                        Ch_chufang ch_chufang = ReaderToModel(reader);
                        arrayList.Add(ch_chufang);
                    }
                    return arrayList;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                throw (ex);
            }
        }

        /// <summary>
        /// Reads the reader's current row by column name, so any select passed in must return all
        /// of these columns. Convert.ToString turns a database null into an empty string, but
        /// Convert.ToInt32 throws on DBNull, so a null Id, IsShouchang, IsSys or Type makes the
        /// whole read fail.
        /// </summary>
        private static Ch_chufang ReaderToModel(OleDbDataReader reader)
        {
            Ch_chufang ch_chufang = new Ch_chufang();
            // AddTime is read back as text, so its format is whatever the provider's value gives
            // when converted to a string.
            ch_chufang.AddTime = Convert.ToString(reader["AddTime"]);
            ch_chufang.BieName = Convert.ToString(reader["BieName"]);
            ch_chufang.Fid = Convert.ToString(reader["Fid"]);
            // Id is the only column read here that the insert does not write, and it is the key
            // used by ModifyCh_chufang and the delete methods.
            ch_chufang.Id = Convert.ToInt32(reader["Id"]);
            ch_chufang.Image = Convert.ToString(reader["Image"]);
            ch_chufang.IsShouchang = Convert.ToInt32(reader["IsShouchang"]);
            ch_chufang.IsSys = Convert.ToInt32(reader["IsSys"]);
            ch_chufang.Jy_Sw = Convert.ToString(reader["Jy_Sw"]);
            ch_chufang.Name = Convert.ToString(reader["Name"]);
            ch_chufang.Shoupin = Convert.ToString(reader["Shoupin"]);
            ch_chufang.Sid = Convert.ToString(reader["Sid"]);
            ch_chufang.Sl_fangan = Convert.ToString(reader["Sl_fangan"]);
            ch_chufang.Sl_yuanze = Convert.ToString(reader["Sl_yuanze"]);
            ch_chufang.Sy_Sw = Convert.ToString(reader["Sy_Sw"]);
            ch_chufang.Sym_desc = Convert.ToString(reader["Sym_desc"]);
            ch_chufang.Symptom = Convert.ToString(reader["Symptom"]);
            ch_chufang.Type = Convert.ToInt32(reader["Type"]);
            return ch_chufang;
        }
    }
}

/*
 * Reads and writes rows of the MedicineClass table through DBHelper, mapping each row to a
 * MedicineClass model with the columns 父类ID, ID, 是否系统带入, 名称 and 类型. Inserts, updates and deletes
 * send positional OLE DB parameters. Reads open a reader, turn each row into a model through
 * FillModel, and dispose the reader when done. Methods taking isDoOther, and
 * GetMedicineClassNameById, go through DBHelper's _Other methods instead of the default ones. Most
 * failures are written to the console and then rethrown to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.OleDb;
using SolsaBex;
using MelmeliaModel;
using System.Data;

namespace CylaTra
{
    /// <summary>
    /// 药品类别表操作类
    /// </summary>
    public static class MedicineClassService
    {
        #region 函数

        /// <summary>
        /// 添加药品分类
        /// </summary>
        /// <param name="medicineClass"></param>
        public static void AddMedicineClass(MedicineClass medicineClass, bool isDoOther)
        {
            // OLE DB binds ? placeholders by position, not by name, so the parameter array below
            // must list values in exactly this column order.
            string sql = @"INSERT INTO MedicineClass ([父类ID],[是否系统带入],[名称],[类型]) 
                                VALUES (?,?,?,?)";

            try
            {
                OleDbParameter[] param = new OleDbParameter[]{
                    new OleDbParameter("[父类ID]", medicineClass.FatherId),
                    new OleDbParameter("[是否系统带入]", medicineClass.IsSys),
                    new OleDbParameter("[名称]",medicineClass.Name),
                    new OleDbParameter("[类型]",medicineClass.Type)
                };

                // True sends the insert through DBHelper.Execute_Other and false uses
                // DBHelper.ExecuteCommand; both get the same SQL and parameters.
                if (isDoOther)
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
                // The message is printed and the exception is thrown again, so callers still see
                // the failure.
                System.Console.WriteLine(exc.Message);
                throw exc;
            }
        }

        /// <summary>
        /// 删除药品分类
        /// </summary>
        /// <param name="medicineClass"></param>
        /// <returns></returns>
        public static void DeleteMedicineClass(MedicineClass medicineClass)
        {
            // Only the Id of the passed object is used; its other fields play no part in the
            // delete.
            DeleteMedicineClassById(medicineClass.Id);
        }

        /// <summary>
        /// 删除药品分类
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static void DeleteMedicineClassById(int id)
        {
            // A delete whose ID matches no row leaves the table unchanged.
            string sql = "DELETE FROM MedicineClass WHERE ID=?";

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
        /// <param name="medicineClass"></param>
        public static void ModifyMedicineClass(MedicineClass medicineClass)
        {
            // The four SET values come first and the WHERE ID comes last, so the ID parameter must
            // stay at the end of the array below to fill the final placeholder.
            string sql = @"UPDATE MedicineClass SET [父类ID] = ?,[是否系统带入] = ?,[名称] = ?,[类型] = ?
                                            WHERE (ID =?)";

            try
            {
                OleDbParameter[] param = new OleDbParameter[]{
                    new OleDbParameter("[父类ID]", medicineClass.FatherId),
                    new OleDbParameter("[是否系统带入]", medicineClass.IsSys),
                    new OleDbParameter("[名称]",medicineClass.Name),
                    new OleDbParameter("[类型]",medicineClass.Type),
                    new OleDbParameter("ID", medicineClass.Id)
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
        /// 取得药品分类表所有行
        /// </summary>
        /// <returns></returns>
        public static IList<MedicineClass> GetAllMedicineClasses()
        {
            // Rows come back ordered by ID, and an empty table gives an empty list, not null.
            string sql = @"select * from MedicineClass ORDER BY ID";
            return GetMedicineClassesBySql(sql);
        }

        /// <summary>
        /// 根据ID返回MedicineClass模型
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static MedicineClass GetMedicineClassById(int id)
        {
            string sql = @"select * from MedicineClass WHERE ID=?";

            try
            {
                OleDbParameter[] param = new OleDbParameter[]{ 
                    new OleDbParameter("[ID]",id)
                };

                // The using block disposes the reader on both return paths and also when FillModel
                // throws.
                using (OleDbDataReader reader = DBHelper.GetReader(sql, param))
                {

                    // Only the first row is read, so an ID lookup yields at most one model; a
                    // missing ID returns null.
                    if (reader.Read())
                    {
                        return FillModel(reader);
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
        private static IList<MedicineClass> GetMedicineClassesBySql(string safeSql)
        {
            List<MedicineClass> returnValue = new List<MedicineClass>();
            try
            {
                // The text runs as given with no parameters, so any values must already be written
                // into the SQL string.
                using (OleDbDataReader reader = DBHelper.GetReader(safeSql))
                {
                    while (reader.Read())
                    {
                        MedicineClass mc = FillModel(reader);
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
        private static MedicineClass FillModel(OleDbDataReader reader)
        {
            MedicineClass medicineClass = new MedicineClass();
            // Convert.ToInt32 throws InvalidCastException on a DBNull column, so a NULL in any
            // integer column makes the read fail, while a NULL 名称 becomes an empty string through
            // Convert.ToString.
            medicineClass.FatherId = Convert.ToInt32(reader["父类ID"]);
            medicineClass.Id = Convert.ToInt32(reader["ID"]);
            medicineClass.IsSys = Convert.ToInt32(reader["是否系统带入"]);
            medicineClass.Name = Convert.ToString(reader["名称"]);
            medicineClass.Type = Convert.ToInt32(reader["类型"]);
            
            return medicineClass;
        }

        /// <summary>
        /// 根据药品分类ID 得到名称
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static string GetMedicineClassNameById(string id)
        {
            int classId;
            // A null, non-numeric or out-of-range id returns an empty string without querying. For
            // example, "12" parses to 12, while "abc" returns "".
            if (!int.TryParse(id, out classId))
            {
                return "";
            }

            // Only the parsed integer is formatted into the SQL, so the text holds digits and at
            // most a minus sign, for example ID=12.
            string sql = string.Format(@"SELECT 名称 from MedicineClass where ID={0}",classId);

            // Runs on the shared connection that the caller opened and returns the category's name.
            object objName = DBHelper.ExecuteScalar_Object_Other(sql, CommandType.Text);

            // A null result maps to an empty string, the same value a failed parse gives, so
            // callers cannot tell an unknown ID from bad input.
            if (objName == null)
            {
                return "";
            }
            else
            {
                return objName.ToString();
            }
        }

        /// <summary>
        /// 根据传入的分类名称，取到分类Id
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static int GetMedicineClassIdByName(string name)
        {
            // Takes the default DBHelper path, the same as passing false.
            return GetMedicineClassIdByName(name,false);
        }

        /// <summary>
        /// 根据传入的分类名称，取到分类Id
        /// </summary>
        /// <param name="name"></param>
        /// <param name="isDoOther"></param>
        /// <returns></returns>
        public static int GetMedicineClassIdByName(string name, bool isDoOther)
        {
            // TOP 1 has no ORDER BY, so when several rows share a name the query does not fix
            // which of their IDs comes back.
            string sql = @"select top 1 ID from MedicineClass Where 名称 =? ";

            // True uses ExecuteScalar_Int_Other with CommandType.Text and false uses GetScalar;
            // both receive the same single name parameter.
            if (isDoOther)
            {
                return DBHelper.ExecuteScalar_Int_Other(sql, CommandType.Text,
                    new OleDbParameter("名称", name));
            }
            else
            {
                return DBHelper.GetScalar(sql,
                                 new OleDbParameter("名称", name));
            }
        }
        #endregion
    }
}

/*
 * Reads and writes rows of the baojian_sw table and builds a paged, keyword-filtered listing from
 * the vi_baojian_sw view. Insert, update and delete each bind entity properties to "?"
 * placeholders and hand the statement to DBHelper. The single-row and full-table reads share
 * ReaderBind_Info to turn each row into a Baojian_Sw. The paged listing opens a connection, counts
 * matching rows, reads one page, and resolves class ids to names through MedicineClassService. The
 * names are cached for the length of the call. Most methods write an exception's message to the
 * console and then rethrow it, so callers still see the failure.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Data;
using MelmeliaModel;
using MelmeliaModel.JustNeed;
using SolsaBex;

namespace CylaTra {

    /// <summary>
    ///Baojian_SwService汇总资料表的具体业务类
    /// </summary>

    public static class Baojian_SwService {
        /// <summary>
        /// 添加资料信息
        /// </summary>
        /// <param name="baojian_Sw">资料信息实体类</param>
        public static void AddBaojian_Sw(Baojian_Sw baojian_Sw, bool isDoOther) {
            // Id is not in the column list, so the entity's Id value is never written by this
            // insert.
            string sql = @"INSERT INTO `baojian_sw`(
            `AddTime` ,
            `BieName` ,
            `Bjgl` ,
            `Cpjs` ,
            `Cptd` ,
            `Fid` ,
            `Guige` ,
            `Image` ,
            `IsShouchang` ,
            `IsSys` ,
            `Name`,
            `Notice` ,
            `Pfzc` ,
            `Pro_area` ,
            `Pzwh` ,
            `Saveff` ,
            `Sbdw` ,
            `Shoupin` ,
            `Sid` ,
            `Syff` ,
            `SyPerson` ,
            `Type`,
            `Weight`)
VALUES (
            ?AddTime,
            ?BieName,
            ?Bjgl,
            ?Cpjs,
            ?Cptd,
            ?Fid,
            ?Guige,
            ?Image,
            ?IsShouchang,
            ?IsSys,
            ?Name,
            ?Notice,
            ?Pfzc,
            ?Pro_area,
            ?Pzwh,
            ?Saveff,
            ?Sbdw,
            ?Shoupin,
            ?Sid,
            ?Syff,
            ?SyPerson,
            ?Type,
            ?Weight
            );";
            try {
                // The values are listed in the same order as the columns and placeholders above;
                // adding or removing a column means changing all three lists at the same position.
                OleDbParameter[] prams = {
                       new OleDbParameter("?AddTime",baojian_Sw.AddTime),
					   new OleDbParameter("?BieName",baojian_Sw.BieName),
					   new OleDbParameter("?Bjgl",baojian_Sw.Bjgl),
					   new OleDbParameter("?Cpjs",baojian_Sw.Cpjs),
					   new OleDbParameter("?Cptd",baojian_Sw.Cptd),
					   new OleDbParameter("?Fid",baojian_Sw.Fid),
					   new OleDbParameter("?Guige",baojian_Sw.Guige),
					   new OleDbParameter("?Image",baojian_Sw.Image),
					   new OleDbParameter("?IsShouchang",baojian_Sw.IsShouchang),
					   new OleDbParameter("?IsSys",baojian_Sw.IsSys),
					   new OleDbParameter("?Name",baojian_Sw.Name),
					   new OleDbParameter("?Notice",baojian_Sw.Notice),
					   new OleDbParameter("?Pfzc",baojian_Sw.Pfzc),
					   new OleDbParameter("?Pro_area",baojian_Sw.Pro_area),
					   new OleDbParameter("?Pzwh",baojian_Sw.Pzwh),
					   new OleDbParameter("?Saveff",baojian_Sw.Saveff),
					   new OleDbParameter("?Sbdw",baojian_Sw.Sbdw),
					   new OleDbParameter("?Shoupin",baojian_Sw.Shoupin),
					   new OleDbParameter("?Sid",baojian_Sw.Sid),
					   new OleDbParameter("?Syff",baojian_Sw.Syff),
					   new OleDbParameter("?SyPerson",baojian_Sw.SyPerson),
					   new OleDbParameter("?Type",baojian_Sw.Type),
					   new OleDbParameter("?Weight",baojian_Sw.Weight)
									};

                // The flag only chooses which DBHelper route runs the statement: Execute_Other
                // with CommandType.Text when true, ExecuteCommand when false.
                if (isDoOther) {
                    DBHelper.Execute_Other(sql, CommandType.Text, prams);
                } else {
                    DBHelper.ExecuteCommand(sql, prams);
                }

            } catch (Exception e) {
                // The message is logged before the same exception object is rethrown, so a failed
                // insert still reaches the caller.
                Console.WriteLine(e.Message);
                throw e;
            }
        }

        /// <summary>
        /// 删除资料
        /// </summary>
        /// <param name="baojian_Sw">资料信息实体类</param>
        public static void DeleteBaojian_Sw(Baojian_Sw baojian_Sw) {
            // Only the entity's Id is used; the row is removed even if the other fields differ
            // from what is stored.
            DeleteBaojian_SwById(baojian_Sw.Id);
        }

        /// <summary>
        ///  根据Id删除资料信息类
        /// </summary>
        /// <param name="id">资料信息的Id</param>
        public static void DeleteBaojian_SwById(int id) {
            string sql = "DELETE FROM `baojian_sw` WHERE `Id`= ?id";

            try {
                OleDbParameter[] prams = {
                    new OleDbParameter("?id",id)
                };
                DBHelper.ExecuteCommand(sql, prams);
            } catch (Exception e) {
                Console.WriteLine(e.Message);
                throw e;
            }
        }

        /// <summary>
        /// 修改资料信息
        /// </summary>
        /// <param name="baojian_Sw">资料信息实体类</param>
        public static void ModifyBaojian_Sw(Baojian_Sw baojian_Sw) {
            // Id is the last placeholder because the WHERE clause comes after the SET list, so its
            // parameter goes last in the array below.
            string sql = @"UPDATE `baojian_sw` SET 
                `AddTime` = ?AddTime,
                `BieName` = ?BieName,
                `Bjgl` = ?Bjgl,
                `Cpjs` = ?Cpjs,
                `Cptd` = ?Cptd,
                `Fid` = ?Fid,
                `Guige` = ?Guige,
                `Image` = ?Image,
                `IsShouchang` = ?IsShouchang,
                `IsSys` = ?IsSys,
                `Name` = ?Name,
                `Notice` = ?Notice,
                `Pfzc` = ?Pfzc,
                `Pro_area` = ?Pro_area,
                `Pzwh` = ?Pzwh,
                `Saveff` = ?Saveff,
                `Sbdw` = ?Sbdw,
                `Shoupin` = ?Shoupin,
                `Sid` = ?Sid,
                `Syff` = ?Syff,
                `SyPerson` = ?SyPerson,
                `Type` = ?Type,
                `Weight` = ?Weight
                WHERE `Id` = ?Id
";
            try {
                OleDbParameter[] prams = {
                       new OleDbParameter("?AddTime",baojian_Sw.AddTime),
					   new OleDbParameter("?BieName",baojian_Sw.BieName),
					   new OleDbParameter("?Bjgl",baojian_Sw.Bjgl),
					   new OleDbParameter("?Cpjs",baojian_Sw.Cpjs),
					   new OleDbParameter("?Cptd",baojian_Sw.Cptd),
					   new OleDbParameter("?Fid",baojian_Sw.Fid),
					   new OleDbParameter("?Guige",baojian_Sw.Guige),
					   new OleDbParameter("?Image",baojian_Sw.Image),
					   new OleDbParameter("?IsShouchang",baojian_Sw.IsShouchang),
					   new OleDbParameter("?IsSys",baojian_Sw.IsSys),
					   new OleDbParameter("?Name",baojian_Sw.Name),
					   new OleDbParameter("?Notice",baojian_Sw.Notice),
					   new OleDbParameter("?Pfzc",baojian_Sw.Pfzc),
					   new OleDbParameter("?Pro_area",baojian_Sw.Pro_area),
					   new OleDbParameter("?Pzwh",baojian_Sw.Pzwh),
					   new OleDbParameter("?Saveff",baojian_Sw.Saveff),
					   new OleDbParameter("?Sbdw",baojian_Sw.Sbdw),
					   new OleDbParameter("?Shoupin",baojian_Sw.Shoupin),
					   new OleDbParameter("?Sid",baojian_Sw.Sid),
					   new OleDbParameter("?Syff",baojian_Sw.Syff),
					   new OleDbParameter("?SyPerson",baojian_Sw.SyPerson),
					   new OleDbParameter("?Type",baojian_Sw.Type),
					   new OleDbParameter("?Weight",baojian_Sw.Weight),
					   new OleDbParameter("?Id",baojian_Sw.Id)
									};
                DBHelper.ExecuteCommand(sql, prams);
            } catch (Exception e) {
                Console.WriteLine(e.Message);
                throw e;
            }
        }

        /// <summary>
        ///  获取资料信息表的所有记录
        /// </summary>
        /// <returns>资料信息的T类</returns>
        public static IList<Baojian_Sw> GetAllBaojian_Sws() {
            string sql = "select * FROM `baojian_sw`";
            // Returns an empty list, not null, when the table has no rows.
            return GetBaojian_Sw(sql);
        }

        /// <summary>
        ///  根据Id获取资料信息表的对象
        /// </summary>
        /// <param name="id">资料信息的Id</param>
        /// <returns>资料信息的实体类</returns>
        public static Baojian_Sw GetBaojian_SwById(int id) {
            string sql = "select * FROM `baojian_sw` where `Id`=?id ";
            try {
                OleDbParameter[] prams ={ 
                              new OleDbParameter("?id",id)
                                         };
                // The using block disposes the reader on both return paths and when an exception
                // is thrown.
                using (OleDbDataReader reader = DBHelper.GetReader(sql, prams)) {
                    // Only the first matching row is read; null is returned when no row has this
                    // Id.
                    if (reader.Read()) {
                        Baojian_Sw baojian_SwDO = ReaderBind_Info(reader);
                        return baojian_SwDO;
                    } else {
                        return null;
                    }
                }
            } catch (Exception e) {
                Console.WriteLine(e.Message);
                throw e;
            }
        }

        /// <summary>
        /// Builds one entity per row in reader order; an empty result gives an empty list.
        /// </summary>
        private static IList<Baojian_Sw> GetBaojian_Sw(string sql) {
            IList<Baojian_Sw> list = new List<Baojian_Sw>();
            try {
                using (OleDbDataReader reader = DBHelper.GetReader(sql)) {
                    while (reader.Read()) {
                        Baojian_Sw baojian_SwDO = ReaderBind_Info(reader);
                        list.Add(baojian_SwDO);
                    }
                    return list;
                }
            } catch (Exception e) {
                Console.WriteLine(e.Message);
                throw e;
            }

        }

        /// <summary>
        /// Works like the overload above but passes the given parameters to DBHelper.GetReader with
        /// the statement.
        /// </summary>
        private static IList<Baojian_Sw> GetBaojian_Sw(string sql, params OleDbParameter[] paramValues) {
            IList<Baojian_Sw> list = new List<Baojian_Sw>();

            try {
                using (OleDbDataReader reader = DBHelper.GetReader(sql, paramValues)) {
                    while (reader.Read()) {
                        Baojian_Sw baojian_SwDO = ReaderBind_Info(reader);
                        list.Add(baojian_SwDO);
                    }
                    return list;
                }
            } catch (Exception e) {
                Console.WriteLine(e.Message);
                throw e;
            }
        }



        /// <summary>
        /// The caller must already have moved the reader onto a row. Convert.ToString turns DBNull
        /// into an empty string. Convert.ToInt32 and Convert.ToDecimal throw InvalidCastException
        /// on DBNull, so Id, IsShouchang, IsSys, Type and Weight must not be null.
        /// </summary>
        private static Baojian_Sw ReaderBind_Info(OleDbDataReader dataReader) {
            Baojian_Sw baojian_SwDO = new Baojian_Sw();

            baojian_SwDO.AddTime = Convert.ToString(dataReader["AddTime"]);
            baojian_SwDO.BieName = Convert.ToString(dataReader["BieName"]);
            baojian_SwDO.Bjgl = Convert.ToString(dataReader["Bjgl"]);
            baojian_SwDO.Cpjs = Convert.ToString(dataReader["Cpjs"]);
            baojian_SwDO.Cptd = Convert.ToString(dataReader["Cptd"]);
            baojian_SwDO.Fid = Convert.ToString(dataReader["Fid"]);
            baojian_SwDO.Guige = Convert.ToString(dataReader["Guige"]);
            baojian_SwDO.Id = Convert.ToInt32(dataReader["Id"]);
            baojian_SwDO.Image = Convert.ToString(dataReader["Image"]);
            baojian_SwDO.IsShouchang = Convert.ToInt32(dataReader["IsShouchang"]);
            baojian_SwDO.IsSys = Convert.ToInt32(dataReader["IsSys"]);
            baojian_SwDO.Name = Convert.ToString(dataReader["Name"]);
            baojian_SwDO.Notice = Convert.ToString(dataReader["Notice"]);
            baojian_SwDO.Pfzc = Convert.ToString(dataReader["Pfzc"]);
            baojian_SwDO.Pro_area = Convert.ToString(dataReader["Pro_area"]);
            baojian_SwDO.Pzwh = Convert.ToString(dataReader["Pzwh"]);
            baojian_SwDO.Saveff = Convert.ToString(dataReader["Saveff"]);
            baojian_SwDO.Sbdw = Convert.ToString(dataReader["Sbdw"]);
            baojian_SwDO.Shoupin = Convert.ToString(dataReader["Shoupin"]);
            baojian_SwDO.Sid = Convert.ToString(dataReader["Sid"]);
            baojian_SwDO.Syff = Convert.ToString(dataReader["Syff"]);
            baojian_SwDO.SyPerson = Convert.ToString(dataReader["SyPerson"]);
            baojian_SwDO.Type = Convert.ToInt32(dataReader["Type"]);
            baojian_SwDO.Weight = Convert.ToDecimal(dataReader["Weight"]);

            return baojian_SwDO;
        }


        /// <summary>
        /// The name is bound as a parameter rather than joined into the SQL; the returned value is
        /// whatever ExecuteScalar_Int_Other reports for the first column.
        /// </summary>
        public static int GetBaojian_SwIdByFoodName(string name) {
            string sql_get = @"SELECT Id FROM `baojian_sw` WHERE Name = ?name";

            return DBHelper.ExecuteScalar_Int_Other(sql_get, CommandType.Text, new OleDbParameter("?name", name));
        }


        /// <summary>
        /// Returns one page of rows from vi_baojian_sw and reports the total match count and page
        /// count through the ref arguments. The key is cleaned by ComHelper.FunStr before it is
        /// used.
        /// </summary>
        public static IList<BaoJian_SwInfo> GetBaoJian_SwInfosList(string key, int pageSize, int currentPage, ref int xxCount, ref int pageCount) {
            IList<BaoJian_SwInfo> list = new List<BaoJian_SwInfo>();
            // Both outputs are zeroed first, so if the call fails before counting, the caller
            // reads 0 rather than stale values.
            xxCount = 0;
            pageCount = 0;
            Dictionary<string, string> dictFlName = new Dictionary<string, string>();
            string fl_str = string.Empty;
            string name_str = string.Empty;
            string fl_fileds = "Id, IsSys, Name, FirstFl, SecondFl";
            string strWhere = @" 1=1 ";
            key = ComHelper.FunStr(key);
            // The filter is only added when the cleaned key is non-empty; otherwise the clause
            // stays "1=1" and every row in the view counts.
            if (!string.IsNullOrEmpty(key)) {
                strWhere += " and " + ComHelper.GetLikeNameWhere(key, "Name", "Shoupin");
            }
            OleDbDataReader reader = null;
            try {
                // The connection stays open across the count query and the page query and is
                // closed only in the finally block.
                DBHelper.OpenCon();
                xxCount = GetXxCount(strWhere);
                // The page count is derived from the same filtered total that xxCount reports, so
                // both outputs agree.
                pageCount = FenyeHelper.GetPageCount(xxCount, pageSize);
                BaoJian_SwInfo info = null;
                // The counts worked out above are passed in along with the view name, the selected
                // fields, the Id key column and the WHERE clause.
                reader = FenyeHelper.PageView_Reader_Other2("vi_baojian_sw", fl_fileds, "Id", strWhere, "", false, pageSize, currentPage, pageCount, xxCount);
                while (reader.Read()) {
                    info = new BaoJian_SwInfo();
                    // A direct (int) cast unboxes and succeeds only if the provider returns an
                    // Int32; any other numeric type throws InvalidCastException.
                    info.Id = (int)reader["Id"];
                    info.IsSys = (int)reader["IsSys"];
                    info.Name = reader["Name"].ToString();
                    fl_str = reader["FirstFl"].ToString();
                    // dictFlName is shared across all rows of the page, so each distinct class id
                    // is looked up once per call.
                    info.FirstFl = GetFlName(dictFlName, fl_str, name_str);
                    fl_str = reader["SecondFl"].ToString();
                    info.SecondFl = GetFlName(dictFlName, fl_str, name_str);
                    list.Add(info);
                }
            } catch (Exception e) {
                throw e;
            } finally {
                // The reader is closed before the connection it reads from, and both closes run
                // whether or not the loop threw.
                DBHelper.CloseReader(reader);
                DBHelper.CloseCon();
            }
            return list;
        }

        /// <summary>
        /// Returns an empty string for an empty or "0" id. Otherwise it returns the cached name, or
        /// fetches the name and caches it. For example, a first "12" triggers a lookup and adds
        /// ("12", name); a second "12" is served from the dictionary. Short-circuiting means
        /// TryGetValue is only reached for non-empty, non-"0" ids.
        /// </summary>
        static string GetFlName(Dictionary<string, string> dictFlName, string fl_str, string name_str) {
            name_str = string.Empty;
            if (!string.IsNullOrEmpty(fl_str) && fl_str != "0" && !dictFlName.TryGetValue(fl_str, out name_str)) {
                name_str = MedicineClassService.GetMedicineClassNameById(fl_str);
                dictFlName.Add(fl_str, name_str);
            }
            return name_str;
        }

        static int GetXxCount(string strWhere) {
            // Counts against the same view and WHERE clause that the page query uses, so the
            // totals match the listed rows.
            return FenyeHelper.GetXxTotalCount_Other("vi_baojian_sw", "Id", strWhere);
        }


        /// <summary>
        /// Only builds the statement text with the id formatted in; nothing is executed here.
        /// </summary>
        public static string GetDelBaoJian_SwSql(int id) {
            return string.Format("DELETE FROM baojian_sw WHERE Id = {0}", id);
        }
    }
}

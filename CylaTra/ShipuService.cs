/*
 * Stores, updates, deletes and reads rows of the Shipu table through DBHelper, mapping each row to
 * a Shipu object or to lighter SpImport and Shipu_Cgx list items. The single-row methods pass
 * values as OleDb parameters and write any exception message to the console before rethrowing it.
 * The paged list methods build a text filter, open the connection, count matching rows with
 * GetXxCount, derive the page count, read one page through FenyeHelper and close the connection in
 * finally. DelShipu_NoUsed collects the ids of unreferenced rows and hands the delete statements
 * built by GetDelShipuSqlList to one transaction call.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Text;
using SolsaBex;
using MelmeliaModel;
using MelmeliaModel.JustNeed;

#endregion

namespace CylaTra
{
    public static class ShipuService
    {
        #region 谱

        /// <summary>
        /// Passes isDoOther as false, so the insert runs through DBHelper.Execute.
        /// </summary>
        public static int AddShipu(Shipu shipu)
        {
            return AddShipu(shipu, false);
        }

        /// <summary>
        /// The OLE DB provider binds text-command parameters by position, not by name, so the array
        /// below must list values in the same order as the placeholders in the values clause.
        /// isDoOther selects DBHelper.Execute_Other over DBHelper.Execute, and the integer result
        /// of that call is returned.
        /// </summary>
        public static int AddShipu(Shipu shipu, bool isDoOther)
        {
            // Id is left out of the column list; the reader methods below take it from the table.
            var commandText = @"insert into Shipu(AddTime,DayNum,DayType,DoType,Fid,Name,PersonNum,PutoutId,QishiTime,Sid,SpHeat,UserId,WeightDw)
values(@AddTime,@DayNum,@DayType,@DoType,@Fid,@Name,@PersonNum,@PutoutId,@QishiTime,@Sid,@SpHeat,@UserId,@WeightDw)";
            try
            {
                OleDbParameter[] parameters = {
					        new OleDbParameter("@AddTime", shipu.AddTime),
					        new OleDbParameter("@DayNum", shipu.DayNum),
					        new OleDbParameter("@DayType", shipu.DayType),
					        new OleDbParameter("@DoType", shipu.DoType),
					        new OleDbParameter("@Fid", shipu.Fid),
					        new OleDbParameter("@Name", shipu.Name),
					        new OleDbParameter("@PersonNum", shipu.PersonNum),
					        new OleDbParameter("@PutoutId", shipu.PutoutId),
					        new OleDbParameter("@QishiTime", shipu.QishiTime),
					        new OleDbParameter("@Sid", shipu.Sid),
					        new OleDbParameter("@SpHeat", shipu.SpHeat),
					        new OleDbParameter("@UserId", shipu.UserId),
					        new OleDbParameter("@WeightDw", shipu.WeightDw)
		                };
                return isDoOther ? DBHelper.Execute_Other(commandText, CommandType.Text, parameters) : DBHelper.Execute(commandText, CommandType.Text, parameters);
            }
            catch (Exception ex)
            {
                // Only the message is logged; the bare throw keeps the original stack trace for
                // the caller.
                Console.WriteLine(ex.Message);
                throw;
            }
        }

        public static void DeleteShipu(Shipu shipu)
        {
            // Only the Id of the object is used; its other fields are ignored.
            DeleteShipuById(shipu.Id);
        }

        public static void DeleteShipuById(int id)
        {
            // No value is returned, so deleting an id that does not exist goes unnoticed by the
            // caller.
            var commandText = "delete from Shipu where Id=@Id";
            try
            {
                OleDbParameter[] parameters = { new OleDbParameter("@Id", id) };
                DBHelper.ExecuteCommand(commandText, parameters);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                throw;
            }
        }


        public static void ModifyShipu(Shipu model)
        {
            var strSql = new StringBuilder();
            // Numeric columns are written into the text directly, while the four string columns go
            // through placeholders.
            strSql.Append("update [Shipu] set ");
            strSql.Append("[Name]=@Name,");
            strSql.Append("[PutoutId]=" + model.PutoutId + ",");
            strSql.Append("[DayType]=" + model.DayType + ",");
            strSql.Append("[DoType]=" + model.DoType + ",");
            strSql.Append("[UserId]=" + model.UserId + ",");
            strSql.Append("[Fid]=" + model.Fid + ",");
            strSql.Append("[Sid]=" + model.Sid + ",");
            strSql.Append("[SpHeat]=" + model.SpHeat + ",");
            // Placeholders occur in the order Name, WeightDw, QishiTime, AddTime, matching the
            // parameter array; because binding is positional, a new placeholder needs its
            // parameter at the same position in the array.
            strSql.Append("[WeightDw]=@WeightDw,");
            strSql.Append("[DayNum]=" + model.DayNum + ",");
            strSql.Append("[PersonNum]=" + model.PersonNum + ",");
            strSql.Append("[QishiTime]=@QishiTime,");
            strSql.Append("[AddTime]=@AddTime");
            // model.Id selects the single row to change; an Id with no matching row changes
            // nothing.
            strSql.Append(" where [Id]=" + model.Id + "");
            try
            {
                // Null strings are sent as empty strings, so these columns are cleared rather than
                // skipped when the model leaves them null.
                OleDbParameter[] parameters = {
                            new OleDbParameter("@Name", model.Name ?? string.Empty),
                            new OleDbParameter("@WeightDw", model.WeightDw ?? string.Empty),
                            new OleDbParameter("@QishiTime", model.QishiTime ?? string.Empty),
                            new OleDbParameter("@AddTime", model.AddTime ?? string.Empty)
                        };
                DBHelper.ExecuteCommand(strSql.ToString(), parameters);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                throw;
            }
        }

        public static IList<Shipu> GetAllShipus()
        {
            var commandText = "select * from shipu";
            // An empty table yields an empty list.
            return GetShipuList(commandText);
        }

        public static Shipu GetShipuById(int id)
        {
            var commandText = "select * from Shipu where id = @Id";
            try
            {
                OleDbParameter[] parameters = { new OleDbParameter("@Id", id) };
                // Only the first row is mapped, and null is returned when there is none; the using
                // block disposes the reader on both paths.
                using (var dr = DBHelper.GetReader(commandText, parameters))
                    return dr.Read() ? GetShipu(dr) : null;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                throw;
            }
        }


        static IList<Shipu> GetShipuList(string commandText)
        {
            var lstShipus = new List<Shipu>();
            try
            {
                // An empty parameter array is passed because the callers' command text has no
                // placeholders.
                using (var dr = DBHelper.GetReader(commandText, new OleDbParameter[0]))
                {
                    Shipu shipu = null;
                    while (dr.Read())
                    {
                        shipu = GetShipu(dr);
                        lstShipus.Add(shipu);
                    }
                    return lstShipus;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                throw;
            }
        }

        static Shipu GetShipu(OleDbDataReader dr, Shipu shipu = null)
        {
            shipu = new Shipu()
            {
                AddTime = Convert.ToString(dr["AddTime"]),
                DayNum = Convert.ToInt32(dr["DayNum"]),
                DayType = Convert.ToInt32(dr["DayType"]),
                DoType = Convert.ToInt32(dr["DoType"]),
                Fid = Convert.ToInt32(dr["Fid"]),
                Id = Convert.ToInt32(dr["Id"]),
                Name = Convert.ToString(dr["Name"]),
                PersonNum = Convert.ToInt32(dr["PersonNum"]),
                PutoutId = Convert.ToInt32(dr["PutoutId"]),
                QishiTime = Convert.ToString(dr["QishiTime"]),
                Sid = Convert.ToInt32(dr["Sid"]),
                SpHeat = Convert.ToDouble(dr["SpHeat"]),
                UserId = Convert.ToInt32(dr["UserId"]),
                WeightDw = Convert.ToString(dr["WeightDw"])
            };
            return shipu;
        }

        #endregion

        #region 食谱管理列表数据填充

        /// <summary>
        /// 获取物料管理数据列表
        /// </summary>
        /// <param name="key">检索的关键词</param>
        /// <param name="currentPage">当前页</param>
        /// <param name="pageSize">页面大小</param>
        /// <returns>数据集</returns>
        public static IList<SpImport> GetShipu(string key, int dayType, int doType, int pageSize, int currentPage, ref int xxCount, ref int pageCount)
        {
            var listsp = new List<SpImport>();
            // The ref outputs are reset first so a caller sees zero counts if the count query
            // throws.
            xxCount = 0;
            pageCount = 0;
            var firstFieldName = "tShipu.*";
            // Starting from "1=1" lets every optional filter be appended as " and ...", whichever
            // of them apply; -1 for doType or dayType skips that filter.
            var strWhere = "1=1";
            if (doType != -1) strWhere = strWhere + " and tShipu.DoType = " + doType;
            else strWhere = strWhere + "";
            // After ComHelper.FunStr, single quotes are doubled before the key is embedded, so
            // Li's becomes Li''s inside the like pattern.
            key = ComHelper.FunStr(key);
            if (string.IsNullOrEmpty(key) == false)
                strWhere = strWhere + " and (tShipu.Name like '%" + key.Replace("'", "''") + "%' )";
            if (dayType != -1)
                strWhere = strWhere + " and tShipu.DayType = " + dayType;
            // Caches spfl names for this call only, so an id that repeats across rows on the page
            // is queried once.
            var dicFl = new Dictionary<string, string>();
            try
            {
                // Opened before the count and the page read and closed in finally, even when
                // either throws.
                DBHelper.OpenCon();
                xxCount = GetXxCount(strWhere);
                pageCount = FenyeHelper.GetPageCount(xxCount, pageSize);
                SpImport splm = null;
                var nowSpid = string.Empty;
                var nextSpid = string.Empty;
                // Reads the current page from vi_shipu under the same tShipu alias, so the filter
                // built for the count applies unchanged; the view must also provide ptName,
                // doTypeName and sanfaName.
                using (var dr = FenyeHelper.PageView_Reader_Other("vi_shipu tShipu", firstFieldName, "Id", strWhere, string.Empty, false, pageSize, currentPage, pageCount, xxCount))
                {
                    while (dr.Read())
                    {
                        splm = new SpImport();
                        splm.Id = dr["Id"].ToString();
                        splm.Name = dr["Name"].ToString();
                        splm.Type = dr["ptName"].ToString();
                        // A ptName of "原料" gives "生产"; any other value, including empty, gives
                        // "材料".
                        splm.SpType = splm.Type == "原料" ? "生产" : "材料";
                        nextSpid = dr["doTypeName"].ToString();
                        // doTypeName is used as an spfl id; when it is empty or "烹调", Fl is left
                        // untouched and sanfaName is not examined.
                        if (!string.IsNullOrEmpty(nextSpid) && nextSpid != "烹调")
                        {
                            nowSpid = GetFlValue(dicFl, nextSpid, nowSpid);
                            splm.Fl += nowSpid;
                            nextSpid = dr["sanfaName"].ToString();
                            // Example: doTypeName 3 naming A and sanfaName 7 naming B give A、B; an
                            // empty sanfaName, or "」", leaves Fl holding A alone.
                            if (!string.IsNullOrEmpty(nextSpid) && nextSpid != "」")
                            {
                                nowSpid = GetFlValue(dicFl, nextSpid, nowSpid);
                                splm.Fl = splm.Fl + "、" + nowSpid;
                            }
                        }
                        listsp.Add(splm);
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
            return listsp;

        }

        static string GetFlValue(Dictionary<string, string> dictFl, string id, string flvalue)
        {
            flvalue = string.Empty;
            // On a cache miss the id is written into the query text and the name is fetched; a
            // null result is cached as an empty string, so the same id is not queried again in
            // this call.
            if (!dictFl.TryGetValue(id, out flvalue))
            {
                var obj = DBHelper.ExecuteScalar_Object_Other("select name from spfl where id=" + id, CommandType.Text, new OleDbParameter[0]);
                flvalue = obj == null ? string.Empty : obj.ToString();
                dictFl.Add(id, flvalue);
            }
            return flvalue;
        }


        /// <summary>
        /// Same filtering and paging as the keyword listing above, but with no doType filter and no
        /// Fl values.
        /// </summary>
        public static IList<SpImport> GetScjShipu(string key, int dayType, int pageSize, int currentPage, ref int xxCount, ref int pageCount)
        {
            var listsp = new List<SpImport>();
            xxCount = 0;
            pageCount = 0;
            var firstFieldName = "tshipu.*";
            var strWhere = "1=1";
            key = ComHelper.FunStr(key);
            if (string.IsNullOrEmpty(key) == false)
                strWhere = strWhere + " and (tShipu.Name like '%" + key.Replace("'", "''") + "%' )";

            if (dayType != -1)
                strWhere = strWhere + " and tShipu.DayType = " + dayType;
            try
            {
                DBHelper.OpenCon();
                xxCount = GetXxCount(strWhere);
                pageCount = FenyeHelper.GetPageCount(xxCount, pageSize);
                SpImport splm = null;
                using (var dr = FenyeHelper.PageView_Reader_Other("vi_shipu tShipu", firstFieldName, "Id", strWhere, string.Empty, false, pageSize, currentPage, pageCount, xxCount))
                {
                    while (dr.Read())
                    {
                        splm = new SpImport();
                        splm.Id = dr["Id"].ToString();
                        splm.Name = dr["Name"].ToString();
                        splm.Type = dr["ptName"].ToString();
                        splm.SpType = splm.Type == "原料" ? "生产" : "材料";
                        listsp.Add(splm);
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
            return listsp;
        }

        /// <summary>
        /// Pages over the Shipu table itself, reading only five columns; doType of -1 and a userid
        /// of zero or less drop those filters.
        /// </summary>
        public static IList<Shipu_Cgx> GetShipuByDoType(string key, int userid, int doType, int pageSize, int currentPage, ref int xxCount, ref int pageCount)
        {
            var lstshipus = new List<Shipu_Cgx>();
            xxCount = 0;
            pageCount = 0;
            var fieldShow = "tShipu.Id,tshipu.UserId,tShipu.AddTime,tshipu.Name,tshipu.DayType";
            var strWhere = "1=1";
            if (doType != -1) strWhere = strWhere + " and DoType = " + doType;
            if (userid > 0) strWhere = strWhere + " and UserId = " + userid;
            key = ComHelper.FunStr(key);
            if (!string.IsNullOrEmpty(key))
                strWhere = strWhere + " and (tShipu.Name like '%" + key.Replace("'", "''") + "%' )";

            try
            {
                DBHelper.OpenCon();
                xxCount = GetXxCount(strWhere);
                pageCount = FenyeHelper.GetPageCount(xxCount, pageSize);
                Shipu_Cgx scgx = null;
                using (var dr = FenyeHelper.PageView_Reader_Other("Shipu tShipu", fieldShow, "Id", strWhere, string.Empty, false, pageSize, currentPage, pageCount, xxCount))
                {
                    while (dr.Read())
                    {
                        scgx = new Shipu_Cgx();
                        scgx.Id = dr["Id"].ToString();
                        scgx.UserId = dr["UserId"].ToString();
                        scgx.AddTime = dr["AddTime"].ToString();
                        scgx.Name = dr["Name"].ToString();
                        scgx.DayType = dr["DayType"].ToString();
                        // Only the DayType text "1" maps to "加工或浓缩"; every other value, including
                        // empty, maps to "生产".
                        scgx.SpType = scgx.DayType == "1" ? "加工或浓缩" : "生产";
                        lstshipus.Add(scgx);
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
            return lstshipus;
        }

        static int GetXxCount(string searchSql)
        {
            // Counts over Shipu with the alias tShipu, so any filter passed in must name Shipu
            // columns, either through tShipu or unqualified.
            return FenyeHelper.GetXxTotalCount_Other("Shipu tShipu", "Id", searchSql);
        }


        public static int GetShipuIdByName(string spName)
        {
            var sql = "select Id from Shipu where Name = @ShipuName";
            // The name is bound as a parameter and matched exactly, not with like.
            OleDbParameter[] param = { new OleDbParameter("@ShipuName", spName) };
            return DBHelper.ExecuteScalar_Int_Other(sql, CommandType.Text, param);
        }

        /// <summary>
        /// Builds statements only; the caller executes them. For an id of 12 it appends the Shipu
        /// delete for Id=12 and the shipuAuto delete for UserShipuId=12, in that order.
        /// </summary>
        public static void GetDelShipuSqlList(List<string> list, object shipuId)
        {
            list.Add(string.Format("delete from Shipu where Id={0}", shipuId));
            list.Add(string.Format("delete from shipuAuto where UserShipuId={0}", shipuId));
        }

        /// <summary>
        /// 删除未使用的菜谱
        /// </summary>
        public static void DelShipu_NoUsed()
        {
            OleDbDataReader dr = null;
            var lstSql = new List<string>();
            try
            {
                DBHelper.OpenCon();
                // Picks rows whose 本库 column is 0 and that no ShipuAuto row references through
                // UserShipuId.
                dr = DBHelper.GetReader_Other2("select Id from Shipu tsp where 本库=0 and not Exists(select id from ShipuAuto where UserShipuId=tsp.Id) ", CommandType.Text, new OleDbParameter[0]);
                while (dr.Read())
                {
                    GetDelShipuSqlList(lstSql, dr[0]);
                }
                // All collected statements are passed in one call after the reader loop ends; when
                // no row matches, the list is empty.
                DBHelper.ExecuteSqlTran_Other(lstSql);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // The reader is closed before the connection, whether the work succeeded or threw.
                lstSql = null;
                DBHelper.CloseReader(dr);
                DBHelper.CloseCon();
            }
        }
        #endregion
    }
}

/*
 * Reads recommended-nutrient-intake data from an OleDb database through DBHelper and derives the
 * values and labels built from it. One path turns a detail row's columns into named nutrient
 * entries with units, resolving codes through YysPropertyService and caching each lookup. Other
 * methods map a person or category name to an RNIS record id and back, or read the energy and main
 * nutrient values for that record. The rest is pure calculation with no database access, except
 * the table lookup for children under 11: age and sex to a category label, weight-based energy
 * formulas, and weight-status grading from BMI or a standard weight.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.OleDb;
using System.Data;
using MelmeliaModel.JustNeed;
using MelmeliaModel.YzPlat;
using SolsaBex;
namespace CylaTra.OtherService {
    /// <summary>
    /// 中华人民共和国卫生行业标准——餐次营养素推荐摄入量
    /// </summary>
    public class RnisService {
        /// <summary>
        ///获取RNIs_xx表中的营养素数据
        /// </summary>
        /// <param name="rnisInfoId"></param>
        /// <returns></returns>
        public static IList<Rnis_zice> GetRnis_xxInfo_zice(int rnisInfoId) {
            IList<Rnis_zice> list = new List<Rnis_zice>();
            Dictionary<string, string> yypropertyGroup_name = new Dictionary<string, string>();//存储营养素编码英文名
            Dictionary<string, string> yypropertyGroup_danwei = new Dictionary<string, string>();//存储营养素编码单位
            string sql = "SELECT * FROM Rnis_RnisInfo_Detail where Rnis_RnisInfoId=" + rnisInfoId;
            try {
                DataTable dt = DBHelper.GetTable(sql);
                // OpenCon is paired with CloseCon in the finally block, so the connection is
                // closed on success and on a rethrown exception alike.
                DBHelper.OpenCon();
                string temp = string.Empty;//临时存储列名
                string tempyypropertyOfEnglishName = string.Empty;//临时存储营养素编码英文名
                string tempyypropertyOfDanwei = string.Empty;//临时存储营养素编码单位
                string tempYs = string.Empty;//临时存储营养素
                Rnis_zice rnis = null;
                if (dt.Rows.Count > 0) {
                    // Index 6 is zero-based, so the first six columns are skipped and every later
                    // column becomes one Rnis_zice entry, in column order.
                    for (int i = 6; i < dt.Columns.Count; i++) {//从第6列开始
                        rnis = new Rnis_zice();
                        // tempYs receives the label for the marker stripped from the column name,
                        // or stays empty when the name carries none.
                        temp = ColumnNameToKey(dt.Columns[i].ColumnName, out tempYs);
                        // Several columns can reduce to the same code, such as the light and
                        // moderate activity variants of one nutrient. The two dictionaries let
                        // each code, and each English name, be looked up through
                        // YysPropertyService only once per call.
                        if (!yypropertyGroup_name.TryGetValue(temp, out tempyypropertyOfEnglishName)) {
                            tempyypropertyOfEnglishName = YysPropertyService.GetYysNameFromYysProperty(temp);
                            yypropertyGroup_name.Add(temp, tempyypropertyOfEnglishName);
                        }
                        if (!yypropertyGroup_danwei.TryGetValue(tempyypropertyOfEnglishName, out tempyypropertyOfDanwei)) {
                            tempyypropertyOfDanwei = YysPropertyService.GetDanweiFromYysProperty(tempyypropertyOfEnglishName);
                            yypropertyGroup_danwei.Add(tempyypropertyOfEnglishName, tempyypropertyOfDanwei);
                        }
                        // The label keeps columns that share a code apart, e.g. an English name
                        // plus "（中）" versus the same name plus "（轻）".
                        rnis.Name = tempyypropertyOfEnglishName + tempYs;
                        rnis.Danwei = tempyypropertyOfDanwei;
                        // Each value is read from row 0 of the table as text and converted with
                        // String2Double.
                        rnis.RnisVal = StringHelper.String2Double(dt.Rows[0][i].ToString());
                        list.Add(rnis);
                    }
                }
                rnis = null;
                dt = null;
            } catch (Exception ex) {
                throw ex;
            } finally {
                DBHelper.CloseCon();
                yypropertyGroup_name = null;
                yypropertyGroup_danwei = null;
            }
            return list;
        }
        /// <summary>
        /// 将列名转化为编码，如B2MJ:Q2-->B2MJ:Q2
        /// </summary>
        /// <param name="columnName"></param>
        /// <param name="ys"></param>
        /// <returns></returns>
        static string ColumnNameToKey(string columnName, out string ys) {
            // ys is set to a non-empty label only when one of the three markers below is found.
            ys = string.Empty;
            // The checks run in this order and the first match wins. A column name holding more
            // than one marker only gets the first marker stripped and labelled; 未综合活动水平为中
            // holds 未综合活动水平, so it is checked first.
            if (columnName.Contains(ComHelper.Rnis_Yys_hz.性别为女孕晚期.ToString())) {
                ys = "（孕晚期）";
                return columnName.Replace(ComHelper.Rnis_Yys_hz.性别为女孕晚期.ToString(), "").Trim();
            } else if (columnName.Contains(ComHelper.Rnis_Yys_hz.未综合活动水平为中.ToString())) {
                ys = "（中）";
                return columnName.Replace(ComHelper.Rnis_Yys_hz.未综合活动水平为中.ToString(), "").Trim();
            } else if (columnName.Contains(ComHelper.Rnis_Yys_hz.未综合活动水平.ToString())) {
                ys = "（轻）";
                return columnName.Replace(ComHelper.Rnis_Yys_hz.未综合活动水平.ToString(), "").Trim();
            }
            // With no marker, the column name is only trimmed, so the code equals the column name.
            return columnName.Trim();
        }
        /// <summary>
        /// 根据就餐人姓名获取对应的RNIS表的所需东西
        /// </summary>
        /// <param name="person"></param>
        /// <returns></returns>
        public static Dictionary<Rnis_mainItem, double> GetRNISInfo(string person) {
            if (string.IsNullOrEmpty(person)) {
                return null;
            }
            Dictionary<Rnis_mainItem, double> dic = null;
            string sql_rnis = @"select heat,Carbohydrate,Protein_zongliang, Far_zongliang, Calcium, Iron, Vpoint_view, Vita_view, Vitc_view
                                from Rnis_RnisInfo_Detail W ,VW_OfficeUser V where W.Rnis_RnisInfoId=V.Rnis_RnisInfoId
                                and DepartmentName=@DepartmentName";
            OleDbParameter para = new OleDbParameter("@DepartmentName", person);
            using (OleDbDataReader reader_rnis = DBHelper.GetReader(sql_rnis, new OleDbParameter[] { para })) {
                // Only the first matching row is used, and the reader is disposed by the using
                // block.
                if (reader_rnis.Read()) {
                    dic = new Dictionary<Rnis_mainItem, double>();
                    dic[Rnis_mainItem.heat] = StringHelper.String2Double(reader_rnis["heat"].ToString());
                    dic[Rnis_mainItem.carbohydrate] = StringHelper.String2Double(reader_rnis["Carbohydrate"].ToString());
                    dic[Rnis_mainItem.danbz] = StringHelper.String2Double(reader_rnis["Protein_zongliang"].ToString());
                    dic[Rnis_mainItem.zhifang] = StringHelper.String2Double(reader_rnis["Far_zongliang"].ToString());
                    dic[Rnis_mainItem.gai] = StringHelper.String2Double(reader_rnis["Calcium"].ToString());
                    dic[Rnis_mainItem.tie] = StringHelper.String2Double(reader_rnis["Iron"].ToString());
                    dic[Rnis_mainItem.dangucun] = StringHelper.String2Double(reader_rnis["Vpoint_view"].ToString());
                    dic[Rnis_mainItem.wsshuA] = StringHelper.String2Double(reader_rnis["Vita_view"].ToString());
                    dic[Rnis_mainItem.wsshuC] = StringHelper.String2Double(reader_rnis["Vitc_view"].ToString());
                }
            }
            return dic;
        }
        /// <summary>
        /// 获取对应RNIS表内的热能值
        /// </summary>
        /// <param name="rnisId"></param>
        /// <returns></returns>
        public static double GetRNISInfo_Heat(string rnisId, int weight) {
            if (string.IsNullOrEmpty(rnisId)) {
                return 0;
            }
            string sql = "SELECT * FROM RNIS_RnisInfo Where RnisInfoId=@RnisInfoId";
            OleDbParameter para = new OleDbParameter("@RnisInfoId", rnisId);
            string tempStr = string.Empty;
            double tempValue = 0, jdnlWz = 0;
            OleDbDataReader reader = null;
            try {
                reader = DBHelper.GetReader_Other2(sql, CommandType.Text, new OleDbParameter[] { para });
                if (reader.Read()) {
                    tempStr = reader["Jdnl_gs_people"].ToString().Trim();
                    // A blank Jdnl_gs_people means the record has no per-weight formula, so the
                    // fixed heat column is returned as is.
                    if (string.IsNullOrEmpty(tempStr)) {
                        return StringHelper.String2Double(reader["heat"].ToString());
                    }
                    tempValue = StringHelper.String2Double(reader["Jdnl_gs_value"].ToString());
                    // The per-kilogram value is multiplied by weight and capped at Jdnl_wz only
                    // when that cap is positive. For example, 40 × 50 kg = 2000 with Jdnl_wz 1800
                    // gives 1800, while Jdnl_wz 0 leaves 2000.
                    tempValue *= weight;
                    jdnlWz = StringHelper.String2Double(reader["Jdnl_wz"].ToString());
                    if (tempValue > jdnlWz && jdnlWz > 0) {
                        tempValue = jdnlWz;
                    }
                    return tempValue;
                }
                return 0;
            } catch (Exception ex) {
                throw ex;
            } finally {
                // The reader is closed on every exit path, including the early returns inside the
                // try block.
                DBHelper.CloseReader(reader);
            }
        }
        /// <summary>
        /// 根据就餐人姓名再RNIS表中找到对应出的RNISInfoId
        /// </summary>
        /// <param name="personName"></param>
        /// <returns></returns>
        public static string GetRnisInfoIdByPersonName(string personName) {
            if (string.IsNullOrEmpty(personName)) {
                return string.Empty;
            }
            OleDbParameter para = new OleDbParameter("@Personcategory", "%" + personName + "%");
            // The name is wrapped in % wildcards, so any Personcategory containing it matches.
            // Among the matches, the row with the latest InitTime is chosen.
            object rnisId = DBHelper.ExecuteScalar_Object_Other(@"select top 1 RNISInfoId from VW_RNISINFO where Personcategory like @Personcategory and InitTime=
                                    (select MAX(InitTime) RUPDATETIME
                                    from VW_RNISINFO where Personcategory like @Personcategory)", CommandType.Text, new OleDbParameter[] { para });
            // No matching category yields an empty string rather than null.
            if (rnisId != null) {
                return rnisId.ToString();
            }
            return string.Empty;
        }
        /// <summary>
        /// 根据rnisInfoId再RNIS表中找到对应出的人员姓名
        /// </summary>
        /// <param name="rnisInfoId"></param>
        /// <returns></returns>
        public static string GetPersonNameByRnisInfoId(string rnisInfoId) {
            if (string.IsNullOrEmpty(rnisInfoId)) {
                return string.Empty;
            }
            string sql = "select top 1 Personcategory from VW_RNISINFO where [RNISInfoId]=@RNISInfoId ";
            OleDbParameter para = new OleDbParameter("@RNISInfoId", rnisInfoId);
            // Only the first matching row's Personcategory is taken; with no match the result is
            // an empty string.
            object objName = DBHelper.ExecuteScalar_Object_Other(sql, CommandType.Text, para);
            if (objName != null) {
                return objName.ToString();
            }
            return string.Empty;
        }
        private static string GetChildPersonName(string sex, int fromAge, int toAge, string ldLevel) {
            // Builds a child category label from sex, age range and activity level, in that order.
            return string.Format("{0}{1}~{2}岁{3}", sex, fromAge, toAge, ldLevel);
        }
        /// <summary>
        /// 获取RNIS表列的对应信息(仅针对门诊表)
        /// </summary>
        /// <param name="age"></param>
        /// <param name="sex"></param>
        /// <param name="ldLevel"></param>
        /// <returns></returns>
        public static string GetRNIS_Person(int age, string sex, string ldLevel) {
            sex = sex.Trim();
            string rnisPerson = string.Empty;
            if (age <= 14) {
                // A child's band ends at the given age and starts one year earlier. Age 5 gives
                // tempAge 3 and the range 4~5, while ages 2 and under clamp tempAge to 0, so all
                // of them get 1~2.
                int tempAge = age - 2;
                if (tempAge < 0) {
                    tempAge = 0;
                }
                rnisPerson = GetChildPersonName(sex, tempAge + 1, tempAge + 2, ldLevel);
            } else {
                if (age > 14 && age <= 16) {
                    rnisPerson = sex + "背景14~16岁" + ldLevel + "身体活动水平";
                } else if (age > 16 && age <= 18) {
                    rnisPerson = sex + "背景16~18岁" + ldLevel + "身体活动水平";
                } else if (age > 18 && age <= 44) {
                    rnisPerson = sex + "背景18~44岁" + ldLevel + "身体活动水平";
                } else if (age >= 45 && age <= 49) {
                    rnisPerson = sex + "背景45~49岁";
                } else if (age >= 50 && age <= 59) {
                    rnisPerson = sex + "背景50~59岁" + ldLevel + "身体活动水平";
                } else if (age >= 60 && age <= 69) {
                    rnisPerson = sex + "背景60~69岁" + ldLevel + "身体活动水平";
                } else if (age >= 70 && age <= 79) {
                    rnisPerson = sex + "背景70~79岁" + ldLevel + "身体活动水平";
                }
                // This is a separate if rather than another else-if, but it cannot clash with the
                // bands above since they stop at 79.
                if (age >= 80) {
                    rnisPerson = sex + "背景大于80岁";
                }
            }
            return rnisPerson;
        }
        /// <summary>
        /// 根据年龄、性别计算热能，其他营养素 都为参考 RNIS2013最新热能计算公式(长大学计算热能计算方式)
        /// </summary>
        /// <param name="age"></param>
        /// <param name="sex"></param>
        /// <param name="W"></param>
        /// <returns></returns>
        public static double GetRNIS_heat_other(int age, string sex, double W) {
            double result = 0;
            bool isMale = sex == "男";
            if (age >= 0 && age <= 2)//0—2岁（年龄，岁）         60.9W-54（kg/day）      61W-51（kg/day）
            {
                result = isMale ? 60.9 * W - 54 : 61 * W - 51;
            } else if (age >= 3 && age <= 9)//3-9岁（年龄，岁）        22.7W+495(kcal/day)        22.5 W+499(kcal/day)
            {
                result = isMale ? 22.7 * W + 495 : 22.5 * W + 499;
            } else if (age >= 10 && age <= 17)//10-17岁（年龄，岁）         17.5 W +651(kcal/day)       12.2 W +746(kcal/day)
            {
                result = isMale ? 17.5 * W + 651 : 12.2 * W + 746;
            } else if (age >= 18 && age <= 29)//18-29岁（年龄，岁）        15.3 W +679(kca/day)*0.95      14.7 W+496(kcal/day)*0.95
            {
                result = isMale ? 15.3 * (W) + 679 : 14.7 * W + 496;
                // Subtracting result × 5 / 100 keeps 95% of the formula value; this applies only
                // to the 18–29 and 30–59 bands.
                result = result - result * 5 / 100;
            } else if (age >= 30 && age <= 59)//30-59岁（年龄，岁）       11.6 W+879(kca/day)*0.95        8.7 W +829(kcal/day)*0.95
            {
                result = isMale ? 11.6 * W + 879 : 8.7 * W + 829;
                result = result - result * 5 / 100;
            } else //>60岁（年龄，岁）       13.5 W +487(kcal/day)       10.5W+596(kcal/day)
            {
                result = isMale ? 13.5 * W + 487 : 10.5 * W + 596;
            }
            return result;
        }
        /// <summary>
        /// 根据月份，计算乳月份
        /// </summary>
        /// <param name="yue"></param>
        /// <returns></returns>
        public static string GetYerName(int yue) {
            if (yue < 1) {
                return string.Empty;
            }
            if (yue == 1) {
                return "出生1个月内";
            }
            return string.Format("大于{0}个月", yue);
        }
        /// <summary>
        /// 根据体重，身高计算出标准体重（只需身高、年龄）和BMI(身高、体重)
        /// </summary>
        /// <returns></returns>
        public static string GetBMI_BzWeight(double weight, double height, int age, string ageGroup, bool isBoy, out double result, out string bzWeight) {
            result = 0;
            bzWeight = string.Empty;
            if (age < 11)//查表
            {
                // When ageGroup is empty, the age itself is used as the Body_Weight key; the
                // column read is either boy or girl.
                ageGroup = string.IsNullOrEmpty(ageGroup) ? age.ToString() : ageGroup;
                string sex = isBoy ? "boy" : "girl";
                string sql = string.Format("SELECT [{0}]  FROM [Body_Weight] where [ageGroup]=@ageGroup", sex);
                OleDbParameter para = new OleDbParameter("@ageGroup", ageGroup);
                using (OleDbDataReader reader = DBHelper.GetReader(sql, CommandType.Text, new OleDbParameter[] { para })) {
                    if (reader.Read()) {
                        bzWeight = reader[sex].ToString();
                    }
                }
                // A missing table entry leaves bzWeight empty, and the child is graded 正常 without
                // any weight comparison.
                if (string.IsNullOrEmpty(bzWeight)) {
                    return RnisService.TzPj.正常.ToString();
                }
                // The entry is split on '-' into a minimum and a maximum; a single number serves
                // as both. For "15-18" and weight 20, the upper bound is 18 × 1.19 = 21.42, so the
                // grade is 正常; above that it is 超重.
                string[] arrWeight = bzWeight.Split('-');
                double maxWeight = StringHelper.String2Double(arrWeight[arrWeight.Length - 1]), minWeight = StringHelper.String2Double(arrWeight[0]);
                if (weight < minWeight)//偏瘦
                {
                    return RnisService.TzPj.偏瘦.ToString();
                }
                if (weight >= minWeight && weight <= maxWeight * 1.19)//健康
                {
                    return RnisService.TzPj.正常.ToString();
                }
                return RnisService.TzPj.超重.ToString();
            }
            if (age >= 11 && age <= 16)//11~16岁 标准体格体重为（实际年龄×2+8）/2 ，与BMI居于对比
            {
                // The standard weight for ages 11–16 is age × 2 + 8, e.g. 32 for age 12. A lower
                // weight is graded 偏瘦, and anything else is graded by its ratio to that standard
                // in CalBmi.
                int temp = age * 2 + 8;
                bzWeight = temp.ToString();
                if (weight < temp) {
                    return RnisService.TzPj.偏瘦.ToString();
                }
                return CalBmi(temp, weight);
            }
            if (age >= 17 && age <= 59)//Bwt=[Ht-105]*(0.9~1.0)
            {
                // bzWeight here is height minus 105 with height in centimetres; the height is
                // converted to metres only afterwards, for the BMI.
                bzWeight = (height - 105) + "";
                height = height / 100.0;
                // A zero or negative height leaves BMI at 0, which falls into 偏瘦. For 70 kg and
                // 175 cm, 70 / 3.0625 rounds to 22.86, which is 正常.
                if (height > 0) {
                    result = weight / Math.Pow(height, 2);
                    result = Math.Round(result, 2);
                } else {
                    result = 0;
                }
                if (result < 18.5) {
                    return RnisService.TzPj.偏瘦.ToString();
                } else if (result >= 18.5 && result < 24) {
                    return RnisService.TzPj.正常.ToString();
                } else if (result >= 24 && result < 27) {
                    return RnisService.TzPj.超重.ToString();
                } else if (result >= 27 && result < 30) {
                    return RnisService.TzPj.轻度肥胖.ToString();
                } else if (result >= 30 && result < 35) {
                    return RnisService.TzPj.中度肥胖.ToString();
                }
                return RnisService.TzPj.重度肥胖.ToString();
            }
            //bwt=0.6465Ht-48.68（男性）        bwt=0.559Ht-33.41（女性）
            double bwt = isBoy ? 0.6465 * height - 48.68 : 0.559 * height - 33.41;
            bzWeight = bwt.ToString();
            // A weight below 90% of the standard weight is 偏瘦; otherwise the ratio is graded in
            // CalBmi.
            if (weight < bwt * 0.9) {
                return RnisService.TzPj.偏瘦.ToString();
            }
            return CalBmi(bwt, weight);
        }
        /// <summary>
        /// Grades weight against a standard weight bwt by ratio: up to 1.19 is 正常, up to 1.3 is
        /// 轻度肥胖, up to 1.5 is 中度肥胖, and above that 重度肥胖. For bwt 50 and weight 62, 62 exceeds 59.5
        /// but not 65, giving 轻度肥胖. 超重 is never returned here.
        /// </summary>
        static string CalBmi(double bwt, double weight) {
            if (weight <= bwt * 1.19) {
                return RnisService.TzPj.正常.ToString();
            } else if (weight <= bwt * 1.3) {
                return RnisService.TzPj.轻度肥胖.ToString();
            } else if (weight <= bwt * 1.5) {
                return RnisService.TzPj.中度肥胖.ToString();
            }
            return RnisService.TzPj.重度肥胖.ToString();
        }
        public RnisService() {
        }
        /// <summary>
        /// Keys of the dictionary built by GetRNISInfo, each mapped to one column of
        /// Rnis_RnisInfo_Detail.
        /// </summary>
        public enum Rnis_mainItem {
            heat,
            carbohydrate,
            danbz,
            zhifang,
            gai,
            tie,
            dangucun,
            wsshuA,
            wsshuC
        }
        /// <summary>
        /// Weight-status grades, ordered from underweight to severe obesity; callers receive them
        /// as their ToString names.
        /// </summary>
        public enum TzPj {
            偏瘦,
            正常,
            超重,
            轻度肥胖,
            中度肥胖,
            重度肥胖
        }
    }
}

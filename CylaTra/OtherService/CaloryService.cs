/*
 * Works out summed per-column totals for a dish from ingredient strings and turns those totals
 * into SQL text. An ingredient string holds "id,weight" pairs joined by '|'. GetYuanliao_ht parses
 * it, GetYysInfoByFoodId reads a food's value for every column listed in YysProperty, GetNewAcount
 * scales each value from 100 units of weight to the given weight, and AddItemToDictionary sums the
 * results by column name across the zhuliao, tiaoliao and fuliao strings.
 * GetExecuteYysInfos_CY_SQL renders those totals as an update or insert statement without running
 * it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using SolsaBex;
using MelmeliaModel;
using MelmeliaModel.JustNeed;

namespace CylaTra.OtherService
{
    public class CaloryService
    {
        public static double Tow_number(double n)
        { 
            return Round_number(n,2);
        }




        /// <summary>
        /// Math.Round uses its default midpoint rule here, which rounds to even: 0.125 to two
        /// decimals gives 0.12, not 0.13.
        /// </summary>
        public static double Round_number(double n,int weishu)
        {
            return Math.Round(n, weishu);
        }

        /// <summary>
        /// Parses the weight text with StringHelper.String2Double, then scales exactly as
        /// GetNewAcount does.
        /// </summary>
        public static double GetNewAcount2(string nowWeight, double deValue)
        {
            return GetNewAcount(StringHelper.String2Double(nowWeight), deValue);
        }

        /// <summary>
        /// Treats deValue as the amount for 100 units of weight; for example nowWeight 150 and
        /// deValue 20 give 20 / 100 * 150 = 30.
        /// </summary>
        public static double GetNewAcount(double nowWeight, double deValue)
        {
            return GetNewAcount_double(nowWeight, 100, deValue);
        }

        public static double GetNewAcount_double2(double nowWeight, string deWeight, double deValue)
        {
            return GetNewAcount_double(nowWeight, StringHelper.String2Double(deWeight), deValue);
        }

        public static double GetNewAcount_double(double nowWeight, double deWeight, double deValue)
        {
            return GetNewAcount_double(nowWeight, deWeight, deValue, 2); 
        }


        /// <summary>
        /// Scales deValue, which belongs to deWeight, linearly to nowWeight, then rounds to weishu
        /// decimals.
        /// </summary>
        public static double GetNewAcount_double(double nowWeight, double deWeight, double deValue,int weishu)
        {
            // A zero or negative reference weight yields 0 instead of dividing by zero or
            // producing a negative rate.
            if (deWeight <= 0)
            {
                return 0;
            }

            // Dividing first gives the amount per unit of weight; for example deValue 8, deWeight
            // 200 and nowWeight 50 give 0.04 * 50 = 2.
            double nowGuiGeAmount = deValue / deWeight * nowWeight;

            return Round_number(nowGuiGeAmount, weishu);
        }





        /// <summary>
        /// Joins the values with '|' in array order, so {1.5, 2} gives "1.5|2"; a null array gives
        /// an empty string, and Convert.ToString formats each value with the current culture.
        /// </summary>
        public static string GetFoodList_yyValueArrayString(double[] array)
        {
            if (array == null)
            {
                return "";
            }

            string result = string.Empty; 
            string doubleAdd = string.Empty;

            foreach (double d in array)
            {
                doubleAdd = Convert.ToString(d);
                // The first value goes in without a separator and every later one gets a leading
                // '|'; because Convert.ToString of a double is never empty, the empty check is
                // true only before the first value.
                result += result == string.Empty ? doubleAdd : "|" + doubleAdd;
            }

            return result;
        }

        /// <summary>
        /// 拆分原料，写的很垃圾
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static Dictionary<string, double> GetYuanliao_ht(string str)
        {
            // Parses "id,weight|id,weight" text into a dictionary, so "12,150|7,30" gives {12:
            // 150, 7: 30}; null or empty input returns null rather than an empty dictionary.
            if (string.IsNullOrEmpty(str)) { return null; }

            Dictionary<string, double> dict = new Dictionary<string, double>();

            string[] tempYuan = str.Split('|');
            if (tempYuan != null && tempYuan.Length > 0)
            {
                string[] tempValues = null;
                foreach (string s in tempYuan)
                {
                    // A segment without a comma is skipped and parts after the second are ignored;
                    // a repeated id makes Dictionary.Add throw ArgumentException.
                    tempValues = s.Split(',');
                    if (tempValues != null && tempValues.Length > 1)
                    {
                        dict.Add(tempValues[0], StringHelper.String2Double(tempValues[1]));
                    }
                }
            }
            return dict;
        }


        /// <summary>
        /// Same parsing as GetYuanliao_ht, but each weight goes through StringHelper.StringToInt.
        /// </summary>
        public static Dictionary<string, int> GetYuanliao_ht_Int(string str)
        {
            if (string.IsNullOrEmpty(str)) { return null; }

            Dictionary<string, int> dict = new Dictionary<string, int>();

            string[] tempYuan = str.Split('|');
            if (tempYuan != null && tempYuan.Length > 0)
            {
                string[] tempValues = null;
                foreach (string s in tempYuan)
                {
                    tempValues = s.Split(',');
                    if (tempValues != null && tempValues.Length > 1)
                    {
                        dict.Add(tempValues[0], StringHelper.StringToInt(tempValues[1]));
                    }
                }
            }
            return dict;
        }

        //C菜肴营养含量，对主料进行分司，得到主料信息
        public static string GetRemark_caiyao(string zhuliao)
        {
            // Looks up FoodService's text for each id in zhuliao and joins the texts with commas,
            // in dictionary order.
            if (string.IsNullOrEmpty(zhuliao)) return string.Empty;

            Dictionary<string, double> dictMain = CaloryService.GetYuanliao_ht(zhuliao);

            string result = string.Empty;
            string tName = string.Empty;
            if (dictMain != null)
            {
                foreach (string tempKey in dictMain.Keys)
                {
                    tName = FoodService.GetFood_xxJieshaoByFoodId(tempKey);

                    // Once result has text, an empty name adds nothing, so no doubled commas
                    // appear; while result is still empty, the next name becomes the first entry.
                    result += string.IsNullOrEmpty(result) ? tName :
                        string.IsNullOrEmpty(tName) ? string.Empty : "," + tName;
                }
            }

            return result;
        }

        //C 根据foodId得到各营养成分
        public static Dictionary<string, double> GetYysInfoByFoodId(string foodId)
        {
            // Holds one entry per YysProperty row, keyed by its zdName, with the value from that
            // column converted by String2Double; a repeated zdName among the rows makes Add throw.
            Dictionary<string, double> dict = new Dictionary<string, double>();

            OleDbDataReader reader = null;

            try
            {
                object obj = null;
                string yysValue = string.Empty;

                double yysValueDouble = 0;
                string yysZdName = string.Empty;

                // One scalar query runs per nutrient definition, so a food costs as many queries
                // as there are nutrients. The ids are food-table ids, so it reads Food0, the table
                // that the food list reads for a food of IsOther 0.
                reader = DBHelper.GetReader_Other2(@"select * from  YysProperty", CommandType.Text);
                while (reader.Read())
                {
                    yysZdName = reader["zdName"].ToString();
                    // A ']' in the column name is doubled so it stays inside the brackets, and the
                    // food id is sent as an integer parameter.
                    obj = DBHelper.ExecuteScalar_Object_Other(string.Format("select [{0}] from [Food0] where foodId=@foodId", yysZdName.Replace("]", "]]")), CommandType.Text,
                        new OleDbParameter[] { new OleDbParameter("@foodId", StringHelper.StringToInt(foodId)) });
                    // A null scalar is turned into an empty string before conversion.
                    yysValue = obj == null ? string.Empty : obj.ToString();
                    yysValueDouble = StringHelper.String2Double(yysValue);
                    dict.Add(yysZdName, yysValueDouble);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // The reader is closed in finally, so it is released even when a query or a
                // duplicate key throws.
                DBHelper.CloseReader(reader);
            }

            return dict;
        }


        /// <summary>
        /// Adds val to the running total for key and creates the entry on first use; a null
        /// dictionary is ignored.
        /// </summary>
        public static void AddItemToDictionary(Dictionary<string, double> dict, string key, double val)
        {
            if (dict == null) { return; }

            if (dict.ContainsKey(key))
            {
                dict[key] = dict[key] + val;
            }
            else
            {
                dict.Add(key, val);
            }
        }


        //C GetCaiyao_yysInfo 得到菜肴营养成分,C GetCaiyao_yysInfo()
        public static Dictionary<string, double> GetCaiyao_yysInfo(string zhuliao
           , string tiaoliao, string fuliao)
        {
            // All three ingredient strings add into this one dictionary, so a column shared by
            // several ingredients ends up with their sum; a null or empty string parses to null
            // and adds nothing.
            Dictionary<string, double> dictCy = new Dictionary<string, double>();
            //大实体等营养食品的信息字典对象
            try
            {
                //主料,Dictionary<string, double> 中的两个string,double 分别代表 yuanliaoId,重量
                Dictionary<string, double> dict = GetYuanliao_ht(zhuliao);
                DoGetCaiyao_yysInfo(dict, dictCy);

                dict = GetYuanliao_ht(tiaoliao);
                DoGetCaiyao_yysInfo(dict, dictCy);

                dict = GetYuanliao_ht(fuliao);
                DoGetCaiyao_yysInfo(dict, dictCy);
            }
            catch (Exception ex)
            {
                throw ex;
            }


            return dictCy;
        }



        // Dictionary<string, double> dictCy 返回值
        public static void DoGetCaiyao_yysInfo(Dictionary<string, double> dict
            , Dictionary<string, double> dictCy)
        {
            // For each ingredient id, reads its per-100 values and adds value / 100 * weight,
            // rounded to two decimals, into dictCy; for example 150 of a food with 20 and 50 of
            // one with 10 add 30 + 5 = 35 to that column.
            if (dict != null)
            {
                Dictionary<string, double> dictYuanLiao;
                double tyys = 0;
                foreach (string key in dict.Keys)
                {
                    // Each ingredient costs one reader plus one scalar query per YysProperty row.
                    dictYuanLiao = GetYysInfoByFoodId(key);
                    foreach (string key2 in dictYuanLiao.Keys)
                    {
                        tyys = GetNewAcount(dict[key], dictYuanLiao[key2]);
                        AddItemToDictionary(dictCy, key2, tyys);
                    }
                }
            }

        }




        //C执行更新菜肴营养成份的SQL，并返回SQL
        public static string GetExecuteYysInfos_CY_SQL(bool isDoUpdate,bool isOther
            ,int foodid,string zhuliao,string tiaoliao,string fuliao)
        {
             // Builds SQL text from the summed totals and returns it without running it; isOther
             // picks table suffix 1 or 0, and isDoUpdate picks update over insert.
             string result=string.Empty;

            try
            {

            //营养成分表
            Dictionary<string, double> dictCy = GetCaiyao_yysInfo(zhuliao,tiaoliao,fuliao);

            int intisOther = isOther==true?1:0;

            System.Text.StringBuilder sqlUpdate = new System.Text.StringBuilder();

            string subStr;
            if (isDoUpdate)
            {
                sqlUpdate.Append("update [foodCaiYao" + intisOther + "] set");
                foreach (string foodYuan in dictCy.Keys)
                {
                    // Each column becomes "[name]=value,"; for {A: 30, B: 2} with isOther false
                    // the text reads "update [foodCaiYao0] set[A]=30,[B]=2," before the trailing
                    // comma is cut.
                    sqlUpdate.Append("[" + foodYuan + "]" + "=" + dictCy[foodYuan] + ",");
                }
                result = sqlUpdate.ToString();
                // Cutting at the last comma drops the trailing one, and appending the where clause
                // gives "...[B]=2 where foodId=5"; with no totals there is no comma, LastIndexOf
                // returns -1 and Remove throws ArgumentOutOfRangeException.
                result = result.Remove(result.LastIndexOf(',')) + " where foodId=" + foodid + "";
            }
            else
            {
                sqlUpdate.Append(@"insert into [foodcaiyao" + intisOther + "](foodId");
                // Column names and values are appended side by side in the same key order, so they
                // stay aligned: {A: 30, B: 2} with foodid 5 gives "insert into
                // [foodcaiyao0](foodId,A,B)values(5,30,2)".
                subStr = @"values(" + foodid + "";
                foreach (string foodYuan in dictCy.Keys)
                {
                    sqlUpdate.Append("," + foodYuan + "");
                    subStr += "," + dictCy[foodYuan] + "";
                }

                sqlUpdate.Append(")");
                subStr += ")";
                result = sqlUpdate.ToString() + subStr;
                 
            }

            }
            catch (Exception ApEx)
            {
                throw ApEx;
            }

            return result;
        }










        /// <summary>
        /// Sums the weight part of every "id,weight" segment after trimming it, so "12,150| 7, 30"
        /// gives 180; blank segments and segments without a comma add nothing.
        /// </summary>
        public static double GetYuanliao_Weight(string str)
        {
            double result = 0;
            string[] tempYuan = str.Split('|');
            if (tempYuan != null && tempYuan.Length > 0)
            {
                string[] tempValues = null;
                foreach (string s in tempYuan)
                {
                    if (!string.IsNullOrEmpty(s.Trim()))
                    {
                        tempValues = s.Split(',');
                        if (tempValues != null && tempValues.Length > 1)
                        {
                            result += StringHelper.String2Double(tempValues[1].Trim());
                        }
                    }
                }
            }
            return result;
        }



    }
}

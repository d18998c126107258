/*
 * Reads a user's three stored ratio values from platform_rebi and loads ratio values into a
 * dictionary keyed by meal slot.
 */
using System.Data.OleDb;
using System.Collections.Generic;
using SolsaBex;

namespace CylaTra.OtherService {
    public sealed class PeicanService {
        /// <summary>
        /// The private constructor stops instances from being created; every member is static.
        /// </summary>
        private PeicanService() {
        }

        /// <summary>
        /// 获取用户设置的热比
        /// </summary>
        public static double[] GetUserSetRebiArray(int userid, out object user_rebiId) {
            double[] re_arr = null;
            user_rebiId = 0;
            string sql_reBi = @"Select  rebi_zc,rebi_wc,rebi_wanc,rebi_id from platform_rebi WHERE userid=" + userid;
            using (OleDbDataReader reader = DBHelper.GetReader(sql_reBi)) {
                // Only the first row is used. With no row, the array stays null and user_rebiId
                // keeps a boxed 0.
                if (reader.Read()) {
                    user_rebiId = reader["rebi_id"];
                    re_arr = new double[] { 
                        StringHelper.String2Double(reader["rebi_zc"].ToString()),
                        StringHelper.String2Double(reader["rebi_wc"].ToString()),
                        StringHelper.String2Double(reader["rebi_wanc"].ToString())
                    };
                }
            }
            return re_arr;
        }

        /// <summary>
        /// 设置分餐餐别比例
        /// </summary>
        public static void SetDict_CanBie_reBi(Dictionary<int, double> dict_CanBie_reBi, double zc, double wc, double wanc) {
            // Dictionary.Add throws ArgumentException on a duplicate key, so the dictionary must
            // not already hold keys 0, 2 or 4.
            dict_CanBie_reBi.Add(0, zc);
            dict_CanBie_reBi.Add(2, wc);
            dict_CanBie_reBi.Add(4, wanc);
        }
    }
}

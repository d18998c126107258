/*
 * Supplies fixed lists of taste and nature words and finds which listed word a given text
 * contains.
 */
using System;
using System.Linq;

namespace CylaTra.OtherService
{
    /// <summary>
    /// 医疗小技巧用到的：部分字符串处理
    /// </summary>
    public class ShiliaoPartService
    {
        /// <summary>
        /// 得到四性中的所有可能的组合
        /// </summary>
        /// <returns></returns>
        public static string[] GetSicai_GongnengArray()
        {
            // Each call builds a new array, so a caller that changes it does not affect other
            // callers.
            string[] args = new string[] {"味甘味辛",
                                 "味甘味酸"};

            return args;
        }

        /// <summary>
        /// 第一顺序为 冷、寒、清、平温、热
        /// </summary>
        /// <returns></returns>
        public static string[] GetSixingArray()
        {
            // The order matters to GetSixingOrWuwei, which returns the first listed word it finds,
            // so 冷 is checked before 寒.
            string[] sixing = new string[] { "冷",
		                        "寒",
		                        "清",
		                        "平",
		                        "温",
		                        "热"};

            return sixing;
        }


        /// <summary>
        /// 第二顺序为 酸、苦、辛、甘、咸
        /// </summary>
        /// <returns></returns>
        public static string[] GetWuweiArray()
        {
            string[] wuwei = new string[] { "酸",
		                        "苦",
		                        "辛",
		                        "甘",
		                        "咸"};

            return wuwei;
        }

        /// <summary>
        /// 取得五味或六性 7,取字符串第一个值，为""表示没得到
        /// </summary>
        public static string GetSixingOrWuwei(string str, string[] arr)
        {
            // Elements are tried in array order, not by their position in str. With the 五味 array,
            // "味甘味辛" returns "辛", because 辛 is listed before 甘. An empty array or no match gives
            // string.Empty, and a null str throws at Contains.
            foreach (string wuwei in arr)
            {
                if (str.Contains(wuwei))
                {
                    return wuwei;
                }
            }
            return string.Empty;
        }
    }
}

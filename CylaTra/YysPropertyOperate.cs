/*
 * Holds fixed option lists for medicinal materials: type names, dose units and the names of extra
 * property fields. Each method builds and returns a new array on every call.
 */
using System.Data.OleDb;
using SolsaBex;
using MelmeliaModel;
using CylaTra.OtherService;

namespace CylaTra
{
    /// <summary>
    /// Nothing here touches the database, and no state is kept between calls. Changing an entry
    /// changes what every caller receives.
    /// </summary>
    public static class YysPropertyOperate
    {
        #region 函数

        /// <summary>
        /// 返回药材类型名称数组
        /// </summary>
        /// <returns></returns>
        public static string[] GetYysTypeName_Array()
        {
            // Five type names at indexes 0 to 4. Changing the returned array does not affect later
            // calls.
            string[] array = new string[] {"常用",
                                           "不常用",
                                           "自建",
                                           "药品",
                                           "保密"};
            return array;
        }

        /// <summary>
        /// 返回药材药量单位数组
        /// </summary>
        /// <returns></returns>
        public static string[] GetYysDanWei_Array()
        {
            // The first entry, the one with no unit, ends with a space, so any text compared
            // against it must include that space to match.
            string[] array = new string[] {"(无) ",
                                           "g",
                                           "ml",
                                           "丸",
                                           "片",
                                           "支"};
            return array;
        }

        /// <summary>
        /// 药材其他性质的字段名称
        /// </summary>
        /// <returns></returns>
        public static string[] GetPartOtherYys_zdNameArray()
        {
            // Six field names in a fixed order, with a fresh copy returned on each call.
            string[] array = new string[] {"附着部位",
                                           "药材忌讳",
                                           "药材性状",
                                           "产这地点",
                                           "药材亚类",
                                           "中药性质"};
            return array;
        }


        #endregion
    }
}

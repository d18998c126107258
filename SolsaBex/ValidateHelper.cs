/*
 * Static yes-or-no checks on strings; neither throws nor converts the value.
 */
using System;
using System.Text.RegularExpressions;

namespace SolsaBex
{
    /// <summary>
    /// 字符串格式验证
    /// </summary>
    public class ValidateHelper
    {
        /// <summary>
        /// 是否为日期时间字符串
        /// </summary>
        public static bool IsDateTime(string str)
        {
            DateTime dt;
            return DateTime.TryParse(str, out dt);
        }

        /// <summary>
        /// 是否为整数（可带正负号）
        /// </summary>
        public static bool IsNumberSign(string str)
        {
            // Null gives false; "+12" passes while "1.5", " 12" and "" fail, and any number of
            // digits passes, even one too long for an int.
            return str != null && Regex.IsMatch(str, "^[+-]?[0-9]+$");
        }
    }
}

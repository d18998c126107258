/*
 * Converts strings and objects to dates, integers, doubles and text, returning a fixed fallback
 * value instead of throwing on bad input. It also strips tag-like spans, script and style blocks,
 * listed SQL keywords and some punctuation from user text.
 */
using System;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace SolsaBex
{
    public class StringHelper
    {
    
        /// <summary>
        /// 字符串转日期
        /// </summary>
        /// <param name="str">日期字符串</param>
        /// <returns></returns>
        public static DateTime StringToDateTime(string str)
        {
            // A failed check returns a fixed date, so callers can tell failure apart only by
            // comparing the result with that value.
            if (ValidateHelper.IsDateTime(str))
            {
                return DateTime.Parse(str);
            }
            else
            {
                return DateTime.Parse("1977-01-29 06:00:00");
            }
        }


        /// <summary>
        /// 字符串转整型
        /// </summary>
        /// <param name="str">字符串</param>
        /// <returns></returns>
        public static int StringToInt(string str)
        {
            // A string that does not match IsNumberSign gives 0, which looks the same as a literal
            // "0".
            if (ValidateHelper.IsNumberSign(str))
            {
                return int.Parse(str);
            }
            else
            {
                return 0;
            }
        }


          /// <summary>
        ///计算一个string是double类型的，如果无效则计为0
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static double String2Double(string str)
        {
            if (string.IsNullOrEmpty(str))
                return 0;
            try
            {
                // Parsing follows the current culture. A bad format or overflow is caught and
                // returns 0.
                return  Convert.ToDouble(str);
                 
            }
            catch { return 0; }
        }




        /// <summary>
        /// object转string
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static string ToString(object obj)
        {
            if (obj != null)
            { return obj.ToString(); }
            else
            { return ""; }
        }



        /// <summary>
        /// 处理用户提交的文本,去除所有HTML标签
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static string InputTexts(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }

            // The passes run in order. First, tag-shaped spans are removed. Next come script and
            // style blocks, the listed keywords as whole words, and quotes or semicolons at word
            // edges. Then "go" or a carriage return followed by whitespace and a newline or "--"
            // is removed. Any remaining angle-bracket span goes next, and finally every "--".
            text = Regex.Replace(text, "(\\<.[^\\<]*\\>)", "");
            text = Regex.Replace(text, @"(\<script(.+?)\</script\>)|(\<style(.+?)\</style\>)|(\b(?:select|update|delete|truncate|join|union|exec|insert|drop|count)\b|\B[';]|[';]\B)", string.Empty);
            text = Regex.Replace(text, @"(go|\r)[\s](\n|--)", string.Empty);
            text = Regex.Replace(text, @"(\<)([^\>]+)(\>)", string.Empty);

            text = text.Replace("--", "");
            text = text.Trim();

            return text;
        }

  
    }
}

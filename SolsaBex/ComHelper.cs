/*
 * Static helpers for the application: fixed label lists, derived column names, input cleaning, a
 * LIKE condition builder, date formatting, truncation, a hash digest, first-letter extraction for
 * Chinese text and full-width to half-width conversion. No state is shared, so methods can be
 * called in any order. The cleaning path runs FunStr, which applies FilterScript and then
 * SqlKeywordFilter.RemoveSqlKeywords before its own removals, and GetLikeNameWhere runs its search
 * text through FunStr. Some date methods call each other, and GetShoupin sends each character to
 * GetSpell.
 */
using System;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
//加密
using System.Web.Security;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
namespace SolsaBex
{
    /// <summary>
    /// 通用方法类
    /// </summary>
    public class ComHelper
    {
        //20160112 添加医院所象规一化处理 主分字段
        public enum Rnis_Yys_hz
        {
            /// <summary>
            /// Members take explicit values 0 to 2, so casts to and from int are stable.
            /// </summary>
            性别为女孕晚期 = 0,
            未综合活动水平 = 1,
            未综合活动水平为中 = 2
        }

        #region 获取医院所象规一化处理 实习 入ARI 主字段字符串
        /// <summary>
        /// 获取医院所象规一化处理 实习  主字段字符串，yysZdName 为主字段匿名
        /// </summary>
        /// <returns></returns>
        public static string GetYys_sx_colName(string yysZdName)
        {
            // Appends a fixed suffix, so "abc" gives "abc_sx"; the two methods below build the
            // "_rb" and "_rbsx" variants the same way.
            return yysZdName + "_sx";
        }
        #endregion

        #region 获取医院所象规一化处理 入ARI 记录点 主字段字符串
        /// <summary>
        /// 获取医院规一化处理 入ARI 记录点 主字段字符串，yysZdName 为主字段匿名
        /// </summary>
        /// <returns></returns>
        public static string GetYys_rb_colName(string yysZdName)
        {
            return yysZdName + "_rb";
        }
        #endregion

        #region 获取医院规一化处理 入ARI记录点 实习主字段字符串
        /// <summary>
        /// 获取医院规一化处理 入ARI记录点 实习主字段字符串，yysZdName 为主字段匿名
        /// </summary>
        /// <returns></returns>
        public static string GetYys_rbsx_colName(string yysZdName)
        {
            return yysZdName + "_rbsx";
        }
        #endregion

        #region 入组标志数值
        /// <summary>
        /// 入组标志数值
        /// </summary>
        /// <returns></returns>
        public static int GetRnisMark(string mark)
        {
            // A new array is built on each call, so its order is the only link between a mark text
            // and its number.
            string[] markArray = GetRnisMarkArray();

            for (int i = 0; i < markArray.Length; i++)
            {
                if (mark == markArray[i])
                {
                    // Positions are returned 1-based, so "已检查" gives 1 and "无ICD编码" gives 2.
                    return i + 1;
                }
            }
            // Zero means the text matched none of the entries, including a null mark.
            return 0;
        }
        #endregion

        #region 获取入组标志数字数组
        /// <summary>
        /// 获取入组标志
        /// </summary>
        /// <returns></returns>
        public static string[] GetRnisMarkArray()
        {
            string[] markArray = new string[] { "已检查", "无ICD编码", "无手术编码", "编码不一致", "无检查计价", "检查计价不一致", "无检验计价" };
            return markArray;
        }
        #endregion

        #region 获取控制类别数组

        /// <summary>
        /// 获取控制类别搜素信息（2017-09-11新增）
        /// </summary>
        /// <param name="comObj"></param>
        public static void Init_DllKxx(ComboBox comObj)
        { 
            // Appends to any items already in the combo box, so calling this twice lists the three
            // entries twice.
            comObj.Items.AddRange(GetKxxArray());
        }

        /// <summary>
        /// 获取控制类别数组
        /// </summary>
        /// <returns></returns>
        public static object[] GetKxxArray()
        {
            object[] array = new object[] { "1控制", "2控制", "3控制" };
            return array;
        }
        #endregion

        #region 获取工作svr状态数组
        /// <summary>
        /// 获取工作svr状态数组
        /// </summary>
        /// <returns></returns>
        public static object[] GetWorkArray()
        {
            // Entries are read by index, so their positions must stay as they are.
            object[] array = new object[] { "???", "工作", "备用", "???", "测试", "只读", "备份", "???", "客户端", "???", "???", "未知" };
            return array;
        }
        #endregion

        #region 获取类型数组
        /// <summary>
        /// 获取类型数组
        /// </summary>
        /// <returns></returns>
        public static string[] GetCanTypeArray()
        {
            string[] array = new string[] { "类型1", "类型2", "类型3", "类型4", "类型5", "类型6" };
            return array;
        }
        #endregion

        #region 获取数量数组
        /// <summary>
        /// 获取数量数组
        /// </summary>
        /// <returns></returns>
        public static int[] GetFuCanNumArray()
        {
            int[] array = new int[] { 1, 3, 5 };
            return array;
        }
        #endregion

        #region 获取星期数组
        /// <summary>
        /// 获取星期数组
        /// </summary>
        /// <returns></returns>
        public static string[] GetWeekArray()
        {
            string[] array = new string[] { "第1天", "第2天", "第3天", "第4天", "第5天", "第6天", "第7天" };
            return array;
        }
        #endregion

        #region 获取DLL控制项目自动加类型

        /// <summary>
        /// 字段名去空格后前后添加下划线
        /// </summary>
        /// <param name="zdName"></param>
        /// <returns></returns>
        public static string GetNewZdName(string zdName)
        {
            // Trims first and then wraps the name, so " ab " becomes "_ab_"; a null name throws on
            // Trim.
            return string.Format(@"_{0}_", zdName.Trim());
        }
        #endregion


        #region 获取临床问卷体检型文本框类型
        /// <summary>
        /// 获取体征数据类型
        /// </summary>
        /// <returns></returns>
        public static string[] GetTzTypeArray()
        {
            string[] array = new string[] { "体温", "脉率", "呼吸", "收缩压", "舒张压", "身高", "体重", "血红蛋白", "腰围" };
            return array;
        }
        #endregion

        #region 参数护针列字符串组合
        /// <summary>
        /// 护针列字符串组合
        /// </summary>
        /// <param name="name"></param>
        /// <param name="zdArray"></param>
        /// <returns></returns>
        public static string GetLikeNameWhere(string name, params string[] zdArray)
        {
            // The search text is cleaned before quoting, so listed SQL words and script blocks are
            // dropped from what the user typed.
            name = FunStr(name);
            // Doubling each apostrophe keeps the value inside its quoted SQL literal.
            name = name.Replace("'", "''");
            string strwhere;
            // Only the first two column names are used; each column is upper-cased, stripped of
            // spaces and of the '◇' sign, and has its full-width brackets turned into ASCII ones
            // before the prefix match.
            if (zdArray != null && zdArray.Length > 1)
                strwhere = " (replace(replace(replace(replace(upper(" + zdArray[0] + "),' ',''),'（','('),'）',')'),'◇','') like '{0}%' or replace(replace(replace(replace(upper(" + zdArray[1] + "),' ',''),'（','('),'）',')'),'◇','') like '{1}%')";
            else
                strwhere = " 1=2 ";

            // The first column is matched against the cleaned text as typed and the second against
            // its upper-cased form; with columns NAME and PY and text "ab" this gives NAME like
            // 'ab%' or PY like 'AB%'. With fewer than two columns the condition is 1=2, which
            // matches no row.
            return string.Format(strwhere, name, name.ToUpper());
        }
        #endregion

        #region 判断一个字符串是否为合法数字(指integer)
        /// <summary>
        /// 判断一个字符串是否为合法数字(指integer)
        /// </summary>
        /// <returns></returns>
        public static bool IsInt(string inString)
        {
            Regex r;
            r = new Regex("^\\d+$"); //匹配正整数
            // Surrounding spaces are ignored, so " 12 " passes; signs, decimal points and empty
            // text fail, no range check is made, so digit strings too large for int still pass,
            // and null throws on Trim.
            return r.IsMatch(inString.Trim());
        }
        #endregion


        /// <summary>
        /// 默认图片处理
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static string GetDefaultImage(string url)
        {
            // Empty text is replaced with the default image path; null is returned unchanged.
            if (url == "" || url == "/86Img/zanwu.jpg")
            {
                url = "/86Img/zanwu.jpg";//如果没有头像设置为默认图片
            }
            return url;
        }

        /// <summary>
        /// 过滤脚本
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        public static string FilterScript(string content)
        {

            string filter = "<(no)?script[^>]*>.*?</(no)?script>";
            // Removes whole script and noscript blocks, tags and contents together, in any letter
            // case; because Singleline is not set, '.' does not match a newline, so a block
            // spanning several lines is left in place.
            return Regex.Replace(content, filter, string.Empty, RegexOptions.IgnoreCase);

        }
        #region 防注入p

        /// <summary>
        /// 过滤特殊字符读取入库，防注入（2017-09-11）
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string FunStr(string str)
        {
            // Surrounding spaces are trimmed before the word removals and again at the end, so
            // leading and trailing gaps left by removed words also go.
            str = str.Trim();
            //去掉script脚本
            str = FilterScript(str);
            // This pass ignores letter case, while the replacements below are case-sensitive and
            // only remove the lower-case whole words.
            str = Security.SqlKeywordFilter.RemoveSqlKeywords(str);
            str = Regex.Replace(str, @"\bdeclare\b", "");
            str = Regex.Replace(str, @"\bmaster\b", "");
            str = Regex.Replace(str, @"\btruncate\b", "");
            str = Regex.Replace(str, @"\bnet user\b", "");
            str = Regex.Replace(str, @"\bxp_cmdshell\b", "");
            str = Regex.Replace(str, @"\bexec master\b", "");
            str = Regex.Replace(str, @"\bnetlocalgroup administrators\b", "");
            str = Regex.Replace(str, @"\bfrom\b", "");
            str = Regex.Replace(str, @"\bselect\b", "");
            str = Regex.Replace(str, @"\bupdate\b", "");
            str = Regex.Replace(str, @"\binsert\b", "");
            str = Regex.Replace(str, @"\bdelete\b", "");
            //去掉null和空格
            str = Regex.Replace(str, @"\bnull\b", "");
            str = str.Trim();
            return str;
        }

        #endregion

        #region 日期加工
        #region 获取当前日期---短格式日期
        /// <summary>
        /// 获取当前日期---短格式日期，形如:2015/5/19
        /// </summary>
        /// <returns></returns>
        public static string GetCurrentDate()
        {
            // ToShortDateString follows the current culture, so the separator and field order
            // change with the machine settings.
            return DateTime.Now.ToShortDateString();
        }
        #endregion

        #region 获取时间
        public static string GetNewDate2(DateTime date)
        {
            return date.ToShortDateString();
        }
        #endregion

        #region  获取时间
        public static string GetNewDate3(string date)
        {
            // Parsing uses the current culture; text that cannot be read as a date throws
            // FormatException.
            return System.Convert.ToDateTime(date).ToString("yyyy-MM-dd");
        }
        #endregion

        #region 获取时间
        public static string GetNewDate(DateTime date)
        {
            // The date goes to a short date string and back through GetNewTime, so the result is
            // the short date string of the same day.
            return GetNewTime(date.ToShortDateString());
        }
        public static string GetNewTime(string time)
        {
            try
            {
                // Empty text returns an empty string rather than throwing.
                if (time != string.Empty)
                {
                    return GetNewDate2(Convert.ToDateTime(time));
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return string.Empty;
        }
        #endregion

        #region 获取缩短的数据
        /// <summary>
        /// 获取缩短的数据 例如：2017/10/11
        /// </summary>
        /// <returns></returns>
        public static string GetNowDate_Short()
        {
            return DateFormat(DateTime.Now);
        }

        public static string DateFormat(DateTime dt)
        {
            // In a custom format '/' stands for the culture's date separator, so the output shows
            // slashes only where that separator is '/'.
            return dt.ToString("yyyy/MM/dd");
        }
        #endregion

        #region 获取时间
        /// <summary>
        /// 获取日期-长，形如：2015-01-19 00:00:00
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public static string GetNewDate4(DateTime date)
        {
            return date.ToString("yyyy-MM-dd HH:mm:ss");
        }
        #endregion

        #region 获取当前时间
        //添加获取当前时间
        public static string GetNewDate5()
        {
            return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        }
        #endregion

        #region 获取当前日期长时间 控件默认分钟显示时分
        public static string GetNowTime()
        {
            // Uses the default DateTime.ToString, whose layout follows the current culture.
            return GetNowDate().ToString();
        }
        #endregion

        #region 获取当前长日期
        public static string GetNowLongDate()
        {
            return System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        }
        #endregion

        #region 获取获取当前时间
        public static DateTime GetNowDate()
        {
            return DateTime.Now;
        }
        #endregion

        #region 获取当前时间短时间
        public static string GetNowShortDate()
        {
            return DateTime.Now.ToShortDateString();
        }
        #endregion
        #endregion

        #region 检查串链接关键字是否含有，链接字符给key，，给无链接符串添加key
        public static string GetkeyIds(string keyId, string id)
        {
            if (keyId != string.Empty)
            {
                // Builds a comma-separated list: "" and "5" give "5", and "3" and "5" give "3,5";
                // a null keyId is not equal to string.Empty, so it gives ",5".
                keyId = keyId + "," + id;
            }
            else
            {
                keyId = id;
            }
            return keyId;
        }
        #endregion

        # region 截断多余字符串
        /// <summary>
        /// 截断多余字符串
        /// </summary>
        /// <param name="zf"></param>
        /// <returns></returns>
        public static string TruncateWithEllipsis(string zf)
        {
            if (zf != null && zf.Length > 20)
            {
                // Text longer than 20 characters keeps its first 18 plus "...", so a 25-character
                // value becomes 21 characters.
                zf = zf.Remove(18) + "...";
            }
            return zf;
        }
        #endregion

        #region 截断多余字符串 添加自定义截取长度
        public static string TruncateWithEllipsisAt(string zf, int sl)
        {
            if (zf != null && zf.Length > sl)
            {
                // Keeps the first sl characters and adds "..."; a negative sl throws on Remove.
                zf = zf.Remove(sl) + "...";
            }
            return zf;
        }
        #endregion

        #region 截断多余字符串 添加自定义截取长度
        public static string TruncateAt(string zf, int sl)
        {
            if (zf != null && zf.Length > sl)
            {
                zf = zf.Remove(sl);
            }
            return zf;
        }
        #endregion

        #region 截断多余字符串
        public static string Truncate(string zf)
        {
            if (zf != null && zf.Length > 20)
            {
                // Same limits as TruncateWithEllipsis but without the "...", so a 25-character
                // value becomes 18 characters.
                zf = zf.Remove(18);
            }
            return zf;
        }
        #endregion

        #region 截取字符串
        public static string SubString(string str, int startIndex, int sublen)
        {
            //判断字符串是否为空或null值
            if (!string.IsNullOrEmpty(str))
            {
                // When the requested span runs past the end, the rest of the string from
                // startIndex is returned instead; "abcdef" from 2 for 10 gives "cdef".
                if (startIndex + sublen <= str.Length)
                {
                    return str.Substring(startIndex, sublen);
                }
                else
                {
                    // A startIndex beyond the string length still throws
                    // ArgumentOutOfRangeException here.
                    return str.Substring(startIndex);

                }

            }
            else
            {
                return str;
            }
        }
        #endregion

        #region 转换为md5
        public static string MD5(string uPwd)
        {
            // The method returns 32 upper-case hex digits; after lowering them, characters 8 to 23
            // are kept, so the stored value is 16 hex characters long.
            return FormsAuthentication.HashPasswordForStoringInConfigFile(uPwd, "MD5").ToLower().Substring(8, 16);//加密
        }
        #endregion
        #region 将汉字转换为拼音（返回的是大写首字母的组合,其他字符原样返回）

        /// <summary>
        /// 将汉字转换为拼音（返回的是大写首字母的组合,其他字符原样返回）
        /// </summary>
        /// <param name="cnChar">中文字符</param>
        /// <returns></returns>
        public static string GetSpell(string cnChar)
        {
            // Encoding.Default is the system ANSI code page, so a Chinese character encodes to two
            // bytes and an ASCII character to one.
            byte[] arrCN = Encoding.Default.GetBytes(cnChar);
            if (arrCN.Length > 1)
            {
                int area = arrCN[0];
                int pos = arrCN[1];
                // The first two bytes form one number that is compared against the ascending
                // bounds in areacode.
                int code = (area << 8) + pos;
                int[] areacode = { 45217, 45253, 45761, 46318, 46826, 47010, 47297, 47614, 48119, 48119, 49062, 49324, 49896, 50371, 50614, 50622, 50906, 51387, 51446, 52218, 52698, 52698, 52698, 52980, 53689, 54481 };
                // Index i maps to the letter 65 + i, so a code from areacode[1] up to areacode[2]
                // gives "B"; where two neighbouring bounds are equal the range is empty, so
                // indexes 8, 20 and 21 are never returned.
                for (int i = 0; i < 26; i++)
                {
                    if (i == 25)
                    {
                        // The last letter has no next bound in the table, so the fixed upper limit
                        // closes its range.
                        if (areacode[i] <= code && code < 55290) return Encoding.Default.GetString(new byte[] { (byte)(65 + i) });
                        return "";
                    }
                    if (areacode[i] <= code && code < areacode[i + 1]) return Encoding.Default.GetString(new byte[] { (byte)(65 + i) });

                }
                // A multi-byte character outside every range gives an empty string, so it drops
                // out of GetShoupin's result.
                return "";
            }
            // Single-byte input, such as an ASCII letter or digit, is returned unchanged.
            return cnChar;
        }
        #endregion
        #region 汉字转换为首字母.

        /// <summary>
        /// 汉字转换为首字母.
        /// </summary>
        ///<param name="str">字符串</param>
        /// <returns>返回首字母(字母以外的字符直接返回,汉字返回大写字母)</returns>
        public static string GetShoupin(string str)
        {
            if (string.IsNullOrEmpty(str)) return string.Empty;

            string tempStr = string.Empty;
            string spellStr = string.Empty;

            for (int i = 0; i < str.Length; i++)
            {
                tempStr = str.Substring(i, 1);
                // Characters are passed one at a time because GetSpell reads only the first two
                // bytes of its input.
                spellStr += GetSpell(tempStr);
            }
            return spellStr;
        }
        #endregion
        #region 将输入的字符串转换成半角的
        public static string ToDBC(string input)
        {
            char[] c = input.ToCharArray();
            for (int i = 0; i < c.Length; i++)
            {
                // The full-width space maps to an ordinary space.
                if (c[i] == 12288)//全角空格
                {
                    c[i] = (char)32;
                }
                else if (c[i] > 65280 && c[i] < 65375)
                {
                    // Full-width characters 65281 to 65374 shift by 65248 onto ASCII 33 to 126, so
                    // full-width 'Ａ' (65313) becomes 'A' (65).
                    c[i] = (char)(c[i] - 65248);
                }
            }
            return new string(c);
        }
        #endregion



    }
}



namespace Security
{
    /// <summary>
    ///过滤特殊字符,加固验证 （2017-09-23）
    /// </summary>
    internal class SqlKeywordFilter
    {
        //过滤特殊关键字
        private const string STRREG = "select|insert|delete|from|count\\(|drop table|update|truncate|asc\\(|mid\\(|char\\(|xp_cmdshell|exec master|netlocalgroup administrators|net user|or|and";
        /// <summary>
        /// SQL验证，过滤特殊字符
        /// </summary>
        /// <param name="Text"></param>
        /// <returns></returns>
        public static string RemoveSqlKeywords(string Text)
        {
            // Whole words from STRREG are removed in any letter case; the lookbehind lets entries
            // ending in '(' such as "count(" match even though no word boundary follows the
            // bracket, and "or" and "and" go only as whole words, so "Order" stays.
            Text = System.Text.RegularExpressions.Regex.Replace(Text, "\\b(?:" + STRREG + ")(?:(?<=\\()|\\b)", "", RegexOptions.IgnoreCase);
            return Text;
        }
    }
}

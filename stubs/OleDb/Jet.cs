// Stand-in for the Jet OLE DB provider (Microsoft.Jet.OLEDB.4.0): what Jet does that SQLite does
// not, for the commands of OleDbCommand.cs.
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    internal static class Jet
    {
        private static readonly Regex TopClause = new Regex(@"\G\s+top\s+(\d+)", RegexOptions.IgnoreCase);
        private static readonly Regex DeleteStar = new Regex(@"\G\s*\*", RegexOptions.IgnoreCase);

        /// <summary>
        /// Engine errors reach the caller as OleDbException.
        /// </summary>
        internal static T Run<T>(Func<T> action)
        {
            try
            {
                return action();
            }
            catch (SqliteException ex)
            {
                throw new OleDbException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Whole numbers come back as Int32, as Jet's Long Integer does.
        /// </summary>
        internal static object Value(object value)
        {
            if (value is long)
            {
                long number = (long)value;
                if (number >= int.MinValue && number <= int.MaxValue)
                    return (int)number;
            }
            return value;
        }

        /// <summary>
        /// Turns Jet SQL into SQLite's: placeholders (?, ?Name, @Name) outside quotes and brackets
        /// take the given parameters in order, a repeated @Name the same one, each becoming @pN with
        /// its value in values[N]; SELECT TOP n becomes a LIMIT at the end of that same SELECT;
        /// DELETE * FROM loses its star; &amp; joins strings.
        /// </summary>
        internal static string Translate(string sql, IList<OleDbParameter> given, List<object> values)
        {
            StringBuilder text = new StringBuilder();
            Dictionary<string, int> named = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            Stack<KeyValuePair<int, string>> limits = new Stack<KeyValuePair<int, string>>();
            int depth = 0;
            for (int i = 0; i < sql.Length; i++)
            {
                char c = sql[i];
                int end = Closing(sql, i);
                if (end > i)
                {
                    text.Append(sql, i, end - i + 1);
                    i = end;
                }
                else if (c == '@' || c == '?')
                {
                    int j = WordEnd(sql, i + 1);
                    string name = sql.Substring(i, j - i);
                    int index;
                    if (c == '?' || !named.TryGetValue(name, out index))
                    {
                        index = values.Count;
                        if (index >= given.Count || given[index].Value == null)
                            throw new OleDbException("No value given for one or more required parameters.", null);
                        values.Add(given[index].Value);
                        if (c == '@')
                            named.Add(name, index);
                    }
                    text.Append("@p").Append(index);
                    i = j - 1;
                }
                else if (IsWord(c))
                {
                    int j = WordEnd(sql, i);
                    string word = sql.Substring(i, j - i);
                    text.Append(word);
                    Match m = Match.Empty;
                    if (word.Equals("select", StringComparison.OrdinalIgnoreCase) && (m = TopClause.Match(sql, j)).Success)
                        limits.Push(new KeyValuePair<int, string>(depth, m.Groups[1].Value));
                    else if (word.Equals("delete", StringComparison.OrdinalIgnoreCase))
                        m = DeleteStar.Match(sql, j);
                    i = (m.Success ? j + m.Length : j) - 1;
                }
                else
                {
                    if (c == '(')
                        depth++;
                    if (c == ')' || c == ';')
                        CloseLimits(text, limits, depth);
                    if (c == ')')
                        depth--;
                    text.Append(c == '&' ? "||" : c.ToString());
                }
            }
            CloseLimits(text, limits, 0);
            return text.ToString();
        }

        private static void CloseLimits(StringBuilder text, Stack<KeyValuePair<int, string>> limits, int depth)
        {
            while (limits.Count > 0 && limits.Peek().Key >= depth)
                text.Append(" limit ").Append(limits.Pop().Value);
        }

        /// <summary>
        /// The index of the character that closes a quoted text or name starting at i, or -1.
        /// </summary>
        private static int Closing(string sql, int i)
        {
            int at = "'\"[`".IndexOf(sql[i]);
            if (at < 0)
                return -1;
            int end = sql.IndexOf("'\"]`"[at], i + 1);
            return end < 0 ? sql.Length - 1 : end;
        }

        private static int WordEnd(string sql, int i)
        {
            while (i < sql.Length && IsWord(sql[i]))
                i++;
            return i;
        }

        private static bool IsWord(char c)
        {
            return char.IsLetterOrDigit(c) || c == '_';
        }
    }
}

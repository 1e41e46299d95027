/*
 * Wraps System.Text.RegularExpressions for the path and text helpers, such as FileSys. Every call
 * builds a new Regex from the pattern string. Overloads without a case flag default to IgnoreCase
 * plus Multiline, which lets ^ and $ match at each line break. An invalid pattern makes the Regex
 * constructor throw ArgumentException, except in RegCheckPattern, which turns that into false.
 */
using System;
using System.Text.RegularExpressions;

namespace BelreraSystem.Common
{
    public class RegExp
    {
        public string RegPatternToStr(string strIn)
        {
            // Backslashes must be doubled first; doing it later would also double the backslashes
            // added in front of the other metacharacters. For example, "a.b" becomes "a\.b", which
            // then matches only that literal text.
            strIn = strIn.Replace("\\", "\\\\");
            strIn = strIn.Replace("^", "\\^");
            strIn = strIn.Replace("$", "\\$");
            strIn = strIn.Replace("*", "\\*");
            strIn = strIn.Replace("+", "\\+");
            strIn = strIn.Replace("|", "\\|");
            strIn = strIn.Replace("?", "\\?");
            strIn = strIn.Replace(".", "\\.");
            strIn = strIn.Replace("[", "\\[");
            strIn = strIn.Replace("]", "\\]");
            strIn = strIn.Replace("(", "\\(");
            strIn = strIn.Replace(")", "\\)");
            strIn = strIn.Replace("{", "\\{");
            strIn = strIn.Replace("}", "\\}");
            strIn = strIn.Replace("-", "\\-");

            return strIn;
        }
        public bool RegCheckPattern(string strPattern)
        {
            bool bolReturnVal = true;
            try
            {
                // The Regex is built only to see whether the constructor throws. Any exception,
                // including the one for a null pattern, gives false.
                new Regex(strPattern);
            }
            catch
            {
                bolReturnVal = false;
            }
            return bolReturnVal;
        }

        /// <summary>
        /// Case-insensitive and multiline by default.
        /// </summary>
        public static bool RegCheck(string strPattern, string strSource)
        {
            return RegCheck(strPattern, strSource, true, true);
        }

        public static bool RegCheck(string strPattern, string strSource, bool bIgnoreCase)
        {
            return RegCheck(strPattern, strSource, bIgnoreCase, true);
        }

        public static bool RegCheck(string strPattern, string strSource, bool bIgnoreCase, bool bMultiline)
        {
            // Options are combined bitwise, so either flag, both, or neither can apply.
            RegexOptions reOptions = RegexOptions.None;
            if (bIgnoreCase)
            {
                reOptions = reOptions | RegexOptions.IgnoreCase;
            }
            if (bMultiline)
            {
                reOptions = reOptions | RegexOptions.Multiline;
            }
            Regex r = new Regex(strPattern, reOptions);
            return r.IsMatch(strSource);
        }

        /// <summary>
        /// 用正则表达式分隔源字符串
        /// </summary>
        /// <param name="strPattern">分隔字符串的正则表达式</param>
        /// <param name="strSource">源字符串</param>
        /// <returns></returns>
        public static string[] RegSplit(string strPattern, string strSource)
        {
            Regex r = new Regex(strPattern, RegexOptions.IgnoreCase | RegexOptions.Multiline);

            return r.Split(strSource);
        }

        public static MatchCollection RegMatchs(string strPattern, string strSource)
        {
            Regex r = new Regex(strPattern, RegexOptions.IgnoreCase | RegexOptions.Multiline);
            MatchCollection m = r.Matches(strSource);
            return m;
        }

        public static MatchCollection RegMatchs(string strPattern, string strSource, bool bIgnoreCase)
        {
            Regex r = null;
            if (bIgnoreCase)
            {
                r = new Regex(strPattern, RegexOptions.IgnoreCase | RegexOptions.Multiline);
            }
            else
            {
                r = new Regex(strPattern, RegexOptions.Multiline);
            }
            MatchCollection m = r.Matches(strSource);
            return m;
        }

        public static string RegMatch(string strPattern, string strSource, string strMatch, bool bIgnoreCase)
        {
            Regex r = null;
            if (bIgnoreCase)
            {
                r = new Regex(strPattern, RegexOptions.IgnoreCase | RegexOptions.Multiline);
            }
            else
            {
                r = new Regex(strPattern, RegexOptions.Multiline);
            }
            string strMatchResult = "";
            if (r.IsMatch(strSource))
            {
                // Result expands substitutions such as $1 against the first match only. With no
                // match the method returns an empty string, not the source.
                strMatchResult = r.Match(strSource).Result(strMatch);
            }
            return strMatchResult;

        }

        /// <summary>
        /// 正则替换同名函数
        /// </summary>
        /// <param name="strPattern">正则表达式</param>
        /// <param name="strSource">源字符串</param>
        /// <param name="strReplace">替换字符串</param>
        /// <returns>替换后的字符串</returns>
        public static string RegReplace(string strPattern, string strSource, string strReplace)
        {
            Regex r = new Regex(strPattern, RegexOptions.IgnoreCase | RegexOptions.Multiline);

            return r.Replace(strSource, strReplace);
        }

        public static string RegReplace(string strPattern, string strSource, string strReplace, bool bIgnoreCase)
        {
            Regex r = null;
            if (bIgnoreCase)
            {
                r = new Regex(strPattern, RegexOptions.IgnoreCase | RegexOptions.Multiline);
            }
            else
            {
                r = new Regex(strPattern, RegexOptions.Multiline);
            }

            return r.Replace(strSource, strReplace);

        }
    }
}

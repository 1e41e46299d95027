using System;

namespace BelreraSystem.Common
{
    /// <summary>
    /// 数据库串操作类
    /// </summary>
    public class DBString
    {
        /// <summary>
        /// 整理入库字符串中的单引号等字符，防止SQL恶意注入
        /// </summary>
        /// <param name="strIn"></param>
        /// <returns></returns>
        public static string ConvertInSql(string strIn)
        {
            strIn = StringExtend.NullToEmptyStr(strIn);
            // Quotes are doubled before char(39) is expanded, so the inserted '' is not doubled
            // again.
            strIn = strIn.Replace("'", "''");
            strIn = strIn.Replace("char(39)", "''");
            // Semicolons and double dashes become full-width look-alikes, so they cannot end a
            // statement or start a comment.
            strIn = strIn.Replace(";", "；");
            strIn = strIn.Replace("char(59)", "；");
            strIn = strIn.Replace("--", "－－");
            // This also catches char(45)+char(45) with any spacing around the plus sign.
            strIn = RegExp.RegReplace("char\\(45\\)[\\s]*\\+[\\s]*char\\(45\\)", strIn, "－－");
            return strIn;
        }


        /// <summary>
        /// 把 order by 语句转换成相反结果的语句
        /// </summary>
        /// <param name="strOrderByIn"></param>
        /// <returns></returns>
        public static string ReverseOrderBy(string strOrderByIn)
        {
            string strOrderByOut = "";
            // The whole clause is lower-cased, so the output is always lower case.
            strOrderByIn = strOrderByIn.ToLower();
            // A column with no direction sorts ascending, so it is given asc first.
            strOrderByIn = RegExp.RegReplace(@"(?<=[^\s,])(?<!\sasc|\sdesc)(?=\s*(,|$))", strOrderByIn, " asc");
            // Each asc becomes desc and each desc becomes asc.
            strOrderByOut = strOrderByIn.Replace(" asc", " \0").Replace(" desc", " asc").Replace(" \0", " desc");
            return strOrderByOut;
        }
    }
}

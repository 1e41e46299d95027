using System;

namespace BelreraSystem.Common
{
    /// <summary>
    /// 字符串扩展类
    /// </summary>
    public static class StringExtend
    {
        /// <summary>
        /// 是否为空值：null、DBNull 或空字符串
        /// </summary>
        /// <param name="objIn"></param>
        /// <returns></returns>
        public static bool IsEmpty(object objIn)
        {
            return objIn == null || objIn == DBNull.Value || objIn.ToString().Length == 0;
        }

        /// <summary>
        /// null 转换为空字符串
        /// </summary>
        /// <param name="objIn"></param>
        /// <returns></returns>
        public static string NullToEmptyStr(object objIn)
        {
            return objIn == null ? "" : objIn.ToString();
        }

        /// <summary>
        /// 去除右侧指定的字符串
        /// </summary>
        /// <param name="strIn"></param>
        /// <param name="strTrim"></param>
        /// <returns></returns>
        public static string TrimRight(string strIn, string strTrim)
        {
            while (strTrim.Length > 0 && strIn.EndsWith(strTrim))
            {
                strIn = strIn.Substring(0, strIn.Length - strTrim.Length);
            }
            return strIn;
        }

        /// <summary>
        /// 去除两侧指定的字符串
        /// </summary>
        /// <param name="strIn"></param>
        /// <param name="strTrim"></param>
        /// <returns></returns>
        public static string TrimLeftRight(string strIn, string strTrim)
        {
            while (strTrim.Length > 0 && strIn.StartsWith(strTrim))
            {
                strIn = strIn.Substring(strTrim.Length);
            }
            return TrimRight(strIn, strTrim);
        }

        /// <summary>
        /// 格式化日期时间，空值返回空字符串
        /// </summary>
        /// <param name="objIn"></param>
        /// <param name="strFormat"></param>
        /// <returns></returns>
        public static string FormatDateTime(this object objIn, string strFormat)
        {
            if (IsEmpty(objIn))
            {
                return "";
            }
            return Convert.ToDateTime(objIn).ToString(strFormat);
        }
    }
}

using System;

namespace BelreraSystem.Common
{
    /// <summary>
    /// 为提交到服务器端的数据进行编码，和反编码
    /// </summary>
    public class WebString
    {
        #region HTML网页文本相应操作
        /// <summary>
        /// 将待写入的文本数据根据HTML方式编码
        /// </summary>
        /// <param name="strIn">待处理数据</param>
        /// <returns>处理结果</returns>
        public static string HtmlEncode(string strIn)
        {
            if (!StringExtend.IsEmpty(strIn))
            {
                strIn = System.Web.HttpUtility.HtmlEncode(strIn);
            }
            return strIn;
        }
        /// <summary>
        /// 扩展方式将待写入的文本数据根据HTML方式编码
        /// </summary>
        /// <param name="strIn">待处理数据</param>
        /// <returns>处理结果</returns>
        public static string HtmlEncodeExtend(string strIn)
        {
            if (!StringExtend.IsEmpty(strIn))
            {
                strIn = System.Web.HttpUtility.HtmlEncode(strIn);
                strIn = strIn.Replace("\r\n", "<br>");
                strIn = strIn.Replace("\r", "<br>");
                strIn = strIn.Replace("\n", "<br>");
                // Spaces become &nbsp; after encoding, so entity ampersands are not re-encoded.
                strIn = strIn.Replace(" ", "&nbsp;");
                strIn = strIn.Replace("'", "&#39;");
                // Turns each &nbsp; back into a space unless it follows ';'. A run of spaces
                // therefore alternates between a space and &nbsp;, which keeps line wrapping
                // possible.
                strIn = RegExp.RegReplace(@"([^;])(&nbsp;)", strIn, "$1 ");
                strIn = RegExp.RegReplace(@"&nbsp;&nbsp;&nbsp;", strIn, "&nbsp; &nbsp;");

            }
            return strIn;
        }

        /// <summary>
        /// 将从网页中解码后的数据根据HTML方式编码
        /// </summary>
        /// <param name="strIn">待处理数据</param>
        /// <returns>处理结果</returns>
        public static string HtmlDecode(string strIn)
        {
            if (!StringExtend.IsEmpty(strIn))
            {
                strIn = System.Web.HttpUtility.HtmlDecode(strIn);
            }
            return strIn;
        }

        /// <summary>
        /// 将从网页中解码后的数据根据HTML方式编码
        /// </summary>
        /// <param name="strIn">待处理数据</param>
        /// <returns>处理结果</returns>
        public static string HtmlDecodeExtend(string strIn)
        {
            if (!StringExtend.IsEmpty(strIn))
            {
                strIn = System.Web.HttpUtility.HtmlDecode(strIn);
                strIn = strIn.Replace("<br>", "\r\n");
                strIn = strIn.Replace("<p>", "\r\n");
                strIn = strIn.Replace("</p>", "\r\n");
            }
            return strIn;
        }
        #endregion
    }
}

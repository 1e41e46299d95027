/*
 * Reads application settings and writes client-side script into ASP.NET pages. JsAlert builds an
 * alert and an optional redirect, escaping the message with FormatJsStr and the URL with
 * HttpUtility.JavaScriptStringEncode, then hands the script to JsRun, which registers it as a page
 * startup script.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Configuration;

namespace BelreraSystem.Common
{
    public class WebPage
    {
        /// <summary>
        /// 获取指定键的值
        /// </summary>
        /// <param name="strKey"></param>
        /// <returns></returns>
        public static string GetConfig(string strKey)
        {
            string strReturn = "";

            try
            {
                // A non-null AppDomainId means the code runs under the ASP.NET runtime, so the web
                // configuration is read; otherwise the executable's own configuration file is
                // used. A missing key yields null.
                if (HttpRuntime.AppDomainId != null)
                {
                    strReturn = System.Web.Configuration.WebConfigurationManager.AppSettings.Get(strKey);
                }
                else
                {
                    strReturn = ConfigurationManager.AppSettings.Get(strKey);
                }
            }
            catch (Exception ex)
            {
                // Any failure reaches the caller as ArgumentException carrying only the original
                // message.
                throw new ArgumentException(ex.Message);
            }

            return strReturn;
        }

        #region Js相关
        /// <summary>
        /// 格式化Js中的字符，替换为\" \r \n
        /// </summary>
        /// <param name="strMsg"></param>
        public static string FormatJsStr(string strMsg)
        {
            if (strMsg != null && strMsg.Length > 0)
            {
                // Backslashes are doubled first; done later, this would double the backslashes the
                // other replacements insert. Example: a"b becomes a\"b, and a line break becomes
                // the two characters \n.
                strMsg = strMsg.Replace("\\", "\\\\");
                strMsg = strMsg.Replace("\"", "\\\"");  //替换 "为 \"
                strMsg = strMsg.Replace("\n", "\\n");
                strMsg = strMsg.Replace("\r", "\\r");
            }
            return strMsg;
        }

        /// <summary>
        /// 弹出alert框
        /// </summary>
        /// <param name="page"></param>
        /// <param name="strMsg"></param>
        public static void JsAlert(Page page, string strMsg)
        {
            WebPage.JsAlert(page, strMsg, "");
        }

        /// <summary>
        /// 弹出框带跳转功能
        /// </summary>
        /// <param name="page"></param>
        /// <param name="strMsg"></param>
        /// <param name="strUrl"></param>
        public static void JsAlert(Page page, string strMsg, string strUrl)
        {
            string strScript = "";
            // strMsg and strUrl must not be null because Length is read directly; when both are
            // empty the script stays empty and JsRun outputs nothing.
            if (strMsg.Length > 0)
            {
                strScript += "alert(\"" + FormatJsStr(strMsg) + "\");";
            }

            if (strUrl.Length > 0)
            {
                strScript += "window.location.href='" + HttpUtility.JavaScriptStringEncode(strUrl) + "';";
            }
            WebPage.JsRun(page, strScript);
        }


        /// <summary>
        /// 输出Js代码
        /// </summary>
        /// <param name="strJsCode"></param>
        public static void JsRun(Page page, string strJsCode)
        {
            // Whitespace-only code is skipped; since the key is the script text, the same script
            // registered twice in one request is emitted once.
            if (strJsCode.Trim().Length > 0)
            {
                // 以代码本身为键，同一请求中的不同脚本都输出
                page.ClientScript.RegisterStartupScript(page.GetType(), strJsCode, "<script language='javascript'>" + strJsCode + "</script>");
            }
        }
        #endregion
    }
}

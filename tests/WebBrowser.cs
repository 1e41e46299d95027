/*
 * Drives the site over HTTP the way a browser handles a Web Forms page. Get loads a page and
 * remembers its URL. Post rebuilds the form from the last HTML with regular expressions, overlays
 * the caller's values and sends the result as multipart data to the form's action, resolved
 * against that URL. Read stores every reply in Html and Response, so Target can find link-button
 * ids there and tests can inspect headers and bodies; a status of 400 or more throws.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;

namespace ElviLin.Tests
{
    /// <summary>
    /// Does what a browser does with a Web Forms page: GET it, then post the form back with its
    /// hidden fields, text boxes and selected options, a postback target and files.
    /// </summary>
    public class WebBrowser : IDisposable
    {
        /// <summary>
        /// Cookies persist across requests so the session carries from GET to postback; redirects
        /// are not followed, so a 3xx reply comes back as it is.
        /// </summary>
        readonly HttpClient client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = false });
        readonly string strBase;
        public string Html;
        public HttpResponseMessage Response;
        /// <summary>
        /// URL of the current page relative to strBase; Post replaces it with the resolved action.
        /// </summary>
        string strPage;

        public WebBrowser(string strBaseUrl)
        {
            strBase = strBaseUrl;
            client.Timeout = TimeSpan.FromSeconds(120);
        }

        public string Get(string strPageUrl)
        {
            strPage = strPageUrl;
            return Read(client.GetAsync(strBase + strPageUrl).Result);
        }

        /// <summary>the form's own fields, as the page rendered them</summary>
        Dictionary<string, string> FormFields()
        {
            Dictionary<string, string> fields = new Dictionary<string, string>();
            // Only hidden, text and password inputs are collected and decoded, and a missing value
            // is sent as an empty string. Checkboxes, radios and buttons are left out, so a button
            // has to come in Post's values. A repeated name keeps its last value.
            foreach (Match m in Regex.Matches(Html, "<input[^>]*>"))
            {
                string strType = Attr(m.Value, "type");
                if (strType == "hidden" || strType == "text" || strType == "password")
                {
                    fields[WebUtility.HtmlDecode(Attr(m.Value, "name"))] = WebUtility.HtmlDecode(Attr(m.Value, "value") ?? "");
                }
            }
            foreach (Match m in Regex.Matches(Html, "<select[^>]*name=\"([^\"]+)\"[^>]*>(.*?)</select>", RegexOptions.Singleline))
            {
                // The selected option wins, otherwise the first option. A select with no option
                // carrying a value is skipped, and the pattern expects selected to appear before
                // value inside the tag.
                Match selected = Regex.Match(m.Groups[2].Value, "<option[^>]*selected[^>]*value=\"([^\"]*)\"");
                Match first = Regex.Match(m.Groups[2].Value, "<option[^>]*value=\"([^\"]*)\"");
                if (!first.Success)
                {
                    continue;
                }
                fields[m.Groups[1].Value] = WebUtility.HtmlDecode(selected.Success ? selected.Groups[1].Value : first.Groups[1].Value);
            }
            return fields;
        }

        static string Attr(string strTag, string strName)
        {
            // Requires whitespace before the name and double quotes around the value; returns null
            // when the attribute is absent.
            Match m = Regex.Match(strTag, "\\s" + strName + "=\"([^\"]*)\"");
            return m.Success ? m.Groups[1].Value : null;
        }

        /// <summary>posts the form back; a button is one of the values, a link button the target</summary>
        public string Post(Dictionary<string, string> values, string strTarget = "", string strArgument = "", Dictionary<string, Tuple<string, byte[]>> files = null)
        {
            Dictionary<string, string> fields = FormFields();
            // Order matters: the page's fields come first, then the postback target and argument,
            // then the caller's values, each overwriting what came before.
            fields["__EVENTTARGET"] = strTarget;
            fields["__EVENTARGUMENT"] = strArgument;
            foreach (KeyValuePair<string, string> kv in values)
            {
                fields[kv.Key] = kv.Value;
            }
            // Multipart is used even without files, so one encoding serves both cases.
            MultipartFormDataContent content = new MultipartFormDataContent();
            foreach (KeyValuePair<string, string> kv in fields)
            {
                content.Add(new StringContent(kv.Value), kv.Key);
            }
            foreach (KeyValuePair<string, Tuple<string, byte[]>> kv in files ?? new Dictionary<string, Tuple<string, byte[]>>())
            {
                content.Add(new ByteArrayContent(kv.Value.Item2), kv.Key, kv.Value.Item1);
            }
            string strAction = WebUtility.HtmlDecode(Attr(Regex.Match(Html, "<form[^>]*>").Value, "action"));
            // Example: page YongHuXinXi_add.aspx?from=x with action ./YongHuXinXi_add.aspx?from=x.
            // LastIndexOf('/') is -1, so the folder part is empty and the trimmed action becomes
            // the new page.
            strPage = strPage.Substring(0, strPage.LastIndexOf('/') + 1) + strAction.TrimStart('.', '/');
            return Read(client.PostAsync(strBase + strPage, content).Result);
        }

        /// <summary>the postback target of a link button in the table row that holds a text</summary>
        public string Target(string strRowText, string strButtonId)
        {
            // Rows are searched in page order, and the first row holding both the text and the
            // button wins.
            foreach (Match m in Regex.Matches(Html, "<tr.*?</tr>", RegexOptions.Singleline))
            {
                if (m.Value.Contains(strRowText))
                {
                    // In the rendered HTML the quotes of the __doPostBack call are encoded as
                    // &#39;, and the group captures the whole control id up to and including the
                    // button id.
                    Match link = Regex.Match(m.Value, "__doPostBack\\(&#39;([^&]*" + strButtonId + ")&#39;");
                    if (link.Success)
                    {
                        return link.Groups[1].Value;
                    }
                }
            }
            throw new ArgumentException(strButtonId + " not found in a row holding " + strRowText);
        }

        string Read(HttpResponseMessage response)
        {
            Response = response;
            Html = response.Content.ReadAsStringAsync().Result;
            // Redirects fall below 400 and are returned; for errors, the text of the first HTML
            // comment in the body goes into the message.
            if ((int)response.StatusCode >= 400)
            {
                Match m = Regex.Match(Html, "<!--\\s*(.*?)-->", RegexOptions.Singleline);
                throw new InvalidOperationException((int)response.StatusCode + " " + m.Groups[1].Value);
            }
            return Html;
        }

        public void Dispose()
        {
            client.Dispose();
        }
    }
}

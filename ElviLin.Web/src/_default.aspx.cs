using System;

namespace ElviLin.Web
{
    /// <summary>
    /// 默认首页 _Default.aspx，文件编码必须为 ANSI/GB2312
    /// </summary>
    public partial class _Default : System.Web.UI.Page
    {
        /// <summary>
        /// Empty on purpose: the page shows only its markup, with no server-side load logic.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }


}

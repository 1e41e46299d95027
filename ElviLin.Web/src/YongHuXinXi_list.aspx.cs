/*
 * Lists user records in a GridView with paging, sorting, inline editing of the name and deletion.
 * FillGrid rebuilds the grid from BLL_USER each time, using a filter and a sort taken from
 * ViewState, and each paging or edit handler changes the grid state before calling it again. When
 * the query returns no rows, a blank row is added so the grid still renders, and bEmptyDataTable
 * tells GridView1_RowDataBound to disable that row. For each normal or alternate row, RowDataBound
 * adds hover and click scripts, HTML-encodes the text, masks the password, turns the photo paths
 * into images and replaces the lookup ids with names. Deleting a row first removes its photo file
 * from disk, then removes the record.
 */
using System;
using System.Data;
using System.IO;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using ElviLin.Model;
using ElviLin.BLL;
using BelreraSystem.Common;
using BelreraSystem.DBManager;

namespace ElviLin.Web
{
    /// <summary>
    /// 列表查询页面 YongHuXinXi_list.aspx，编码必须为 ANSI/GB2312
    /// </summary>
    public partial class YongHuXinXi_list : System.Web.UI.Page
    {
        /// <summary>
        /// The page object is created again on every request, so this starts false each time and is
        /// set only inside FillGrid. RowDataBound reads it during the DataBind that FillGrid calls.
        /// </summary>
        bool bEmptyDataTable;           // 记录DataTable是否为空

        protected void Page_Load(object sender, EventArgs e)
        { 
            Title = WebPage.GetConfig("belreraWebName");

            // On a postback the grid is rebuilt from view state, and only the handlers below query
            // the database again.
            if (!Page.IsPostBack)
            { 
                Initialize();
                FillGrid();
            }
        }

        /// <summary>
        /// 初始设置
        /// </summary>
        void Initialize()
        {
            string gvTitle = "<a href='YongHuXinXi_add.aspx' target='_blank'> 新增 </a> ";

            // Column index 10 must exist, or indexing Columns throws. Its header and footer become
            // a link that opens the add page in a new window.
            GridView1.Columns[10].HeaderText = gvTitle;
            GridView1.Columns[10].FooterText = gvTitle;

        }

        /// <summary>
        /// 填充 Grid。
        /// </summary>
        void FillGrid()
        {
            string strOrderCondition = "";
            string strSortExpression = StringExtend.NullToEmptyStr(ViewState["SortExpression"]);
            string strSortDirection = StringExtend.NullToEmptyStr(ViewState["SortDirection"]);
            // A ViewState key that was never set gives an empty string, which means no filter and
            // the default order below.
            string strWhereCondition = StringExtend.NullToEmptyStr(ViewState["WhereCondition"]);

            // 重设排序条件
            if (strSortExpression.Length > 0)
            {  strOrderCondition = " [" + strSortExpression + "] " + strSortDirection; }
            else
            {  
                // The default order is newest id first, with the name as the second key to match
                // the composite key.
                strOrderCondition = " [USER_ID] desc, [USER_NAME] desc";
            }

            // 读取并显示记录
            BLL_USER bll = new BLL_USER();
            
            DataTable dt = bll.GetDataTable(strWhereCondition, strOrderCondition); 

            // A GridView with no rows would not render its columns or the "新增" header link, so one
            // blank row is added. The flag then marks that row for disabling.
            if (dt.Rows.Count == 0)
            {
                DataRow dr = dt.NewRow();
                dt.Rows.Add(dr);
                bEmptyDataTable = true;
            }
            GridView1.DataSource = dt;
            GridView1.DataBind();
            dt.Dispose();
        }

        /// <summary>
        /// GridView1 的RowDataBound方法触发的事件。
        /// </summary>
        protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                #region 替换列值

                if (bEmptyDataTable)			// 如果DataTable中没有语句要求的数据
                {
                    // The blank row is disabled so its buttons cannot act on a record that does
                    // not exist.
                    e.Row.Enabled = false;
                }
                else
                {
                    #region 取得各个行控件
                    
                    object obj;

                    #endregion

                    #region 行位置改变下颜色

                    // RowState is a flags value, so a row in edit mode does not equal Normal or
                    // Alternate. It gets none of these scripts and skips the text replacement
                    // further down.
                    if (e.Row.RowState==DataControlRowState.Normal)				// 正常状态
                    {
                        e.Row.Attributes.Add("onmouseover", "SetTRcolorOver(this, 'tableContent001', 'tableContentOn001', 'tableContentClick001', 'tableContentClickOn001')");
                        e.Row.Attributes.Add("onmouseout", "SetTRcolorOut(this, 'tableContent001', 'tableContentOn001', 'tableContentClick001', 'tableContentClickOn001')");
                        // The grid's client id is placed into the script as a bare identifier, and
                        // the four class names give the normal, hover, clicked and clicked-hover
                        // styles.
                        e.Row.Attributes.Add("onclick", "SetTRcolorClick(true, " + this.GridView1.ClientID + ", this, '', '', true, 'tableContent001', 'tableContentOn001', 'tableContentClick001', 'tableContentClickOn001')");
                    }
                    else if(e.Row.RowState==DataControlRowState.Alternate)  // 交替状态
                    {
                        e.Row.Attributes.Add("onmouseover", "SetTRcolorOver(this, 'tableContentAlternating001', 'tableContentAlternatingOn001', 'tableContentClick001', 'tableContentClickOn001')");
                        e.Row.Attributes.Add("onmouseout", "SetTRcolorOut(this, 'tableContentAlternating001', 'tableContentAlternatingOn001', 'tableContentClick001', 'tableContentClickOn001')");
                        e.Row.Attributes.Add("onclick", "SetTRcolorClick(true, " + this.GridView1.ClientID + ", this, '', '', true, 'tableContentAlternating001', 'tableContentAlternatingOn001', 'tableContentClick001', 'tableContentClickOn001')");
                    }
                    #endregion

                    // Only rows in display mode get the confirm prompt and the value formatting;
                    // the edit row keeps its raw input controls.
                    if( e.Row.RowState==DataControlRowState.Normal 
                        || e.Row.RowState==DataControlRowState.Alternate)
                    {
                        #region Update 鼠标点击后删除时询问是否确认

                        // When the user cancels the prompt, the click returns false and the delete
                        // postback does not happen.
                        if (e.Row.FindControl("LinkButton_Del") != null)
                        { ((LinkButton)e.Row.FindControl("LinkButton_Del")).Attributes.Add("onclick", "javascript:return confirm('是否确认删除本条记录?')"); }

                        #endregion

                        #region 替换控件文本

                        obj = e.Row.FindControl("lab_USER_ID_Show");
                        if (obj is Label)
                        {	
                            string strText = ((Label)obj).Text;							
                            ((Label)obj).Text = WebString.HtmlEncodeExtend(strText);
                        }

                        obj = e.Row.FindControl("lab_USER_NAME_Show");
                        if (obj is Label)
                        {	
                            string strText = ((Label)obj).Text;							
                            ((Label)obj).Text = WebString.HtmlEncodeExtend(strText);
                        }

                        obj = e.Row.FindControl("lab_USER_PWD_Show");
                        if (obj is Label)
                        {	
                            // Any non-empty password is shown as six asterisks, whatever its
                            // length.
                            string strText = ((Label)obj).Text;							
                            ((Label)obj).Text = strText.Length > 0 ? "******" : "";     // 密码不明文显示
                        }

                        obj = e.Row.FindControl("lab_USER_EMAIL_Show");
                        if (obj is Label)
                        {	
                            string strText = ((Label)obj).Text;							
                            ((Label)obj).Text = WebString.HtmlEncodeExtend(strText);
                        }

                        obj = e.Row.FindControl("lab_USER_BIRTHDAY_Show");
                        if (obj is Label)
                        {
                            string strText = ((Label)obj).Text;
                            // The pattern captures the first run of non-space characters. For
                            // "1990-05-01 0:00:00" that is "1990-05-01", which drops the time
                            // part.
                            strText = RegExp.RegMatch(@"([^\s]+)", strText, "$1", true);
                            ((Label)obj).Text = WebString.HtmlEncodeExtend(strText);
                        }

                        obj = e.Row.FindControl("lab_USER_PHOTO_Show");
                        if (obj is Label)
                        {
                            string strText = ((Label)obj).Text;
                            if (strText.Length > 0)
                            {
                                // The stored path is HTML-encoded and used as an image source. An
                                // empty value stays empty, so no image tag is written.
                                strText = "<img src='" + HttpUtility.HtmlEncode(strText) + "'>";
                            }
                            ((Label)obj).Text = strText;
                        }

                        obj = e.Row.FindControl("lab_USER_PHOTOS2_Show");
                        if (obj is Label)
                        {
                            string strText = ((Label)obj).Text;
                            if (strText.Length > 0)
                            {
                                // The USER_PHOTOS2 value goes into the image tag just as the photo
                                // path does.
                                strText = "<img src='" + HttpUtility.HtmlEncode(strText) + "'>";
                            }
                            ((Label)obj).Text = strText;
                        }

                        obj = e.Row.FindControl("lab_USER_NATION_Show");
                        if (obj is Label)
                        {
                            string strText = ((Label)obj).Text;
                            if (strText.Length > 0)
                            {
                                // This runs one lookup per row. A non-numeric id makes int.Parse
                                // throw, and an id with no record leaves the raw id text in the
                                // label.
                                Model_NATION modelNATION = new BLL_NATION().GetModel(int.Parse(strText));
                                if (modelNATION != null)
                                {
                                    string refValue = modelNATION.NATION_NAME.ToString();
                                    ((Label)obj).Text = WebString.HtmlEncodeExtend(refValue);
                                }
                            }
                        }

                        obj = e.Row.FindControl("lab_USER_COUNTRY_Show");
                        if (obj is Label)
                        {
                            string strText = ((Label)obj).Text;
                            if (strText.Length > 0)
                            {
                                // The country id is replaced by COUNTRY_CN through a per-row
                                // lookup, following the same rules as nationality.
                                Model_COUNTRY modelCOUNTRY = new BLL_COUNTRY().GetModel(int.Parse(strText));
                                if (modelCOUNTRY != null)
                                {
                                    string refValue = modelCOUNTRY.COUNTRY_CN.ToString();
                                    ((Label)obj).Text = WebString.HtmlEncodeExtend(refValue);
                                }
                            }
                        }

                        obj = e.Row.FindControl("lab_USER_PROVINCE_Show");
                        if (obj is Label)
                        {
                            string strText = ((Label)obj).Text;
                            if (strText.Length > 0)
                            {
                                // The province id is replaced by PROVINCE_CN in the same way.
                                Model_PROVINCE modelPROVINCE = new BLL_PROVINCE().GetModel(int.Parse(strText));
                                if (modelPROVINCE != null)
                                {
                                    string refValue = modelPROVINCE.PROVINCE_CN.ToString();
                                    ((Label)obj).Text = WebString.HtmlEncodeExtend(refValue);
                                }
                            }
                        }
                        #endregion
                    }
                }

                #endregion

            }
        }

        /// <summary>
        /// 实现换页
        /// </summary>
        protected void GridView1_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // The grid is rebound after the index changes, so the new page is read using the
            // current filter and sort.
            GridView1.PageIndex = e.NewPageIndex;
            FillGrid();
        }

        /// <summary>
        /// GridView1 的RowEditing方法触发的事件
        /// </summary>
        protected void GridView1_RowEditing(object sender, GridViewEditEventArgs e)
        {
            // Rebinding with EditIndex set renders that row with its edit template and the
            // "tableTitle1" style.
            GridView1.EditIndex = e.NewEditIndex;
            GridView1.EditRowStyle.CssClass = "tableTitle1";
            FillGrid();
        }

        /// <summary>
        /// GridView1 的RowCancelingEdit方法触发的事件
        /// </summary>
        protected void GridView1_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
        {
            // An index of -1 leaves edit mode; the grid is then rebuilt from the database.
            GridView1.EditIndex = -1;
            FillGrid();
        }

        /// <summary>
        /// GridView1 的RowUpdating方法触发的事件
        /// </summary>
        protected void GridView1_RowUpdating(object sender, GridViewUpdateEventArgs e)
        {
            #region 取得键值

            int idxRow = e.RowIndex;
            // The grid's DataKeyNames must include USER_ID and USER_NAME, or Values has no such
            // entries; here the pair is read back from the keys stored for the edited row.
            int  USER_ID = int.Parse(GridView1.DataKeys[idxRow].Values["USER_ID"].ToString());
            string  USER_NAME = GridView1.DataKeys[idxRow].Values["USER_NAME"].ToString();

            Model_USER modelExt = new BLL_USER().GetModel(USER_ID, USER_NAME);

            #endregion

            // The record is reloaded so that only the name changes and every other field keeps its
            // stored value. If the record is gone, nothing is saved and the grid simply refreshes.
            if (modelExt != null)       // 记录可能已被他人删除
            {
                // The edit row must contain a TextBox with the id "USER_NAME"; otherwise the cast
                // gets null and the Text access throws.
                modelExt.USER_NAME = ((TextBox)GridView1.Rows[idxRow].FindControl("USER_NAME")).Text;

                BLL_USER bll = new BLL_USER();
                bll.Update(modelExt);
            }

            // Edit mode is closed whether or not the update ran.
            GridView1.EditIndex = -1;
            FillGrid();
        }

        /// <summary>
        /// GridView1 的RowDeleting方法触发的事件
        /// </summary>
        protected void GridView1_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            #region 取得键值 

            int idxRow = e.RowIndex;
            int  USER_ID = int.Parse(GridView1.DataKeys[idxRow].Values["USER_ID"].ToString());
            string  USER_NAME = GridView1.DataKeys[idxRow].Values["USER_NAME"].ToString();

            Model_USER modelExt = new BLL_USER().GetModel(USER_ID, USER_NAME);

            #endregion

            #region 删除文件

            string strFilePath;
            string abFilePath;
            FileSys fileSys = new FileSys();
            
            // 删除 USER_PHOTO 文件（记录可能已被他人删除）
            strFilePath = modelExt != null ? modelExt.USER_PHOTO.ToString().Trim() : "";
            // The photo file is deleted before the record. If File.Delete throws, the handler
            // stops and the record stays.
            if (strFilePath.Length > 0)
            {
                abFilePath = fileSys.GetAbsPath(strFilePath);
                File.Delete(abFilePath);
            }
            #endregion

            BLL_USER bll = new BLL_USER();
            // The delete uses the key pair from DataKeys, so it runs even when the reload above
            // found nothing.
            bll.Delete(USER_ID, USER_NAME);

            // Edit mode is cleared before the rebind, so the remaining rows show in display mode.
            GridView1.EditIndex = -1;
            FillGrid();
        }
    }

}

/*
 * Lists user records in a pageable, editable grid and filters them by the fields of a search form.
 * The first GET fills the nation and country drop-downs, plus the province drop-down if a country
 * is already chosen, and then binds the grid. btnSearch_Click turns each non-empty input into one
 * SQL condition and stores the combined WHERE text in view state. FillGrid rebinds with that text
 * and any sort settings kept there, so paging, editing and deleting keep the current filter.
 * During DataBind, GridView1_RowDataBound encodes each row's labels and swaps stored keys for
 * lookup names. The bEmptyDataTable flag, set by FillGrid, marks when the only row is a blank
 * placeholder.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BelreraSystem.Common;
using ElviLin.Model;
using ElviLin.BLL;
using BelreraSystem.DBManager;
using System.IO;

namespace ElviLin.Web
{
    public class YongHuXinXi_search : System.Web.UI.Page
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected GridView GridView1;
        protected ValidationSummary ValidationSummary_Input;
        protected Button btnSearch;
        protected Label lab_USER_ID;
        protected RegularExpressionValidator checkLen__USER_ID;
        protected RegularExpressionValidator checkMatch__USER_ID;
        protected TextBox USER_ID;
        protected Label lab_USER_NAME;
        protected RegularExpressionValidator checkLen__USER_NAME;
        protected TextBox USER_NAME;
        protected Label lab_USER_PWD;
        protected TextBox USER_PWD;
        protected Label lab_USER_EMAIL;
        protected TextBox USER_EMAIL;
        protected Label lab_USER_BIRTHDAY;
        protected RegularExpressionValidator checkMatch__USER_BIRTHDAY;
        protected TextBox USER_BIRTHDAY;
        protected Label lab_USER_PHOTO;
        protected FileUpload USER_PHOTO;
        protected Label lab_USER_PHOTO_file;
        protected LinkButton btn_USER_PHOTO_file_del;
        protected Label lab_USER_PHOTOS2;
        protected FileUpload USER_PHOTOS2;
        protected LinkButton btn_USER_PHOTOS2_file;
        protected LinkButton btn_USER_PHOTOS2_file_del;
        protected Label lab_USER_NATION;
        protected RegularExpressionValidator checkLen__USER_NATION;
        protected RegularExpressionValidator checkMatch__USER_NATION;
        protected DropDownList USER_NATION;
        protected Label lab_USER_COUNTRY;
        protected RegularExpressionValidator checkMatch__USER_COUNTRY;
        protected DropDownList USER_COUNTRY;
        protected Label lab_USER_PROVINCE;
        protected RegularExpressionValidator checkMatch__USER_PROVINCE;
        protected DropDownList USER_PROVINCE;

        /// <summary>
        /// Starts false on each request. FillGrid sets it before DataBind so RowDataBound, which
        /// fires during the bind, can recognise the placeholder row.
        /// </summary>
        private Boolean bEmptyDataTable;

        protected void Page_Load(object sender, EventArgs e)
        {

            this.Title = WebPage.GetConfig("belreraWebName");

            if (!this.Page.IsPostBack)
            {
                // Initialize runs before FillGrid so the drop-downs exist before the first bind.
                // Postbacks skip both and rely on view state.
                Initialize(); FillGrid();
            }
        }

        #region GridView1 数据绑定及页面处理 ---------------------------

        private void Initialize()
        {


            // The client-side picker writes dates as yyyy-MM-dd. That text is then matched with
            // LIKE against the stored birthday.
            USER_BIRTHDAY.Attributes.Add("onFocus", "WdatePicker({dateFmt:'yyyy-MM-dd'})");

            #region USER_NATION 的初始化

            FillCtrlData fillData = new FillCtrlData();
            BLL_NATION bll_NATION = new BLL_NATION();
            DataTable dt_NATION = bll_NATION.GetDataTable("");
            // The list shows NATION_NAME and uses NATION_ID as the value, with a leading prompt
            // entry whose value is empty. For a DropDownList, Text returns the selected value, so
            // the prompt adds no search condition.
            fillData.FillListControl(
                USER_NATION, dt_NATION,
                "NATION_NAME",
                "NATION_ID",
                "--请选择--",
                ""
                );
            dt_NATION.Dispose();

            #endregion

            #region USER_COUNTRY 的初始化

            BLL_COUNTRY bll_COUNTRY = new BLL_COUNTRY();
            DataTable dt_COUNTRY = bll_COUNTRY.GetDataTable("");
            fillData.FillListControl(
                USER_COUNTRY, dt_COUNTRY,
                "COUNTRY_CN",
                "COUNTRY_ID",
                "--请选择--",
                ""
                );
            dt_COUNTRY.Dispose();


            // Provinces depend on the country. They are loaded here only when a country with a
            // non-empty value is already selected; otherwise the list waits for
            // USER_COUNTRY_SelectedIndexChanged.
            if (USER_COUNTRY.SelectedIndex >= 0 && USER_COUNTRY.SelectedValue.Length > 0)
            {

                #region USER_PROVINCE 的初始化
                BLL_PROVINCE bll_PROVINCE = new BLL_PROVINCE();
                // Parsing the selected value as an int before building the filter means only a
                // number is placed in the condition text.
                DataTable dt_PROVINCE = bll_PROVINCE.GetDataTable("COUNTRY_ID=" + int.Parse(USER_COUNTRY.SelectedValue).ToString() + "");
                fillData.FillListControl(
                    USER_PROVINCE, dt_PROVINCE,
                    "PROVINCE_CN",
                    "PROVINCE_ID",
                    "--请选择--",
                    ""
                    );
                dt_PROVINCE.Dispose();

                #endregion
            }

            #endregion
        }

        /// <summary>
        /// Reloads the province list for the newly chosen country. Choosing the prompt entry, which
        /// has an empty value, leaves the current province list unchanged.
        /// </summary>
        protected void USER_COUNTRY_SelectedIndexChanged(object sender, EventArgs e)
        {


            if (USER_COUNTRY.SelectedValue.Length > 0)
            {
                string strWhere = " COUNTRY_ID=" + int.Parse(USER_COUNTRY.SelectedValue).ToString() + "";


                BLL_PROVINCE bll = new BLL_PROVINCE();
                DataTable dt = bll.GetDataTable(strWhere);
                FillCtrlData fillData = new FillCtrlData();
                fillData.FillListControl(
                    USER_PROVINCE, dt,
                    "PROVINCE_CN",
                    "PROVINCE_ID",
                    "--请选择--",
                    ""
                    );
            }
        }

#region 搜索按钮事件- btnSearch_Click()
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            // Stops the search when any validator on the form has failed.
            if (!this.Page.IsValid) return;

            string strWhere = "";
            if (USER_ID.Text.Length > 0)
            {
                // Each condition starts with " And ". Single quotes in the input are doubled so
                // the value stays inside the SQL string literal, and '%…%' makes this a substring
                // match.
                strWhere = strWhere + " And [USER_ID] like '%" + USER_ID.Text.Replace("'", "''") + "%' ";
            }


            if (USER_NAME.Text.Length > 0)
            {
                strWhere = strWhere + " And [USER_NAME] like '%" + USER_NAME.Text.Replace("'", "''") + "%' ";
            }


            if (USER_PWD.Text.Length > 0)
            {
                // 密码只按整串匹配，不能按片段试探
                strWhere = strWhere + " And [USER_PWD] = '" + USER_PWD.Text.Replace("'", "''") + "' ";
            }

            if (USER_EMAIL.Text.Length > 0)
            {
                strWhere = strWhere + " And [USER_EMAIL] like '%" + USER_EMAIL.Text.Replace("'", "''") + "%' ";
            }

            if (USER_BIRTHDAY.Text.Length > 0)
            {
                strWhere = strWhere + " And [USER_BIRTHDAY] like '%" + USER_BIRTHDAY.Text.Replace("'", "''") + "%' ";
            }



            if (USER_NATION.Text.Length > 0)
            {
                // For drop-downs, Text equals the selected value, so the prompt entry is skipped.
                // A chosen key is parsed as an int and compared with =.
                strWhere = strWhere + " And [USER_NATION] = " + int.Parse(USER_NATION.SelectedValue).ToString() + " ";
            }


            if (USER_COUNTRY.Text.Length > 0)
            {
                strWhere = strWhere + " And [USER_COUNTRY] = " + int.Parse(USER_COUNTRY.SelectedValue).ToString() + " ";
            }


            if (USER_PROVINCE.Text.Length > 0)
            {
                strWhere = strWhere + " And [USER_PROVINCE] = " + int.Parse(USER_PROVINCE.SelectedValue).ToString() + " ";
            }



            // Drops the leading " And" (four characters) from the first condition. For example, "
            // And [USER_NAME] like '%bo%' " becomes " [USER_NAME] like '%bo%' ". With no inputs,
            // the string stays empty.
            if (strWhere.Trim().Length > 4)
            {
                strWhere = strWhere.Substring(4);
            }

            // Kept in view state so later paging, edit, update and delete postbacks rebind with
            // the same filter through FillGrid.
            this.ViewState["WhereCondition"] = strWhere;

            FillGrid();

        }

#endregion
 #region 填充 GridView - FillGrid()
        private void FillGrid()
        {

            string strOrderCondition = "";
            // Sort settings and the filter are read from view state; a missing entry becomes an
            // empty string.
            string strSortExpression = StringExtend.NullToEmptyStr(this.ViewState["SortExpression"]);
            string strSortDirection = StringExtend.NullToEmptyStr(this.ViewState["SortDirection"]);
            string strWhere = StringExtend.NullToEmptyStr(this.ViewState["WhereCondition"]);


            if (strSortExpression.Length > 0)
            {
                // For example, expression USER_EMAIL with direction asc gives " [USER_EMAIL] asc".
                // With no expression, the default is newest key first.
                strOrderCondition = " [" + strSortExpression + "] " + strSortDirection + "";
            }
            else
            {
                strOrderCondition = " [USER_ID] desc, [USER_NAME] desc";
            }

            #region 数据绑定

            BLL_USER bll = new BLL_USER();
            DataTable dt = bll.GetDataTable(strWhere, strOrderCondition);


            // An empty result gets one blank row so the grid still renders rows. The flag tells
            // RowDataBound to disable that row and stays set for the rest of the request.
            if (dt.Rows.Count == 0)
            {
                DataRow dr = dt.NewRow();
                dt.Rows.Add(dr);
                bEmptyDataTable = true;
            }


            GridView1.DataSource = dt;
            GridView1.DataBind();
            // DataBind has already read the rows, so the table can be released here.
            dt.Dispose();

            #endregion

        }
 #endregion
       
        #region GridView1外观调整及事件处理 -  GridView1_RowDataBound()
        protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
        {

            // Once the flag is set, the only data row is the placeholder. It is disabled and gets
            // no scripts or formatting.
            if (e.Row.RowType == DataControlRowType.DataRow)
                if (bEmptyDataTable)
                {
                    e.Row.Enabled = false;
                    return;
                }

            // 鼠标经过时，行背景色变 

            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Normal and alternating rows get the same scripts with different CSS class sets.
                // A row in edit mode has the Edit state combined in, so it matches neither branch
                // and is left unformatted.
                if (e.Row.RowState == DataControlRowState.Normal)
                {
                    e.Row.Attributes.Add("onmouseover", "SetTRcolorOver(this, 'tableContent001', 'tableContentOn001', 'tableContentClick001', 'tableContentClickOn001')");
                    e.Row.Attributes.Add("onmouseout", "SetTRcolorOut(this, 'tableContent001', 'tableContentOn001', 'tableContentClick001', 'tableContentClickOn001')");
                    // The grid's ClientID is inserted without quotes, so the script receives it as
                    // an identifier rather than a string.
                    e.Row.Attributes.Add("onclick", "SetTRcolorClick(true, " + GridView1.ClientID + ", this, '', '', true, 'tableContent001', 'tableContentOn001', 'tableContentClick001', 'tableContentClickOn001')");
                }
                else if (e.Row.RowState == DataControlRowState.Alternate)
                {
                    e.Row.Attributes.Add("onmouseover", "SetTRcolorOver(this, 'tableContentAlternating001', 'tableContentAlternatingOn001', 'tableContentClick001', 'tableContentClickOn001')");
                    e.Row.Attributes.Add("onmouseout", "SetTRcolorOut(this, 'tableContentAlternating001', 'tableContentAlternatingOn001', 'tableContentClick001', 'tableContentClickOn001')");
                    e.Row.Attributes.Add("onclick", "SetTRcolorClick(true, " + GridView1.ClientID + ", this, '', '', true, 'tableContentAlternating001', 'tableContentAlternatingOn001', 'tableContentClick001', 'tableContentClickOn001')");
                }


                if (e.Row.RowState == DataControlRowState.Normal || e.Row.RowState == DataControlRowState.Alternate)
                {
                    // 在删除之前弹出确认窗口。
                    if (e.Row.FindControl("LinkButton_Del") != null)
                    {
                        ((LinkButton)e.Row.FindControl("LinkButton_Del")).Attributes.Add("onclick", "javascript:return confirm('是否确认删除本条记录?')");
                    }



                    #region 序列MODE前台文本框对齐显示



                    // The row templates bind raw column values into labels. Each label found is
                    // re-encoded or reformatted here, and rows without a given label are skipped.
                    object obj = e.Row.FindControl("lab_USER_ID_Show");
                    if (obj is Label)
                    {
                        string strTemp = ((Label)obj).Text;
                        ((Label)obj).Text = WebString.HtmlEncodeExtend(strTemp);
                    }


                    obj = e.Row.FindControl("lab_USER_NAME_Show");
                    if (obj is Label)
                    {
                        string strTemp = ((Label)obj).Text;
                        ((Label)obj).Text = WebString.HtmlEncodeExtend(strTemp);
                    }


                    obj = e.Row.FindControl("lab_USER_PWD_Show");
                    if (obj is Label)
                    {
                        string strTemp = ((Label)obj).Text;
                        ((Label)obj).Text = strTemp.Length > 0 ? "******" : "";     // 密码不明文显示
                    }


                    obj = e.Row.FindControl("lab_USER_EMAIL_Show");
                    if (obj is Label)
                    {
                        string strTemp = ((Label)obj).Text;
                        ((Label)obj).Text = WebString.HtmlEncodeExtend(strTemp);
                    }


                    obj = e.Row.FindControl("lab_USER_BIRTHDAY_Show");
                    if (obj is Label)
                    {
                        string strTemp = ((Label)obj).Text;
                        // As on the detail page, this keeps the first run of non-whitespace
                        // characters, for example the date part of '1990-05-01 0:00:00'.
                        strTemp = RegExp.RegMatch("([^\\s]+)", strTemp, "$1", true);
                        ((Label)obj).Text = WebString.HtmlEncodeExtend(strTemp);
                    }


                    obj = e.Row.FindControl("lab_USER_PHOTO_Show");
                    if (obj is Label)
                    {
                        string strTemp = ((Label)obj).Text;
                        if (strTemp.Length > 0) { strTemp = "<img src='" + HttpUtility.HtmlEncode(strTemp) + "'>"; }
                        ((Label)obj).Text = strTemp;
                    }


                    obj = e.Row.FindControl("lab_USER_PHOTOS2_Show");
                    if (obj is Label)
                    {
                        string strTemp = ((Label)obj).Text;
                        // The label value, encoded, is placed in an img src attribute in the same
                        // way as USER_PHOTO above.
                        if (strTemp.Length > 0) { strTemp = "<img src='" + HttpUtility.HtmlEncode(strTemp) + "'>"; }
                        ((Label)obj).Text = strTemp;
                    }



                    obj = e.Row.FindControl("lab_USER_NATION_Show");
                    if (obj is Label)
                    {
                        string strTemp = ((Label)obj).Text;
                        if (strTemp.Length > 0)
                        {
                            // The label holds the stored nation key, which is parsed as an int and
                            // replaced by the looked-up name. If the lookup returns null, the raw
                            // key stays visible. Country and province follow the same pattern.
                            Model_NATION modelNATION = new BLL_NATION().GetModel(int.Parse(strTemp));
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
                        string strTemp = ((Label)obj).Text;
                        if (strTemp.Length > 0)
                        {
                            Model_COUNTRY modelCOUNTRY = new BLL_COUNTRY().GetModel(int.Parse(strTemp));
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
                        string strTemp = ((Label)obj).Text;
                        if (strTemp.Length > 0)
                        {
                            Model_PROVINCE modelPROVINCE = new BLL_PROVINCE().GetModel(int.Parse(strTemp));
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
        }
        #endregion


        #region GridView1 行外观调整及相关事件处理函数-----
        // 当用户单击某一页的页导航按钮时触发
        protected void GridView1_PageIndexChanging(Object sender, GridViewPageEventArgs e)
        {
            // Only the page index changes; FillGrid reapplies the stored filter and sort.
            GridView1.PageIndex = e.NewPageIndex;
            FillGrid();

        }

        protected void GridView1_RowEditing(Object sender, GridViewEditEventArgs e)
        {
            GridView1.EditIndex = e.NewEditIndex;
            // Marks the row being edited with the title CSS class before rebinding, so the row
            // renders its edit template.
            GridView1.EditRowStyle.CssClass = "tableTitle1";

            FillGrid();

        }

        protected void GridView1_RowCancelingEdit(Object sender, GridViewCancelEditEventArgs e)
        {
            GridView1.EditIndex = -1;
            FillGrid();
        }

        protected void GridView1_RowUpdating(Object sender, GridViewUpdateEventArgs e)
        {
            #region 数据绑定

            int iIndex = e.RowIndex;

            // The composite key comes from the row's DataKeys, not from its cells, so the original
            // key values are used even if the cells were edited.
            int prikeyUSER_ID = int.Parse(GridView1.DataKeys[iIndex].Values["USER_ID"].ToString());
            string prikeyUSER_NAME = GridView1.DataKeys[iIndex].Values["USER_NAME"].ToString();


            // Update the values.
            BLL_USER bll = new BLL_USER();
            Model_USER model = bll.GetModel(prikeyUSER_ID, prikeyUSER_NAME);
            if (model != null)      // 记录可能已被他人删除
            {
                // USER_NAME is the only value taken from the edit row's text box before saving.
                model.USER_NAME = ((TextBox)GridView1.Rows[iIndex].FindControl("USER_NAME")).Text;

                bll.Update(model);
            }

            #endregion

            // Clear the edit index and refill the GridView.
            GridView1.EditIndex = -1;
            FillGrid();

        }

        protected void GridView1_RowDeleting(Object sender, GridViewDeleteEventArgs e)
        {
            int iIndex = e.RowIndex;
            #region 数据删除

            int prikeyUSER_ID = int.Parse(GridView1.DataKeys[iIndex].Values["USER_ID"].ToString());
            string prikeyUSER_NAME = GridView1.DataKeys[iIndex].Values["USER_NAME"].ToString();


            // The record is read first because the photo path it holds is needed before the row is
            // removed.
            Model_USER model = new BLL_USER().GetModel(prikeyUSER_ID, prikeyUSER_NAME);

            #region 本记录物理删除前先删除文件

            string strFilePath = "", strFileAbsPath = "";
            FileSys fileSys = new FileSys();

            // 记录可能已被他人删除
            if (model != null) strFilePath = model.USER_PHOTO.ToString().Trim();
            // The stored path is converted to an absolute path through FileSys and the file is
            // removed. File.Delete raises no error when the file is already absent. Because this
            // comes first, the file is gone even if the record delete that follows fails.
            if (strFilePath.Length > 0)
            {
                #region 针对附属文件是以常规文件形式存放的情况：将数据库保存的附属文件路径改为绝对物理路径
                strFileAbsPath = fileSys.GetAbsPath(strFilePath);
               
                File.Delete(strFileAbsPath);
                #endregion 针对附属文件是以常规文件形式存放的情况：将数据库保存的附属文件路径改为绝对物理路径
            }


            #endregion

            // Deletes the record by the same composite key pair that was used to read it.
            new BLL_USER().Delete(prikeyUSER_ID, prikeyUSER_NAME);
            #endregion

            // Leaves edit mode and rebinds, so the deleted row disappears while the current filter
            // is kept.
            GridView1.EditIndex = -1;
            FillGrid();

        }
        #endregion GridView1 行外观调整及相关事件处理函数-----
    }
    #endregion

}

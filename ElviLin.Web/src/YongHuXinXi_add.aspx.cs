/*
 * Builds a form for adding or editing one user record, with two dropdowns filled from lookup
 * tables and a country-to-province cascade. Each request, Page_Load reads the USER_ID and
 * USER_NAME query keys and sets bIsEdit; every later handler depends on those fields. On the first
 * load, Initialize fills the lists and, when editing, the inputs. SaveData copies the inputs into
 * a model read fresh by GetModelData, writes the uploaded files, and calls Add or Update. The file
 * buttons go through DelFile and DownLoadFile, which also reload the record.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;

using ElviLin.Model;
using ElviLin.BLL;
using BelreraSystem.Common;
using BelreraSystem.DBManager;

namespace ElviLin.Web
{
    /// <summary>
    /// 表编辑(新增或修改)页面 YongHuXinXi_add.aspx，文件编码必须为 ANSI/GB2312
    /// </summary>
    public partial class YongHuXinXi_add : System.Web.UI.Page
    {
        // 请求参数
        bool bIsEdit;                   // 是否为编辑记录
        /// <summary>
        /// Together with req_USER_NAME, this is the composite key that GetModelData, Update and the
        /// download file name use; it keeps its default of 0 in add mode.
        /// </summary>
        int req_USER_ID;   // 指定表的编码，联接数据的键
        string req_USER_NAME; // 指定表的名称，联接数据的键

        /// <summary>
        /// 加载
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            Title = WebPage.GetConfig("belreraWebName");

            // Edit mode needs both keys. A request with only USER_ID stays in add mode, and a
            // USER_ID that is not numeric makes int.Parse throw.
            if  (!StringExtend.IsEmpty(Request.QueryString["USER_ID"])
                && !StringExtend.IsEmpty(Request.QueryString["USER_NAME"]))
            {
                req_USER_ID = int.Parse(Request.QueryString["USER_ID"]);
                req_USER_NAME = Request.QueryString["USER_NAME"];
                bIsEdit = true;
            }

            // The inputs are filled only on the first GET. On a postback they keep the posted
            // values, so SaveData reads what the user typed rather than the stored record.
            if (!Page.IsPostBack)
            { Initialize(); }
        }

        #region 自定义函数

        /// <summary>
        /// 取得模式数据对象，修改时使用
        /// </summary>
        Model_USER GetModelData()
        {
            // In add mode the empty model is returned as is, so callers always get a non-null
            // object. In edit mode the result is whatever GetModel returns for the key pair, which
            // callers test for null.
            Model_USER model = new Model_USER();
            if (bIsEdit)
            {
                model = new BLL_USER().GetModel(req_USER_ID, req_USER_NAME);
            }
            return model;
        }

        /// <summary>
        /// 初始化设置
        /// </summary>
        void Initialize()
        {
            #region 设置日期控件属性

            // On focus, the client-side WdatePicker function opens with the yyyy-MM-dd format,
            // which is the format written into the box below.
            USER_BIRTHDAY.Attributes.Add("onFocus", "WdatePicker({dateFmt:'yyyy-MM-dd'})");

            // Today's date is the default for a new record. In edit mode it is replaced only when
            // the stored birthday is not empty.
            USER_BIRTHDAY.Text = System.DateTime.Now.ToString("yyyy-MM-dd");

            #endregion

            #region 初始化 USER_NATION 列表

            FillCtrlData fillData = new FillCtrlData();

            BLL_NATION bll_NATION = new BLL_NATION();
            DataTable dt_NATION = bll_NATION.GetDataTable("");
            // The list shows NATION_NAME and posts NATION_ID, with a "--请选择--" entry whose value
            // is empty; SaveData turns that empty value into null.
            fillData.FillListControl(USER_NATION, dt_NATION, "NATION_NAME", "NATION_ID", "--请选择--", ""); 
            dt_NATION.Dispose();

            #endregion

            #region 初始化 USER_COUNTRY 列表

            BLL_COUNTRY bll_COUNTRY = new BLL_COUNTRY();
            DataTable dt_COUNTRY = bll_COUNTRY.GetDataTable("");
            fillData.FillListControl(USER_COUNTRY, dt_COUNTRY, "COUNTRY_CN", "COUNTRY_ID", "--请选择--", ""); 
            dt_COUNTRY.Dispose();

            #endregion

            if (bIsEdit)            // 已保存的记录，获取数据，编辑
            {
                btnSubmit.Text = "修改";
                Model_USER model = GetModelData();
                if (model != null)      // 找到指定记录
                {
                    try
                    {

                        #region USER_PROVINCE 触发连动设置

                        // The province list must be loaded for the stored country before
                        // USER_PROVINCE.Text is set further down, so the stored province value is
                        // among the list items when it is selected.
                        if (model.USER_COUNTRY != null)
                        {
                            if (model.USER_COUNTRY.ToString().Length > 0)
                            {
                                BLL_PROVINCE bll_PROVINCE = new BLL_PROVINCE();
                                // The filter is the stored country id placed straight into the
                                // condition, for example "COUNTRY_ID=86" when USER_COUNTRY is 86.
                                DataTable dt_PROVINCE = bll_PROVINCE.GetDataTable("COUNTRY_ID=" + model.USER_COUNTRY.ToString() + "");
                                fillData.FillListControl(USER_PROVINCE, dt_PROVINCE, "PROVINCE_CN", "PROVINCE_ID", "--请选择--", ""); 
                                dt_PROVINCE.Dispose();
                            }
                        }

                        #endregion

                        USER_NAME.Text = model.USER_NAME.ToString();
                        // The stored password is put back into the box, so saving unchanged
                        // resubmits the same value.
                        USER_PWD.Text = model.USER_PWD.ToString();
                        USER_EMAIL.Text = model.USER_EMAIL.ToString();

                        if (model.USER_BIRTHDAY != null)
                        {
                            if (model.USER_BIRTHDAY.ToString().Length > 0)
                            {
                                USER_BIRTHDAY.Text = StringExtend.FormatDateTime(model.USER_BIRTHDAY, "yyyy-MM-dd");
                            }
                        }

                        // The tooltip on the upload control shows the stored photo path.
                        USER_PHOTO.ToolTip = model.USER_PHOTO.ToString();
                        if (model.USER_PHOTO != null && model.USER_PHOTO.ToString().Length > 0)
                        {
                            // The stored path is HTML-encoded both as the link target and as the
                            // link text, then shown in the label as a link that opens in a new
                            // window.
                            lab_USER_PHOTO_file.Text = "<br><a href='" + HttpUtility.HtmlEncode(model.USER_PHOTO) + "' target='_blank'> >> 查看 " + HttpUtility.HtmlEncode(model.USER_PHOTO) + "</a>";
                            btn_USER_PHOTO_file_del.Text = " >> 删除文件";
                            // The stored path rides along as the command argument for
                            // btn_USER_PHOTO_file_del_Command.
                            btn_USER_PHOTO_file_del.CommandArgument = model.USER_PHOTO.ToString();
                        }

                        // USER_PHOTOS2 is stored in the record itself, so only the link texts are
                        // set here. The download and delete handlers read the value again from the
                        // database.
                        if (!StringExtend.IsEmpty(model.USER_PHOTOS2))
                        {
                            btn_USER_PHOTOS2_file.Text = "<br> >> 下载文件";
                            btn_USER_PHOTOS2_file_del.Text = " >> 删除文件";
                        }

                        USER_NATION.Text = model.USER_NATION.ToString();
                        USER_COUNTRY.Text = model.USER_COUNTRY.ToString();
                        // Setting Text selects the item with that value. The province items were
                        // loaded above only when a country is stored.
                        USER_PROVINCE.Text = model.USER_PROVINCE.ToString();
                    }
                    catch (Exception err)
                    { WebPage.JsAlert(this, err.Message); }

                }
                else                    // 没找到记录
                { WebPage.JsAlert(this, "未找到指定记录！"); }

            }

        }

        #endregion

        #region 处理保存输入的数据

        /// <summary>
        /// 保存按钮设置
        /// </summary>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // Validation, the upload and the persistence all happen inside SaveData.
            SaveData();
        }

        /// <summary>
        /// 保存输入值
        /// </summary>
        void SaveData()
        {
            bool bRet = false;
            string strMsg = "";
            string strURL = Request.Url.ToString();

            // 验证输入的内容
            if (Page.IsValid)
            {
                try
                {

                    // This copy keeps the stored values, including the old photo path, while the
                    // second copy below is overwritten with the inputs. Comparing the two is what
                    // lets the old file be found and deleted.
                    Model_USER modelExt = GetModelData();

                    FileSys fileSys = new FileSys();
                    string strSavePath = WebPage.GetConfig("belreraSavePath");
                    string strWaterMarkPath = WebPage.GetConfig("belreraWaterMarkPath");
                    string strFileAllowExt = WebPage.GetConfig("belreraAllowExt");
                    // Convert.ToInt32 throws when the setting is missing or not numeric. The catch
                    // below then reports it as a save error, and nothing is written.
                    int intFileMaxSize = Convert.ToInt32(WebPage.GetConfig("belreraMaxSize"));

                    #region 逐一取得文本框中的值

                    Model_USER model = GetModelData();

                    // Empty boxes leave the loaded value untouched. When editing, a blank password
                    // keeps the stored one; when adding, the field keeps the default of a new
                    // Model_USER.
                    if (USER_NAME.Text.Length > 0)
                    { model.USER_NAME = USER_NAME.Text; }

                    if (USER_PWD.Text.Length > 0)
                    { model.USER_PWD = USER_PWD.Text; }

                    if (USER_EMAIL.Text.Length > 0)
                    { model.USER_EMAIL = USER_EMAIL.Text; }

                    // DateTime.Parse throws on text it cannot read, which ends in the catch. An
                    // empty box stores null.
                    if (USER_BIRTHDAY.Text.Length > 0)
                    { model.USER_BIRTHDAY = DateTime.Parse(USER_BIRTHDAY.Text); }
                    else
                    { model.USER_BIRTHDAY = null; }

                    // A photo is processed only when a file was chosen. Otherwise USER_PHOTO keeps
                    // the loaded path, or the default value for a new record.
                    if (USER_PHOTO.FileName.Length > 0)
                    {
                        // For a new file, the path is the configured save path plus a generated
                        // name plus the uploaded file's extension.
                        model.USER_PHOTO = strSavePath + MathExtend.NumToStrJZ("datetime", 36) + Path.GetExtension(USER_PHOTO.FileName);
                        string chgFilePath = "";
                        if (bIsEdit)
                        {
                            chgFilePath = modelExt.USER_PHOTO.ToString();
                            if (chgFilePath.Length > 0)
                            {
                                // When editing a record that already has a photo, the new path is
                                // fileSys.RemoveExtName of the old path plus the new extension. If
                                // the extensions match, the new file lands on the old path and
                                // overwrites it.
                                model.USER_PHOTO = fileSys.RemoveExtName(chgFilePath) + Path.GetExtension(USER_PHOTO.FileName);
                            }
                        }
                        // The upload is written first, with the configured allowed extensions and
                        // size limit. If it throws, the old file and the record stay as they were.
                        fileSys.UploadFile(USER_PHOTO, false, model.USER_PHOTO.ToString(), strFileAllowExt, intFileMaxSize, true);
                        // 新文件保存成功后再删除原有的文件（同名时已被覆盖）
                        if (chgFilePath.Length > 0 && !string.Equals(fileSys.GetAbsPath(chgFilePath), fileSys.GetAbsPath(model.USER_PHOTO), StringComparison.OrdinalIgnoreCase))
                        {
                            // The old file is deleted only after a successful upload and only when
                            // its absolute path differs from the new one, ignoring case. For
                            // example, an old ".jpg" replaced by a ".png" under the same base name
                            // is deleted.
                            File.Delete(fileSys.GetAbsPath(chgFilePath));
                        }
                    }

                    // FileBytes is empty when no file was posted, and in that case the stored
                    // USER_PHOTOS2 value is kept.
                    if (USER_PHOTOS2.FileBytes.Length > 0)
                    {
                        ImageExtend iMarkBmp = new ImageExtend();
                        // The watermark image from the configured path is applied at the center
                        // position with the value 0.5f. Whatever AddWaterMark returns is stored in
                        // the record.
                        model.USER_PHOTOS2 = iMarkBmp.AddWaterMark(strWaterMarkPath, (int)ENUM_ImgPosition.ipCenter, 0.5f, USER_PHOTOS2.FileBytes, USER_PHOTOS2.FileName);
                    }

                    // The placeholder item posts an empty value, which becomes null. Any other
                    // value must be a numeric id, or int.Parse throws into the catch.
                    if (USER_NATION.Text.Length > 0)
                    { model.USER_NATION = int.Parse(USER_NATION.Text); }
                    else
                    { model.USER_NATION = null; }

                    if (USER_COUNTRY.Text.Length > 0)
                    { model.USER_COUNTRY = int.Parse(USER_COUNTRY.Text); }
                    else
                    { model.USER_COUNTRY = null; }

                    if (USER_PROVINCE.Text.Length > 0)
                    { model.USER_PROVINCE = int.Parse(USER_PROVINCE.Text); }
                    else
                    { model.USER_PROVINCE = null; }

                    #endregion

                    BLL_USER bll = new BLL_USER();
                    // bIsEdit picks the operation. In edit mode the model still carries the key
                    // loaded by GetModelData, which Update relies on to find the row.
                    if (bIsEdit)        // 修改记录
                    {
                        bll.Update(model);
                    }
                    else                // 添加记录
                    {
                        bll.Add(model);
                    }

                    // Success is reported only after Add or Update returns without throwing; any
                    // exception in the try leaves bRet false.
                    strMsg = "保存数据成功";
                    bRet = true;
                }
                catch (Exception err)
                { strMsg = "保存数据时出错：" + err.Message; }

            }
            else
            {
                strMsg = "输入信息不正确";
            }

            if (bRet)               // 信息保存成功，执行显示后续操作
            {
                // After a successful save, the message is shown, then the opener window is
                // reloaded and this window closed. If that script throws, for example because
                // there is no opener, the page goes to its own URL instead.
                WebPage.JsRun(this, "ShowMsg(\"" + WebPage.FormatJsStr(strMsg) + "\");"
                    + "try{window.opener.location.reload(); window.close();}catch(e){GoUrl('" + HttpUtility.JavaScriptStringEncode(strURL) + "')}");
            }
            else                    // 信息保存错误，显示提示
            {
                // Both failed validation and exceptions end here, with an alert that carries
                // strMsg.
                WebPage.JsAlert(this, strMsg, "");
            }
        }

        #endregion

        #region 文件操作

        /// <summary>
        /// 点击删除文件,USER_PHOTO
        /// </summary>
        protected void btn_USER_PHOTO_file_del_Command(object sender, CommandEventArgs e)
        {
            // The argument is the path set in Initialize. DelFile reads the stored path again
            // whenever the argument is non-empty.
            DelFile("USER_PHOTO", e.CommandArgument.ToString());
        }

        /// <summary>
        /// 点击下载文件,USER_PHOTOS2
        /// </summary>
        protected void btn_USER_PHOTOS2_file_Click(object sender, EventArgs e)
        {
            // The download name joins the field name with both keys; for example, id 7 and name
            // "li" give "USER_PHOTOS2_7_li".
            DownLoadFile("USER_PHOTOS2_" + req_USER_ID + "_" + req_USER_NAME + "", "USER_PHOTOS2");
        }

        /// <summary>
        /// 点击删除文件,USER_PHOTOS2
        /// </summary>
        protected void btn_USER_PHOTOS2_file_del_Click(object sender, EventArgs e)
        {
            // The file name is empty because USER_PHOTOS2 lives in the record, so DelFile deletes
            // nothing on disk and only clears the field.
            DelFile("USER_PHOTOS2", "");
        }

        #endregion


        #region 触发连动设置列表

        /// <summary>
        /// 级联列表设置，USER_COUNTRY => USER_PROVINCE
        /// </summary>
        protected void USER_COUNTRY_SelectedIndexChanged(object sender, EventArgs e)
        {
            int countryId;
            // The placeholder's empty value, or any non-numeric value, leaves the province list as
            // it is.
            if (USER_COUNTRY.SelectedValue.Length > 0 && int.TryParse(USER_COUNTRY.SelectedValue, out countryId))
            {
                BLL_PROVINCE bll_PROVINCE = new BLL_PROVINCE();
                // The parsed integer goes into the filter, for example "COUNTRY_ID=3".
                DataTable dt_PROVINCE = bll_PROVINCE.GetDataTable("COUNTRY_ID=" + countryId + "");
                FillCtrlData fillData = new FillCtrlData();
                fillData.FillListControl(USER_PROVINCE, dt_PROVINCE, "PROVINCE_CN", "PROVINCE_ID", "--请选择--", ""); 
            }
        }

        #endregion


        #region 文件保存与删除

        /// <summary>
        /// 删除指定的文件
        /// </summary>
        void DelFile(string strFieldName, string strFileName)
        {
            string strMsg = "";
            string strURL = "";

            // In add mode this is the empty new model, which is not null, so the code still runs
            // and calls Update with it.
            Model_USER modelExt = GetModelData();
            if (modelExt != null)       // 找到指定记录
            {
                try
                {
                    // For USER_PHOTO, a non-empty argument is replaced by the path stored in the
                    // record, so the file deleted is the one the database currently points to.
                    if (strFieldName == "USER_PHOTO" && strFileName.Length > 0)
                    {
                        strFileName = modelExt.USER_PHOTO != null ? modelExt.USER_PHOTO.ToString() : "";
                    }

                    if (strFileName.Length > 0)
                    {
                        FileSys fileSys = new FileSys();
                        string strFilePath = fileSys.GetAbsPath(strFileName);
                        // The file is deleted before the field is cleared. If deletion throws, the
                        // record keeps its path and the error is alerted.
                        File.Delete(strFilePath);       // 删除文件
                    }

                    if (strFieldName == "USER_PHOTO") { modelExt.USER_PHOTO = null; }

                    if (strFieldName == "USER_PHOTOS2") { modelExt.USER_PHOTOS2 = null; }

                    BLL_USER bll = new BLL_USER();
                    bll.Update(modelExt);
                    strMsg = "成功删除文件";
                    // The page URL is set only on success, so the alert after a failure carries an
                    // empty URL.
                    strURL = Request.Url.ToString();
                }
                catch (Exception err)
                { strMsg = "出错提示：" + err.Message; }

                WebPage.JsAlert(this, strMsg, strURL);
            }
        }

        /// <summary>
        /// 下载指定的文件
        /// </summary>
        void DownLoadFile(string strFileName, string strFieldName)
        {
            Model_USER modExt = GetModelData();
            if (modExt != null)       // 找到指定记录
            {
                // Only the suggested download name is URL-path-encoded. The content comes from the
                // record.
                strFileName = Server.UrlPathEncode(strFileName);
                FileSys fileSys = new FileSys();

                // USER_PHOTOS2 is the only field handled; any other field name does nothing.
                if (strFieldName == "USER_PHOTOS2") { fileSys.DownloadFileInDB(strFileName, modExt.USER_PHOTOS2); }
            }
        }

        #endregion

    }
}

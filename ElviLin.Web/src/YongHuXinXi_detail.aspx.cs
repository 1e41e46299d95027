/*
 * Shows one user record read-only and lets the user download the record's USER_PHOTOS2 attachment,
 * which is stored in the database. The record is found by the USER_ID and USER_NAME query-string
 * pair. Page_Load parses both keys into fields on every request and stops with an alert if either
 * is missing. Only on the first GET does it call Initialize, which loads the record through
 * GetModelData and writes each field into its _Show label. The nation, country and province fields
 * hold keys, which separate lookups turn into display names. The download click reuses the same
 * key fields, so Page_Load must parse them before the click handler runs.
 */
using System;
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


namespace ElviLin.Web
{
    public class YongHuXinXi_detail : System.Web.UI.Page
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected Label lab_USER_ID;
        protected Label lab_USER_ID_Show;
        protected Label lab_USER_NAME;
        protected Label lab_USER_NAME_Show;
        protected Label lab_USER_PWD;
        protected Label lab_USER_PWD_Show;
        protected Label lab_USER_EMAIL;
        protected Label lab_USER_EMAIL_Show;
        protected Label lab_USER_BIRTHDAY;
        protected Label lab_USER_BIRTHDAY_Show;
        protected Label lab_USER_PHOTO;
        protected Label lab_USER_PHOTO_Show;
        protected Label lab_USER_PHOTOS2;
        protected Label lab_USER_PHOTOS2_Show;
        protected LinkButton btn_USER_PHOTOS2_file;
        protected Label lab_USER_NATION;
        protected Label lab_USER_NATION_Show;
        protected Label lab_USER_COUNTRY;
        protected Label lab_USER_COUNTRY_Show;
        protected Label lab_USER_PROVINCE;
        protected Label lab_USER_PROVINCE_Show;

        /// <summary>
        /// Composite key of the shown record. It is refilled from the query string on every
        /// request, postbacks included, because a new page object serves each request.
        /// </summary>
        private int req_USER_ID;
        private string req_USER_NAME;

        #region 页面载入初始化函数 - Page_Load()
        protected void Page_Load(object sender, EventArgs e)
        {

            this.Title = WebPage.GetConfig("belreraWebName");


            #region 获取参数
            // Both parameters must be non-empty before either is read. A USER_ID that is not
            // numeric makes int.Parse throw.
            if (!StringExtend.IsEmpty(Request.QueryString["USER_ID"])
                 && !StringExtend.IsEmpty(Request.QueryString["USER_NAME"])
                 )
            {
                req_USER_ID = int.Parse(Request.QueryString["USER_ID"]);
                req_USER_NAME = Request.QueryString["USER_NAME"];
            }

            // The check runs on the fields, not on the query string. If a parameter is missing,
            // req_USER_NAME stays null, so the page stops here with an alert and empty labels.
            if (StringExtend.IsEmpty(req_USER_ID) || StringExtend.IsEmpty(req_USER_NAME))
            {
                WebPage.JsAlert(this, "未指定合法的参数！");
                return;
            }
            #endregion 获取参数

            // Labels are filled only on the first request. On postbacks such as the download
            // click, their text comes back from view state.
            if (!this.Page.IsPostBack)
            {
                Initialize();
            }
        }
        #endregion


        #region GetModelData获取数据Model - GetModelData()
        private Model_USER GetModelData()
        {
            // Both Initialize and DownLoadFile call this, so each use reads the record again with
            // the same key pair.
            Model_USER model = new BLL_USER().GetModel(req_USER_ID, req_USER_NAME);
            return model;
        }
        #endregion

        #region 页面初始化 - Initialize()
        private void Initialize()
        {
            #region 编辑初始化
            Model_USER model = GetModelData();
            if (model != null)
            {
                try
                {
                    string strTemp = "";
                    if (model.USER_ID != null) strTemp = model.USER_ID.ToString();


                    // Every plain-text value goes through HtmlEncodeExtend before it is placed in
                    // a Label, because Label.Text is written to the page as markup.
                    lab_USER_ID_Show.Text = WebString.HtmlEncodeExtend(strTemp);

                    strTemp = ""; if (model.USER_NAME != null) strTemp = model.USER_NAME.ToString();


                    lab_USER_NAME_Show.Text = WebString.HtmlEncodeExtend(strTemp);

                    strTemp = ""; if (model.USER_PWD != null) strTemp = model.USER_PWD.ToString();


                    // Any non-empty password shows as the same six asterisks, so even its length
                    // does not reach the page.
                    lab_USER_PWD_Show.Text = strTemp.Length > 0 ? "******" : "";     // 密码不明文显示

                    strTemp = ""; if (model.USER_EMAIL != null) strTemp = model.USER_EMAIL.ToString();


                    lab_USER_EMAIL_Show.Text = WebString.HtmlEncodeExtend(strTemp);

                    strTemp = ""; if (model.USER_BIRTHDAY != null) strTemp = model.USER_BIRTHDAY.ToString();
                    // Keeps the first run of non-whitespace characters. For example, a value like
                    // '1990-05-01 0:00:00' gives '1990-05-01'.
                    strTemp = RegExp.RegMatch("([^\\s]+)", strTemp, "$1", true);

                    lab_USER_BIRTHDAY_Show.Text = WebString.HtmlEncodeExtend(strTemp);

                    strTemp = ""; if (model.USER_PHOTO != null) strTemp = model.USER_PHOTO.ToString();
                    if (strTemp.Length > 0)
                    {
                        // The stored path becomes an image tag. The path is attribute-encoded, and
                        // the label text is left unencoded so the tag renders as an image.
                        strTemp = "<img src='" + HttpUtility.HtmlEncode(strTemp) + "'>";
                    }
                    lab_USER_PHOTO_Show.Text = strTemp;

                    strTemp = "";
                    // The attachment's content is stored in the record itself, so the label stays
                    // empty. The download button is hidden when there is nothing to fetch.
                    if (StringExtend.IsEmpty(model.USER_PHOTOS2)) btn_USER_PHOTOS2_file.Visible = false;


                    lab_USER_PHOTOS2_Show.Text = strTemp;

                    strTemp = ""; if (model.USER_NATION != null) strTemp = model.USER_NATION.ToString();
                    if (strTemp.Length > 0)
                    {
                        // The record stores a nation key. The label shows the looked-up name, or
                        // the raw key when the lookup or its name is null. Country and province
                        // follow the same pattern below.
                        Model_NATION modelNATION = new BLL_NATION().GetModel(model.USER_NATION);
                        if (modelNATION != null)
                        {
                            if (modelNATION.NATION_NAME != null) strTemp = modelNATION.NATION_NAME.ToString();
                        }
                    }


                    lab_USER_NATION_Show.Text = WebString.HtmlEncodeExtend(strTemp);

                    strTemp = ""; if (model.USER_COUNTRY != null) strTemp = model.USER_COUNTRY.ToString();
                    if (strTemp.Length > 0)
                    {
                        Model_COUNTRY modelCOUNTRY = new BLL_COUNTRY().GetModel(model.USER_COUNTRY);
                        if (modelCOUNTRY != null)
                        {
                            if (modelCOUNTRY.COUNTRY_CN != null) strTemp = modelCOUNTRY.COUNTRY_CN.ToString();
                        }
                    }


                    lab_USER_COUNTRY_Show.Text = WebString.HtmlEncodeExtend(strTemp);

                    strTemp = ""; if (model.USER_PROVINCE != null) strTemp = model.USER_PROVINCE.ToString();
                    if (strTemp.Length > 0)
                    {
                        Model_PROVINCE modelPROVINCE = new BLL_PROVINCE().GetModel(model.USER_PROVINCE);
                        if (modelPROVINCE != null)
                        {
                            if (modelPROVINCE.PROVINCE_CN != null) strTemp = modelPROVINCE.PROVINCE_CN.ToString();
                        }
                    }


                    lab_USER_PROVINCE_Show.Text = WebString.HtmlEncodeExtend(strTemp);
                }
                catch (System.Exception ex)
                {
                    // Any failure while filling the labels is shown as a script alert. Labels set
                    // before the failure keep their values.
                    WebPage.JsAlert(this, ex.Message);
                }
            }
            else
            {
                WebPage.JsAlert(this, "未找到指定记录！");
            }
            #endregion 编辑初始化
        }
        #endregion



        #region 附属文件的下载
        protected void btn_USER_PHOTOS2_file_Click(object sender, EventArgs e)
        {
            // The download name joins the field name and the key. For example, USER_ID 7 and
            // USER_NAME 'bob' give 'USER_PHOTOS27_bob'.
            DownLoadFile("USER_PHOTOS2" + req_USER_ID + "_" + req_USER_NAME, "USER_PHOTOS2");
        }


        private void DownLoadFile(string strFileName, string strFieldName)
        {
            // Reloads the record so the file content comes from the current row. Nothing is sent
            // if the record no longer exists.
            Model_USER model = GetModelData();
            if (model != null)
            {
                // The name is URL-path-encoded and then passed to FileSys together with the
                // field's stored content. Only the USER_PHOTOS2 field name is handled; any other
                // name does nothing.
                strFileName = Server.UrlPathEncode(strFileName);

                FileSys fileSys = new FileSys();
                if (strFieldName == "USER_PHOTOS2") fileSys.DownloadFileInDB(strFileName, model.USER_PHOTOS2); 

            }
        }
        #endregion





    }

}

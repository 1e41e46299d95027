namespace ElviLin.Web
{
    public partial class YongHuXinXi_add
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.ValidationSummary ValidationSummary_Input;
        protected global::System.Web.UI.WebControls.Label lab_USER_NAME;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator checkEmpty__USER_NAME;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator checkLen__USER_NAME;
        protected global::System.Web.UI.WebControls.TextBox USER_NAME;
        protected global::System.Web.UI.WebControls.Label lab_USER_PWD;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator checkLen__USER_PWD;
        protected global::System.Web.UI.WebControls.TextBox USER_PWD;
        protected global::System.Web.UI.WebControls.Label lab_USER_EMAIL;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator checkLen__USER_EMAIL;
        protected global::System.Web.UI.WebControls.TextBox USER_EMAIL;
        protected global::System.Web.UI.WebControls.Label lab_USER_BIRTHDAY;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator checkLen__USER_BIRTHDAY;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator checkMatch__USER_BIRTHDAY;
        protected global::System.Web.UI.WebControls.TextBox USER_BIRTHDAY;
        protected global::System.Web.UI.WebControls.Label lab_USER_PHOTO;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator checkLen__USER_PHOTO;
        protected global::System.Web.UI.WebControls.FileUpload USER_PHOTO;
        protected global::System.Web.UI.WebControls.Label lab_USER_PHOTO_file;
        protected global::System.Web.UI.WebControls.LinkButton btn_USER_PHOTO_file_del;
        protected global::System.Web.UI.WebControls.Label lab_USER_PHOTOS2;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator checkLen__USER_PHOTOS2;
        protected global::System.Web.UI.WebControls.FileUpload USER_PHOTOS2;
        protected global::System.Web.UI.WebControls.LinkButton btn_USER_PHOTOS2_file;
        protected global::System.Web.UI.WebControls.LinkButton btn_USER_PHOTOS2_file_del;
        protected global::System.Web.UI.WebControls.Label lab_USER_NATION;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator checkEmpty__USER_NATION;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator checkLen__USER_NATION;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator checkMatch__USER_NATION;
        protected global::System.Web.UI.WebControls.DropDownList USER_NATION;
        protected global::System.Web.UI.WebControls.Label lab_USER_COUNTRY;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator checkLen__USER_COUNTRY;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator checkMatch__USER_COUNTRY;
        protected global::System.Web.UI.WebControls.DropDownList USER_COUNTRY;
        protected global::System.Web.UI.WebControls.Label lab_USER_PROVINCE;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator checkLen__USER_PROVINCE;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator checkMatch__USER_PROVINCE;
        protected global::System.Web.UI.WebControls.DropDownList USER_PROVINCE;
        protected global::System.Web.UI.WebControls.Button btnSubmit;
    }
}

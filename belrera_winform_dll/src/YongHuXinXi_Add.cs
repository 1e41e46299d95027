/*
 * Shows a form that adds a user record or, when built with a user ID and name, edits the matching
 * one. Both constructors run Initialize, which builds the controls, loads the company list and, in
 * edit mode, reads the record through GetRecordData to fill the fields. Each input has a Validated
 * handler that calls its CheckInputData_ method to set or clear an ErrorProvider mark on the
 * field's label. Submitting runs all checks through CheckInputData. SaveData then uploads any
 * newly chosen photo, inserts or updates the USER row, refreshes the owning search form and
 * closes.
 */
namespace belrera_winform_dll
{
    using System;
    using System.ComponentModel;
    using System.Data.OleDb;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using System.Xml.XPath;
    using BelreraSystem.Common;
    using BelreraSystem.DBManager;

    /// <summary>
    /// The mode is fixed at construction and never switches afterwards; the edit constructor's
    /// arguments become the key for both the initial read and the final update.
    /// </summary>
    public class YongHuXinXi_Add : Form
    {
        /// <summary>
        /// False for the parameterless constructor; the two-argument constructor sets it true
        /// before calling Initialize, which branches on it, as do GetRecordData and SaveData.
        /// </summary>
        private bool bIsEdit = false;
        private IContainer components = null;
        private Panel panel_Main;
        private Button btn_Submit;
        private ErrorProvider errorProvider;
        private ToolTip toolTip;
        private Label label_USER_NAME;
        private TextBox USER_NAME;
        private Label label_USER_PWD;
        private TextBox USER_PWD;
        private Label label_USER_PWD_again;
        private TextBox USER_PWD_again;
        private Label label_USER_BIRTHDAY;
        private DateTimePicker USER_BIRTHDAY;
        private Label label_USER_PHOTO;
        private TextBox USER_PHOTO;
        private Button btn_SelectFile_USER_PHOTO;
        private Label label_USER_COMPANY;
        private ComboBox USER_COMPANY;
        private Label label_USER_DEPT;
        private ComboBox USER_DEPT;
        private Label label_USER_INFO;
        private TextBox USER_INFO;
        private OpenFileDialog openFileDialog;
        /// <summary>
        /// Edit-mode key, stored after DBString.ConvertInSql; SaveData later converts it with
        /// Convert.ToInt64, so a non-numeric ID makes the update throw and shows a save error.
        /// </summary>
        private string strReq_USER_ID = "";
        /// <summary>
        /// Kept as passed in: it is bound as a parameter when reading, but passed through
        /// DBString.ConvertInSql when placed in the update condition.
        /// </summary>
        private string strReq_USER_NAME = "";

        public YongHuXinXi_Add()
        {
            this.Initialize();
        }

        public YongHuXinXi_Add(string strUSER_ID, string strUSER_NAME)
        {
            // Set first so that Initialize, called below, takes the edit branch.
            this.bIsEdit = true;
            this.strReq_USER_ID = DBString.ConvertInSql(strUSER_ID);
            this.strReq_USER_NAME = strUSER_NAME;
            this.Initialize();
        }

        private SortedItem GetRecordData(Access dbManager)
        {
            // Add mode returns this empty item, so callers see Count 0 and no keys.
            SortedItem item = new SortedItem();
            if (this.bIsEdit)
            {
                // Both values are bound as OleDb parameters, which OleDb matches by position, so
                // their order in the array must follow the placeholders in the SQL.
                string strSql = "select * from [USER] where [USER_ID] = @USER_ID and [USER_NAME] = @USER_NAME";
                OleDbParameter[] parameters = new OleDbParameter[] { new OleDbParameter("@USER_ID", this.strReq_USER_ID), new OleDbParameter("@USER_NAME", this.strReq_USER_NAME) };
                item = dbManager.Read(strSql, parameters);
            }
            return item;
        }

        private void Initialize()
        {
            // The controls must exist before any of the steps below touch them.
            this.InitializeComponent();
            this.Text = this.Text + " - " + WebPage.GetConfig("belreraAppName");
            // Starts the picker at the current time in its custom format, yyyy-MM-dd HH:mm:ss,
            // which is 19 characters.
            this.USER_BIRTHDAY.Text = DateTime.Now.ToString(this.USER_BIRTHDAY.CustomFormat);
            using (Access access = new Access())
            {
                string strSql = "select [COMPANY_NAME], [COMPANY_ID] from [COMPANY]";
                // The last two arguments give a placeholder caption and an empty value.
                // USER_COMPANY_SelectedIndexChanged skips that empty value, and
                // CheckInputData_USER_COMPANY rejects it.
                access.FillListControl(this.USER_COMPANY, strSql, "COMPANY_NAME", "COMPANY_ID", "--请选择--", "");
                if (this.bIsEdit)
                {
                    this.btn_Submit.Text = "修改";
                    this.USER_NAME.ReadOnly = true;
                    // Read after the company list is filled so that the SelectedValue assignment
                    // below can match an existing item.
                    SortedItem recordData = this.GetRecordData(access);
                    if (recordData.Count <= 0)
                    {
                        MessageBox.Show("未找到指定记录！", "出错提示：");
                        // Leaves the form open with empty fields, but with USER_NAME read-only and
                        // the button relabelled.
                        return;
                    }
                    try
                    {
                        // Departments are loaded for the stored company before
                        // USER_DEPT.SelectedValue is assigned, so the stored department can be
                        // found in the list.
                        if (recordData.ContainsKey("USER_COMPANY") && (recordData["USER_COMPANY"].ToString().Length > 0))
                        {
                            string strWhere = " Where [COMPANY_ID]=" + recordData["USER_COMPANY"].ToString() + "";
                            strSql = "select [DEPARTMENT_NAME], [DEPARTMENT_ID] from [DEPARTMENT] " + strWhere;
                            access.FillListControl(this.USER_DEPT, strSql, "DEPARTMENT_NAME", "DEPARTMENT_ID", "--请选择--", "");
                        }
                        this.USER_NAME.Text = recordData["USER_NAME"].ToString();
                        // Both password boxes get the stored value, so the match check passes
                        // unless the user changes one of them.
                        this.USER_PWD.Text = recordData["USER_PWD"].ToString();
                        this.USER_PWD_again.Text = recordData["USER_PWD"].ToString();
                        if (recordData["USER_BIRTHDAY"].ToString().Length > 0)
                        {
                            this.USER_BIRTHDAY.Text = recordData["USER_BIRTHDAY"].FormatDateTime("yyyy-MM-dd HH:mm:ss");
                        }
                        this.USER_PHOTO.Text = recordData["USER_PHOTO"].ToString();
                        // Changing the company selection can raise SelectedIndexChanged, which
                        // refills USER_DEPT, so the department is assigned only after this line.
                        this.USER_COMPANY.SelectedValue = recordData["USER_COMPANY"];
                        this.USER_DEPT.SelectedValue = recordData["USER_DEPT"];
                        this.USER_INFO.Text = recordData["USER_INFO"].ToString();
                    }
                    catch (Exception exception)
                    {
                        // A missing column or a failing conversion stops filling at that field;
                        // earlier fields keep their values.
                        MessageBox.Show(exception.Message, "出错提示：");
                    }
                }
            }
        }

        private void btn_Submit_Click(object sender, EventArgs e)
        {
            this.SaveData();
        }

        /// <summary>
        /// Validated fires after focus leaves the box, so marks appear as the user moves between
        /// fields; this handler and the others below ignore the returned bool and only the label
        /// mark changes.
        /// </summary>
        private void USER_NAME_Validated(object sender, EventArgs e)
        {
            this.CheckInputData_USER_NAME();
        }

        private bool CheckInputData_USER_NAME()
        {
            bool bRet = true;
            // Each check first clears the old mark with an empty message, so a valid value ends
            // with no error icon.
            this.errorProvider.SetError(this.label_USER_NAME, "");
            string text = this.USER_NAME.Text;
            if (text.Length == 0)
            {
                this.errorProvider.SetError(this.label_USER_NAME, "不允许为空值");
                bRet = false;
            }
            // Accepts 1 to 200 characters, matching the box's MaxLength. An empty name fails both
            // tests, and this second SetError replaces the first message.
            if ((text.Length < 1) || (text.Length > 200))
            {
                this.errorProvider.SetError(this.label_USER_NAME, "所输入 [姓名]");
                bRet = false;
            }
            return bRet;
        }

        private void USER_PWD_Validated(object sender, EventArgs e)
        {
            this.CheckInputData_USER_PWD();

        }

        private bool CheckInputData_USER_PWD()
        {
            bool bRet = true;
            this.errorProvider.SetError(this.label_USER_PWD, "");
            string text = this.USER_PWD.Text;
            // Allows any length up to 50, including an empty password.
            if ((text.Length < 0) || (text.Length > 50))
            {
                this.errorProvider.SetError(this.label_USER_PWD, "所输入 [密码]");
                bRet = false;
            }
            return bRet;
        }

        private void USER_PWD_again_Validated(object sender, EventArgs e)
        {
            this.CheckInputData_again_USER_PWD();
        }
        //确认密码输入
        private bool CheckInputData_again_USER_PWD()
        {
            bool bRet = true;
            this.errorProvider.SetError(this.label_USER_PWD_again, "");
            string text = this.USER_PWD_again.Text;
            // Compares with USER_PWD.Text exactly and case-sensitively, so abc against ABC fails.
            if ((text.Length < 0) || (text.Length > 50) || (text != this.USER_PWD.Text))
            {
                this.errorProvider.SetError(this.label_USER_PWD_again, "再次输入 [密码");
                bRet = false;
            }
            return bRet;
        }

        private void USER_BIRTHDAY_Validated(object sender, EventArgs e)
        {
            this.CheckInputData_USER_BIRTHDAY();
        }

        private bool CheckInputData_USER_BIRTHDAY()
        {
            bool bRet = true;
            this.errorProvider.SetError(this.label_USER_BIRTHDAY, "");
            string text = this.USER_BIRTHDAY.Text;
            // The picker text in its custom format is 19 characters, within the 23 limit.
            if ((text.Length < 0) || (text.Length > 23))
            {
                this.errorProvider.SetError(this.label_USER_BIRTHDAY, "所输入 [生日]");
                bRet = false;
            }
            // Both tests run, and either one sets the same message; bRet ends false if either
            // fails.
            if (!RegExp.RegCheck(@"^(\d{4}[\-]?\d{1,2}[\-]?\d{1,2})|(\d{1,2}[:]?\d{1,2}[:]?\d{1,2})$", text))
            {
                this.errorProvider.SetError(this.label_USER_BIRTHDAY, "所输入 [生日]");
                bRet = false;
            }
            return bRet;
        }

        private void USER_PHOTO_Validated(object sender, EventArgs e)
        {
            this.CheckInputData_USER_PHOTO();
        }

        private bool CheckInputData_USER_PHOTO()
        {
            bool bRet = true;
            this.errorProvider.SetError(this.label_USER_PHOTO, "");
            string text = this.USER_PHOTO.Text;
            // Only the length is checked; whether the path names a usable file is left to the
            // upload in SaveData.
            if ((text.Length < 0) || (text.Length > 65535))
            {
                this.errorProvider.SetError(this.label_USER_PHOTO, "所输入 [相片]");
                bRet = false;
            }
            return bRet;
        }

        private void USER_COMPANY_Validated(object sender, EventArgs e)
        {
            this.CheckInputData_USER_COMPANY();
        }

        private bool CheckInputData_USER_COMPANY()
        {
            bool bRet = true;
            this.errorProvider.SetError(this.label_USER_COMPANY, "");
            // A null SelectedValue is treated as an empty string.
            string text = "";
            if (USER_COMPANY.SelectedValue != null)
            {
                text = USER_COMPANY.SelectedValue.ToString();
            }
            if ((text.Length < 0) || (text.Length > 10))
            {
                this.errorProvider.SetError(this.label_USER_COMPANY, "所输入 [公司]");
                bRet = false;
            }
            // The pattern needs at least one digit, so the empty-valued placeholder item fails
            // here, which makes a company choice required.
            if (!RegExp.RegCheck(@"^[\d]+$", text))
            {
                this.errorProvider.SetError(this.label_USER_COMPANY, "所输入 [公司]");
                bRet = false;
            }
            return bRet;
        }

        private void USER_DEPT_Validated(object sender, EventArgs e)
        {
            this.CheckInputData_USER_DEPT();
        }

        private bool CheckInputData_USER_DEPT()
        {
            bool bRet = true;
            this.errorProvider.SetError(this.label_USER_DEPT, "");
            string text = "";
            if( USER_DEPT.SelectedValue != null)
            {
                text = USER_DEPT.SelectedValue.ToString();
            }
            
            if ((text.Length < 0) || (text.Length > 10))
            {
                this.errorProvider.SetError(this.label_USER_DEPT, "所输入 [部门]");
                bRet = false;
            }
            // As with the company, an empty or placeholder department fails, so a department must
            // be chosen.
            if (!RegExp.RegCheck(@"^[\d]+$", text))
            {
                this.errorProvider.SetError(this.label_USER_DEPT, "所输入 [部门]");
                bRet = false;
            }
            return bRet;
        }

        private void USER_INFO_Validated(object sender, EventArgs e)
        {
            this.CheckInputData_USER_INFO();
        }

        private bool CheckInputData_USER_INFO()
        {
            bool bRet = true;
            this.errorProvider.SetError(this.label_USER_INFO, "");
            string text = this.USER_INFO.Text;
            // Limited to 65535 characters, the box's MaxLength; an empty value passes.
            if ((text.Length < 0) || (text.Length > 65535))
            {
                this.errorProvider.SetError(this.label_USER_INFO, "所输入 [用户信");
                bRet = false;
            }
            return bRet;
        }

        private bool CheckInputData()
        {
            // The && operator stops at the first failing check, so later fields are not rechecked
            // or re-marked in that run, and a stale mark from an earlier Validated event can
            // remain on them.
            return this.CheckInputData_USER_NAME() && this.CheckInputData_USER_PWD() && this.CheckInputData_again_USER_PWD() && this.CheckInputData_USER_BIRTHDAY() && this.CheckInputData_USER_PHOTO() && this.CheckInputData_USER_COMPANY() && this.CheckInputData_USER_DEPT() && this.CheckInputData_USER_INFO();
        }

        private void SaveData()
        {
            bool bRet = false;
            string strMsg = "";
            if (this.CheckInputData())
            {
                using (Access access = new Access())
                {
                    try
                    {
                        // In edit mode this reads the stored row again to learn the old photo
                        // path; in add mode the item is empty and is not used.
                        SortedItem recordData = this.GetRecordData(access);
                        FileSys fileSys = new FileSys();
                        string strSavePath = WebPage.GetConfig("belreraSavePath");
                        string watermark = WebPage.GetConfig("belreraWaterMarkPath");
                        string allowExt = WebPage.GetConfig("belreraAllowExt");
                        // Convert.ToInt32 throws on a non-numeric setting, and the catch below
                        // turns that into a save error.
                        int maxSize = Convert.ToInt32(WebPage.GetConfig("belreraMaxSize"));

                        SortedItem item = new SortedItem();
                        item["USER_NAME"] = this.USER_NAME.Text;
                        item["USER_PWD"] = this.USER_PWD.Text;
                        item["USER_BIRTHDAY"] = this.USER_BIRTHDAY.Text;
                        // An upload runs only when the value contains :\ past its first character,
                        // such as C:\pics\a.jpg from the file dialog, where IndexOf gives 1.
                        // Otherwise item gets no USER_PHOTO entry.
                        if ((this.USER_PHOTO.Text.Length > 0) && (this.USER_PHOTO.Text.IndexOf(@":\") > 0))
                        {
                            // Path.GetExtension keeps the dot, so the new name ends with, for
                            // example, .jpg.
                            item["USER_PHOTO"] = strSavePath + MathExtend.NumToStrJZ("datetime", 36) + Path.GetExtension(this.USER_PHOTO.Text);
                            string path = "";
                            if (this.bIsEdit)
                            {
                                path = recordData["USER_PHOTO"].ToString();
                                if (path.Length > 0)
                                {
                                    // Reuses the old stored name with the new extension, so a
                                    // photo with the same extension overwrites the old file in
                                    // place.
                                    item["USER_PHOTO"] = fileSys.RemoveExtName(path) + Path.GetExtension(this.USER_PHOTO.Text);
                                }
                            }
                            // Passes the configured extension list, size limit and watermark path,
                            // with the watermark at ipCenter. If this throws, the catch reports
                            // the error and the old file is not deleted.
                            fileSys.UploadFile(this.USER_PHOTO.Text, false, item["USER_PHOTO"].ToString(), allowExt, maxSize, true, true, watermark, (int)ENUM_ImgPosition.ipCenter);
                            // 新文件保存成功后再删除原有的文件（同名时已被覆盖）
                            if (path.Length > 0 && !string.Equals(fileSys.GetAbsPath(path), fileSys.GetAbsPath(item["USER_PHOTO"].ToString()), StringComparison.OrdinalIgnoreCase))
                            {
                                // Reached only when the absolute paths differ ignoring case. Old
                                // x.png and new x.jpg delete x.png, while x.JPG and x.jpg count as
                                // one file.
                                File.Delete(fileSys.GetAbsPath(path));
                            }
                        }
                        // SelectedValue is stored as the object from the list, not as text.
                        item["USER_COMPANY"] = this.USER_COMPANY.SelectedValue;
                        item["USER_DEPT"] = this.USER_DEPT.SelectedValue;
                        item["USER_INFO"] = this.USER_INFO.Text;
                        if (this.bIsEdit)
                        {
                            // The ID is converted to a 64-bit number, and the name is passed
                            // through DBString.ConvertInSql before both go into the condition. A
                            // non-numeric ID throws FormatException, which the catch reports.
                            access.Update(item, "USER", "[USER_ID] = " + Convert.ToInt64(this.strReq_USER_ID) + @" and [USER_NAME] = '" + DBString.ConvertInSql(this.strReq_USER_NAME) + @"'");
                        }
                        else
                        {
                            // Insert runs with whatever keys item holds, so a new user without a
                            // chosen photo has no USER_PHOTO entry.
                            access.Insert(item, "USER");
                        }
                        strMsg = "保存数据成功";
                        bRet = true;
                    }
                    catch (Exception exception)
                    {
                        strMsg = "保存数据时出错：" + exception.Message;
                    }

                }
            }
            else
            {
                strMsg = "输入信息不正确";
            }
            // Every path above sets strMsg, so the box appears on success too.
            if (strMsg.Length > 0)
            {
                MessageBox.Show(strMsg, "出错提示：");
            }
            // The form must be opened with a YongHuXinXi_Search as Owner. The cast and FillGrid
            // run outside the try, so a missing or different owner throws here after the data is
            // already saved.
            if (bRet)
            {
                ((YongHuXinXi_Search)this.Owner).FillGrid();
                this.Close();
            }
        }

        private void btn_SelectFile_USER_PHOTO_Click(object sender, EventArgs e)
        {
            if (this.openFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                // The chosen full path is what SaveData recognises as a new local file through its
                // :\ test.
                this.USER_PHOTO.Text = this.openFileDialog.FileName;
            }
        }

        private void USER_COMPANY_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The placeholder's empty value skips the reload and leaves the current department
            // list; any other value refills USER_DEPT with that company's departments.
            if (USER_COMPANY.SelectedValue.ToString().Length > 0)
            {
                using (Access access = new Access())
                {
                    string strWhere = " Where [COMPANY_ID]=" + USER_COMPANY.SelectedValue + "";
                    string strSql = "select [DEPARTMENT_NAME], [DEPARTMENT_ID] from [DEPARTMENT] " + strWhere;
                    access.FillListControl(this.USER_DEPT, strSql, "DEPARTMENT_NAME", "DEPARTMENT_ID", "--请选择--", "");
                }
            }
            
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                // components owns errorProvider and toolTip, which InitializeComponent created
                // with it.
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }



        /// <summary>
        /// Wires a Validated handler to each input, makes both combo boxes DropDownList so only
        /// listed items can be picked, and sets MaxLength values that match the checks above, such
        /// as 200 for the name and 50 for both passwords.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel_Main = new System.Windows.Forms.Panel();
            this.btn_Submit = new System.Windows.Forms.Button();
            this.components = new System.ComponentModel.Container();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.label_USER_NAME = new System.Windows.Forms.Label();
            this.USER_NAME = new System.Windows.Forms.TextBox();
            this.label_USER_PWD = new System.Windows.Forms.Label();
            this.USER_PWD = new System.Windows.Forms.TextBox();
            this.label_USER_PWD_again = new System.Windows.Forms.Label();
            this.USER_PWD_again = new System.Windows.Forms.TextBox();
            this.label_USER_BIRTHDAY = new System.Windows.Forms.Label();
            this.USER_BIRTHDAY = new System.Windows.Forms.DateTimePicker();
            this.label_USER_PHOTO = new System.Windows.Forms.Label();
            this.USER_PHOTO = new System.Windows.Forms.TextBox();
            this.btn_SelectFile_USER_PHOTO = new System.Windows.Forms.Button();
            this.label_USER_COMPANY = new System.Windows.Forms.Label();
            this.USER_COMPANY = new System.Windows.Forms.ComboBox();
            this.label_USER_DEPT = new System.Windows.Forms.Label();
            this.USER_DEPT = new System.Windows.Forms.ComboBox();
            this.label_USER_INFO = new System.Windows.Forms.Label();
            this.USER_INFO = new System.Windows.Forms.TextBox();
            this.panel_Main.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // panel_Main
            // 
            this.panel_Main.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panel_Main.AutoScroll = true;
            this.panel_Main.Controls.Add(this.label_USER_NAME);
            this.panel_Main.Controls.Add(this.USER_NAME);
            this.panel_Main.Controls.Add(this.label_USER_PWD);
            this.panel_Main.Controls.Add(this.USER_PWD);
            this.panel_Main.Controls.Add(this.label_USER_PWD_again);
            this.panel_Main.Controls.Add(this.USER_PWD_again);
            this.panel_Main.Controls.Add(this.label_USER_BIRTHDAY);
            this.panel_Main.Controls.Add(this.USER_BIRTHDAY);
            this.panel_Main.Controls.Add(this.label_USER_PHOTO);
            this.panel_Main.Controls.Add(this.USER_PHOTO);
            this.panel_Main.Controls.Add(this.btn_SelectFile_USER_PHOTO);
            this.panel_Main.Controls.Add(this.label_USER_COMPANY);
            this.panel_Main.Controls.Add(this.USER_COMPANY);
            this.panel_Main.Controls.Add(this.label_USER_DEPT);
            this.panel_Main.Controls.Add(this.USER_DEPT);
            this.panel_Main.Controls.Add(this.label_USER_INFO);
            this.panel_Main.Controls.Add(this.USER_INFO);
            this.panel_Main.Controls.Add(this.btn_Submit);
            this.panel_Main.Location = new System.Drawing.Point(12, 12);
            this.panel_Main.Name = "panel_Main";
            this.panel_Main.Size = new System.Drawing.Size(648, 216);
            this.panel_Main.TabIndex = 0;
            // 
            // label_USER_NAME
            // 
            this.label_USER_NAME.AutoSize = true;
            this.label_USER_NAME.Location = new System.Drawing.Point(3, 9);
            this.label_USER_NAME.Name = "label_USER_NAME";
            this.label_USER_NAME.Size = new System.Drawing.Size(41, 12);
            this.label_USER_NAME.TabIndex = 0;
            this.label_USER_NAME.Text = "姓名";
            // 
            // USER_NAME
            // 
            this.USER_NAME.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.USER_NAME.Location = new System.Drawing.Point(80, 4);
            this.USER_NAME.Name = "USER_NAME";
            this.USER_NAME.Size = new System.Drawing.Size(565, 21);
            this.USER_NAME.TabIndex = 1;
            this.USER_NAME.Validated += new System.EventHandler(this.USER_NAME_Validated);

            this.USER_NAME.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.USER_NAME.MaxLength = 200;
            // 
            // label_USER_PWD
            // 
            this.label_USER_PWD.AutoSize = true;
            this.label_USER_PWD.Location = new System.Drawing.Point(3, 36);
            this.label_USER_PWD.Name = "label_USER_PWD";
            this.label_USER_PWD.Size = new System.Drawing.Size(41, 12);
            this.label_USER_PWD.TabIndex = 0;
            this.label_USER_PWD.Text = "密码";
            //密码
            this.label_USER_PWD_again.AutoSize = true;
            this.label_USER_PWD_again.Location = new System.Drawing.Point(3, 46);
            this.label_USER_PWD_again.Name = "label_USER_PWD_again";
            this.label_USER_PWD_again.Size = new System.Drawing.Size(41, 12);
            this.label_USER_PWD_again.TabIndex = 0;
            this.label_USER_PWD_again.Text = "再次输入：密码";
            //密码
            // USER_PWD_again
            // 
            this.USER_PWD_again.Size = new System.Drawing.Size(565, 21);
            this.USER_PWD_again.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.USER_PWD_again.Location = new System.Drawing.Point(80, 41);
            this.USER_PWD_again.Name = "USER_PWD";
            this.USER_PWD_again.TabIndex = 2;
            this.USER_PWD_again.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.USER_PWD_again.MaxLength = 50;
            this.USER_PWD_again.PasswordChar = '*';//密码
            this.USER_PWD_again.Validated += new System.EventHandler(this.USER_PWD_again_Validated);
            
            // USER_PWD
            // 
            this.USER_PWD.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.USER_PWD.Location = new System.Drawing.Point(80, 31);
            this.USER_PWD.Name = "USER_PWD";
            this.USER_PWD.Size = new System.Drawing.Size(565, 21);
            this.USER_PWD.TabIndex = 2;
            this.USER_PWD.Validated += new System.EventHandler(this.USER_PWD_Validated);

            this.USER_PWD.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.USER_PWD.MaxLength = 50;
            this.USER_PWD.PasswordChar = '*';//密码
            // 
            // label_USER_BIRTHDAY
            // 
            this.label_USER_BIRTHDAY.AutoSize = true;
            this.label_USER_BIRTHDAY.Location = new System.Drawing.Point(3, 63);
            this.label_USER_BIRTHDAY.Name = "label_USER_BIRTHDAY";
            this.label_USER_BIRTHDAY.Size = new System.Drawing.Size(41, 12);
            this.label_USER_BIRTHDAY.TabIndex = 0;
            this.label_USER_BIRTHDAY.Text = "生日";
            // 
            // USER_BIRTHDAY
            // 
            this.USER_BIRTHDAY.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.USER_BIRTHDAY.Location = new System.Drawing.Point(80, 58);
            this.USER_BIRTHDAY.Name = "USER_BIRTHDAY";
            this.USER_BIRTHDAY.Size = new System.Drawing.Size(565, 21);
            this.USER_BIRTHDAY.TabIndex = 3;
            this.USER_BIRTHDAY.Validated += new System.EventHandler(this.USER_BIRTHDAY_Validated);
            this.USER_BIRTHDAY.CustomFormat = "yyyy-MM-dd HH:mm:ss";
            this.USER_BIRTHDAY.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            // 
            // label_USER_PHOTO
            // 
            this.label_USER_PHOTO.AutoSize = true;
            this.label_USER_PHOTO.Location = new System.Drawing.Point(3, 90);
            this.label_USER_PHOTO.Name = "label_USER_PHOTO";
            this.label_USER_PHOTO.Size = new System.Drawing.Size(41, 12);
            this.label_USER_PHOTO.TabIndex = 0;
            this.label_USER_PHOTO.Text = "相片";
            // 
            // USER_PHOTO
            // 
            this.USER_PHOTO.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.USER_PHOTO.Location = new System.Drawing.Point(80, 85);
            this.USER_PHOTO.Name = "USER_PHOTO";
            this.USER_PHOTO.Size = new System.Drawing.Size(524, 21);
            this.USER_PHOTO.TabIndex = 4;
            this.USER_PHOTO.Validated += new System.EventHandler(this.USER_PHOTO_Validated);

            this.USER_PHOTO.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.USER_PHOTO.MaxLength = 65535;

            // 
            // btn_SelectFile_USER_PHOTO
            // 
            this.btn_SelectFile_USER_PHOTO.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_SelectFile_USER_PHOTO.Location = new System.Drawing.Point(610, 85);
            this.btn_SelectFile_USER_PHOTO.Name = "btn_SelectFile_USER_PHOTO";
            this.btn_SelectFile_USER_PHOTO.Size = new System.Drawing.Size(35, 23);
            this.btn_SelectFile_USER_PHOTO.TabIndex = 4;
            this.btn_SelectFile_USER_PHOTO.Text = "…";
            this.btn_SelectFile_USER_PHOTO.Click += new System.EventHandler(this.btn_SelectFile_USER_PHOTO_Click);
           // 
            // label_USER_COMPANY
            // 
            this.label_USER_COMPANY.AutoSize = true;
            this.label_USER_COMPANY.Location = new System.Drawing.Point(3, 117);
            this.label_USER_COMPANY.Name = "label_USER_COMPANY";
            this.label_USER_COMPANY.Size = new System.Drawing.Size(41, 12);
            this.label_USER_COMPANY.TabIndex = 0;
            this.label_USER_COMPANY.Text = "公司";
            // 
            // USER_COMPANY
            // 
            this.USER_COMPANY.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.USER_COMPANY.Location = new System.Drawing.Point(80, 112);
            this.USER_COMPANY.Name = "USER_COMPANY";
            this.USER_COMPANY.Size = new System.Drawing.Size(565, 21);
            this.USER_COMPANY.TabIndex = 5;
            this.USER_COMPANY.Validated += new System.EventHandler(this.USER_COMPANY_Validated);
            this.USER_COMPANY.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.USER_COMPANY.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.USER_COMPANY.FormattingEnabled = true;
            this.USER_COMPANY.SelectedIndexChanged += new System.EventHandler(this.USER_COMPANY_SelectedIndexChanged);
            // 
            // label_USER_DEPT
            // 
            this.label_USER_DEPT.AutoSize = true;
            this.label_USER_DEPT.Location = new System.Drawing.Point(3, 144);
            this.label_USER_DEPT.Name = "label_USER_DEPT";
            this.label_USER_DEPT.Size = new System.Drawing.Size(41, 12);
            this.label_USER_DEPT.TabIndex = 0;
            this.label_USER_DEPT.Text = "部门";
            // 
            // USER_DEPT
            // 
            this.USER_DEPT.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.USER_DEPT.Location = new System.Drawing.Point(80, 139);
            this.USER_DEPT.Name = "USER_DEPT";
            this.USER_DEPT.Size = new System.Drawing.Size(565, 21);
            this.USER_DEPT.TabIndex = 6;
            this.USER_DEPT.Validated += new System.EventHandler(this.USER_DEPT_Validated);
            this.USER_DEPT.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.USER_DEPT.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.USER_DEPT.FormattingEnabled = true;
            // 

            this.label_USER_INFO.AutoSize = true;
            this.label_USER_INFO.Location = new System.Drawing.Point(3, 171);
            this.label_USER_INFO.Name = "label_USER_INFO";
            this.label_USER_INFO.Size = new System.Drawing.Size(41, 12);
            this.label_USER_INFO.TabIndex = 0;
            this.label_USER_INFO.Text = "用户信息";
            // 
            // USER_INFO
            // 
            this.USER_INFO.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.USER_INFO.Location = new System.Drawing.Point(80, 166);
            this.USER_INFO.Name = "USER_INFO";
            this.USER_INFO.Size = new System.Drawing.Size(565, 21);
            this.USER_INFO.TabIndex = 7;
            this.USER_INFO.Validated += new System.EventHandler(this.USER_INFO_Validated);
            this.USER_INFO.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.USER_INFO.MaxLength = 65535;
            this.USER_INFO.Multiline = true;
            // 
            // btn_Submit
            // 
            this.btn_Submit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Submit.Location = new System.Drawing.Point(570, 193);
            this.btn_Submit.Name = "btn_Submit";
            this.btn_Submit.Size = new System.Drawing.Size(75, 23);
            this.btn_Submit.TabIndex = 0;
            this.btn_Submit.Text = "保存";
            this.btn_Submit.Click += new System.EventHandler(this.btn_Submit_Click);
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // YongHuXinXi_Add
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(672, 240);
            this.Name = "YongHuXinXi_Add";
            this.Text = "用户信息";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Controls.Add(this.panel_Main);
            this.panel_Main.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
        }
    }
}

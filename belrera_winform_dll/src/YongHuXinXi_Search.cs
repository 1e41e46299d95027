/*
 * Shows every row of the USER table, highest USER_ID first, in a read-only grid that selects whole
 * rows, and opens YongHuXinXi_Add from two buttons: empty for a new user, or given the selected
 * row's USER_ID and USER_NAME. The constructor appends the configured belreraAppName to the title
 * and loads the grid once; FillGrid reloads it on demand.
 */
namespace belrera_winform_dll
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using BelreraSystem.Common;
    using BelreraSystem.DBManager;

    public class YongHuXinXi_Search : Form
    {
        private IContainer components = null;
        private DataGridView dataGridView;
        private Button btn_Add;
        private Button btn_Edit;

        public YongHuXinXi_Search()
        {
            this.InitializeComponent();
            this.Text = this.Text + " - " + WebPage.GetConfig("belreraAppName");
            this.FillGrid();
        }

        /// <summary>
        /// 填充列表
        /// </summary>
        public void FillGrid()
        {
            using (Access access = new Access())
            {
                this.dataGridView.DataSource = access.GetDataTable("select * from [USER] order by [USER_ID] desc");
            }
        }

        private void btn_Add_Click(object sender, EventArgs e)
        {
            new YongHuXinXi_Add().Show(this);
        }

        private void btn_Edit_Click(object sender, EventArgs e)
        {
            if (this.dataGridView.CurrentRow == null)
            {
                return;
            }
            DataGridViewRow dgvr = this.dataGridView.CurrentRow;
            // The cells are found by name because the grid generates its columns from the
            // DataTable's columns; a DBNull value turns into an empty string through ToString.
            new YongHuXinXi_Add(dgvr.Cells["USER_ID"].Value.ToString(), dgvr.Cells["USER_NAME"].Value.ToString()).Show(this);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.dataGridView = new System.Windows.Forms.DataGridView();
            this.btn_Add = new System.Windows.Forms.Button();
            this.btn_Edit = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridView
            // 
            this.dataGridView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridView.AllowUserToAddRows = false;
            this.dataGridView.ReadOnly = true;
            this.dataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView.Location = new System.Drawing.Point(12, 41);
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.Size = new System.Drawing.Size(648, 340);
            this.dataGridView.TabIndex = 2;
            // 
            // btn_Add
            // 
            this.btn_Add.Location = new System.Drawing.Point(12, 12);
            this.btn_Add.Name = "btn_Add";
            this.btn_Add.Size = new System.Drawing.Size(75, 23);
            this.btn_Add.TabIndex = 0;
            this.btn_Add.Text = "新增";
            this.btn_Add.Click += new System.EventHandler(this.btn_Add_Click);
            // 
            // btn_Edit
            // 
            this.btn_Edit.Location = new System.Drawing.Point(93, 12);
            this.btn_Edit.Name = "btn_Edit";
            this.btn_Edit.Size = new System.Drawing.Size(75, 23);
            this.btn_Edit.TabIndex = 1;
            this.btn_Edit.Text = "修改";
            this.btn_Edit.Click += new System.EventHandler(this.btn_Edit_Click);
            // 
            // YongHuXinXi_Search
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(672, 393);
            this.Controls.Add(this.dataGridView);
            this.Controls.Add(this.btn_Add);
            this.Controls.Add(this.btn_Edit);
            this.Name = "YongHuXinXi_Search";
            this.Text = "用户信息";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
            this.ResumeLayout(false);
        }
    }
}

/*
 * Builds a fresh Jet database for every test from belrera.sql, then drives the Access data class
 * directly and the user search and add forms through their private controls. The constructor
 * creates the file, runs the schema script and publishes the connection string before any test
 * runs, and Dispose removes the test environment afterwards; xUnit makes a new instance for each
 * test. Private fields of the forms are reached by reflection through Field. ClickThroughMessage
 * answers the modal message boxes, so a click that ends in a box still returns.
 */
extern alias systemdata;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using belrera_winform_dll;
using BelreraSystem.DBManager;
using systemdata::System.Data;
using Xunit;

namespace ElviLin.Tests
{
    public class AccessFormsTests : IDisposable
    {
        readonly TestEnv env = new TestEnv();
        readonly string strConn;

        public AccessFormsTests()
        {
            // The database file must exist at this path before Access opens it; Access_EachCall
            // checks that a path with no file is refused with ArgumentException.
            File.Create(env.File("belrera.mdb")).Dispose();
            strConn = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + env.Rel("belrera.mdb");
            using (Access access = new Access(strConn))
            {
                // The schema and seed script sits next to the test assembly. The row counts the
                // tests expect, such as two departments left after deleting company 2's, come from
                // what it inserts.
                access.ExecNonQuery(File.ReadAllText(Path.Combine(Path.GetDirectoryName(typeof(AccessFormsTests).Assembly.Location), "belrera.sql")));
            }
            // The forms and the parameterless Access in the last test take no connection string,
            // so they must find this database through the setting named AccessConnStr.
            TestEnv.SetConnection("AccessConnStr", strConn);
        }

        public void Dispose()
        {
            env.Dispose();
        }

        static T Field<T>(object form, string strName)
        {
            // GetField returns null for a name that matches no private instance field, and the
            // GetValue call then throws NullReferenceException.
            return (T)form.GetType().GetField(strName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        /// <summary>clicks, and closes the modal message box that follows; returns its text</summary>
        static string ClickThroughMessage(Button button)
        {
            string strMessage = null;
            // A Windows Forms timer ticks on the UI thread. It only gets that chance because the
            // modal box that PerformClick opens runs its own message loop. The 50 ms interval
            // polls until the box appears.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms)
                {
                    if (f.GetType().Name == "MessageBoxForm")
                    {
                        // Reads the box's private text before closing it, and stops polling so no
                        // later tick looks for another box.
                        strMessage = (string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
                        timer.Stop();
                        f.Close();
                        return;
                    }
                }
            };
            timer.Start();
            button.PerformClick();
            // If the click showed no box, the timer is stopped here and null is returned.
            timer.Stop();
            return strMessage;
        }

        [Fact]
        public void Access_EachCall()
        {
            using (Access access = new Access(strConn))
            {
                SortedList sl = new SortedList();
                sl["USER_NAME"] = "王五";
                sl["USER_COMPANY"] = 1;
                sl["USER_INFO"] = "";
                access.Insert(sl, "[USER]");
                // The ? placeholder is positional, so the parameter's name does not matter to the
                // OleDb provider.
                object id = access.ExecScalar("select [USER_ID] from [USER] where [USER_NAME] = ?", new[] { new OleDbParameter("@name", "王五") });
                Assert.NotNull(id);

                sl["USER_INFO"] = "备注";
                // Update reuses the same column pairs, now with the new USER_INFO, and takes a raw
                // where clause built from the fetched id.
                access.Update(sl, "USER", "[USER_ID] = " + id);
                SortedItem item = access.Read("select * from [USER] where [USER_ID] = @id", new[] { new OleDbParameter("@id", id) });
                // SortedItem keys ignore case, so the lower-case name finds USER_INFO.
                Assert.Equal("备注", item["user_info"]);
                // A query with no rows gives an empty SortedItem rather than null.
                Assert.Equal(0, access.Read("select * from [USER] where [USER_ID] = -1").Count);

                // The list form runs each statement in turn: one adds a third company and the
                // other removes company 2's departments.
                access.ExecNonQuery(new List<string> { "insert into [COMPANY] ([COMPANY_NAME]) values ('三公司')", "delete from [DEPARTMENT] where [COMPANY_ID] = 2" });
                access.ExecNonQuery(new List<string> { "update [COMPANY] set [COMPANY_NAME] = ? where [COMPANY_ID] = 3" },
                    new List<OleDbParameter[]> { new[] { new OleDbParameter("@n", "新公司") } });
                Assert.Equal("新公司", access.ExecScalar("select [COMPANY_NAME] from [COMPANY] where [COMPANY_ID] = 3"));
                Assert.Equal(2L, access.ExecScalar("select count(*) from [DEPARTMENT]"));
                // A statement list and a parameter list of different lengths, one against zero,
                // are refused with ArgumentException.
                Assert.Throws<ArgumentException>(() => access.ExecNonQuery(new List<string> { "select 1" }, new List<OleDbParameter[]>()));
                // A failing query against an unknown table reaches the caller as exactly
                // ArgumentException, not as the provider's own exception type.
                Assert.Throws<ArgumentException>(() => access.ExecNonQuery("select * from [NO_TABLE]"));

                DataTable dtSchema = access.GetDataTableSchema("[USER]");
                // The schema table carries the columns of [USER] but no rows.
                Assert.Equal(0, dtSchema.Rows.Count);
                Assert.Contains("USER_BIRTHDAY", dtSchema.Columns.Cast<DataColumn>().Select(dc => dc.ColumnName));
                // The two seeded companies plus the one inserted above make three.
                Assert.Equal(3, access.GetDataSet("select * from [COMPANY]").Tables[0].Rows.Count);

                System.Web.UI.WebControls.DropDownList dro = new System.Web.UI.WebControls.DropDownList();
                access.FillListControl(dro, "select [COMPANY_NAME], [COMPANY_ID] from [COMPANY]", "COMPANY_NAME", "COMPANY_ID", "--请选择--", "");
                // Three companies plus the top item --请选择-- give four entries.
                Assert.Equal(4, dro.Items.Count);
            }
            Assert.Throws<ArgumentException>(() => new Access("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + env.Rel("none.mdb")));
            File.Copy(env.File("belrera.mdb"), env.File("my db.mdb"));
            // A path with a space and a trailing semicolon still parses, and the copy carries the
            // third company.
            using (Access access = new Access("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + env.Rel("my db.mdb") + ";"))
            {
                Assert.Equal(3L, access.ExecScalar("select count(*) from [COMPANY]"));
            }
        }

        [Fact]
        public void Forms_ListAddAndEdit()
        {
            using (YongHuXinXi_Search search = new YongHuXinXi_Search())
            {
                // Show builds and loads the grid; the fresh database has no users yet.
                search.Show();
                DataGridView grid = Field<DataGridView>(search, "dataGridView");
                Assert.Equal(0, grid.Rows.Count);

                YongHuXinXi_Add add = new YongHuXinXi_Add();
                // Shown with the search form as owner, as the edit button also does for the form
                // it opens.
                add.Show(search);
                Field<TextBox>(add, "USER_NAME").Text = "赵六";
                Field<TextBox>(add, "USER_PWD").Text = "pw";
                Field<TextBox>(add, "USER_PWD_again").Text = "pw";
                ComboBox company = Field<ComboBox>(add, "USER_COMPANY");
                ComboBox dept = Field<ComboBox>(add, "USER_DEPT");
                // Choosing a company reloads the department list. Index 1 is its only department,
                // after the top item at index 0.
                company.SelectedIndex = 2;
                Assert.Equal(2, dept.Items.Count);
                Assert.Equal("销售部", dept.GetItemText(dept.Items[1]));
                dept.SelectedIndex = 1;
                // Saving shows a success box. Once the box is closed, the search grid already
                // holds the new row, with the department id as a long.
                Assert.Equal("保存数据成功", ClickThroughMessage(Field<Button>(add, "btn_Submit")));
                Assert.Equal(1, grid.Rows.Count);
                Assert.Equal("赵六", grid.Rows[0].Cells["USER_NAME"].Value);
                Assert.Equal(3L, grid.Rows[0].Cells["USER_DEPT"].Value);

                // The edit button acts on the current row, so a cell of row 0 is selected first.
                grid.CurrentCell = grid.Rows[0].Cells[1];
                Field<Button>(search, "btn_Edit").PerformClick();
                // The edit form opened by the button is the newest owned form.
                YongHuXinXi_Add edit = (YongHuXinXi_Add)search.OwnedForms[search.OwnedForms.Length - 1];
                // The edit form loads the stored password and department back into its controls.
                Assert.Equal("pw", Field<TextBox>(edit, "USER_PWD").Text);
                Assert.Equal(3L, Field<ComboBox>(edit, "USER_DEPT").SelectedValue);
                Field<TextBox>(edit, "USER_INFO").Text = "改过";
                Assert.Equal("保存数据成功", ClickThroughMessage(Field<Button>(edit, "btn_Submit")));
                Assert.Equal("改过", grid.Rows[0].Cells["USER_INFO"].Value);
            }
        }

        [Fact]
        public void Forms_RefuseEmptyNameOrNoCompany()
        {
            using (YongHuXinXi_Search search = new YongHuXinXi_Search())
            using (YongHuXinXi_Add add = new YongHuXinXi_Add())
            {
                add.Show(search);
                Button submit = Field<Button>(add, "btn_Submit");
                ErrorProvider errors = Field<ErrorProvider>(add, "errorProvider");
                // With nothing filled in, the name check fails first and its message is set on the
                // name label.
                Assert.Equal("输入信息不正确", ClickThroughMessage(submit));
                Assert.Equal("所输入 [姓名]", errors.GetError(Field<Label>(add, "label_USER_NAME")));

                Field<TextBox>(add, "USER_NAME").Text = "孙七";
                Field<TextBox>(add, "USER_PWD").Text = "a";
                Field<TextBox>(add, "USER_PWD_again").Text = "b";
                // Different passwords are caught next, on the repeat label.
                Assert.Equal("输入信息不正确", ClickThroughMessage(submit));
                Assert.Equal("再次输入 [密码", errors.GetError(Field<Label>(add, "label_USER_PWD_again")));

                Field<TextBox>(add, "USER_PWD_again").Text = "a";
                // Once the passwords match, only the company check is still failing.
                Assert.Equal("输入信息不正确", ClickThroughMessage(submit));
                Assert.Equal("所输入 [公司]", errors.GetError(Field<Label>(add, "label_USER_COMPANY")));
                using (Access access = new Access())
                {
                    // None of the refused submits saved a row.
                    Assert.Equal(0L, access.ExecScalar("select count(*) from [USER]"));
                }
            }
        }
    }
}

/*
 * Covers the list-filling helper for ASP.NET and Windows Forms controls, the two case-insensitive
 * key collections, and the FileSys download methods. Downloads run against a fake ASP.NET request.
 * Download installs it as HttpContext.Current, lets the method write to it, and returns it so the
 * assertions can read the captured headers and body.
 */
extern alias systemdata;
using System;
using System.Collections;
using systemdata::System.Data;
using System.IO;
using System.Web;
using System.Web.Hosting;
using BelreraSystem.Common;
using BelreraSystem.DBManager;
using Xunit;
using WebCtl = System.Web.UI.WebControls;
using Win = System.Windows.Forms;

namespace ElviLin.Tests
{
    public class DBManagerTests
    {
        /// <summary>
        /// Built anew on each call, since filling a Windows Forms list adds the top row to the
        /// table it is given.
        /// </summary>
        static DataTable Nations()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("NATION_NAME");
            dt.Columns.Add("NATION_ID", typeof(int));
            dt.Rows.Add("汉族", 1);
            dt.Rows.Add("回族", 2);
            return dt;
        }

        [Fact]
        public void FillCtrlData_WebListsPutTheTopItemFirst()
        {
            FillCtrlData fill = new FillCtrlData();
            WebCtl.DropDownList dro = new WebCtl.DropDownList();
            // The top text goes in at index 0 with the given empty value, ahead of the data rows.
            fill.FillListControl(dro, Nations(), "NATION_NAME", "NATION_ID", "--请选择--", "");
            Assert.Equal(new[] { "--请选择--", "汉族", "回族" }, new[] { dro.Items[0].Text, dro.Items[1].Text, dro.Items[2].Text });
            Assert.Equal("2", dro.Items[2].Value);

            WebCtl.ListBox lst = new WebCtl.ListBox();
            // An empty top text adds no extra item.
            fill.FillListControl(lst, Nations(), "NATION_NAME", "NATION_ID", "", "");
            Assert.Equal(2, lst.Items.Count);

            WebCtl.RadioButtonList rad = new WebCtl.RadioButtonList();
            // Radio and check box lists get no top item even when one is given.
            fill.FillListControl(rad, Nations(), "NATION_NAME", "NATION_ID", "top", "");
            Assert.Equal("汉族", rad.Items[0].Text);
            WebCtl.CheckBoxList chk = new WebCtl.CheckBoxList();
            fill.FillListControl(chk, Nations(), "NATION_NAME", "NATION_ID", "top", "");
            Assert.Equal(2, chk.Items.Count);

            // A column that is not in the table is refused.
            Assert.Throws<ArgumentException>(() => fill.FillListControl(new WebCtl.DropDownList(), Nations(), "NOPE", "NATION_ID", "", ""));
            // A control type the helper does not handle is ignored without an exception.
            fill.FillListControl(new object(), Nations(), "NATION_NAME", "NATION_ID", "", "");
        }

        [Fact]
        public void FillCtrlData_WinFormsListsBindTheTable()
        {
            FillCtrlData fill = new FillCtrlData();
            using (Win.Form form = new Win.Form())
            {
                Win.ComboBox cbx = new Win.ComboBox();
                Win.ListBox lst = new Win.ListBox();
                form.Controls.Add(cbx);
                form.Controls.Add(lst);
                DataTable dt = Nations();
                // The top item is inserted into the bound table itself, which is why the table now
                // has three rows.
                fill.FillListControl(cbx, dt, "NATION_NAME", "NATION_ID", "--请选择--", "");
                Assert.Equal(3, cbx.Items.Count);
                Assert.Equal(3, dt.Rows.Count);
                // The top row's empty value becomes DBNull in the integer id column.
                Assert.Equal(DBNull.Value, cbx.SelectedValue);
                cbx.SelectedIndex = 2;
                Assert.Equal(2, cbx.SelectedValue);

                // A Windows Forms ListBox gets no top row, so only the two data rows show.
                fill.FillListControl(lst, Nations(), "NATION_NAME", "NATION_ID", "top", "9");
                Assert.Equal(2, lst.Items.Count);
                Assert.Equal("汉族", lst.GetItemText(lst.Items[0]));
            }
        }

        [Fact]
        public void SortedItem_KeysIgnoreCaseAndKeepOrder()
        {
            // Keys ignore case and keep the spelling of their first insert, and index access
            // follows insertion order.
            SortedItem item = new SortedItem();
            item.Add("USER_NAME", "a");
            item["user_pwd"] = "p";
            // Setting an existing key in another case overwrites its value, so the count stays 2.
            item["User_Name"] = "b";
            Assert.Equal(2, item.Count);
            Assert.Equal("b", item["user_name"]);
            Assert.Equal("p", item[1]);
            Assert.Equal("USER_NAME", item.GetKeyName(0));
            Assert.True(item.ContainsKey("USER_PWD"));
            // Add refuses a key that already exists in any case, while the indexer overwrites it.
            Assert.Throws<ArgumentException>(() => item.Add("user_name", "c"));
            // A missing key and an index out of range both throw ArgumentException.
            Assert.Throws<ArgumentException>(() => item["missing"]);
            Assert.Throws<ArgumentException>(() => item[5]);
            item[0] = "c";
            Assert.Equal("c", item["USER_NAME"]);
            item.Remove("USER_pwd");
            Assert.Single(item);
        }

        [Fact]
        public void SortedListExtend_LowerCasesKeys()
        {
            // Keys are stored lower-cased, so lookups in any case find them, and positions follow
            // sorted key order.
            SortedListExtend sl = new SortedListExtend();
            sl.Add("B_Key", 2);
            sl.Add("a_key", 1);
            // Adding a key that differs only in case is skipped without an error, and the first
            // value 2 stays.
            sl.Add("b_KEY", 3);
            Assert.Equal(2, sl.Count);
            Assert.Equal(2, sl["B_KEY"]);
            // Index 0 is a_key because the keys sort alphabetically.
            Assert.Equal(1, sl[0]);
            Assert.True(sl.Contains("A_KEY"));
            // Setting by index changes the value at that position, here b_key.
            sl[1] = 5;
            Assert.Equal(5, sl["b_key"]);
            sl.Remove("A_Key");
            Assert.False(sl.ContainsKey("a_key"));
        }

        /// <summary>a request whose response headers and body are kept for the test</summary>
        class CapturingRequest : SimpleWorkerRequest
        {
            /// <summary>
            /// Holds header names and values from both the known and the unknown header callbacks.
            /// </summary>
            public readonly Hashtable Headers = new Hashtable();
            public readonly MemoryStream Body = new MemoryStream();

            /// <summary>
            /// Serves page.aspx from the temp folder. The text writer passed to the base is not
            /// read by the tests.
            /// </summary>
            public CapturingRequest() : base("/", Path.GetTempPath(), "page.aspx", "", new StringWriter()) { }
            public override void SendUnknownResponseHeader(string name, string value) { Headers[name] = value; }
            /// <summary>
            /// Known headers arrive as an index, and GetKnownResponseHeaderName turns it into the
            /// name the tests look up.
            /// </summary>
            public override void SendKnownResponseHeader(int index, string value) { Headers[GetKnownResponseHeaderName(index)] = value; }
            public override void SendResponseFromMemory(byte[] data, int length) { Body.Write(data, 0, length); }
        }

        static CapturingRequest Download(Action<FileSys> download)
        {
            CapturingRequest wr = new CapturingRequest();
            // The download methods are given no context, so they must reach it through
            // HttpContext.Current.
            HttpContext.Current = new HttpContext(wr);
            try
            {
                download(new FileSys());
                // Flushing sends the buffered headers and body to the request when the method did
                // not end the response itself.
                HttpContext.Current.Response.Flush();
            }
            catch (System.Threading.ThreadAbortException)
            {
                // Ending a response on .NET Framework aborts the thread. ResetAbort cancels the
                // abort so the test goes on.
                System.Threading.Thread.ResetAbort();
            }
            finally
            {
                // Cleared so that no later code sees this fake context.
                HttpContext.Current = null;
            }
            return wr;
        }

        [Fact]
        public void FileSys_DownloadsSendDispositionAndUtf8()
        {
            CapturingRequest wr = Download(fs => fs.DownloadFileInDB("photo.png", new byte[] { 1, 2, 3 }));
            // Bytes from the database are sent unchanged, as an attachment.
            Assert.Equal("Attachment;filename=photo.png", wr.Headers["Content-Disposition"]);
            Assert.Equal(new byte[] { 1, 2, 3 }, wr.Body.ToArray());

            wr = Download(fs => fs.DownloadOrOpenByteFile("a.txt", "中文", false));
            // With false, the file opens inline and the text is sent as UTF-8.
            Assert.Equal("inline;filename=a.txt", wr.Headers["Content-Disposition"]);
            Assert.Equal(System.Text.Encoding.UTF8.GetBytes("中文"), wr.Body.ToArray());

            // An empty byte array sends no disposition header and no body.
            wr = Download(fs => fs.OpenFileInDB("none", new byte[0]));
            Assert.False(wr.Headers.ContainsKey("Content-Disposition"));
            Assert.Equal(0, wr.Body.Length);
        }
    }
}

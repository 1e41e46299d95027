/*
 * Checks the string, number, SQL text, regular expression, HTML, web page and file helpers of
 * BelreraSystem.Common by comparing fixed inputs with expected outputs. Most calls are static;
 * FileSys and the pattern helpers of RegExp need an instance. File tests work inside the TestEnv
 * folder, which Dispose removes after each test because xUnit creates a new class instance for
 * every test.
 */
extern alias systemdata;
using System;
using systemdata::System.Data;
using System.IO;
using System.Text;
using System.Web.UI;
using BelreraSystem.Common;
using Xunit;

namespace ElviLin.Tests
{
    public class CommonTests : IDisposable
    {
        readonly TestEnv env = new TestEnv();

        public void Dispose()
        {
            env.Dispose();
        }

        [Fact]
        public void StringExtend_EmptyValuesTrimsAndDates()
        {
            // null, DBNull and the empty string count as empty; zero and a non-empty byte array do
            // not.
            Assert.True(StringExtend.IsEmpty(null));
            Assert.True(StringExtend.IsEmpty(DBNull.Value));
            Assert.True(StringExtend.IsEmpty(""));
            Assert.False(StringExtend.IsEmpty(0));
            Assert.False(StringExtend.IsEmpty(new byte[] { 1 }));
            Assert.Equal("", StringExtend.NullToEmptyStr(null));
            Assert.Equal("5", StringExtend.NullToEmptyStr(5));
            // All trailing repeats of the given text are removed: the input ends in two
            // backslashes and both go, while the inner one stays.
            Assert.Equal("a\\b", StringExtend.TrimRight("a\\b\\\\", "\\"));
            // Leading and trailing separators go, however many there are, and the inner ones stay.
            Assert.Equal(".jpg;.png", StringExtend.TrimLeftRight(";;.jpg;.png;", ";"));
            object birthday = new DateTime(2001, 2, 3, 4, 5, 6);
            Assert.Equal("2001-02-03", birthday.FormatDateTime("yyyy-MM-dd"));
            // DBNull formats to an empty string instead of throwing.
            Assert.Equal("", StringExtend.FormatDateTime(DBNull.Value, "yyyy-MM-dd"));
        }

        [Fact]
        public void MathExtend_WritesRadixAndNewTimeNames()
        {
            // Digits run 0 to 9 and then a to z, so 35 in base 36 is z and 36 rolls over to 10; 10
            // in base 2 is 1010.
            Assert.Equal("z", MathExtend.NumToStrJZ("35", 36));
            Assert.Equal("10", MathExtend.NumToStrJZ("36", 36));
            Assert.Equal("1010", MathExtend.NumToStrJZ("10", 2));
            // The word datetime is turned into a time-based value, so two calls 2 ms apart must
            // give different lower-case base-36 strings.
            string strFirst = MathExtend.NumToStrJZ("datetime", 36);
            System.Threading.Thread.Sleep(2);
            Assert.NotEqual(strFirst, MathExtend.NumToStrJZ("datetime", 36));
            Assert.Matches("^[0-9a-z]+$", strFirst);
        }

        [Fact]
        public void DBString_ConvertsInputAndReversesEachDirection()
        {
            // Single quotes are doubled, and a semicolon and a double dash become full-width
            // characters. char(39) is read as a quote and then doubled like the others.
            Assert.Equal("O''Neil；－－x''", DBString.ConvertInSql("O'Neil;--xchar(39)"));
            // Two char(45) joined by + become one double dash, which then turns full-width.
            Assert.Equal("－－", DBString.ConvertInSql("char(45) + char(45)"));
            Assert.Equal("", DBString.ConvertInSql(null));
            // Each term's direction flips. A term with no direction counts as ascending, so c
            // becomes c desc.
            Assert.Equal("a desc, b asc, c desc", DBString.ReverseOrderBy("a ASC, b desc, c"));
            // The result is lower-cased and the leading space is kept.
            Assert.Equal(" [user_id] asc", DBString.ReverseOrderBy(" [USER_ID] desc"));
        }

        [Fact]
        public void RegExp_ChecksMatchesReplacesAndEscapes()
        {
            // By default matching ignores case and is multiline, so ^ matches after the newline.
            Assert.True(RegExp.RegCheck("^abc$", "x\nABC"));
            // A false third argument makes the match case-sensitive.
            Assert.False(RegExp.RegCheck("^abc$", "x\nABC", false));
            // A false fourth argument turns multiline off, so ^ only matches at the very start.
            Assert.False(RegExp.RegCheck("^abc$", "x\nabc", true, false));
            // The third argument is a replacement pattern applied to the first match, so $1 yields
            // the first group.
            Assert.Equal("2024", RegExp.RegMatch(@"(\d+)-(\d+)", "on 2024-05", "$1", true));
            Assert.Equal("", RegExp.RegMatch(@"(\d+)", "none", "$1", true));
            Assert.Equal("a-b-c", RegExp.RegReplace(@"\s+", "a  b\tc", "-"));
            // With case sensitivity on, only the lower-case b is replaced.
            Assert.Equal("x B", RegExp.RegReplace("b", "b B", "x", false));
            Assert.Equal(new[] { "a", "b" }, RegExp.RegSplit(";", "a;b"));
            // There are two matches when case is ignored and one when case counts.
            Assert.Equal(2, RegExp.RegMatchs("a", "aA").Count);
            Assert.Equal(1, RegExp.RegMatchs("a", "aA", false).Count);
            RegExp reg = new RegExp();
            // Escapes each metacharacter so the pattern matches the text literally, including the
            // backslash and the parentheses.
            string strLiteral = reg.RegPatternToStr(@"a.b\(c)*");
            Assert.True(RegExp.RegCheck("^" + strLiteral + "$", @"a.b\(c)*"));
            Assert.False(RegExp.RegCheck("^" + strLiteral + "$", @"axb\(c)"));
            // An unbalanced parenthesis is not a valid pattern.
            Assert.False(reg.RegCheckPattern("a(b"));
            Assert.True(reg.RegCheckPattern("a(b)"));
        }

        [Fact]
        public void WebString_EncodesForHtmlAndBack()
        {
            Assert.Equal("&lt;b&gt; &amp;", WebString.HtmlEncode("<b> &"));
            // CRLF becomes <br>, four spaces become space, &nbsp;, space, &nbsp;, and an
            // apostrophe becomes &#39;.
            Assert.Equal("a<br>b &nbsp; &nbsp;c&#39;", WebString.HtmlEncodeExtend("a\r\nb    c'"));
            Assert.Equal("<b>", WebString.HtmlDecode("&lt;b&gt;"));
            Assert.Equal("a\r\nb", WebString.HtmlDecodeExtend("a<br>b"));
            // null passes through as null.
            Assert.Null(WebString.HtmlEncodeExtend(null));
        }

        [Fact]
        public void WebPage_ReadsConfigAndWritesScript()
        {
            // Read from the test project's application settings.
            Assert.Equal("ElviLin Tests", WebPage.GetConfig("belreraAppName"));
            // Double quotes, newlines and backslashes are escaped for use inside a JavaScript
            // string literal.
            Assert.Equal("a\\\"b\\nc\\\\", WebPage.FormatJsStr("a\"b\nc\\"));
            Page page = new Page();
            WebPage.JsAlert(page, "hi \"you\"", "list.aspx");
            // The startup script is registered under the Page type with the script text itself as
            // its key. The message is escaped and the redirect follows the alert.
            Assert.True(page.ClientScript.IsStartupScriptRegistered(typeof(Page), "alert(\"hi \\\"you\\\"\");window.location.href='list.aspx';"));
            Page pageEmpty = new Page();
            WebPage.JsRun(pageEmpty, "  ");
            // Text made only of spaces registers nothing.
            Assert.False(pageEmpty.ClientScript.IsStartupScriptRegistered(typeof(Page), "  "));
        }

        [Fact]
        public void FileSys_PathsFromTheProgram()
        {
            FileSys fs = new FileSys();
            // A blank path gives an empty string.
            Assert.Equal("", fs.GetAbsPath(" "));
            Assert.Equal(env.File("a.txt"), fs.GetAbsPath(env.Rel("a.txt")));
            // A folder path comes back ending in a backslash.
            Assert.EndsWith(Path.GetFileName(env.Dir) + "\\", fs.GetAbsPath(env.Rel("")));
            // Only the last extension is removed, and a name without one is returned unchanged.
            Assert.Equal("files/abc", fs.RemoveExtName("files/abc.tar"));
            Assert.Equal("noext", fs.RemoveExtName("noext"));
        }

        [Fact]
        public void FileSys_TextFilesAndEncodings()
        {
            FileSys fs = new FileSys();
            Assert.True(fs.WriteTxtFile(env.Rel("t.txt"), "中文 text", "utf-8", true));
            // With overwrite off, an existing file is left alone and false is returned.
            Assert.False(fs.WriteTxtFile(env.Rel("t.txt"), "other", "utf-8", false));
            Assert.Equal("中文 text", fs.ReadTxtFile(env.Rel("t.txt"), ""));
            // A missing file reads as an empty string.
            Assert.Equal("", fs.ReadTxtFile(env.Rel("missing.txt"), ""));
            Assert.Equal(Encoding.UTF8, fs.GetEncoding(env.File("t.txt")));
            // Reading still works while another stream holds the file open with FileShare.Read.
            using (new FileStream(env.File("t.txt"), FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                Assert.Equal("中文 text", fs.ReadTxtFile(env.Rel("t.txt"), ""));
            }

            // A file holding only a byte order mark is enough for the little-endian and big-endian
            // UTF-16 checks.
            File.WriteAllBytes(env.File("le.txt"), Encoding.Unicode.GetPreamble());
            Assert.Equal(Encoding.Unicode, fs.GetEncoding(env.File("le.txt")));
            File.WriteAllBytes(env.File("be.txt"), Encoding.BigEndianUnicode.GetPreamble());
            Assert.Equal(Encoding.BigEndianUnicode, fs.GetEncoding(env.File("be.txt")));
            File.WriteAllBytes(env.File("plain.txt"), new UTF8Encoding(false).GetBytes("中文中文"));
            // Text with no byte order mark is still judged UTF-8 from its content.
            Assert.Equal(Encoding.UTF8, fs.GetEncoding(env.File("plain.txt")));
            File.WriteAllBytes(env.File("ascii.txt"), Encoding.ASCII.GetBytes("plain"));
            // For plain ASCII bytes, the default passed in is returned.
            Assert.Equal(Encoding.ASCII, fs.GetEncoding(env.File("ascii.txt"), Encoding.ASCII));
            // 0xFF and 0xFE never occur in UTF-8, so the bytes score zero despite the valid
            // two-byte pair before them.
            Assert.Equal(0, fs.UTF8_Probability(new byte[] { 0xC3, 0xA9, 0xFF, 0xFE }));
        }

        [Fact]
        public void FileSys_CopiesFoldersAndStreams()
        {
            FileSys fs = new FileSys();
            Directory.CreateDirectory(env.File("src"));
            File.WriteAllText(env.File("src/a.txt"), "A");
            fs.CopyDirectory(env.Rel("src"), env.Rel("dst"), true);
            Assert.Equal("A", File.ReadAllText(env.File("dst/a.txt")));
            // Copying onto an existing folder without overwrite throws.
            Assert.Throws<ArgumentException>(() => fs.CopyDirectory(env.Rel("src"), env.Rel("dst"), false));

            Stream stream = fs.GetFileStream(env.File("src/a.txt"));
            // The stream is read to the end: one byte for the one-letter file.
            Assert.Equal(new byte[] { (byte)'A' }, fs.GetByteFromStream(stream));
        }

        [Fact]
        public void FileSys_UploadsByRules()
        {
            FileSys fs = new FileSys();
            File.WriteAllBytes(env.File("in.txt"), new byte[10]);
            // Missing folders on the destination path are created, and a limit of 1 still accepts
            // the 10-byte file.
            Assert.True(fs.UploadFile(env.File("in.txt"), true, env.Rel("up/new/out.txt"), ".jpg;.txt", 1, true));
            Assert.Equal(10, new FileInfo(env.File("up/new/out.txt")).Length);
            // An extension outside the allowed list is refused.
            Assert.Throws<ArgumentException>(() => fs.UploadFile(env.File("in.txt"), true, env.Rel("up/x.txt"), ".jpg", 1, true));
            File.WriteAllBytes(env.File("big.txt"), new byte[2048]);
            // The same limit of 1 refuses a file of 2048 bytes.
            Assert.Throws<ArgumentException>(() => fs.UploadFile(env.File("big.txt"), true, env.Rel("up/x.txt"), ".txt", 1, true));
            // For a missing source, the second argument chooses between returning false and
            // throwing.
            Assert.False(fs.UploadFile(env.File("none.txt"), false, env.Rel("up/x.txt"), ".txt", 1, true));
            Assert.Throws<ArgumentException>(() => fs.UploadFile(env.File("none.txt"), true, env.Rel("up/x.txt"), ".txt", 1, true));

            ImageTests.SaveBitmap(env.File("photo.png"), 60, 40, System.Drawing.Color.White);
            ImageTests.SaveBitmap(env.File("mark.png"), 10, 10, System.Drawing.Color.Red);
            // Uploads a 60 by 40 white image with a red 10 by 10 watermark, placed according to
            // the last argument.
            Assert.True(fs.UploadFile(env.File("photo.png"), true, env.Rel("up/photo.png"), ".png", 100, true, true, env.Rel("mark.png"), 1));
            using (System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(env.File("up/photo.png")))
            {
                // A pixel near the left edge is tinted by the mark, while one near the right edge
                // stays white.
                Assert.True(bmp.GetPixel(5, 15).G < 200);
                Assert.Equal(255, bmp.GetPixel(55, 15).G);
            }
            // When the destination is a folder, the file keeps its own name inside it.
            Assert.True(fs.UploadFile(env.File("photo.png"), true, env.Rel("up/marked"), ".png", 100, true, true, env.Rel("mark.png"), 1));
            Assert.True(File.Exists(env.File("up/marked/photo.png")));
        }

        [Fact]
        public void FileSys_HtmlTablesEncodeCells()
        {
            DataTable dt = new DataTable("t");
            dt.Columns.Add("<name>");
            dt.Columns.Add("n", typeof(int));
            dt.Rows.Add("a&b", DBNull.Value);
            DataSet ds = new DataSet();
            ds.Tables.Add(dt);
            FileSys fs = new FileSys();
            string strTable = fs.GetHtmlTableCode(ds);
            // Header and cell text are HTML-encoded, and each cell is marked x:str.
            Assert.Contains("<td x:str>&lt;name&gt;</td>", strTable);
            // A DBNull cell comes out empty.
            Assert.Contains("<tr><td x:str>a&amp;b</td><td x:str></td></tr>", strTable);
            // The full form wraps the table in a complete HTML page, for a DataTable and a DataSet
            // alike.
            Assert.StartsWith("<html", fs.GetHtmlTableFullCode(dt));
            Assert.EndsWith("</table></body></html>", fs.GetHtmlTableFullCode(ds));
        }
    }
}

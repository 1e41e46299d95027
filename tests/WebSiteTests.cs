using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using ElviLin.BLL;
using ElviLin.Model;
using Xunit;

namespace ElviLin.Tests
{
    /// <summary>the site in its real host: fastcgi-mono-server4 behind nginx, both on 127.0.0.1</summary>
    public class WebHost : IDisposable
    {
        public readonly string SiteDir;
        readonly ServerProcess fastCgi;
        readonly ServerProcess nginx;

        public WebHost()
        {
            // Four levels up from the test assembly's folder to the ElviLin.Web project; src is
            // the application root, and run is the nginx prefix that holds its logs and tmp
            // folders.
            string strWeb = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(WebHost).Assembly.Location), "../../../../ElviLin.Web"));
            SiteDir = Path.Combine(strWeb, "src");
            string strRun = Path.Combine(strWeb, "run");
            Directory.CreateDirectory(Path.Combine(strRun, "logs"));
            Directory.CreateDirectory(Path.Combine(strRun, "tmp"));
            // FastCGI starts first, so nginx on 8080 has a backend on 9000 to forward to; Dispose
            // stops them in reverse order.
            fastCgi = new ServerProcess("fastcgi-mono-server4", "/applications=/:" + SiteDir + " /socket=tcp:127.0.0.1:9000", 9000);
            nginx = new ServerProcess("nginx", "-p " + strRun + " -c " + Path.Combine(strWeb, "nginx.conf"), 8080);
        }

        public void Dispose()
        {
            nginx.Dispose();
            fastCgi.Dispose();
        }
    }

    [Collection("SqlServer")]
    public class WebSiteTests : IClassFixture<WebHost>, IDisposable
    {
        readonly WebHost host;
        readonly WebBrowser browser = new WebBrowser("http://127.0.0.1:8080/");
        readonly BLL_USER bll = new BLL_USER();

        public WebSiteTests(WebHost webHost)
        {
            host = webHost;
        }

        public void Dispose()
        {
            browser.Dispose();
        }

        /// <summary>
        /// A 60x60 solid PNG encoded to bytes, used for uploads and stored blobs.
        /// </summary>
        static byte[] Png(System.Drawing.Color color)
        {
            using (MemoryStream ms = new MemoryStream())
            using (System.Drawing.Bitmap bmp = ImageTests.NewBitmap(60, 60, color))
            {
                bmp.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                return ms.ToArray();
            }
        }

        Model_USER AddUser(string strName, string strPhoto = "", byte[] photos2 = null)
        {
            // The password is derived from the name so tests can check that it never shows up in a
            // page.
            bll.Add(new Model_USER { USER_NAME = strName, USER_PWD = "pw_" + strName, USER_NATION = 2, USER_COUNTRY = 1, USER_PROVINCE = 2, USER_PHOTO = strPhoto, USER_PHOTOS2 = photos2 });
            // Reads the row back by name; Single throws if the name is missing or repeated, which
            // is why each test keeps its names distinct.
            return bll.GetModelList("USER_NAME = '" + strName + "'").Single();
        }

        [Fact]
        public void Home_LinksToEachPage()
        {
            string strHtml = browser.Get("_default.aspx");
            Assert.Contains("href=\"YongHuXinXi_list.aspx\"", strHtml);
            Assert.Contains("href=\"YongHuXinXi_search.aspx\"", strHtml);
            Assert.Contains("href=\"YongHuXinXi_add.aspx\"", strHtml);
        }

        [Fact]
        public void List_ShowsNamesPagesRenamesAndDeletes()
        {
            // Eleven rows are enough to spill the list onto a second page.
            for (int i = 0; i < 11; i++)
            {
                AddUser("列表" + i);
            }
            string strHtml = browser.Get("YongHuXinXi_list.aspx");
            Assert.Contains("<a href='YongHuXinXi_add.aspx' target='_blank'> 新增 </a>", strHtml);
            // Newlines become spaces because . does not cross lines without Singleline; the codes
            // 2, 1, 2 set by AddUser are expected to show as these names.
            Assert.Matches("列表10</span>.*?回族.*?中国.*?广东", strHtml.Replace("\n", " "));
            // The first page is expected to show the last added row but not the first, and no
            // password.
            Assert.DoesNotContain("列表0<", strHtml);
            Assert.DoesNotContain("pw_列表10", strHtml);

            // GridView1 with Page$2 is the grid's own paging postback.
            strHtml = browser.Post(new Dictionary<string, string>(), "GridView1", "Page$2");
            Assert.Contains("列表0<", strHtml);

            Model_USER model = bll.GetModelList("USER_NAME = '列表0'").Single();
            // Edit puts the row into edit mode; its name box is then found by a name ending in
            // $USER_NAME and sent with the Update target of the same row.
            browser.Post(new Dictionary<string, string>(), browser.Target("列表0<", "LinkButton_Edit"));
            string strBox = Regex.Match(browser.Html, "name=\"([^\"]+\\$USER_NAME)\"").Groups[1].Value;
            browser.Post(new Dictionary<string, string> { { strBox, "列表改名" } }, browser.Target("列表0", "LinkButton_Update"));
            Assert.Contains("列表改名<", browser.Html);
            // Rows are looked up by id together with name, so finding the row under the new name
            // proves the rename was saved.
            Assert.NotNull(bll.GetModel(model.USER_ID, "列表改名"));

            string strPhoto = "upload/list_delete.png";
            Directory.CreateDirectory(Path.Combine(host.SiteDir, "upload"));
            // A real file in the site's upload folder lets the test see that deleting the row also
            // removes its photo.
            File.WriteAllBytes(Path.Combine(host.SiteDir, strPhoto), Png(System.Drawing.Color.Red));
            Model_USER doomed = AddUser("列表删除", strPhoto);
            // Reload so that Html holds the new row before Target searches it.
            browser.Get("YongHuXinXi_list.aspx");
            browser.Post(new Dictionary<string, string>(), browser.Target("列表删除<", "LinkButton_Del"));
            Assert.DoesNotContain("列表删除<", browser.Html);
            Assert.False(bll.Exists(doomed.USER_ID, "列表删除"));
            Assert.False(File.Exists(Path.Combine(host.SiteDir, strPhoto)));

            AddUser("列表引号", "upload/o'neil.png");
            // A photo path with an apostrophe must come out HTML-encoded inside the single-quoted
            // src.
            Assert.Contains("<img src='upload/o&#39;neil.png'>", browser.Get("YongHuXinXi_list.aspx"));
        }

        [Fact]
        public void Search_ByNameAndByCountryAndProvince()
        {
            AddUser("查询甲");
            // Added directly, with another country and province and no password or nation, so the
            // two rows differ on each search field.
            bll.Add(new Model_USER { USER_NAME = "查询乙", USER_COUNTRY = 2, USER_PROVINCE = 3 });
            browser.Get("YongHuXinXi_search.aspx");
            string strHtml = browser.Post(new Dictionary<string, string> { { "USER_NAME", "查询甲" }, { "btnSearch", "查询" } });
            Assert.Contains("查询甲<", strHtml);
            Assert.DoesNotContain("查询乙<", strHtml);

            browser.Get("YongHuXinXi_search.aspx");
            strHtml = browser.Post(new Dictionary<string, string> { { "USER_PWD", "pw_查询甲" }, { "btnSearch", "查询" } });
            Assert.Contains("查询甲<", strHtml);
            // The password field is searchable but is never displayed.
            Assert.DoesNotContain("pw_查询甲<", strHtml);
            browser.Get("YongHuXinXi_search.aspx");
            // The name is a substring of the stored password pw_查询甲, yet the search finds nothing,
            // so password search is expected not to match by containment.
            Assert.DoesNotContain("查询甲<", browser.Post(new Dictionary<string, string> { { "USER_PWD", "查询甲" }, { "btnSearch", "查询" } }));

            browser.Get("YongHuXinXi_search.aspx");
            // Using USER_COUNTRY as the target fires the list's auto postback, which refills the
            // province list for country 2.
            strHtml = browser.Post(new Dictionary<string, string> { { "USER_COUNTRY", "2" } }, "USER_COUNTRY");
            Assert.Contains(">东京</option>", strHtml);
            Assert.DoesNotContain(">北京</option>", strHtml);
            // Posts from the refilled page, so country 2 is carried along through the form's
            // selected option.
            strHtml = browser.Post(new Dictionary<string, string> { { "USER_PROVINCE", "3" }, { "btnSearch", "查询" } });
            Assert.Contains("查询乙<", strHtml);
            Assert.DoesNotContain("查询甲<", strHtml);

            strHtml = browser.Post(new Dictionary<string, string> { { "USER_ID", "abc" }, { "btnSearch", "查询" } });
            // A non-numeric id is expected to produce a validation message instead of an error
            // page.
            Assert.Contains("编号须为数字", strHtml);
        }

        [Fact]
        public void Add_UploadsEditsDeletesFilesAndDownloads()
        {
            byte[] photos2 = Png(System.Drawing.Color.White);
            // The apostrophe in the query string is checked later, in the script that returns to
            // the caller.
            browser.Get("YongHuXinXi_add.aspx?from=o'neil");
            Assert.Contains("onFocus=\"WdatePicker({dateFmt:&#39;yyyy-MM-dd&#39;})\"", browser.Html);
            // Country 1 refills the province list, and the later submit keeps country 1 through
            // this page's selected option.
            browser.Post(new Dictionary<string, string> { { "USER_COUNTRY", "1" } }, "USER_COUNTRY");
            Assert.Contains(">广东</option>", browser.Html);
            string strHtml = browser.Post(
                new Dictionary<string, string> { { "USER_NAME", "新增甲" }, { "USER_PWD", "pw_新增甲" }, { "USER_BIRTHDAY", "1999-09-09" }, { "USER_NATION", "1" }, { "USER_PROVINCE", "2" }, { "btnSubmit", "保存" } },
                files: new Dictionary<string, Tuple<string, byte[]>> { { "USER_PHOTO", Tuple.Create("me.png", Png(System.Drawing.Color.Blue)) }, { "USER_PHOTOS2", Tuple.Create("me2.png", photos2) } });
            Assert.Contains("ShowMsg(\"保存数据成功\")", strHtml);
            Assert.Contains("from=o\\u0027neil')", strHtml);

            Model_USER model = bll.GetModelList("USER_NAME = '新增甲'").Single();
            Assert.Equal(new DateTime(1999, 9, 9), model.USER_BIRTHDAY);
            // Nation and province come from the posted values, and country from the earlier
            // postback.
            Assert.Equal(new int?[] { 1, 1, 2 }, new[] { model.USER_NATION, model.USER_COUNTRY, model.USER_PROVINCE });
            // The upload is stored under a generated lower-case alphanumeric name that keeps the
            // .png extension, not under me.png.
            Assert.Matches("^upload/[0-9a-z]+\\.png$", model.USER_PHOTO);
            string strPhotoFile = Path.Combine(host.SiteDir, model.USER_PHOTO);
            Assert.True(File.Exists(strPhotoFile));
            using (MemoryStream ms = new MemoryStream(model.USER_PHOTOS2))
            using (System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(ms))
            {
                // The stored USER_PHOTOS2 bytes are not the all-white upload as it was sent: a
                // corner stays white while the middle is expected to change.
                Assert.Equal(System.Drawing.Color.White.ToArgb(), bmp.GetPixel(5, 5).ToArgb());
                Assert.NotEqual(System.Drawing.Color.White.ToArgb(), bmp.GetPixel(30, 30).ToArgb());
            }

            // Edit mode is reached by id and name in the query string, the same pair the BLL uses
            // as its key.
            string strEdit = "YongHuXinXi_add.aspx?USER_ID=" + model.USER_ID + "&USER_NAME=" + Uri.EscapeDataString("新增甲");
            strHtml = browser.Get(strEdit);
            Assert.Contains("value=\"1999-09-09\"", strHtml);
            Assert.DoesNotContain("pw_新增甲", strHtml);
            // Only the email changes; the password box comes back empty, yet the stored password
            // is expected to survive.
            browser.Post(new Dictionary<string, string> { { "USER_EMAIL", "a@b.cn" }, { "btnSubmit", "修改" } });
            Assert.Equal("a@b.cn", bll.GetModel(model.USER_ID, "新增甲").USER_EMAIL);
            Assert.Equal("pw_新增甲", bll.GetModel(model.USER_ID, "新增甲").USER_PWD);

            browser.Get(strEdit);
            // A .txt upload is rejected, and the existing photo file is kept.
            Assert.Contains("不允许上载该类型文件", browser.Post(new Dictionary<string, string> { { "btnSubmit", "修改" } },
                files: new Dictionary<string, Tuple<string, byte[]>> { { "USER_PHOTO", Tuple.Create("me.txt", new byte[] { 1 }) } }));
            Assert.True(File.Exists(strPhotoFile));
            browser.Get(strEdit);
            browser.Post(new Dictionary<string, string> { { "btnSubmit", "修改" } },
                files: new Dictionary<string, Tuple<string, byte[]>> { { "USER_PHOTO", Tuple.Create("new.png", Png(System.Drawing.Color.Green)) } });
            // After a valid new photo, the file at the old path is still expected to exist.
            Assert.True(File.Exists(strPhotoFile));

            browser.Get(strEdit);
            // The download button's postback answers with the blob as an attachment instead of a
            // page.
            browser.Post(new Dictionary<string, string>(), "btn_USER_PHOTOS2_file");
            System.Net.Http.Headers.ContentDispositionHeaderValue disposition = browser.Response.Content.Headers.ContentDisposition;
            Assert.Equal("attachment", disposition.DispositionType.ToLowerInvariant());
            // The file name is the field name, the id and the user name, URL-encoded as UTF-8 in
            // lower-case hex.
            Assert.Equal("USER_PHOTOS2_" + model.USER_ID + "_%e6%96%b0%e5%a2%9e%e7%94%b2", disposition.FileName);
            Assert.Equal(model.USER_PHOTOS2, browser.Response.Content.ReadAsByteArrayAsync().Result);

            browser.Get(strEdit);
            Assert.Contains("成功删除文件", browser.Post(new Dictionary<string, string>(), "btn_USER_PHOTO_file_del"));
            Assert.False(File.Exists(strPhotoFile));
            browser.Get(strEdit);
            browser.Post(new Dictionary<string, string>(), "btn_USER_PHOTOS2_file_del");
            model = bll.GetModel(model.USER_ID, "新增甲");
            // Deleting the file clears USER_PHOTO to an empty string, while the blob column
            // becomes null.
            Assert.Equal("", model.USER_PHOTO);
            Assert.Null(model.USER_PHOTOS2);
            // Removes the row so a rerun can insert 新增甲 again and Single still finds exactly one.
            bll.Delete(model.USER_ID, "新增甲");
        }

        [Fact]
        public void Add_RefusesAnEmptyName()
        {
            browser.Get("YongHuXinXi_add.aspx");
            string strHtml = browser.Post(new Dictionary<string, string> { { "USER_NAME", "" }, { "USER_NATION", "1" }, { "btnSubmit", "保存" } });
            Assert.Contains("alert(\"输入信息不正确\")", strHtml);
            Assert.Contains("姓名不能为空", strHtml);
            // Nothing was stored under an empty name.
            Assert.Empty(bll.GetModelList("USER_NAME = ''"));
        }

        [Fact]
        public void Detail_ShowsNamesOrAlerts()
        {
            Model_USER model = AddUser("详情甲");
            string strHtml = browser.Get("YongHuXinXi_detail.aspx?USER_ID=" + model.USER_ID + "&USER_NAME=" + Uri.EscapeDataString("详情甲"));
            Assert.Matches("lab_USER_NATION_Show\">回族<", strHtml);
            Assert.Matches("lab_USER_COUNTRY_Show\">中国<", strHtml);
            Assert.Matches("lab_USER_PROVINCE_Show\">广东<", strHtml);
            // No download button is expected when the user has no USER_PHOTOS2 bytes.
            Assert.DoesNotContain("btn_USER_PHOTOS2_file", strHtml);
            Assert.DoesNotContain("pw_详情甲", strHtml);

            byte[] photos2 = Png(System.Drawing.Color.Blue);
            model = AddUser("详情乙", "", photos2);
            Assert.Contains("btn_USER_PHOTOS2_file", browser.Get("YongHuXinXi_detail.aspx?USER_ID=" + model.USER_ID + "&USER_NAME=" + Uri.EscapeDataString("详情乙")));
            browser.Post(new Dictionary<string, string>(), "btn_USER_PHOTOS2_file");
            Assert.Equal("attachment", browser.Response.Content.Headers.ContentDisposition.DispositionType.ToLowerInvariant());
            Assert.Equal(photos2, browser.Response.Content.ReadAsByteArrayAsync().Result);
            // Without USER_NAME the key is incomplete and an alert is expected; an unknown id with
            // a name draws a different alert.
            Assert.Contains("alert(\"未指定合法的参数！\")", browser.Get("YongHuXinXi_detail.aspx?USER_ID=" + model.USER_ID));
            Assert.Contains("alert(\"未找到指定记录！\")", browser.Get("YongHuXinXi_detail.aspx?USER_ID=999999&USER_NAME=x"));
        }
    }
}

/*
 * Runs the business classes for nations, countries, provinces and users against the SQL Server
 * test database. Each test adds rows, finds them again through a filter, updates and checks them,
 * then deletes them. Expected values, such as the nation with id 1 or the country codes 86 and 81,
 * are seed rows the tests rely on. Each test removes what it added so the seed counts hold. The
 * SqlServer collection keeps these tests from running in parallel with other tests in that
 * collection.
 */
extern alias systemdata;
using System;
using System.Collections.Generic;
using systemdata::System.Data;
using System.Linq;
using ElviLin.BLL;
using ElviLin.Model;
using Xunit;

namespace ElviLin.Tests
{
    [Collection("SqlServer")]
    public class DataLayerTests
    {
        [Fact]
        public void Nation_EachJob()
        {
            BLL_NATION bll = new BLL_NATION();
            Assert.Equal("汉族", bll.GetModel(1).NATION_NAME);
            bll.Add(new Model_NATION { NATION_NAME = "壮族" });
            // Single also checks that the filter matches exactly one row, so a leftover row from
            // an earlier run fails here.
            Model_NATION model = bll.GetModelList("NATION_NAME = '壮族'").Single();
            Assert.True(bll.Exists(model.NATION_ID));
            model.NATION_NAME = "苗族";
            bll.Update(model);
            Assert.Equal("苗族", bll.GetModel(model.NATION_ID).NATION_NAME);
            Assert.Equal(1, bll.GetDataSet("NATION_NAME = '苗族'").Tables[0].Rows.Count);
            bll.Delete(model.NATION_ID);
            Assert.False(bll.Exists(model.NATION_ID));
            // A missing id gives null rather than an exception.
            Assert.Null(bll.GetModel(model.NATION_ID));
        }

        [Fact]
        public void Country_EachJob()
        {
            BLL_COUNTRY bll = new BLL_COUNTRY();
            bll.Add(new Model_COUNTRY { COUNTRY_CN = "法国", COUNTRY_EN = "France", COUNTRY_AREA_CODE = 33 });
            // The filter and the sort go in as separate arguments. The two seeded codes above 30
            // come first in descending order.
            DataTable dt = bll.GetDataTable("COUNTRY_AREA_CODE > 30", "COUNTRY_AREA_CODE desc");
            Assert.Equal(new[] { 86, 81, 33 }, dt.Rows.Cast<DataRow>().Select(dr => Convert.ToInt32(dr["COUNTRY_AREA_CODE"])));
            Model_COUNTRY model = bll.GetModelList("COUNTRY_EN = 'France'").Single();
            // A nullable code set to null is stored as NULL and read back as null.
            model.COUNTRY_AREA_CODE = null;
            bll.Update(model);
            Assert.Null(bll.GetModel(model.COUNTRY_ID).COUNTRY_AREA_CODE);
            Assert.True(bll.Exists(model.COUNTRY_ID));
            bll.Delete(model.COUNTRY_ID);
            Assert.False(bll.Exists(model.COUNTRY_ID));
            // An empty filter returns every row: the two seeded countries once France is gone.
            Assert.Equal(2, bll.GetDataSet("").Tables[0].Rows.Count);
        }

        [Fact]
        public void Province_EachJob()
        {
            BLL_PROVINCE bll = new BLL_PROVINCE();
            // Country 1 has two seeded provinces, returned in this order.
            Assert.Equal(new[] { "北京", "广东" }, bll.GetDataTable("COUNTRY_ID=1").Rows.Cast<DataRow>().Select(dr => dr["PROVINCE_CN"].ToString()));
            bll.Add(new Model_PROVINCE { COUNTRY_ID = 2, PROVINCE_CN = "大阪", PROVINCE_EN = "Osaka" });
            Model_PROVINCE model = bll.GetModelList("PROVINCE_EN = 'Osaka'").Single();
            Assert.Equal(2, model.COUNTRY_ID);
            model.PROVINCE_CN = "大阪府";
            bll.Update(model);
            Assert.Equal("大阪府", bll.GetModel(model.PROVINCE_ID).PROVINCE_CN);
            // An empty filter with a descending id sort puts the newest row first.
            Assert.Equal("Osaka", bll.GetDataTable("", "PROVINCE_ID desc").Rows[0]["PROVINCE_EN"]);
            Assert.Single(bll.GetDataSet("PROVINCE_EN = 'Osaka'").Tables[0].Rows);
            Assert.True(bll.Exists(model.PROVINCE_ID));
            bll.Delete(model.PROVINCE_ID);
            Assert.False(bll.Exists(model.PROVINCE_ID));
        }

        [Fact]
        public void User_RoundTripsEveryField()
        {
            BLL_USER bll = new BLL_USER();
            // 9000 bytes cycling through 0 to 255, so the comparison covers every byte value
            // across a long binary column.
            byte[] photo = Enumerable.Range(0, 9000).Select(i => (byte)i).ToArray();
            bll.Add(new Model_USER
            {
                USER_NAME = "张三", USER_PWD = "pw", USER_EMAIL = "z@example.com",
                USER_BIRTHDAY = new DateTime(1990, 5, 6, 7, 8, 9), USER_PHOTO = "upload/a.jpg",
                USER_PHOTOS2 = photo, USER_NATION = 1, USER_COUNTRY = 1, USER_PROVINCE = 2
            });
            bll.Add(new Model_USER { USER_NAME = "李四" });

            Model_USER model = bll.GetModelList("USER_NAME = '张三'").Single();
            // Exists, GetModel and Delete for users take both the id and the name, and a name that
            // does not belong to the id gives false.
            Assert.True(bll.Exists(model.USER_ID, "张三"));
            Assert.False(bll.Exists(model.USER_ID, "李四"));
            model = bll.GetModel(model.USER_ID, "张三");
            Assert.Equal(new DateTime(1990, 5, 6, 7, 8, 9), model.USER_BIRTHDAY);
            Assert.Equal("upload/a.jpg", model.USER_PHOTO);
            Assert.Equal(photo, model.USER_PHOTOS2);
            Assert.Equal(new int?[] { 1, 1, 2 }, new[] { model.USER_NATION, model.USER_COUNTRY, model.USER_PROVINCE });

            DataTable dt = bll.GetDataTable("USER_NAME = '张三'");
            // The table keeps provider types: byte[] for the photo, DateTime for the birthday and
            // int for the id.
            Assert.IsType<byte[]>(dt.Rows[0]["USER_PHOTOS2"]);
            Assert.IsType<DateTime>(dt.Rows[0]["USER_BIRTHDAY"]);
            Assert.IsType<int>(dt.Rows[0]["USER_ID"]);

            Model_USER empty = bll.GetModelList("USER_NAME = '李四'").Single();
            // A user added with only a name reads back with a null birthday, photo and ids.
            Assert.Null(empty.USER_BIRTHDAY);
            Assert.Null(empty.USER_PHOTOS2);
            Assert.Equal(new int?[] { null, null, null }, new[] { empty.USER_NATION, empty.USER_COUNTRY, empty.USER_PROVINCE });

            Assert.Equal("李四", bll.GetDataTable("", "USER_ID desc").Rows[0]["USER_NAME"]);
            // At least two, since other rows may already be in the table.
            Assert.True(bll.GetDataSet().Tables[0].Rows.Count >= 2);

            model.USER_EMAIL = "new@example.com";
            // Setting the photo to null and updating clears the stored bytes.
            model.USER_PHOTOS2 = null;
            bll.Update(model);
            model = bll.GetModel(model.USER_ID, "张三");
            Assert.Equal("new@example.com", model.USER_EMAIL);
            Assert.Null(model.USER_PHOTOS2);

            bll.Delete(model.USER_ID, "张三");
            bll.Delete(empty.USER_ID, "李四");
            Assert.Null(bll.GetModel(model.USER_ID, "张三"));
        }

        [Fact]
        public void BadFilter_ReachesTheCaller()
        {
            // An unknown column and an unclosed quote in a filter both reach the caller as
            // ArgumentException.
            Assert.Throws<ArgumentException>(() => new BLL_USER().GetDataTable("NO_SUCH_COLUMN = 1"));
            Assert.Throws<ArgumentException>(() => new BLL_NATION().GetModelList("NATION_NAME = 'unclosed"));
        }
    }
}

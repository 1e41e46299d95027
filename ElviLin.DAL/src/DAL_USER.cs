/*
 * Reads and writes rows of the [USER] table, mapping them to Model_USER. The row holds account
 * text, a birthday, two photo columns and three integer columns named USER_NATION, USER_COUNTRY
 * and USER_PROVINCE. Statements are built as parameterized text and run on a new
 * BelreraSystem.DBManager.SqlServer helper, which a using block disposes at the end of each call.
 * Exists, Delete and GetModel match on both USER_ID and USER_NAME, while Update matches on USER_ID
 * alone. The list methods append SQL fragments supplied by the caller.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;

namespace ElviLin.DAL
{

	/// <summary>
	/// 数据访问类:DAL_USER
	/// </summary>
	public class DAL_USER
	{
		/// <summary>
		/// No fields are declared, so instances hold no state.
		/// </summary>
		public DAL_USER()
		{}
		#region  BasicMethod



		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int? USER_ID,string USER_NAME)
		{
			// Both USER_ID and USER_NAME must match. A row with the right ID but another name
			// counts as absent, so the result is false. Any nonzero count converts to true.
			StringBuilder strSql=new StringBuilder();
			// The brackets around USER are needed because USER is a reserved word in T-SQL.
			// Without them the statement would not parse.
			strSql.Append("select count(*) from [USER] ");
			strSql.Append("where [USER_ID] = @USER_ID and [USER_NAME] = @USER_NAME");
			SqlParameter[] parameters = {
					new SqlParameter("@USER_ID", SqlDbType.Int,10),
					new SqlParameter("@USER_NAME", SqlDbType.NVarChar,200)			};
			parameters[0].Value = USER_ID;
			parameters[1].Value = USER_NAME;

			using (BelreraSystem.DBManager.SqlServer DbHelperSQL=new BelreraSystem.DBManager.SqlServer())
			{
			return Convert.ToBoolean(DbHelperSQL.ExecScalar(strSql.ToString(),parameters));
			}
		}


		/// <summary>
		/// 增加一条数据
		/// </summary>
		public void Add(ElviLin.Model.Model_USER model)
		{
			// Inserts nine columns and leaves USER_ID for the table to fill. No new ID is
			// returned.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into [USER] (");
			strSql.Append("USER_NAME, USER_PWD, USER_EMAIL, USER_BIRTHDAY, USER_PHOTO, USER_PHOTOS2, USER_NATION, USER_COUNTRY, USER_PROVINCE");
			strSql.Append(") values (");
			strSql.Append("@USER_NAME, @USER_PWD, @USER_EMAIL, @USER_BIRTHDAY, @USER_PHOTO, @USER_PHOTOS2, @USER_NATION, @USER_COUNTRY, @USER_PROVINCE");
			strSql.Append(")");
			// USER_PHOTO is sent as NText, so it holds text. USER_PHOTOS2 is sent as Image, so it
			// holds bytes. The sizes given are the largest values those types allow.
			SqlParameter[] parameters = {
					new SqlParameter("@USER_NAME", SqlDbType.NVarChar,200),
					new SqlParameter("@USER_PWD", SqlDbType.NVarChar,50),
					new SqlParameter("@USER_EMAIL", SqlDbType.NVarChar,50),
					new SqlParameter("@USER_BIRTHDAY", SqlDbType.DateTime,23),
					new SqlParameter("@USER_PHOTO", SqlDbType.NText,1073741823),
					new SqlParameter("@USER_PHOTOS2", SqlDbType.Image,int.MaxValue),
					new SqlParameter("@USER_NATION", SqlDbType.Int,10),
					new SqlParameter("@USER_COUNTRY", SqlDbType.Int,10),
					new SqlParameter("@USER_PROVINCE", SqlDbType.Int,10)};
			// The indexes follow this method's array, which starts at USER_NAME. Update's array
			// starts at USER_ID, so its indexes are shifted by one.
			parameters[0].Value = model.USER_NAME;
			parameters[1].Value = model.USER_PWD;
			parameters[2].Value = model.USER_EMAIL;
			parameters[3].Value = model.USER_BIRTHDAY;
			parameters[4].Value = model.USER_PHOTO;
			parameters[5].Value = model.USER_PHOTOS2;
			parameters[6].Value = model.USER_NATION;
			parameters[7].Value = model.USER_COUNTRY;
			parameters[8].Value = model.USER_PROVINCE;

			using (BelreraSystem.DBManager.SqlServer DbHelperSQL=new BelreraSystem.DBManager.SqlServer())
			{
				DbHelperSQL.ExecNonQuery(strSql.ToString(),parameters);
			}
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(ElviLin.Model.Model_USER model)
		{
			// Rewrites all nine data columns of the row matched by USER_ID only, including
			// USER_NAME. The model must be fully filled, because every unset property is written
			// over the stored value.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update [USER] set ");
			strSql.Append("USER_NAME=@USER_NAME,");
			strSql.Append("USER_PWD=@USER_PWD,");
			strSql.Append("USER_EMAIL=@USER_EMAIL,");
			strSql.Append("USER_BIRTHDAY=@USER_BIRTHDAY,");
			strSql.Append("USER_PHOTO=@USER_PHOTO,");
			strSql.Append("USER_PHOTOS2=@USER_PHOTOS2,");
			strSql.Append("USER_NATION=@USER_NATION,");
			strSql.Append("USER_COUNTRY=@USER_COUNTRY,");
			strSql.Append("USER_PROVINCE=@USER_PROVINCE");
			strSql.Append(" where [USER_ID] = @USER_ID");
			// SqlClient binds by name, so @USER_ID can lead the array though it comes last in the
			// SQL.
			SqlParameter[] parameters = {
					new SqlParameter("@USER_ID", SqlDbType.Int,10),
					new SqlParameter("@USER_NAME", SqlDbType.NVarChar,200),
					new SqlParameter("@USER_PWD", SqlDbType.NVarChar,50),
					new SqlParameter("@USER_EMAIL", SqlDbType.NVarChar,50),
					new SqlParameter("@USER_BIRTHDAY", SqlDbType.DateTime,23),
					new SqlParameter("@USER_PHOTO", SqlDbType.NText,1073741823),
					new SqlParameter("@USER_PHOTOS2", SqlDbType.Image,int.MaxValue),
					new SqlParameter("@USER_NATION", SqlDbType.Int,10),
					new SqlParameter("@USER_COUNTRY", SqlDbType.Int,10),
					new SqlParameter("@USER_PROVINCE", SqlDbType.Int,10)};
			parameters[0].Value = model.USER_ID;
			parameters[1].Value = model.USER_NAME;
			parameters[2].Value = model.USER_PWD;
			parameters[3].Value = model.USER_EMAIL;
			parameters[4].Value = model.USER_BIRTHDAY;
			parameters[5].Value = model.USER_PHOTO;
			parameters[6].Value = model.USER_PHOTOS2;
			parameters[7].Value = model.USER_NATION;
			parameters[8].Value = model.USER_COUNTRY;
			parameters[9].Value = model.USER_PROVINCE;

			using (BelreraSystem.DBManager.SqlServer DbHelperSQL=new BelreraSystem.DBManager.SqlServer())
			{
				DbHelperSQL.ExecNonQuery(strSql.ToString(),parameters);
			}
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(int? USER_ID,string USER_NAME)
		{
			
			// Deletes only a row where both the ID and the name match. For example, ID 7 with a
			// name that differs from the stored one deletes nothing.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from [USER] ");
			strSql.Append(" where [USER_ID] = @USER_ID and [USER_NAME] = @USER_NAME");
			SqlParameter[] parameters = {
					new SqlParameter("@USER_ID", SqlDbType.Int,10),
					new SqlParameter("@USER_NAME", SqlDbType.NVarChar,200)			};
			parameters[0].Value = USER_ID;
			parameters[1].Value = USER_NAME;

			using (BelreraSystem.DBManager.SqlServer DbHelperSQL=new BelreraSystem.DBManager.SqlServer())
			{
				DbHelperSQL.ExecNonQuery(strSql.ToString(),parameters);
			}
		}


		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public ElviLin.Model.Model_USER GetModel(int? USER_ID,string USER_NAME)
		{
			
			// Loads the row matching both USER_ID and USER_NAME into a new Model_USER, or returns
			// null when none matches.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select USER_ID, USER_NAME, USER_PWD, USER_EMAIL, USER_BIRTHDAY, USER_PHOTO, USER_PHOTOS2, USER_NATION, USER_COUNTRY, USER_PROVINCE from [USER]");
			strSql.Append(" where [USER_ID] = @USER_ID and [USER_NAME] = @USER_NAME");
			SqlParameter[] parameters = {
					new SqlParameter("@USER_ID", SqlDbType.Int,10),
					new SqlParameter("@USER_NAME", SqlDbType.NVarChar,200)			};
			parameters[0].Value = USER_ID;
			parameters[1].Value = USER_NAME;

			ElviLin.Model.Model_USER model=new ElviLin.Model.Model_USER();
			DataSet ds=new DataSet();
			using (BelreraSystem.DBManager.SqlServer DbHelperSQL=new BelreraSystem.DBManager.SqlServer())
			{
				// The DataSet is disconnected, so it can still be read after the helper is
				// disposed.
				ds=DbHelperSQL.GetDataSet(strSql.ToString(),parameters);
			}
			if(ds.Tables[0].Rows.Count>0)
			{
				DataRow dr = ds.Tables[0].Rows[0];
				// DBNull.ToString() is empty, so each guarded column that is NULL keeps the value
				// a new Model_USER starts with, instead of reaching a parse or cast.
				if (dr["USER_ID"].ToString().Length>0)
				{
					model.USER_ID=int.Parse(dr["USER_ID"].ToString());
				}
				model.USER_NAME=dr["USER_NAME"].ToString();
				model.USER_PWD=dr["USER_PWD"].ToString();
				model.USER_EMAIL=dr["USER_EMAIL"].ToString();
				// The birthday is parsed from its string form, so ToString() and DateTime.Parse
				// both use the current culture.
				if (dr["USER_BIRTHDAY"].ToString().Length>0)
				{
					model.USER_BIRTHDAY=DateTime.Parse(dr["USER_BIRTHDAY"].ToString());
				}
				// Text columns use ToString(), so NULL becomes an empty string.
				model.USER_PHOTO=dr["USER_PHOTO"].ToString();
				// A byte[] value's ToString() is its type name, which is never empty. The test
				// therefore only filters out DBNull before the cast to byte[].
				if (dr["USER_PHOTOS2"].ToString().Length>0)
				{
					model.USER_PHOTOS2=(byte[])dr["USER_PHOTOS2"];
				}
				if (dr["USER_NATION"].ToString().Length>0)
				{
					model.USER_NATION=int.Parse(dr["USER_NATION"].ToString());
				}
				if (dr["USER_COUNTRY"].ToString().Length>0)
				{
					model.USER_COUNTRY=int.Parse(dr["USER_COUNTRY"].ToString());
				}
				if (dr["USER_PROVINCE"].ToString().Length>0)
				{
					model.USER_PROVINCE=int.Parse(dr["USER_PROVINCE"].ToString());
				}
				return model;
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetDataSet(string strWhere)
		{
			// strWhere is raw SQL after " where ". Blank input returns every user, and null throws
			// at Trim(). For example, "USER_COUNTRY = 2" selects by that column. The select list
			// includes both photo columns.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select USER_ID, USER_NAME, USER_PWD, USER_EMAIL, USER_BIRTHDAY, USER_PHOTO, USER_PHOTOS2, USER_NATION, USER_COUNTRY, USER_PROVINCE from [USER]");
			if(strWhere.Trim().Length>0)
			{
				strSql.Append(" where "+strWhere);
			}
			using (BelreraSystem.DBManager.SqlServer DbHelperSQL=new BelreraSystem.DBManager.SqlServer())
			{
			return DbHelperSQL.GetDataSet(strSql.ToString());
			}
		}
		/// <summary>
		/// 获得数据表
		/// </summary>
		public DataTable GetDataTable(string strWhere)
		{
			// An empty order means no order by clause is added.
			return GetDataTable(strWhere,"");
		}
		/// <summary>
		/// 获得数据表
		/// </summary>
		public DataTable GetDataTable(string strWhere,string strOrder)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select USER_ID, USER_NAME, USER_PWD, USER_EMAIL, USER_BIRTHDAY, USER_PHOTO, USER_PHOTOS2, USER_NATION, USER_COUNTRY, USER_PROVINCE from [USER]");
			if(strWhere.Trim().Length>0)
			{
				strSql.Append(" where "+strWhere);
			}
			// strOrder is raw SQL after " order by ", for example "USER_NAME". Blank input adds
			// nothing, and null throws at Trim().
			if (strOrder.Trim().Length > 0)
				{
					strSql.Append(" order by " + strOrder);
				}
			using (BelreraSystem.DBManager.SqlServer DbHelperSQL=new BelreraSystem.DBManager.SqlServer())
			{
			return DbHelperSQL.GetDataTable(strSql.ToString());
			}
		}

		#endregion  BasicMethod
	}
}

/*
 * Reads and writes rows of the [PROVINCE] table, mapping them to Model_PROVINCE. Each row carries
 * a COUNTRY_ID alongside its two name columns. Statements are built as parameterized text and run
 * on a new BelreraSystem.DBManager.SqlServer helper, which is disposed by a using block at the end
 * of each call. Exists, Delete and GetModel find a row by PROVINCE_ID. Add and Update write
 * COUNTRY_ID and both names. The list methods can select, for example, all provinces of one
 * country through a filter on COUNTRY_ID.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;

namespace ElviLin.DAL
{

	/// <summary>
	/// 数据访问类:DAL_PROVINCE
	/// </summary>
	public class DAL_PROVINCE
	{
		/// <summary>
		/// No fields are declared, so an instance keeps no state.
		/// </summary>
		public DAL_PROVINCE()
		{}
		#region  BasicMethod



		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int? PROVINCE_ID)
		{
			// The row count goes through Convert.ToBoolean: 0 gives false and any nonzero count
			// gives true.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(*) from [PROVINCE] ");
			strSql.Append("where [PROVINCE_ID] = @PROVINCE_ID");
			SqlParameter[] parameters = {
					new SqlParameter("@PROVINCE_ID", SqlDbType.Int,10)			};
			parameters[0].Value = PROVINCE_ID;

			using (BelreraSystem.DBManager.SqlServer DbHelperSQL=new BelreraSystem.DBManager.SqlServer())
			{
			return Convert.ToBoolean(DbHelperSQL.ExecScalar(strSql.ToString(),parameters));
			}
		}


		/// <summary>
		/// 增加一条数据
		/// </summary>
		public void Add(ElviLin.Model.Model_PROVINCE model)
		{
			// PROVINCE_ID is left for the table to fill. COUNTRY_ID is stored as given, and
			// nothing here checks it against [COUNTRY]. A caller can check it first with
			// DAL_COUNTRY.Exists.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into [PROVINCE] (");
			strSql.Append("COUNTRY_ID, PROVINCE_CN, PROVINCE_EN");
			strSql.Append(") values (");
			strSql.Append("@COUNTRY_ID, @PROVINCE_CN, @PROVINCE_EN");
			strSql.Append(")");
			SqlParameter[] parameters = {
					new SqlParameter("@COUNTRY_ID", SqlDbType.Int,10),
					new SqlParameter("@PROVINCE_CN", SqlDbType.NVarChar,50),
					new SqlParameter("@PROVINCE_EN", SqlDbType.NVarChar,100)};
			// Index 0 is COUNTRY_ID here, but in Update index 0 is PROVINCE_ID. Each method's
			// indexes follow its own parameter array.
			parameters[0].Value = model.COUNTRY_ID;
			parameters[1].Value = model.PROVINCE_CN;
			parameters[2].Value = model.PROVINCE_EN;

			using (BelreraSystem.DBManager.SqlServer DbHelperSQL=new BelreraSystem.DBManager.SqlServer())
			{
				DbHelperSQL.ExecNonQuery(strSql.ToString(),parameters);
			}
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(ElviLin.Model.Model_PROVINCE model)
		{
			// Rewrites COUNTRY_ID and both names of the row matched by model.PROVINCE_ID, which
			// can move a province to another country. A row that is not found is not reported.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update [PROVINCE] set ");
			strSql.Append("COUNTRY_ID=@COUNTRY_ID,");
			strSql.Append("PROVINCE_CN=@PROVINCE_CN,");
			strSql.Append("PROVINCE_EN=@PROVINCE_EN");
			strSql.Append(" where [PROVINCE_ID] = @PROVINCE_ID");
			// Name binding lets @PROVINCE_ID come first in the array while it comes last in the
			// SQL.
			SqlParameter[] parameters = {
					new SqlParameter("@PROVINCE_ID", SqlDbType.Int,10),
					new SqlParameter("@COUNTRY_ID", SqlDbType.Int,10),
					new SqlParameter("@PROVINCE_CN", SqlDbType.NVarChar,50),
					new SqlParameter("@PROVINCE_EN", SqlDbType.NVarChar,100)};
			parameters[0].Value = model.PROVINCE_ID;
			parameters[1].Value = model.COUNTRY_ID;
			parameters[2].Value = model.PROVINCE_CN;
			parameters[3].Value = model.PROVINCE_EN;

			using (BelreraSystem.DBManager.SqlServer DbHelperSQL=new BelreraSystem.DBManager.SqlServer())
			{
				DbHelperSQL.ExecNonQuery(strSql.ToString(),parameters);
			}
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(int? PROVINCE_ID)
		{
			
			// Deletes the row with the given PROVINCE_ID. A missing ID deletes nothing.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from [PROVINCE] ");
			strSql.Append(" where [PROVINCE_ID] = @PROVINCE_ID");
			SqlParameter[] parameters = {
					new SqlParameter("@PROVINCE_ID", SqlDbType.Int,10)			};
			parameters[0].Value = PROVINCE_ID;

			using (BelreraSystem.DBManager.SqlServer DbHelperSQL=new BelreraSystem.DBManager.SqlServer())
			{
				DbHelperSQL.ExecNonQuery(strSql.ToString(),parameters);
			}
		}


		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public ElviLin.Model.Model_PROVINCE GetModel(int? PROVINCE_ID)
		{
			
			// Loads one row by PROVINCE_ID into a new Model_PROVINCE, or returns null when nothing
			// matches.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select PROVINCE_ID, COUNTRY_ID, PROVINCE_CN, PROVINCE_EN from [PROVINCE]");
			strSql.Append(" where [PROVINCE_ID] = @PROVINCE_ID");
			SqlParameter[] parameters = {
					new SqlParameter("@PROVINCE_ID", SqlDbType.Int,10)			};
			parameters[0].Value = PROVINCE_ID;

			ElviLin.Model.Model_PROVINCE model=new ElviLin.Model.Model_PROVINCE();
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
				// DBNull.ToString() is empty, so a NULL ID skips int.Parse and leaves the model's
				// starting value.
				if (dr["PROVINCE_ID"].ToString().Length>0)
				{
					model.PROVINCE_ID=int.Parse(dr["PROVINCE_ID"].ToString());
				}
				// COUNTRY_ID gets the same guard, so a province row with NULL COUNTRY_ID still
				// loads.
				if (dr["COUNTRY_ID"].ToString().Length>0)
				{
					model.COUNTRY_ID=int.Parse(dr["COUNTRY_ID"].ToString());
				}
				// A NULL name becomes an empty string.
				model.PROVINCE_CN=dr["PROVINCE_CN"].ToString();
				model.PROVINCE_EN=dr["PROVINCE_EN"].ToString();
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
			// strWhere is raw SQL after " where ". For example, "COUNTRY_ID = 3" gives "select ...
			// from [PROVINCE] where COUNTRY_ID = 3". Blank input returns all rows, and null throws
			// at Trim().
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select PROVINCE_ID, COUNTRY_ID, PROVINCE_CN, PROVINCE_EN from [PROVINCE]");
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
			// Uses an empty order, so no order by clause is appended.
			return GetDataTable(strWhere,"");
		}
		/// <summary>
		/// 获得数据表
		/// </summary>
		public DataTable GetDataTable(string strWhere,string strOrder)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select PROVINCE_ID, COUNTRY_ID, PROVINCE_CN, PROVINCE_EN from [PROVINCE]");
			if(strWhere.Trim().Length>0)
			{
				strSql.Append(" where "+strWhere);
			}
			// strOrder is raw SQL after " order by ", for example "COUNTRY_ID, PROVINCE_EN". Blank
			// input adds nothing, and null throws at Trim().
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

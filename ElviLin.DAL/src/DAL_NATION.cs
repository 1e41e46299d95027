/*
 * Reads and writes rows of the [NATION] table, which holds an ID and a single NATION_NAME column,
 * and maps them to Model_NATION. Statements are built as parameterized text and run on a new
 * BelreraSystem.DBManager.SqlServer helper, which a using block disposes at the end of the call.
 * Exists, Delete and GetModel find a row by NATION_ID. Add and Update send only the name. The list
 * methods append SQL fragments supplied by the caller.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;

namespace ElviLin.DAL
{

	/// <summary>
	/// 数据访问类:DAL_NATION
	/// </summary>
	public class DAL_NATION
	{
		/// <summary>
		/// Holds no fields, so instances carry no state between calls.
		/// </summary>
		public DAL_NATION()
		{}
		#region  BasicMethod



		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int? NATION_ID)
		{
			// count(*) is passed through Convert.ToBoolean, so a count of 0 gives false and a
			// count of 1 gives true.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(*) from [NATION] ");
			strSql.Append("where [NATION_ID] = @NATION_ID");
			SqlParameter[] parameters = {
					new SqlParameter("@NATION_ID", SqlDbType.Int,10)			};
			parameters[0].Value = NATION_ID;

			using (BelreraSystem.DBManager.SqlServer DbHelperSQL=new BelreraSystem.DBManager.SqlServer())
			{
			return Convert.ToBoolean(DbHelperSQL.ExecScalar(strSql.ToString(),parameters));
			}
		}


		/// <summary>
		/// 增加一条数据
		/// </summary>
		public void Add(ElviLin.Model.Model_NATION model)
		{
			// Only NATION_NAME is inserted, and NATION_ID is left for the table to fill. No new ID
			// is returned.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into [NATION] (");
			strSql.Append("NATION_NAME");
			strSql.Append(") values (");
			strSql.Append("@NATION_NAME");
			strSql.Append(")");
			SqlParameter[] parameters = {
					new SqlParameter("@NATION_NAME", SqlDbType.NVarChar,50)};
			parameters[0].Value = model.NATION_NAME;

			using (BelreraSystem.DBManager.SqlServer DbHelperSQL=new BelreraSystem.DBManager.SqlServer())
			{
				DbHelperSQL.ExecNonQuery(strSql.ToString(),parameters);
			}
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(ElviLin.Model.Model_NATION model)
		{
			// Replaces the name of the row whose NATION_ID equals model.NATION_ID. A missing row
			// is not reported.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update [NATION] set ");
			strSql.Append("NATION_NAME=@NATION_NAME");
			strSql.Append(" where [NATION_ID] = @NATION_ID");
			// Parameters bind by name, so @NATION_ID can come first here although it comes last in
			// the statement text.
			SqlParameter[] parameters = {
					new SqlParameter("@NATION_ID", SqlDbType.Int,10),
					new SqlParameter("@NATION_NAME", SqlDbType.NVarChar,50)};
			parameters[0].Value = model.NATION_ID;
			parameters[1].Value = model.NATION_NAME;

			using (BelreraSystem.DBManager.SqlServer DbHelperSQL=new BelreraSystem.DBManager.SqlServer())
			{
				DbHelperSQL.ExecNonQuery(strSql.ToString(),parameters);
			}
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(int? NATION_ID)
		{
			
			// Deletes by NATION_ID. An ID with no row simply deletes nothing.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from [NATION] ");
			strSql.Append(" where [NATION_ID] = @NATION_ID");
			SqlParameter[] parameters = {
					new SqlParameter("@NATION_ID", SqlDbType.Int,10)			};
			parameters[0].Value = NATION_ID;

			using (BelreraSystem.DBManager.SqlServer DbHelperSQL=new BelreraSystem.DBManager.SqlServer())
			{
				DbHelperSQL.ExecNonQuery(strSql.ToString(),parameters);
			}
		}


		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public ElviLin.Model.Model_NATION GetModel(int? NATION_ID)
		{
			
			// Returns a filled Model_NATION for the first matching row, or null when the query
			// finds no row.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select NATION_ID, NATION_NAME from [NATION]");
			strSql.Append(" where [NATION_ID] = @NATION_ID");
			SqlParameter[] parameters = {
					new SqlParameter("@NATION_ID", SqlDbType.Int,10)			};
			parameters[0].Value = NATION_ID;

			ElviLin.Model.Model_NATION model=new ElviLin.Model.Model_NATION();
			DataSet ds=new DataSet();
			using (BelreraSystem.DBManager.SqlServer DbHelperSQL=new BelreraSystem.DBManager.SqlServer())
			{
				// The disconnected DataSet can still be read after the helper is disposed at the
				// end of the using block.
				ds=DbHelperSQL.GetDataSet(strSql.ToString(),parameters);
			}
			if(ds.Tables[0].Rows.Count>0)
			{
				DataRow dr = ds.Tables[0].Rows[0];
				// DBNull.ToString() is empty, so a NULL NATION_ID skips int.Parse and keeps the
				// model's starting value.
				if (dr["NATION_ID"].ToString().Length>0)
				{
					model.NATION_ID=int.Parse(dr["NATION_ID"].ToString());
				}
				// A NULL name becomes an empty string through ToString().
				model.NATION_NAME=dr["NATION_NAME"].ToString();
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
			// strWhere is appended verbatim after " where ". Blank input returns every row, and
			// null throws at Trim(). For example, "NATION_NAME like 'A%'" filters by name.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select NATION_ID, NATION_NAME from [NATION]");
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
			// Calls the two-argument overload with an empty order, so no order by clause is added.
			return GetDataTable(strWhere,"");
		}
		/// <summary>
		/// 获得数据表
		/// </summary>
		public DataTable GetDataTable(string strWhere,string strOrder)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select NATION_ID, NATION_NAME from [NATION]");
			if(strWhere.Trim().Length>0)
			{
				strSql.Append(" where "+strWhere);
			}
			// strOrder is appended verbatim after " order by ", for example "NATION_NAME". Blank
			// input adds no ordering, and null throws at Trim().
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

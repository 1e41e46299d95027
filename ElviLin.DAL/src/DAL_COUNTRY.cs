/*
 * Reads and writes rows of the [COUNTRY] table, mapping them to and from Model_COUNTRY objects.
 * Statements are built as parameterized SQL text in a StringBuilder and run on a new
 * BelreraSystem.DBManager.SqlServer helper, which a using block disposes when the call ends, so
 * calls share no connection state. Exists, Delete and GetModel find a row by COUNTRY_ID. Add and
 * Update copy the three data columns from the model. The list methods append a filter written by
 * the caller and, in GetDataTable, an ordering.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;

namespace ElviLin.DAL
{

	/// <summary>
	/// 数据访问类:DAL_COUNTRY
	/// </summary>
	public class DAL_COUNTRY
	{
		/// <summary>
		/// The class has no fields, so every instance behaves the same and needs no setup before
		/// its methods are called.
		/// </summary>
		public DAL_COUNTRY()
		{}
		#region  BasicMethod



		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int? COUNTRY_ID)
		{
			// Counts the rows with the given COUNTRY_ID. Convert.ToBoolean turns the count into
			// the result: a count of 0 gives false, and a count of 1 gives true.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(*) from [COUNTRY] ");
			strSql.Append("where [COUNTRY_ID] = @COUNTRY_ID");
			// The ID is sent as a typed Int parameter instead of being pasted into the text, so
			// the statement text is the same for every ID.
			SqlParameter[] parameters = {
					new SqlParameter("@COUNTRY_ID", SqlDbType.Int,10)			};
			parameters[0].Value = COUNTRY_ID;

			// Returning inside the using block still disposes the helper, after the scalar has
			// been read.
			using (BelreraSystem.DBManager.SqlServer DbHelperSQL=new BelreraSystem.DBManager.SqlServer())
			{
			return Convert.ToBoolean(DbHelperSQL.ExecScalar(strSql.ToString(),parameters));
			}
		}


		/// <summary>
		/// 增加一条数据
		/// </summary>
		public void Add(ElviLin.Model.Model_COUNTRY model)
		{
			// COUNTRY_ID is not in the column list, so the table supplies it. The method returns
			// nothing, so a caller that needs the new ID must read it back, for example through
			// GetDataTable.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into [COUNTRY] (");
			strSql.Append("COUNTRY_CN, COUNTRY_EN, COUNTRY_AREA_CODE");
			strSql.Append(") values (");
			strSql.Append("@COUNTRY_CN, @COUNTRY_EN, @COUNTRY_AREA_CODE");
			strSql.Append(")");
			SqlParameter[] parameters = {
					new SqlParameter("@COUNTRY_CN", SqlDbType.NVarChar,50),
					new SqlParameter("@COUNTRY_EN", SqlDbType.NVarChar,100),
					new SqlParameter("@COUNTRY_AREA_CODE", SqlDbType.Int,10)};
			// Values are assigned by index, so indexes 0 to 2 must stay in step with the order of
			// the parameter array above.
			parameters[0].Value = model.COUNTRY_CN;
			parameters[1].Value = model.COUNTRY_EN;
			parameters[2].Value = model.COUNTRY_AREA_CODE;

			using (BelreraSystem.DBManager.SqlServer DbHelperSQL=new BelreraSystem.DBManager.SqlServer())
			{
				DbHelperSQL.ExecNonQuery(strSql.ToString(),parameters);
			}
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(ElviLin.Model.Model_COUNTRY model)
		{
			// Overwrites all three data columns of the row whose COUNTRY_ID equals
			// model.COUNTRY_ID. An ID with no row changes nothing, and the count of affected rows
			// is not checked here.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update [COUNTRY] set ");
			strSql.Append("COUNTRY_CN=@COUNTRY_CN,");
			strSql.Append("COUNTRY_EN=@COUNTRY_EN,");
			strSql.Append("COUNTRY_AREA_CODE=@COUNTRY_AREA_CODE");
			strSql.Append(" where [COUNTRY_ID] = @COUNTRY_ID");
			// @COUNTRY_ID comes first in the array but last in the SQL. SqlClient binds parameters
			// by name, so only the index assignments below must match this array.
			SqlParameter[] parameters = {
					new SqlParameter("@COUNTRY_ID", SqlDbType.Int,10),
					new SqlParameter("@COUNTRY_CN", SqlDbType.NVarChar,50),
					new SqlParameter("@COUNTRY_EN", SqlDbType.NVarChar,100),
					new SqlParameter("@COUNTRY_AREA_CODE", SqlDbType.Int,10)};
			parameters[0].Value = model.COUNTRY_ID;
			parameters[1].Value = model.COUNTRY_CN;
			parameters[2].Value = model.COUNTRY_EN;
			parameters[3].Value = model.COUNTRY_AREA_CODE;

			using (BelreraSystem.DBManager.SqlServer DbHelperSQL=new BelreraSystem.DBManager.SqlServer())
			{
				DbHelperSQL.ExecNonQuery(strSql.ToString(),parameters);
			}
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(int? COUNTRY_ID)
		{
			
			// Removes the row with the given COUNTRY_ID. An ID with no row deletes nothing, and
			// the method reports nothing back.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from [COUNTRY] ");
			strSql.Append(" where [COUNTRY_ID] = @COUNTRY_ID");
			SqlParameter[] parameters = {
					new SqlParameter("@COUNTRY_ID", SqlDbType.Int,10)			};
			parameters[0].Value = COUNTRY_ID;

			using (BelreraSystem.DBManager.SqlServer DbHelperSQL=new BelreraSystem.DBManager.SqlServer())
			{
				DbHelperSQL.ExecNonQuery(strSql.ToString(),parameters);
			}
		}


		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public ElviLin.Model.Model_COUNTRY GetModel(int? COUNTRY_ID)
		{
			
			// Reads one row by COUNTRY_ID into a new Model_COUNTRY, or returns null when no row
			// matches.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select COUNTRY_ID, COUNTRY_CN, COUNTRY_EN, COUNTRY_AREA_CODE from [COUNTRY]");
			strSql.Append(" where [COUNTRY_ID] = @COUNTRY_ID");
			SqlParameter[] parameters = {
					new SqlParameter("@COUNTRY_ID", SqlDbType.Int,10)			};
			parameters[0].Value = COUNTRY_ID;

			ElviLin.Model.Model_COUNTRY model=new ElviLin.Model.Model_COUNTRY();
			DataSet ds=new DataSet();
			using (BelreraSystem.DBManager.SqlServer DbHelperSQL=new BelreraSystem.DBManager.SqlServer())
			{
				// The DataSet is filled before the helper is disposed. A DataSet is disconnected,
				// so it can still be read after the using block.
				ds=DbHelperSQL.GetDataSet(strSql.ToString(),parameters);
			}
			if(ds.Tables[0].Rows.Count>0)
			{
				DataRow dr = ds.Tables[0].Rows[0];
				// A NULL column comes back as DBNull, and DBNull.ToString() is empty. The length
				// test then skips int.Parse, and the property keeps the value a new Model_COUNTRY
				// starts with. For example, a NULL COUNTRY_AREA_CODE is left unset instead of
				// throwing.
				if (dr["COUNTRY_ID"].ToString().Length>0)
				{
					model.COUNTRY_ID=int.Parse(dr["COUNTRY_ID"].ToString());
				}
				// Text columns are copied through ToString(), so a NULL name becomes an empty
				// string, not null.
				model.COUNTRY_CN=dr["COUNTRY_CN"].ToString();
				model.COUNTRY_EN=dr["COUNTRY_EN"].ToString();
				if (dr["COUNTRY_AREA_CODE"].ToString().Length>0)
				{
					model.COUNTRY_AREA_CODE=int.Parse(dr["COUNTRY_AREA_CODE"].ToString());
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
			// strWhere is raw SQL placed after " where ". An empty or whitespace-only string
			// returns every row, and a null strWhere throws at Trim(). For example, "COUNTRY_ID >
			// 5" gives "select ... from [COUNTRY] where COUNTRY_ID > 5".
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select COUNTRY_ID, COUNTRY_CN, COUNTRY_EN, COUNTRY_AREA_CODE from [COUNTRY]");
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
			// Passes an empty order, so no order by clause is added.
			return GetDataTable(strWhere,"");
		}
		/// <summary>
		/// 获得数据表
		/// </summary>
		public DataTable GetDataTable(string strWhere,string strOrder)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select COUNTRY_ID, COUNTRY_CN, COUNTRY_EN, COUNTRY_AREA_CODE from [COUNTRY]");
			if(strWhere.Trim().Length>0)
			{
				strSql.Append(" where "+strWhere);
			}
			// strOrder is raw SQL placed after " order by ", for example "COUNTRY_EN desc". Empty
			// or whitespace adds no ordering, and null throws at Trim().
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

/*
 * Holds one SQL Server connection, opened in the constructor from the SqlServerConnStr connection
 * string in the web configuration, and runs statements on it. Every query method builds its
 * SqlCommand on that shared connection through CreateCommand, which also turns empty parameter
 * values into DBNull. Failures in opening, filling or executing are rethrown as ArgumentException
 * carrying only the original message, so the original exception type and stack are not kept.
 * Dispose closes and releases the connection and nothing reopens it, so each instance serves one
 * using block.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace BelreraSystem.DBManager
{
    public class SqlServer : IDisposable
    {
        /// <summary>
        /// Shared by every command of this instance; it is open from the constructor until Dispose.
        /// </summary>
        SqlConnection conn;
        string strConnString = "";

        public SqlServer()
        {
            // The ConnectionStrings indexer gives null for a name that is not configured, so
            // ToString throws NullReferenceException here before any connection is tried.
            strConnString = System.Web.Configuration.WebConfigurationManager.ConnectionStrings["SqlServerConnStr"].ToString();
            CreateConnection();
        }

        #region 函数部分

        /// <summary>
        /// 创建连接
        /// </summary>
        void CreateConnection()
        {
            try
            {
                if (strConnString.Trim().Length == 0)
                {
                    throw new ArgumentException("数据库连接字符串不能为空");
                }
                conn = new SqlConnection(strConnString);
                conn.Open();
            }
            catch (Exception ex)
            {
                // Both the empty-string check above and a failed Open end up here, so callers see
                // ArgumentException for either.
                throw new ArgumentException(ex.Message);
            }
        }

        /// <summary>
        /// 创建命令，空参数值转换为 DBNull
        /// </summary>
        /// <param name="strSql"></param>
        /// <param name="arrParameter"></param>
        /// <returns></returns>
        SqlCommand CreateCommand(string strSql, SqlParameter[] arrParameter)
        {
            SqlCommand Cmd = new SqlCommand(strSql, conn);
            if (arrParameter != null)
            {
                for (int i = 0; i < arrParameter.Length; i++)
                {
                    // The check goes by ToString, so null, an empty string and any value printing
                    // as empty become DBNull: a parameter set to "" stores NULL, not ''. The
                    // caller's SqlParameter objects are changed in place.
                    if (arrParameter[i].Value == null || arrParameter[i].Value.ToString().Length == 0)
                    {
                        arrParameter[i].Value = DBNull.Value;
                    }

                    Cmd.Parameters.Add(arrParameter[i]);
                }
            }
            return Cmd;
        }
        #endregion

        #region IDisposable成员

        public void Dispose()
        {
            if (conn != null)
            {
                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }

                conn.Dispose();
            }
        }
        #endregion

        #region 成员函数

        /// <summary>
        /// 获取DataTable无参数
        /// </summary>
        /// <param name="strSql"></param>
        /// <returns></returns>
        public DataTable GetDataTable(string strSql)
        {
            // Only the first result set is returned; a statement that returns none leaves the
            // DataSet with no tables and this indexer throws.
            return GetDataSet(strSql, null).Tables[0];
        }

        /// <summary>
        /// DataSet无参数
        /// </summary>
        /// <param name="strSql"></param>
        /// <returns></returns>
        public DataSet GetDataSet(string strSql)
        {
            return GetDataSet(strSql, null);
        }

        /// <summary>
        /// DataSet有参数
        /// </summary>
        /// <param name="strSql"></param>
        /// <param name="arrParameter"></param>
        /// <returns></returns>
        public DataSet GetDataSet(string strSql, SqlParameter[] arrParameter)
        {
            DataSet ds = new DataSet();
            using (SqlCommand Cmd = CreateCommand(strSql, arrParameter))
            using (SqlDataAdapter sda = new SqlDataAdapter(Cmd))
            {
                try
                {
                    sda.Fill(ds);
                }
                catch (Exception ex)
                {
                    throw new ArgumentException(ex.Message);
                }
            }
            return ds;
        }

        /// <summary>
        /// 执行SQL语句并返回第一行第一列的值，带参数查询
        /// </summary>
        /// <param name="strSql"></param>
        /// <param name="arrParameter"></param>
        /// <returns></returns>
        public object ExecScalar(string strSql, SqlParameter[] arrParameter)
        {
            try
            {
                using (SqlCommand Cmd = CreateCommand(strSql, arrParameter))
                {
                    // Gives null when the query returns no rows and DBNull.Value when the first
                    // column of the first row is NULL.
                    return Cmd.ExecuteScalar();
                }
            }
            catch (Exception ex)
            {
                throw new ArgumentException(ex.Message);
            }
        }

        /// <summary>
        /// 执行有参数的SQL语句
        /// </summary>
        /// <param name="strSql"></param>
        /// <param name="arrParameter"></param>
        public int ExecNonQuery(string strSql, SqlParameter[] arrParameter)
        {
            try
            {
                using (SqlCommand Cmd = CreateCommand(strSql, arrParameter))
                {
                    return Cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                throw new ArgumentException(ex.Message);
            }
        }

        #endregion
    }
}

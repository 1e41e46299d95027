/*
 * Wraps one open OLE DB connection with helpers for queries, single-row reads, scalar and
 * non-query execution, and inserts and updates driven by key/value collections. The connection
 * string is resolved in the constructor, and for the file-based providers in the pattern its data
 * source path is made absolute and checked before the connection opens; every later call reuses
 * that connection until Dispose. Insert and Update load the schema or the matching rows into a
 * DataTable, fill them from a SortedItem or SortedList, and let an OleDbCommandBuilder generate
 * the write. SortedItem and SortedListExtend are case-insensitive collections for row data.
 */
using BelreraSystem.Common;
using BelreraSystem.DBManager;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Web;

namespace BelreraSystem.DBManager
{
    #region SortedItem类
    /// <summary>
    /// Dictionary with case-insensitive key access done by linear scans over Keys rather than by a
    /// comparer, so each lookup is O(n) and each stored key keeps the casing it was first added
    /// with.
    /// </summary>
    public class SortedItem : Dictionary<string, object>
    {
        /// <summary>
        /// 索引器
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public object this[string key]	//索引器
        {
            get
            {
                object objReturn = null;
                // The getter throws for an unknown key, then maps the requested casing to the
                // stored one. Example: with UserName stored, item["username"] returns that entry's
                // value.
                if (!(this.ContainsKey(key)))
                {
                    throw new ArgumentException("给定关键字不在字典中：" + key);
                }
                key = GetKeyName(key);
                objReturn = base[key];
                return objReturn;
            }
            set
            {
                // The setter overwrites an entry whose key differs only in case and keeps its
                // stored casing; with no such entry, the key is added as given.
                key = GetKeyName(key);
                base[key] = value;
            }
        }

        /// <summary>
        /// 索引器
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public object this[int index]		//数字索引器
        {
            get
            {
                // The index counts positions in the dictionary's enumeration order. With Count 3,
                // index 3 throws; a negative index passes this check, matches nothing, and the
                // getter returns null.
                if (index > this.Count - 1)
                {
                    throw new ArgumentException("指定索引超出实际范围：" + index.ToString());
                }
                int intIndex = 0;
                Object objReturn = null;

                foreach (Object value in this.Values)
                {
                    if (intIndex == index)
                    {
                        objReturn = value;
                        break;
                    }
                    intIndex++;
                }
                return objReturn;
            }
            set
            {
                // The same check applies; a negative index leaves the collection unchanged.
                if (index > this.Count - 1)
                {
                    throw new ArgumentException("指定索引超出实际范围：" + index.ToString());
                }

                int intIndex = 0;
                foreach (string key in this.Keys)
                {
                    if (intIndex == index)
                    {
                        base[key] = value;
                        break;
                    }
                    intIndex++;
                }
            }
        }

        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="key"></param>
        /// <param name="objValue"></param>
        public void Add(string key, object objValue)
        {
            // The check ignores case, so after Add("id", 1) a call Add("ID", 2) throws.
            if (!(this.ContainsKey(key)))	//添加的key不存在则添加
            {
                base.Add(key, objValue);
            }
            else
            {
                throw new ArgumentException("给定关键字已经存在于字典中" + key);
            }
        }

        /// <summary>
        /// 移除
        /// </summary>
        /// <param name="key"></param>
        public new void Remove(string key)
        {
            // Removing an absent key does nothing.
            if (this.ContainsKey(key))
            {
                key = GetKeyName(key);
                base.Remove(key);
            }
        }

        /// <summary>
        /// 获取键名
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public string GetKeyName(string key)
        {
            // Returns the input unchanged when no stored key matches it ignoring case.
            foreach (String tmpKey in this.Keys)
            {
                if (key.ToLower() == tmpKey.ToLower())
                {
                    key = tmpKey;
                    break;
                }
            }

            return key;
        }

        /// <summary>
        /// 根据数字索引获取KEY
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public string GetKeyName(int index)
        {
            // Returns an empty string when index is negative or not below Count.
            string strRet = "";
            int intIndex = 0;
            foreach (String tmpKey in this.Keys)
            {
                if (intIndex == index)
                {
                    strRet = tmpKey;
                    break;
                }
                intIndex++;
            }
            return strRet;
        }

        /// <summary>
        /// 键是否存在
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public new bool ContainsKey(string key)
        {
            bool blnReturn = false;
            // key must not be null, since ToLower is called on it.
            key = key.ToLower();

            foreach (string strKey in this.Keys)
            {
                if (key == strKey.ToLower())
                {
                    blnReturn = true;
                    break;
                }
            }

            return blnReturn;
        }
    }
    #endregion

    #region SortedListExtend
    /// <summary>
    /// SortedList whose string-keyed members lowercase the key first, so keys are stored, sorted
    /// and matched in lower case.
    /// </summary>
    public class SortedListExtend : SortedList
    {
        public object this[string key]
        {
            get
            {
                // A missing key gives null from the getter; the setter adds or replaces the entry
                // under the lowercased key.
                key = key.ToLower();
                return base[key];
            }
            set
            {
                key = key.ToLower();
                base[key] = value;
            }
        }
        public object this[int index]
        {
            get
            {
                // Positions follow the sorted order of the lowercased keys; an index out of range
                // makes SortedList throw.
                return base.GetByIndex(index);
            }
            set
            {
                base[base.GetKey(index)] = value;
            }
        }

        public new void Add(string key, object objValue)
        {
            key = key.ToLower();
            // Unlike SortedItem.Add, a duplicate key is ignored silently and the first value
            // stays.
            if (!(base.ContainsKey(key)))	//添加的key不存在则添加
            {
                base.Add(key.ToLower(), objValue);
            }
        }

        public new void Remove(string key)
        {
            key = key.ToLower();
            if (base.ContainsKey(key))
            {
                base.Remove(key.ToLower());
            }
        }

        public bool ContainsKey(string key)
        {
            key = key.ToLower();
            bool blnReturn = false;

            if (base.ContainsKey(key))
            {
                blnReturn = true;
            }

            return blnReturn;
        }


        public new bool Contains(string key)
        {
            return this.ContainsKey(key);
        }
    }
    #endregion

    public class Access: IDisposable
    {
        /// <summary>
        /// Opened in the constructor and used by every query method until Dispose.
        /// </summary>
        OleDbConnection conn;
        string strConnString = "";

        public Access()
        {
            // An empty argument makes SetConnStr read the configured connection string.
            SetConnStr("");
            CreateConnection();
        }

        public Access(string strDBConnStr)
        {
            SetConnStr(strDBConnStr);
            CreateConnection();
        }

        /// <summary>
        /// Setting this after construction does not reopen or change the connection that is already
        /// open.
        /// </summary>
        public string ConnString
        {
            get { return strConnString; }
            set { strConnString = value; }
        }

        #region 函数部分

        void SetConnStr(string strDBConnStr)
        {
            // An empty argument falls back to the AccessConnStr connection string entry; if that
            // entry is absent, ToString is called on null and throws.
            if (strDBConnStr.Trim().Length == 0)
            {
                strConnString = System.Web.Configuration.WebConfigurationManager.ConnectionStrings["AccessConnStr"].ToString();
            }
            else
            {
                strConnString = strDBConnStr;
            }

            // Path rewriting runs only when the Provider value matches one of the two providers in
            // the pattern, followed by a separator or the end of the string.
            if (RegExp.RegCheck("(Provider)([ \\t]*)(=)([ \\t]*)(Microsoft\\.Jet\\.OLEDB\\.4\\.0|vfpoledb\\.1)([ \\t]*)(;|$| |\\t)", strConnString))
            {
                // 路径可含空格，到 ";" 或结尾为止
                string strRegx = "(Data)([ \\t]+)(Source)([ \\t]*)(=)([ \\t]*)(.*?)([ \\t]*)(;|$)";

                // Group 7 is the path, matched lazily so blanks before ';' fall into group 8
                // instead.
                string strDbPath = RegExp.RegMatch(strRegx, strConnString, "$7", true);

                //转换为绝对路径
                FileSys fs = new FileSys();

                strDbPath = fs.GetAbsPath(strDbPath);

                if (!File.Exists(strDbPath))
                {
                    throw new ArgumentException("未找到指定数据库：" + strDbPath);
                }

                // Rebuilds the clause from groups 1, 2, 3 and 5, the absolute path and the
                // terminator in group 9, dropping the blanks around '='. Example: 'Data Source =
                // data.mdb;' becomes 'Data Source=' plus the absolute path plus ';'.
                strConnString = RegExp.RegReplace(strRegx, strConnString, "$1$2$3$5" + strDbPath + "$9");
            }
        }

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
                conn = new OleDbConnection(strConnString);
                conn.Open();
            }
            catch (Exception ex)
            {
                // An empty connection string and any open failure both surface as
                // ArgumentException with the original message.
                throw new ArgumentException(ex.Message);
            }
        }
        #endregion

        #region IDisposable成员

        public void Dispose()
        {
            if (conn != null)
            {
                // Only an open connection is closed; Dispose on the connection follows either way.
                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }

                conn.Dispose();
            }
        }
        #endregion

        #region 成员函数

        public DataTable GetDataTableSchema(string strTableName)
        {
            // Brackets are stripped and the name wrapped again, so Users and [Users] both give
            // select top 1 * from [Users].
            strTableName = strTableName.Replace("[", "").Replace("]", "");
            string strSql = "select top 1 * from [" + strTableName + "]";

            DataTable dtRet = GetDataTable(strSql);
            // Clear drops the fetched row but keeps the columns, leaving an empty table with the
            // structure of the result.
            dtRet.Clear();
            return dtRet;
        }

        /// <summary>
        /// 获取DataTable无参数
        /// </summary>
        /// <param name="strSql"></param>
        /// <returns></returns>
        public DataTable GetDataTable(string strSql)
        {
            return GetDataTable(strSql, null);
        }

        /// <summary>
        /// 获取DataTable有参数
        /// </summary>
        /// <param name="strSql"></param>
        /// <param name="arrParameter"></param>
        /// <returns></returns>
        public DataTable GetDataTable(string strSql, OleDbParameter[] arrParameter)
        {
            DataTable dt = new DataTable();
            OleDbDataAdapter oda = new OleDbDataAdapter();
            // OLE DB parameters are positional, so the array order must match the order of the
            // placeholders in strSql; a parameter object already held by another command's
            // collection cannot be added again.
            if (arrParameter != null)	//有参数
            {
                OleDbCommand Cmd = new OleDbCommand(strSql, conn);
                for (int i = 0; i < arrParameter.Length; i++)
                {
                    Cmd.Parameters.Add(arrParameter[i]);
                }
                oda = new OleDbDataAdapter(Cmd);
            }
            else
            {
                oda = new OleDbDataAdapter(strSql, conn);
            }
            OleDbCommandBuilder builder = new OleDbCommandBuilder(oda);
            builder.QuotePrefix = "[";
            builder.QuoteSuffix = "]";
            try
            {
                // The connection is already open, so Fill uses it and leaves it open.
                oda.Fill(dt);
            }
            catch (Exception ex)
            {
                throw new ArgumentException(ex.Message);
            }
            finally
            {
                oda.Dispose();
                builder.Dispose();
            }

            return dt;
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
        public DataSet GetDataSet(string strSql, OleDbParameter[] arrParameter)
        {
            DataSet ds = new DataSet();
            OleDbDataAdapter oda = new OleDbDataAdapter();
            if (arrParameter != null)	//有参数
            {
                OleDbCommand Cmd = new OleDbCommand(strSql, conn);
                for (int i = 0; i < arrParameter.Length; i++)
                {
                    Cmd.Parameters.Add(arrParameter[i]);
                }
                oda = new OleDbDataAdapter(Cmd);
            }
            else
            {
                oda = new OleDbDataAdapter(strSql, conn);
            }
            OleDbCommandBuilder builder = new OleDbCommandBuilder(oda);
            builder.QuotePrefix = "[";
            builder.QuoteSuffix = "]";
            try
            {
                // Each result set the provider returns becomes one table in the DataSet.
                oda.Fill(ds);
            }
            catch (Exception ex)
            {
                throw new ArgumentException(ex.Message);
            }
            finally
            {
                oda.Dispose();
                builder.Dispose();
            }
            return ds;
        }

        /// <summary>
        /// 读操作无参数
        /// </summary>
        /// <param name="strSql"></param>
        /// <returns></returns>
        public SortedItem Read(string strSql)
        {
            return Read(strSql, null);
        }
        /// <summary>
        /// 读操作有参数
        /// </summary>
        /// <param name="strSql"></param>
        /// <param name="arrParameter"></param>
        /// <returns></returns>
        public SortedItem Read(string strSql, OleDbParameter[] arrParameter)
        {
            SortedItem itemRet = new SortedItem();
            OleDbCommand Cmd = new OleDbCommand(strSql, conn);
            try
            {
                if (arrParameter != null)	//有参数
                {
                    for (int i = 0; i < arrParameter.Length; i++)
                    {
                        Cmd.Parameters.Add(arrParameter[i]);
                    }
                }

                using (OleDbDataReader odr = Cmd.ExecuteReader())
                {
                    // Only the first row is read; with no rows the result has Count 0 and its
                    // string indexer throws for any key.
                    if (odr.Read())
                    {
                        for (int i = 0; i < odr.FieldCount; i++)
                        {
                            // Two columns whose names repeat or differ only in case make
                            // SortedItem.Add throw, which reaches the caller as ArgumentException.
                            itemRet.Add(odr.GetName(i), odr.GetValue(i));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new ArgumentException(ex.Message);
            }
            finally
            {
                // The command is disposed whether or not reading succeeded.
                Cmd.Dispose();
            }
            return itemRet;

        }

        /// <summary>
        /// 插入记录函数
        /// </summary>
        /// <param name="item"></param>
        /// <param name="strTable"></param>
        public void Insert(SortedItem item, string strTable)
        {
            strTable = strTable.Replace("[", "").Replace("]", "");
            string strSql = "select top 1 * from [" + strTable + "]";
            OleDbDataAdapter oda = new OleDbDataAdapter(strSql, conn);
            OleDbCommandBuilder builder = new OleDbCommandBuilder(oda);
            builder.QuotePrefix = "[";
            builder.QuoteSuffix = "]";
            try
            {
                DataTable dt = new DataTable();
                // FillSchema loads columns and constraints without rows, giving NewRow the table's
                // structure.
                oda.FillSchema(dt, SchemaType.Mapped);
                DataRow dr = dt.NewRow();

                foreach (String key in item.Keys)
                {
                    // Values that StringExtend.IsEmpty reports as empty are not assigned, so those
                    // columns keep their default or DBNull; a key naming no column throws.
                    if (!StringExtend.IsEmpty(item[key]))
                    {
                        dr[key] = item[key];
                    }
                }

                dt.Rows.Add(dr);

                // The builder generates the INSERT from the select during Update, so it is
                // disposed only afterwards; the lock serializes writes made through this instance.
                lock (this)
                {
                    oda.Update(dt);
                }
            }
            catch (Exception ex)
            {
                throw new ArgumentException(ex.Message);
            }
            finally
            {
                oda.Dispose();
                builder.Dispose();
            }
        }

        /// <summary>
        /// 插入记录函数
        /// </summary>
        /// <param name="sl"></param>
        /// <param name="strTable"></param>
        public void Insert(SortedList sl, string strTable)
        {
            strTable = strTable.Replace("[", "").Replace("]", "");
            string strSql = "select top 1 * from [" + strTable + "]";
            OleDbDataAdapter oda = new OleDbDataAdapter(strSql, conn);
            OleDbCommandBuilder builder = new OleDbCommandBuilder(oda);
            builder.QuotePrefix = "[";
            builder.QuoteSuffix = "]";
            try
            {
                DataTable dt = new DataTable();
                oda.FillSchema(dt, SchemaType.Mapped);
                DataRow dr = dt.NewRow();

                IDictionaryEnumerator ide = sl.GetEnumerator();
                while (ide.MoveNext())
                {
                    if (!StringExtend.IsEmpty(ide.Value))
                    {
                        // Keys become column names through ToString; empty values and unknown
                        // columns behave as in the SortedItem overload.
                        dr[ide.Key.ToString()] = ide.Value;
                    }
                }

                dt.Rows.Add(dr);

                lock (this)
                {
                    oda.Update(dt);
                }
            }
            catch (Exception ex)
            {
                throw new ArgumentException(ex.Message);
            }
            finally
            {
                oda.Dispose();
                builder.Dispose();
            }
        }


        /// <summary>
        /// 更新记录函数
        /// </summary>
        /// <param name="item"></param>
        /// <param name="strTableName"></param>
        /// <param name="strWhere"></param>
        public void Update(SortedItem item, string strTableName, string strWhere)
        {
            strTableName = strTableName.Replace("[", "").Replace("]", "");
            string strSql = "select * from [" + strTableName + "] ";
            // Without a condition, every row of the table is loaded and updated.
            if (strWhere != null && strWhere.Trim().Length > 0)
            {
                strSql += " where " + strWhere;
            }
            OleDbDataAdapter oda = new OleDbDataAdapter(strSql, conn);
            OleDbCommandBuilder builder = new OleDbCommandBuilder(oda);
            builder.QuotePrefix = "[";
            builder.QuoteSuffix = "]";
            try
            {
                DataTable dt = new DataTable();
                oda.Fill(dt);

                foreach (DataRow dr in dt.Rows)
                {
                    foreach (string key in item.Keys)
                    {
                        // Unlike Insert, an empty value is written as DBNull and clears the
                        // column.
                        if (!StringExtend.IsEmpty(item[key]))
                        {
                            dr[key] = item[key];
                        }
                        else
                        {
                            dr[key] = DBNull.Value;
                        }
                    }
                }
                lock (this)
                {
                    // The generated UPDATE needs key column information from the select, so a
                    // table with no primary key or unique column makes Update throw.
                    oda.Update(dt);
                }
            }

            catch (Exception ex)
            {
                throw new ArgumentException(ex.Message);
            }
            finally
            {
                oda.Dispose();
                builder.Dispose();
            }
        }
        /// <summary>
        /// 更新记录函数
        /// </summary>
        /// <param name="sl"></param>
        /// <param name="strTableName"></param>
        /// <param name="strWhere"></param>
        public void Update(SortedList sl, string strTableName, string strWhere)
        {
            strTableName = strTableName.Replace("[", "").Replace("]", "");
            string strSql = "select * from [" + strTableName + "] ";
            if (strWhere != null && strWhere.Trim().Length > 0)
            {
                strSql += " where " + strWhere;
            }
            OleDbDataAdapter oda = new OleDbDataAdapter(strSql, conn);
            OleDbCommandBuilder builder = new OleDbCommandBuilder(oda);
            builder.QuotePrefix = "[";
            builder.QuoteSuffix = "]";

            try
            {
                DataTable dt = new DataTable();
                oda.Fill(dt);

                IDictionaryEnumerator ide = sl.GetEnumerator();


                foreach (DataRow dr in dt.Rows)
                {
                    // The enumerator is spent after the first row; Reset rewinds it so each row
                    // receives every value, not only the first row.
                    ide.Reset();
                    while (ide.MoveNext())
                    {
                        if (!StringExtend.IsEmpty(ide.Value))
                        {
                            dr[ide.Key.ToString()] = ide.Value;
                        }
                        else
                        {
                            dr[ide.Key.ToString()] = DBNull.Value;
                        }
                    }
                }

                lock (this)
                {
                    oda.Update(dt);
                }
            }

            catch (Exception ex)
            {
                throw new ArgumentException(ex.Message);
            }
            finally
            {
                oda.Dispose();
                builder.Dispose();
            }
        }

        /// <summary>
        /// 执行SQL语句并返回第一行第一列的值
        /// </summary>
        /// <param name="strSql"></param>
        /// <returns></returns>
        public object ExecScalar(string strSql)
        {
            return ExecScalar(strSql, null);
        }

        /// <summary>
        /// 执行SQL语句并返回第一行第一列的值，带参数查询
        /// </summary>
        /// <param name="strSql"></param>
        /// <param name="arrParameter"></param>
        /// <returns></returns>
        public object ExecScalar(string strSql, OleDbParameter[] arrParameter)
        {
            try
            {
                using (OleDbCommand Cmd = new OleDbCommand(strSql, conn))
                {
                    if (arrParameter != null)
                    {
                        for (int i = 0; i < arrParameter.Length; i++)
                        {
                            // Null values and values whose text is empty become DBNull on the
                            // caller's own parameter objects, so the change persists after the
                            // call.
                            if (arrParameter[i].Value == null || arrParameter[i].Value.ToString().Length == 0)
                            {
                                arrParameter[i].Value = DBNull.Value;
                            }

                            Cmd.Parameters.Add(arrParameter[i]);
                        }
                    }
                    // ExecuteScalar gives null when there are no rows and DBNull when the first
                    // column holds null.
                    return Cmd.ExecuteScalar();
                }
            }
            catch (Exception ex)
            {
                throw new ArgumentException(ex.Message);
            }
        }

        /// <summary>
        /// 执行无参数的SQL语句集合
        /// </summary>
        /// <param name="lstSql"></param>
        public void ExecNonQuery(List<string> lstSql)
        {
            // Statements run one by one with no transaction; a failure stops the loop, and earlier
            // statements stay applied.
            foreach (string strSql in lstSql)
            {
                this.ExecNonQuery(strSql);
            }
        }

        /// <summary>
        /// 执行有参数的SQL语句集合
        /// </summary>
        /// <param name="lstSql"></param>
        /// <param name="lstParameter"></param>
        public void ExecNonQuery(List<string> lstSql, List<OleDbParameter[]> lstParameter)
        {
            // The counts are compared before anything runs, so a mismatch executes nothing.
            if (lstSql.Count != lstParameter.Count)
            {
                throw new ArgumentException("sql语句与参数数量不匹配");
            }

            for (int i = 0; i < lstSql.Count; i++)
            {
                this.ExecNonQuery(lstSql[i], lstParameter[i]);
            }
        }

        /// <summary>
        /// 执行无参数的SQL语句
        /// </summary>
        /// <param name="strSql"></param>
        public int ExecNonQuery(string strSql)
        {
            return ExecNonQuery(strSql, null);
        }

        /// <summary>
        /// 执行有参数的SQL语句
        /// </summary>
        /// <param name="strSql"></param>
        /// <param name="arrParameter"></param>
        public int ExecNonQuery(string strSql, OleDbParameter[] arrParameter)
        {
            try
            {
                using (OleDbCommand Cmd = new OleDbCommand(strSql, conn))
                {
                    if (arrParameter != null)
                    {
                        for (int i = 0; i < arrParameter.Length; i++)
                        {
                            if (arrParameter[i].Value == null || arrParameter[i].Value.ToString().Length == 0)
                            {
                                arrParameter[i].Value = DBNull.Value;
                            }

                            Cmd.Parameters.Add(arrParameter[i]);
                        }
                    }
                    // Returns the number of affected rows the provider reports.
                    return Cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                throw new ArgumentException(ex.Message);
            }
        }

        /// <summary>
        /// 填充列表控件
        /// </summary>
        /// <param name="ctrl">控件</param>
        /// <param name="strSql">SQL语句</param>
        /// <param name="strTextField">Text字段名</param>
        /// <param name="strValueField">value字段名</param>
        /// <param name="strTopText">顶部Text</param>
        /// <param name="strTopValue">顶部Value</param>
        public void FillListControl(Object ctrl, string strSql, string strTextField, string strValueField, string strTopText, string strTopValue)
        {
            // The query result goes to FillCtrlData with the field names and top entry, and the
            // table is disposed after filling.
            DataTable dtTemp = GetDataTable(strSql);
            FillCtrlData fillCtrl = new FillCtrlData();
            fillCtrl.FillListControl(ctrl, dtTemp, strTextField, strValueField, strTopText, strTopValue);
            dtTemp.Dispose();
        }

        #endregion
    }
}

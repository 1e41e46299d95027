// STAND-IN for System.Data.OleDb and the Jet (Access) provider, which Mono does not implement.
// Built into BelreraSystem as source on non-Windows builds only; a Windows build keeps the real
// OleDb. Only the members that BelreraSystem.DBManager.Access and YongHuXinXi_Add call are here.
// The work is handed to SQLite through Mono.Data.Sqlite: the connection string's Data Source names
// the database file, and Jet's "select top N" becomes SQLite's "limit N". It leaves out every other
// provider keyword, Jet SQL beyond "top", transactions and schema queries.
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbConnection : IDisposable
    {
        internal readonly SqliteConnection Inner;

        public OleDbConnection(string strConnString)
        {
            // Only Data Source is read; Provider and every other keyword are dropped, where the
            // real OleDbConnection passes them to the provider.
            string strFile = Regex.Match(strConnString, @"Data\s+Source\s*=\s*([^;]*)", RegexOptions.IgnoreCase).Groups[1].Value.Trim();
            Inner = new SqliteConnection("Data Source=" + strFile + ";Version=3;FailIfMissing=True");
        }

        public ConnectionState State
        {
            get { return Inner.State; }
        }

        public void Open()
        {
            Inner.Open();
        }

        public void Close()
        {
            Inner.Close();
        }

        public void Dispose()
        {
            Inner.Dispose();
        }
    }

    public sealed class OleDbParameter
    {
        public OleDbParameter(string strName, object objValue)
        {
            ParameterName = strName;
            Value = objValue;
        }

        public string ParameterName { get; set; }

        public object Value { get; set; }
    }

    public sealed class OleDbCommand : IDisposable
    {
        internal readonly SqliteCommand Inner;
        public readonly List<OleDbParameter> Parameters = new List<OleDbParameter>();

        public OleDbCommand(string strSql, OleDbConnection conn)
        {
            // Jet: select top N ...  ->  SQLite: select ... limit N
            Match m = Regex.Match(strSql, @"^\s*select\s+top\s+(\d+)\s+(.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (m.Success)
            {
                strSql = "select " + m.Groups[2].Value + " limit " + m.Groups[1].Value;
            }
            Inner = new SqliteCommand(strSql, conn.Inner);
        }

        /// <summary>named parameters bind by name; the rest, as OleDb does, by position</summary>
        internal SqliteCommand Bound()
        {
            Inner.Parameters.Clear();
            foreach (OleDbParameter p in Parameters)
            {
                // OleDb binds every parameter by position and ignores names; here a name that
                // occurs anywhere in the SQL text, compared without case, binds by name, and only
                // the others by position.
                bool bNamed = p.ParameterName != null && Inner.CommandText.IndexOf(p.ParameterName, StringComparison.OrdinalIgnoreCase) >= 0;
                Inner.Parameters.Add(new SqliteParameter(bNamed ? p.ParameterName : null, p.Value));
            }
            return Inner;
        }

        public OleDbDataReader ExecuteReader()
        {
            return new OleDbDataReader(Bound().ExecuteReader());
        }

        public object ExecuteScalar()
        {
            return Bound().ExecuteScalar();
        }

        public int ExecuteNonQuery()
        {
            return Bound().ExecuteNonQuery();
        }

        public void Dispose()
        {
            Inner.Dispose();
        }
    }

    public sealed class OleDbDataReader : IDisposable
    {
        readonly SqliteDataReader inner;

        internal OleDbDataReader(SqliteDataReader dr)
        {
            inner = dr;
        }

        public int FieldCount
        {
            get { return inner.FieldCount; }
        }

        public bool Read()
        {
            return inner.Read();
        }

        public string GetName(int i)
        {
            return inner.GetName(i);
        }

        public object GetValue(int i)
        {
            return inner.GetValue(i);
        }

        public void Dispose()
        {
            inner.Dispose();
        }
    }

    public sealed class OleDbDataAdapter : IDisposable
    {
        internal readonly SqliteDataAdapter Inner;

        public OleDbDataAdapter()
        {
            Inner = new SqliteDataAdapter();
        }

        public OleDbDataAdapter(OleDbCommand cmd)
        {
            // Parameters are copied into the SQLite command here, so ones added to cmd afterwards
            // are not sent by Fill unless cmd is executed in between, unlike the real adapter,
            // which reads the command when Fill runs.
            Inner = new SqliteDataAdapter(cmd.Bound());
        }

        public OleDbDataAdapter(string strSql, OleDbConnection conn)
            : this(new OleDbCommand(strSql, conn))
        {
        }

        public int Fill(DataTable dt)
        {
            return Inner.Fill(dt);
        }

        public int Fill(DataSet ds)
        {
            return Inner.Fill(ds);
        }

        public DataTable FillSchema(DataTable dt, SchemaType schemaType)
        {
            return Inner.FillSchema(dt, schemaType);
        }

        public int Update(DataTable dt)
        {
            return Inner.Update(dt);
        }

        public void Dispose()
        {
            Inner.Dispose();
        }
    }

    public sealed class OleDbCommandBuilder : IDisposable
    {
        readonly SqliteCommandBuilder inner;

        public OleDbCommandBuilder(OleDbDataAdapter oda)
        {
            inner = new SqliteCommandBuilder(oda.Inner);
        }

        public string QuotePrefix
        {
            get { return inner.QuotePrefix; }
            set { inner.QuotePrefix = value; }
        }

        public string QuoteSuffix
        {
            get { return inner.QuoteSuffix; }
            set { inner.QuoteSuffix = value; }
        }

        public void Dispose()
        {
            inner.Dispose();
        }
    }
}

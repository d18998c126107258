/*
 * Runs SQL against a Jet database file in the application folder over one static OLE DB connection
 * that every call shares. The connection string is built once and cached, and the connection
 * object is created on first use and then only opened and closed, never replaced. The plain
 * methods open the connection through OpenCon, run one command, dispose it and close the
 * connection, so each call stands alone. The methods ending in _Other use the connection in
 * whatever state it is in, so the caller opens it with OpenCon first and closes it with CloseCon
 * after, which lets several calls share one open session.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Web;
using System.Windows.Forms;

/// <summary>
///数据库操作类
/// </summary>
namespace SolsaBex
{
    public class DBHelper
    {
        /// <summary>
        /// Cached connection string; empty means it has not been built yet, and the first read of
        /// SJK_JLJ_MDB fills it.
        /// </summary>
        private static String _connstr = String.Empty;
        /// <summary>
        /// The one connection shared by every method; InitConn creates it, OpenCon and CloseCon
        /// only change its state.
        /// </summary>
        private static OleDbConnection _conn = null;

        public DBHelper()
        {
        }

        #region 公共字段
        //公共连接字符串
        private static String SJK_JLJ_MDB
        {
            get
            {
                // The string is built once, so a different startup path or file path after the
                // first read has no effect.
                if (_connstr == String.Empty)
                    _connstr = GetConnectString();

                return _connstr;
            }
        }

        /// <summary>
        /// 获得数据库连接字符串方法
        /// </summary>
        /// <returns>连接字符串</returns>
        private static String GetConnectString()
        {
            // Application.StartupPath has no trailing backslash, so the leading backslash from
            // GetDB_FilePath joins the two into the full path of data.mdb in the data subfolder.
            return String.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0}", Application.StartupPath + GetDB_FilePath());
        }

        //初始化连接
        private static void InitConn()
        {
            if (_conn == null)
            {
                _conn = new OleDbConnection(SJK_JLJ_MDB);
            }
        }
        #endregion

        /// <summary>
        /// Relative to the startup folder, and it must begin with a backslash because
        /// GetConnectString appends it without a separator.
        /// </summary>
        public static String GetDB_FilePath()
        {
            return "\\data\\data.mdb";
        }

        #region 基本方法

        /// <summary>
        /// 连接数据库
        /// </summary>
        public static void OpenCon()
        {
            InitConn();

            // An open connection is reused as it is, so calling OpenCon twice does not reopen it.
            if (_conn.State == ConnectionState.Open)
            {
                return;
            }

            // Any state other than Open or Closed is closed first so that Open always starts from
            // the Closed state.
            if (_conn.State != ConnectionState.Closed)
            {
                _conn.Close();
            }

            _conn.Open();
        }

        /// <summary>
        /// 关闭数据库
        /// </summary>
        public static void CloseCon()
        {
            // Does nothing when no connection has been created yet or it is already closed.
            if (_conn != null)
            {
                if (_conn.State != ConnectionState.Closed)
                {
                    _conn.Close();
                }
            }
        }


        /// <summary>
        /// 得到字段最大值
        /// </summary>
        /// <param name="FieldName">字段名字</param>
        /// <param name="TableName">表格名</param>
        /// <returns>最大值</returns>
        public static int GetMaxID(string FieldName, string TableName)
        {
            // Names are joined straight into the SQL, so callers must pass plain table and field
            // names. An empty table gives a null Max, which ExecuteScalar turns into 0.
            string strSql = "SELECT Max(" + FieldName + ") FROM " + TableName;

            // For a table whose field holds 3 and 7 this returns 7.
            try
            {
                return GetScalar(strSql);
            }
            catch (OleDbException ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 删除列
        /// </summary>
        /// <param name="colName">列名</param>
        /// <param name="TableName">表格名</param>
        public static void DelColumn(string colName, string TableName)
        {
            // A name that is empty or only whitespace returns without running any SQL.
            if (String.IsNullOrEmpty(colName.Trim()))
                return;

            try
            {
                Execute("alter table " + TableName + " drop COLUMN  " + colName + " ");
            }
            catch (OleDbException ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 增加列
        /// </summary>
        /// <param name="colName">列名</param>
        /// <param name="TableName">表格名</param>
        public static void AddColumn(string colName, string TableName)
        {
            try
            {
                // The new column is Jet text of at most 50 characters; an existing column of the
                // same name makes the database raise an OleDbException.
                Execute("ALTER TABLE " + TableName + " ADD COLUMN  " + colName +
                    " TEXT(50)");
            }
            catch (OleDbException ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 增加列，列数据类型为double
        /// </summary>
        /// <param name="colName">列名</param>
        /// <param name="TableName">表格名</param>
        public static void AddColumn_Double(string colName, string TableName)
        {
            try
            {
                // Same as AddColumn, but the new column holds double-precision numbers.
                Execute("ALTER TABLE " + TableName + " ADD COLUMN  " + colName +
                    " double");
            }
            catch (OleDbException ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 执行语句
        /// </summary>
        /// <param name="sql">SQL语句</param>
        public static int Execute(string sql)
        {
            // Runs sql as plain text with no parameters.
            return Execute(sql, CommandType.Text);
        }

        /// <summary>
        /// 执行语句
        /// </summary>
        /// <param name="sql">SQL语句</param>
        /// <param name="commandType">SQL类型</param>
        /// <param name="sqlParams"></param>
        public static int Execute(string sql, CommandType commandType, params OleDbParameter[] sqlParams)
        {
            // Opens the shared connection; the finally block closes it again even when the command
            // fails.
            OpenCon();

            OleDbCommand cmd = new OleDbCommand(sql, _conn);
            cmd.CommandType = commandType;
            // Timeout in seconds.
            cmd.CommandTimeout = 180;

            SetCmd(cmd, sqlParams);

            try
            {
                return cmd.ExecuteNonQuery();
            }
            catch (OleDbException ex)
            {
                throw ex;
            }
            finally
            {
                DisposeCmd(cmd);
                // Closing here also cuts off any reader still open on the shared connection, so
                // these plain methods should not run while such a reader is in use.
                CloseCon();
            }
        }

        public static int Execute(string sql, params OleDbParameter[] sqlParams)
        {
            // This overload treats sql as a stored procedure name; SQL text with parameters goes
            // through ExecuteCommand or the overload taking CommandType.Text.
            return Execute(sql, CommandType.StoredProcedure, sqlParams);
        }

        /// <summary>
        /// A null or DBNull result gives 0; Convert.ToInt32 throws when the value cannot be
        /// converted to an integer.
        /// </summary>
        public static int ExecuteScalar(string sql, CommandType comType, params OleDbParameter[] sqlParams)
        {
            object obj = ExecuteScalar1(sql, comType, sqlParams);

            if (obj != null && obj != DBNull.Value)
                return Convert.ToInt32(obj);
            return 0;
        }

        public static int GetScalar(string sql, params OleDbParameter[] sqlParams)
        {
            // Runs sql as plain text, giving the int result of ExecuteScalar.
            return ExecuteScalar(sql, CommandType.Text, sqlParams);
        }

        public static int ExecuteScalar(string sql, params OleDbParameter[] sqlParams)
        {
            // Treats sql as a stored procedure name.
            return ExecuteScalar(sql, CommandType.StoredProcedure, sqlParams);
        }
        public static object ExecuteScalar1(string sql, CommandType comType, params OleDbParameter[] sqlParams)
        {
            OpenCon();

            OleDbCommand cmd = new OleDbCommand(sql, _conn);
            cmd.CommandType = comType;
            cmd.CommandTimeout = 180;

            SetCmd(cmd, sqlParams);

            try
            {
                // Returns the first column of the first row; null when there are no rows,
                // DBNull.Value when that value is NULL.
                return cmd.ExecuteScalar();
            }
            catch (OleDbException ex)
            {
                throw ex;
            }
            finally
            {
                DisposeCmd(cmd);
                CloseCon();
            }
        }

        /// <summary>
        /// 执行返回结果
        /// </summary>
        /// <param name="sql">SQL语句</param>
        /// <param name="sqlParams">SQL语句参数</param>
        /// <returns>对象</returns>
        public static object ExecuteScalar2(string sql, params OleDbParameter[] sqlParams)
        {
            // Treats sql as a stored procedure name and returns the raw value without conversion.
            return ExecuteScalar1(sql, CommandType.StoredProcedure, sqlParams);
        }

        /// <summary>
        /// 执行语句
        /// </summary>
        /// <param name="sql">SQL语句</param>
        /// <param name="sqlParams">参数</param>
        public static void ExecuteCommand(string sql, params OleDbParameter[] sqlParams)
        {
            // Runs sql as text with parameters and drops the affected-row count.
            Execute(sql, CommandType.Text, sqlParams);
        }

        /// <summary>
        /// 获得DataTable
        /// </summary>
        /// <param name="sql">sql语句</param>
        /// <returns>DataTable</returns>
        public static DataTable GetTable(string sql)
        {
            return GetTable(sql, CommandType.Text);
        }

        /// <summary>
        /// 获得DataTable
        /// </summary>
        /// <param name="sql">SQL语句</param>
        /// <param name="commandType">Sql类型</param>
        /// <param name="sqlParams">sql语句参数</param>
        /// <returns>DataTable</returns>
        public static DataTable GetTable(string sql, CommandType commandType, params OleDbParameter[] sqlParams)
        {
            DataSet ds = null;

            // Only creates the connection: Fill opens a closed connection itself and closes it
            // afterwards, and CloseCon in finally closes it in case it was already open.
            InitConn();
            OleDbCommand cmd = new OleDbCommand(sql, _conn);
            cmd.CommandType = commandType;
            SetCmd(cmd, sqlParams);

            OleDbDataAdapter sqlAda = new OleDbDataAdapter();
            sqlAda.SelectCommand = cmd;

            try
            {
                ds = new DataSet();
                // The rows land in a table named Table1 inside a new DataSet, and that table is
                // what the method returns.
                sqlAda.Fill(ds, "Table1");
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                DisposeAda(sqlAda);
                DisposeCmd(cmd);
                CloseCon();
            }

            // A successful Fill adds the table even when the query gives no rows, so zero rows
            // returns an empty table.
            if (ds != null && ds.Tables[0] != null)
                return ds.Tables[0];
            else
                return null;
        }

        /// <summary>
        /// 获得DataTable
        /// </summary>
        /// <param name="sql">SQL语句</param>
        /// <param name="sqlParams">SQL语句参数</param>
        /// <returns>DataTable</returns>
        public static DataTable GetTable(string sql, params OleDbParameter[] sqlParams)
        {
            return GetTable(sql, CommandType.Text, sqlParams);
        }

        /// <summary>
        /// 获得OleDbDataReader
        /// </summary>
        /// <param name="sql">sql语句</param>
        /// <param name="commandType">sql类型</param>
        /// <param name="sqlParams">sql参数</param>
        /// <returns>OleDbDataReader</returns>
        public static OleDbDataReader GetReader(string sql, CommandType commandType, params OleDbParameter[] sqlParams)
        {
            OleDbDataReader reader = null;

            OpenCon();
            OleDbCommand cmd = new OleDbCommand(sql, _conn);
            cmd.CommandType = commandType;
            SetCmd(cmd, sqlParams);

            try
            {
                // With CloseConnection, closing the reader (for example through CloseReader) also
                // closes the shared connection; the caller must close it, since this method leaves
                // it open.
                reader = cmd.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Disposing the command does not close the reader it produced.
                DisposeCmd(cmd);
            }

            return reader;
        }

        /// <summary>
        /// 获得OleDbDataReader
        /// </summary>
        /// <param name="sql">sql语句</param>
        /// <param name="sqlParams">sql语句参数</param>
        /// <returns>OleDbDataReader</returns>
        public static OleDbDataReader GetReader(string sql, params OleDbParameter[] sqlParams)
        {
            return GetReader(sql, CommandType.Text, sqlParams);
        }

        /// <summary>
        /// 执行语句
        /// </summary>
        /// <param name="SQLStringList">SQL语句数值</param>
        public static void ExecuteSqlTran(List<string> SQLStringList)
        {
            // A null or empty list returns without opening the connection.
            if (SQLStringList == null || SQLStringList.Count == 0)
                return;

            OpenCon();
            OleDbCommand cmd = new OleDbCommand();
            cmd.Connection = _conn;
            cmd.CommandType = CommandType.Text;
            // Every statement in the list runs in this one transaction, so they commit together or
            // not at all.
            OleDbTransaction tx = _conn.BeginTransaction();
            cmd.Transaction = tx;

            try
            {
                string strsql = String.Empty;
                for (int n = 0; n < SQLStringList.Count; n++)
                {
                    strsql = SQLStringList[n];
                    // Entries whose trimmed length is 0 or 1 are skipped, so an empty line or a
                    // lone ";" runs nothing.
                    if (strsql.Trim().Length > 1)
                    {
                        cmd.CommandText = strsql;
                        cmd.ExecuteNonQuery();
                    }
                }
                tx.Commit();
            }
            catch (OleDbException ex)
            {
                // An OleDbException rolls back every statement run so far before the exception is
                // rethrown.
                tx.Rollback();
                throw ex;
            }
            finally
            {
                if (tx != null)
                {
                    tx.Dispose();
                    tx = null;
                }
                DisposeCmd(cmd);
                CloseCon();
            }
        }
        #endregion

        #region 私有方法

        /// <summary>
        /// OLE DB binds parameters by position, so the array order must match the order of the
        /// placeholders in the SQL.
        /// </summary>
        private static void SetCmd(OleDbCommand cmd, params OleDbParameter[] sqlParams)
        {
            if (sqlParams != null && sqlParams.Length > 0)
            {
                // OLE DB takes a null value as no value given; DBNull.Value stores NULL.
                foreach (OleDbParameter param in sqlParams)
                    if (param.Value == null) param.Value = DBNull.Value;
                cmd.Parameters.AddRange(sqlParams);
            }
        }

        private static void DisposeCmd(OleDbCommand cmd)
        {
            if(cmd != null)
            {
                cmd.Dispose();
                cmd = null;
            }
        }

        private static  void DisposeAda(OleDbDataAdapter sqlAda)
        {
            if(sqlAda != null)
            {
                sqlAda.Dispose();
                sqlAda = null;
            }
        }

        /// <summary>
        /// The connection must already be open through OpenCon; it stays open afterwards for
        /// further _Other calls.
        /// </summary>
        public static int Execute_Other(string sql, CommandType commandType, params OleDbParameter[] sqlParams)
        {
            OleDbCommand cmd = new OleDbCommand(sql, _conn);
            cmd.CommandType = commandType;
            cmd.CommandTimeout = 180;

            SetCmd(cmd, sqlParams);

            try
            {
                return cmd.ExecuteNonQuery();
            }
            catch (OleDbException ex)
            {
                throw ex;
            }
            finally
            {
                DisposeCmd(cmd);
            }
        }

        public static int ExecuteScalar_Int_Other(string sql, CommandType comType, params OleDbParameter[] sqlParams)
        {
            // Only a null result maps to 0; any other value, DBNull included, goes to
            // Convert.ToInt32.
            object obj = ExecuteScalar_Object_Other(sql, comType, sqlParams);

            if (obj != null)
                return Convert.ToInt32(obj);
            return 0;
        }

        /// <summary>
        /// Runs on the connection as the caller left it and does not close it, like Execute_Other.
        /// </summary>
        public static object ExecuteScalar_Object_Other(string sql, CommandType comType, params OleDbParameter[] sqlParams)
        {
            OleDbCommand cmd = new OleDbCommand(sql, _conn);
            cmd.CommandType = comType;
            cmd.CommandTimeout = 180;

            SetCmd(cmd, sqlParams);

            try
            {
                return cmd.ExecuteScalar();
            }
            catch (OleDbException ex)
            {
                throw ex;
            }
            finally
            {
                DisposeCmd(cmd);
            }
        }

        public static OleDbDataReader GetReader_Other(string sql, CommandType commandType, params OleDbParameter[] sqlParams)
        {
            OleDbDataReader reader = null;

            OleDbCommand cmd = new OleDbCommand(sql, _conn);
            cmd.CommandType = commandType;
            SetCmd(cmd, sqlParams);

            try
            {
                // CloseConnection means closing this reader also closes the shared connection,
                // ending the caller's open session.
                reader = cmd.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                DisposeCmd(cmd);
            }

            return reader;
        }

        public static OleDbDataReader GetReader_Other2(string sql, CommandType commandType, params OleDbParameter[] sqlParams)
        {
            OleDbDataReader reader = null;

            OleDbCommand cmd = new OleDbCommand(sql, _conn);
            cmd.CommandType = commandType;
            SetCmd(cmd, sqlParams);

            try
            {
                // Without CloseConnection, closing the reader leaves the shared connection open
                // for further _Other calls, and the caller closes it with CloseCon.
                reader = cmd.ExecuteReader();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                DisposeCmd(cmd);
            }

            return reader;
        }

        /// <summary>
        /// Same transaction steps as ExecuteSqlTran, but the connection must already be open and is
        /// left open afterwards.
        /// </summary>
        public static void ExecuteSqlTran_Other(List<string> SQLStringList)
        {
            if (SQLStringList == null || SQLStringList.Count == 0)
                return;

            OleDbCommand cmd = new OleDbCommand();
            cmd.Connection = _conn;
            cmd.CommandType = CommandType.Text;
            OleDbTransaction tx = _conn.BeginTransaction();
            cmd.Transaction = tx;

            try
            {
                string strsql = String.Empty;
                for (int n = 0; n < SQLStringList.Count; n++)
                {
                    strsql = SQLStringList[n];
                    if (strsql.Trim().Length > 1)
                    {
                        cmd.CommandText = strsql;
                        cmd.ExecuteNonQuery();
                    }
                }
                tx.Commit();
            }
            catch (OleDbException ex)
            {
                tx.Rollback();
                throw ex;
            }
            finally
            {
                if (tx != null)
                {
                    tx.Dispose();
                    tx = null;
                }
                DisposeCmd(cmd);
            }
        }

        public static void CloseReader(OleDbDataReader reader)
        {
            // A null or already closed reader is ignored; for a reader from GetReader or
            // GetReader_Other, closing it also closes the shared connection.
            if (reader != null && reader.IsClosed == false)
            {
                reader.Dispose();
                reader.Close();
                reader = null;
            }
        }
        #endregion
    }

}

/*
 * Every database call in the library funnels into Run. Run creates a connection from the
 * configured provider and connection string unless the caller passes one, binds the ParameterList,
 * and either executes a statement or fills a DataTable. Exceptions do not escape: they come back
 * as a ReturnCode with Code -1 and the exception message. The paging overload rewrites an ORDER BY
 * query into a count query and a ROW_NUMBER query, both run through the plain Query overload.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using BelleRia.Base;
using BelleRia.Config;

namespace BelleRia.Ado
{
    /// <summary>
    /// 数据库访问:按配置文件的连接及其提供程序打开连接,值都以参数传入,错误放在 ReturnCode 中返回
    /// </summary>
    public static class DataSource
    {
        private static DbProviderFactory Factory
        {
            // Resolved from SysConfig on every access, not cached.
            get { return DbProviderFactories.GetFactory(SysConfig.ProviderName); }
        }

        public static ReturnCode Query(string sql, ParameterList pl, DataTable dt)
        {
            return Run(null, sql, CommandType.Text, pl, dt);
        }

        /// <summary>
        /// 在调用者建立的连接上查询
        /// </summary>
        public static ReturnCode Query(SqlConnection conn, string sql, ParameterList pl, DataTable dt)
        {
            return Run(conn, sql, CommandType.Text, pl, dt);
        }

        /// <summary>
        /// 分页查询:sql 以 ORDER BY 结尾,返回第 page 页(每页 pageSize 行)及总行数;
        /// inc 为 1 时 sql 有 distinct,先去重再按去掉表别名的排序编号
        /// </summary>
        public static ReturnCode Query(string sql, int inc, string orderField, int page, int pageSize, out DataTable dt, out int total)
        {
            dt = new DataTable();
            total = 0;
            // Only a top-level ORDER BY is split off, so one inside a subquery stays in body.
            int at = LastOrderBy(sql);
            string body = at < 0 ? sql : sql.Substring(0, at);
            string order = at < 0 ? "order by " + orderField : sql.Substring(at);

            DataTable count = new DataTable();
            // When the count fails, the method returns with total 0 and an empty dt.
            ReturnCode rc = Query("SELECT COUNT(1) FROM (" + body + ") t", null, count);
            if (rc.Code <= 0)
                return rc;
            total = PublicFuction.CNullToInt(count.Rows[0][0]);

            string numbered;
            if (inc == 1)
            {
                // The body is wrapped first so DISTINCT applies before numbering, since a row
                // number in the same select would make every row distinct. Aliases are stripped
                // because they are not visible outside the derived table: 'order by a.Name'
                // becomes 'order by Name'.
                numbered = "SELECT ROW_NUMBER() OVER(" + Regex.Replace(order, @"\[?\w+\]?\.", "") + ") AS PageRowNumber, t.* FROM (" + body + ") t";
            }
            else
            {
                int select = body.ToLower().IndexOf("select") + "select".Length;
                // Inserts the number right after the first 'select': 'select a.ID from Goods a'
                // with 'order by a.Name' becomes 'select ROW_NUMBER() OVER(order by a.Name) AS
                // PageRowNumber, a.ID from Goods a'.
                numbered = body.Substring(0, select) + " ROW_NUMBER() OVER(" + order + ") AS PageRowNumber," + body.Substring(select);
            }
            ParameterList range = new ParameterList();
            range.addParameter("@FirstRow", (page - 1) * pageSize + 1);
            // Page 3 with pageSize 10 selects rows 21 to 30; page numbers start at 1.
            range.addParameter("@LastRow", page * pageSize);
            rc = Query("SELECT * FROM (" + numbered + ") p WHERE PageRowNumber BETWEEN @FirstRow AND @LastRow ORDER BY PageRowNumber", range, dt);
            // The helper column is dropped so callers see only their own columns.
            if (dt.Columns.Contains("PageRowNumber"))
                dt.Columns.Remove("PageRowNumber");
            return rc;
        }

        /// <summary>
        /// 执行语句,Code 为影响的行数
        /// </summary>
        public static ReturnCode Execute(string sql, ParameterList pl)
        {
            return Run(null, sql, CommandType.Text, pl, null);
        }

        public static ReturnCode RunProc(string proc, ParameterList pl, DataTable dt)
        {
            return Run(null, proc, CommandType.StoredProcedure, pl, dt);
        }

        public static ReturnCode RunProc(string proc, ParameterList pl)
        {
            return Run(null, proc, CommandType.StoredProcedure, pl, null);
        }

        /// <summary>
        /// 最外层(不在括号中)的最后一个 ORDER BY 的位置
        /// </summary>
        private static int LastOrderBy(string sql)
        {
            string lower = sql.ToLower();
            int depth = 0, found = -1;
            for (int i = 0; i < lower.Length; i++)
            {
                // Parentheses raise and lower the depth, so 'select * from (select x from t order
                // by x) s order by y' returns the index of the second ORDER BY, and -1 means none
                // at depth 0. The match needs exactly one space between the two words.
                if (lower[i] == '(')
                    depth++;
                else if (lower[i] == ')')
                    depth--;
                else if (depth == 0 && string.CompareOrdinal(lower, i, "order by", 0, 8) == 0)
                    found = i;
            }
            return found;
        }

        private static ReturnCode Run(DbConnection conn, string sql, CommandType type, ParameterList pl, DataTable dt)
        {
            // own marks a connection created and disposed here; opened marks one this call had to
            // open, so a caller's connection is closed only if it arrived closed.
            bool own = conn == null, opened = false;
            try
            {
                if (own)
                {
                    conn = Factory.CreateConnection();
                    conn.ConnectionString = SysConfig.ConnectionString;
                }
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                    opened = true;
                }
                using (DbCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = sql;
                    cmd.CommandType = type;
                    if (pl != null)
                        pl.AddTo(cmd);
                    if (dt == null)
                    {
                        int rows = cmd.ExecuteNonQuery();
                        // A procedure always reports 1; a text statement that touches no rows
                        // reports 0, which ReturnCode's rule reads as failure.
                        return new ReturnCode(type == CommandType.StoredProcedure ? 1 : rows, "OK");
                    }
                    // A SqlConnection gets a SqlDataAdapter directly; other connections use the
                    // configured provider's adapter.
                    DbDataAdapter adapter = conn is SqlConnection ? new SqlDataAdapter() : Factory.CreateDataAdapter();
                    adapter.SelectCommand = cmd;
                    adapter.Fill(dt);
                    // A fill reports 1 whatever the number of rows.
                    return new ReturnCode(1, "OK");
                }
            }
            catch (Exception ex)
            {
                return new ReturnCode(-1, ex.Message);
            }
            finally
            {
                if (own && conn != null)
                    conn.Dispose();
                else if (opened)
                    conn.Close();
            }
        }
    }
}

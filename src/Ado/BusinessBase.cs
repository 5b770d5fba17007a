/*
 * Turns the name/value pairs in Parameters into one SQL statement for a single table and runs it
 * through DataSource. Each parameter name without its '@' is used as the column, and text
 * conditions from the same ParameterList are appended after the generated WHERE. Parameters is
 * emptied after every submit, so each call must re-add its values; the logging overload captures
 * them before that happens. GetSql reads named statements from an embedded XML map that is loaded
 * once and shared by every instance.
 */
using System.Data;
using System.IO;
using System.Xml;

namespace BelleRia.Ado
{
    /// <summary>
    /// 单表业务类的基类:按 Parameters(参数 @列名 即列)和条件生成并执行 SELECT / INSERT / UPDATE / DELETE
    /// </summary>
    public class BusinessBase
    {
        public enum OperatorType
        {
            Select,
            Insert,
            /// <summary>
            /// Add builds the same INSERT as Insert.
            /// </summary>
            Add,
            Update,
            Delete,
        }

        /// <summary>
        /// 操作日志的记录方式:Record 记录操作及参数值,Caption 只记录操作
        /// </summary>
        public enum LoggerType
        {
            Record,
            Caption,
        }

        /// <summary>
        /// Shared by all instances and filled on the first GetSql call.
        /// </summary>
        private static XmlDocument _SqlMap;

        public BusinessBase(string name)
        {
            TableName = name;
            Parameters = new ParameterList();
            Data = new DataTable();
        }

        /// <summary>
        /// 表名;SQL映射中的组名
        /// </summary>
        public string TableName { get; private set; }

        public ParameterList Parameters { get; private set; }

        /// <summary>
        /// 最近一次 Select 读到的行
        /// </summary>
        public DataTable Data { get; private set; }

        public virtual int findAll()
        {
            return submit(OperatorType.Select);
        }

        /// <summary>
        /// 执行操作,返回读到或改变的行数,失败时为负数
        /// </summary>
        public int submit(OperatorType type)
        {
            string columns = string.Empty, values = string.Empty, sets = string.Empty, where = " WHERE 1=1";
            foreach (ParameterList.Parameter item in Parameters.Items)
            {
                columns += (columns.Length > 0 ? "," : "") + item.Column;
                values += (values.Length > 0 ? "," : "") + item.Name;
                // With @ID=3 and @Name=x this yields columns 'ID,Name', values '@ID,@Name', sets
                // 'ID=@ID,Name=@Name' and where ' WHERE 1=1 AND ID=@ID AND Name=@Name'.
                sets += (sets.Length > 0 ? "," : "") + item.Column + "=" + item.Name;
                where += " AND " + item.Column + "=" + item.Name;
            }
            string conditions = Parameters.ConditionSql();
            string sql;
            switch (type)
            {
                case OperatorType.Select:
                    sql = "SELECT * FROM " + TableName + where + conditions;
                    break;
                case OperatorType.Insert:
                case OperatorType.Add:
                    sql = "INSERT INTO " + TableName + " (" + columns + ") VALUES (" + values + ")";
                    break;
                case OperatorType.Update:
                    // Update puts every parameter in SET and filters only by the added conditions;
                    // with no conditions it changes every row of the table.
                    sql = "UPDATE " + TableName + " SET " + sets + " WHERE 1=1" + conditions;
                    break;
                default:
                    sql = "DELETE FROM " + TableName + where + conditions;
                    break;
            }
            ReturnCode rc;
            if (type == OperatorType.Select)
            {
                Data = new DataTable();
                rc = DataSource.Query(sql, Parameters, Data);
                // DataSource.Query reports success as 1, so the number of rows read replaces it; a
                // successful read of no rows returns 0.
                if (rc.Code > 0)
                    rc.Code = Data.Rows.Count;
            }
            else
            {
                rc = DataSource.Execute(sql, Parameters);
            }
            // Cleared after success and failure alike.
            Parameters.clareParameters();
            return rc.Code;
        }

        /// <summary>
        /// 执行操作,并写一条操作日志
        /// </summary>
        public int submit(OperatorType type, LoggerType logger)
        {
            // Built before submit runs, since submit clears Parameters; with @ID=3 and the
            // condition 'AND ID=@ID', a Record entry for Delete reads 'Delete Goods ID=3 AND
            // ID=@ID : 1'.
            string content = type + " " + TableName;
            if (logger == LoggerType.Record)
            {
                foreach (ParameterList.Parameter item in Parameters.Items)
                {
                    content += " " + item.Column + "=" + item.Value;
                }
                content += Parameters.ConditionSql();
            }
            int result = submit(type);
            new SystemOperationLog().add(content + " : " + result);
            return result;
        }

        /// <summary>
        /// 取本组(TableName)在SQL映射(Sql/SqlMap.xml)中名为 name 的语句
        /// </summary>
        public string GetSql(string name)
        {
            if (_SqlMap == null)
            {
                XmlDocument map = new XmlDocument();
                using (Stream stream = typeof(BusinessBase).Assembly.GetManifestResourceStream("BelleRia.Sql.SqlMap.xml"))
                {
                    map.Load(stream);
                }
                _SqlMap = map;
            }
            XmlNode node = _SqlMap.SelectSingleNode("/SqlMap/Group[@name='" + TableName + "']/Sql[@name='" + name + "']");
            // A missing group or statement yields an empty string rather than null.
            return node == null ? string.Empty : node.InnerText.Trim();
        }
    }
}

/*
 * Loads database-level settings such as the main-database flag, partition ID and sync times, using
 * the configured default connection or a given connection string, with the query text fetched by
 * key.
 */
using System.Data.SqlClient;
using System.Data;
using BelleRia.Base;
using BelleRia.Config;
namespace BelleRia.Ado
{
    /// <summary>
    ///  保持物业、客户同步数据
    /// </summary>
    public class SystemConfigs : BusinessBase
    {
        public SystemConfigs() : base("Ado.SystemConfigs")
        {

        }

        /// <summary>
        /// 获取在此数据库是否为主数据库,分区ID信息
        /// </summary>
        /// <returns></returns>
        public SystemConfigsEntity GetSystemConfigsByDB()
        {
            return GetSystemConfigsByDB(SysConfig.ConnectionString);
        }
        public SystemConfigsEntity GetSystemConfigsByDB(string connStr)
        {
            SqlConnection dbConn = new SqlConnection(connStr);
            string strSql = GetSql("GetSystemConfigsByDB");
            DataTable dt = new DataTable(); 
            DataSource.Query(dbConn, strSql, null, dt);
            SystemConfigsEntity model = new SystemConfigsEntity();
            // With no rows, callers get an entity with default values rather than null.
            if (dt.Rows.Count > 0)
            {
                // Only the first row is mapped; any further rows are ignored.
                model.FillPropertyValueAuto(dt.Rows[0], model);               
            }
            return model;
        }


    }
}

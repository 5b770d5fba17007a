/*
 * Reads the connection-strings entry named BelleRia once, when the type is initialized. A missing
 * entry gives an empty connection string, and either a missing entry or a blank provider gives
 * SqlClient.
 */
using System.Configuration;

namespace BelleRia.Config
{
    /// <summary>
    /// 应用程序配置文件中的数据库连接(connectionStrings 中名为 BelleRia 的一项)
    /// </summary>
    public static class SysConfig
    {
        private const string ConnectionName = "BelleRia";

        /// <summary>
        /// 读取一次后保留
        /// </summary>
        private static readonly ConnectionStringSettings Settings = ConfigurationManager.ConnectionStrings[ConnectionName];

        /// <summary>
        /// 连接字符串
        /// </summary>
        public static string ConnectionString
        {
            get { return Settings == null ? string.Empty : Settings.ConnectionString; }
        }

        /// <summary>
        /// ADO.NET 提供程序,未配置时为 System.Data.SqlClient
        /// </summary>
        public static string ProviderName
        {
            get { return Settings == null || string.IsNullOrEmpty(Settings.ProviderName) ? "System.Data.SqlClient" : Settings.ProviderName; }
        }
    }
}

using System;
using BelleRia.Base;
namespace BelleRia.Ado
{
    /// <summary>
    ///  保持物业、客户同步数据
    /// </summary>
    public  class SystemConfigsEntity :NSEntityBase
    {

        public SystemConfigsEntity()
            : base()
        {
        }
        /// <summary>
        /// 在此数据库是否为主?
        /// </summary>
        public int  IsMainDB { get; set; }
        /// <summary>
        /// 数据库的所属分区ID
        /// </summary>
        public int DBPartitionID { get; set; }

        /// <summary>
        /// 小区数据最后同步时间
        /// </summary>
        public DateTime PrecinctLastSyncDateTime { get; set; }
        /// <summary>
        /// 客户数据同步时间
        /// </summary>
        public DateTime CustomerLastSyncDateTime { get; set; }

        /// <summary>
        /// 数据状态 分：同步中，
        /// </summary>
        public string DataSyncState { get; set; }

    }
}

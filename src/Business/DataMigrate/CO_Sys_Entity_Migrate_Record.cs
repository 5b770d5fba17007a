using System.ComponentModel;
using BelleRia.Ado;

namespace BelleRia.Business.DataMigrate {
    /// <summary>
    /// 是否
    /// </summary>
    public enum YesOrNo
    {
        /// <summary>
        /// 否
        /// </summary>
        [Description("否")]
        No = 0,
        /// <summary>
        /// 是
        /// </summary>
        [Description("是")]
        Yes = 1
    }

    /// <summary>
    /// 迁移状态
    /// </summary>
    public enum MigrateStatus
    {
        /// <summary>
        /// 未迁移
        /// </summary>
        [Description("未迁移")]
        NoExcute = 0,
        /// <summary>
        /// 正在迁移
        /// </summary>
        [Description("正在迁移")]
        Excuting,
        /// <summary>
        /// 迁移成功
        /// </summary>
        [Description("迁移成功")]
        Success,
        /// <summary>
        /// 迁移失败
        /// </summary>
        [Description("迁移失败")]
        Fail
    }

    /// <summary>
    /// 每一步的迁移状态
    /// </summary>
    public enum MigrateStepStatus
    {
        /// <summary>
        /// 未迁移
        /// </summary>
        [Description("未迁移")]
        NoExcute = 0,
        /// <summary>
        /// 迁移成功
        /// </summary>
        [Description("迁移成功")]
        Success,
        /// <summary>
        /// 迁移失败
        /// </summary>
        [Description("迁移失败")]
        Fail
    }
}


/*
 * Declares five enums, each with explicit integer values: change kinds for department and user
 * history, a view-right scope, and the business kind and notification kind of a push.
 */
namespace BelleRia.Ado {
    /// <summary>
    /// 部门历史变更类型
    /// </summary>
    public enum EDepartmentHistoryChangeType {
        Modify = 0,
        Create = 1,
        Delete = 2,
    }

    /// <summary>
    /// 用户历史变更类型
    /// </summary>
    public enum EUserHistoryChangeType {
        Modify = 0,
        Create = 1,
        Delete = 2,
    }

    /// <summary>
    /// 查看权限
    /// </summary>
    public enum EViewRight {
        All = 0,
        Department = 1,
        SelfOnly = 2,
        /// <summary>
        /// UnKnow is the last value rather than zero, so a default EViewRight is All.
        /// </summary>
        UnKnow = 3,
    }

    /// <summary>
    /// 推送的业务类型
    /// </summary>
    public enum PusHBusinessKind {
        新闻公告 = 1,
        工作流待办 = 2,
        内部邮件 = 3,
        业主报修待办 = 4,
        公共报修待办 = 5,
        设备巡检 = 6,
        装修巡查 = 7,
        空关巡查 = 8,
        园区巡查 = 9,
        /// <summary>
        /// Value 10 is skipped, so this member is 11 rather than following 园区巡查 directly.
        /// </summary>
        房产app跟进消息推送 = 11,
    }

    /// <summary>
    /// 推送的通知方式
    /// </summary>
    public enum PushKind {
        通知启动应用 = 1,
        通知打开网页 = 2,
        通知下载应用 = 3,
        通知打开业务类型对应页面 = 4,
        通知打开定义页面 = 5,
    }
}

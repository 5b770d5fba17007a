/*
 * Holds the one ObjectFactory that Progress and the workflow tests reach through GetFactory, along
 * with the constants for action branches and activity flags.
 */
using BelleRia.Business.Runtime;

namespace BelleRia.Business.Workflow
{
    /// <summary>
    /// 工作流的运行环境
    /// </summary>
    public static class Runtime
    {
        private static readonly ObjectFactory _Factory = new ObjectFactory();

        public static ObjectFactory GetFactory()
        {
            return _Factory;
        }
    }

    /// <summary>
    /// 工作流常量
    /// </summary>
    public static class WorkflowConst
    {
        /// <summary>
        /// 操作的分支类型
        /// </summary>
        public enum ActionFalgType
        {
            Others = 0,
            ForeGrund = 1,
            GoForeAnHandle = 2,
        }

        /// <summary>
        /// 环节标志位
        /// </summary>
        public enum ActivityFlagType
        {
            /// <summary>
            /// UnRead is a bit within Flag: the tests mask Flag with it, so other bits may sit
            /// alongside.
            /// </summary>
            UnRead = 1,
        }
    }
}

using System.ComponentModel.DataAnnotations.Schema;
using BelleRia.Base;

namespace BelleRia.Entities.Workflow
{
    /// <summary>
    /// 流程步骤
    /// </summary>
    [Table("WF_FlowStep")]
    public class EFlowStep : NSEntityBase
    {
        public long FlowID { get; set; }

        public long StepID { get; set; }

        public string StepName { get; set; }

        /// <summary>
        /// 节点类型 StepFlagType
        /// </summary>
        public int StepFlag { get; set; }

        /// <summary>
        /// 提醒方式:第一位为 1 发待办消息,第二位为 1 发短信
        /// </summary>
        public string WakeStatus { get; set; }
    }
}

using System.ComponentModel.DataAnnotations.Schema;
using BelleRia.Base;

namespace BelleRia.Entities.Workflow
{
    /// <summary>
    /// 流程步骤的操作
    /// </summary>
    [Table("WF_StepAction")]
    public class EStepAction : NSEntityBase
    {
        public long FlowID { get; set; }

        public long StepID { get; set; }

        public long ActionID { get; set; }

        /// <summary>
        /// 操作动作 ActionFlagType
        /// </summary>
        public int ActionFlag { get; set; }

        /// <summary>
        /// 操作后跳转到的步骤
        /// </summary>
        public long JumpStep { get; set; }

        /// <summary>
        /// 操作后本环节的状态 OperatorStatusType
        /// </summary>
        public int AftStepStatus { get; set; }

        /// <summary>
        /// 与其他分支的关系:'0' 或 '1'
        /// </summary>
        public char Relationship { get; set; }
    }
}

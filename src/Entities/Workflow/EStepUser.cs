/*
 * Maps one handler of a flow step to WF_StepUser; each row links a user to a step of a flow.
 */
using System.ComponentModel.DataAnnotations.Schema;
using BelleRia.Base;

namespace BelleRia.Entities.Workflow
{
    /// <summary>
    /// 流程步骤的处理人
    /// </summary>
    [Table("WF_StepUser")]
    public class EStepUser : NSEntityBase
    {
        public long FlowID { get; set; }

        public long StepID { get; set; }

        public long UserID { get; set; }
    }
}

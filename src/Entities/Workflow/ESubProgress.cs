/*
 * Maps one running activity of a workflow instance to WF_SubProgress: which step it sits at, who
 * handled it, when, and with what advice. Progress.BeginActivity queries it by ProgressID and
 * StepID. The tests show doAction filling the handling columns, WakeUserID as text and WakeCount
 * as a count, and read setting the UnRead bit in Flag.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using BelleRia.Base;

namespace BelleRia.Entities.Workflow
{
    /// <summary>
    /// 流程实例的运行环节
    /// </summary>
    [Table("WF_SubProgress")]
    public class ESubProgress : NSEntityBase
    {
        public long ProgressID { get; set; }

        public long SubProgressID { get; set; }

        public long FlowID { get; set; }

        public long StepID { get; set; }

        public DateTime StartDate { get; set; }

        /// <summary>
        /// 环节处理人状态 OperatorStatusType
        /// </summary>
        public int OperatorStatus { get; set; }

        public string Advice { get; set; }

        public long UserID { get; set; }

        public DateTime DealDate { get; set; }

        public long MessageID { get; set; }

        public string WakeUserID { get; set; }

        public int WakeCount { get; set; }

        /// <summary>
        /// 环节标志位 WorkflowConst.ActivityFlagType
        /// </summary>
        public int Flag { get; set; }
    }
}

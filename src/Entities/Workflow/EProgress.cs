/*
 * Maps one workflow instance to WF_Progress; Progress loads it by ProgressID and reads its FlowID
 * to find the flow's steps.
 */
using System.ComponentModel.DataAnnotations.Schema;
using BelleRia.Base;

namespace BelleRia.Entities.Workflow
{
    /// <summary>
    /// 流程实例
    /// </summary>
    [Table("WF_Progress")]
    public class EProgress : NSEntityBase
    {
        public long ProgressID { get; set; }

        public long FlowID { get; set; }

        public long BusinessID { get; set; }

        public string Title { get; set; }
    }
}

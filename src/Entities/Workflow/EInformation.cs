/*
 * Data that a handler passes to Activity.doAction; the tests show it copied onto the sub-progress
 * row.
 */
namespace BelleRia.Entities.Workflow
{
    /// <summary>
    /// 处理人提交的信息:意见、处理人、消息及催办人
    /// </summary>
    public class EInformation
    {
        public string Advice { get; set; }

        public long UserId { get; set; }

        public long MessageID { get; set; }

        public long WakeUserID { get; set; }
    }
}

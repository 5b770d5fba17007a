/*
 * add inserts one row into System_TimeMessage, with columns named after the parameters. All nine
 * values, the send and wake times included, are bound as the strings given, so their format must
 * suit the columns. The result is the BusinessBase.submit row count, negative on failure.
 */
namespace BelleRia.Ado
{
    /// <summary>
    /// 待办消息:一行为接收人的一条待办
    /// </summary>
    public class SystemTimeMessage : BusinessBase
    {
        public SystemTimeMessage() : base("System_TimeMessage")
        {
        }

        public int @add(string userId, string sendUserId, string title, string url, string typeId, string workId, string sendDateTime, string wakeDateTime, string content)
        {
            Parameters.addParameter("@UserID", userId);
            Parameters.addParameter("@SendUserID", sendUserId);
            Parameters.addParameter("@Title", title);
            Parameters.addParameter("@Url", url);
            Parameters.addParameter("@TypeID", typeId);
            Parameters.addParameter("@WorkID", workId);
            Parameters.addParameter("@SendDateTime", sendDateTime);
            Parameters.addParameter("@WakeDateTime", wakeDateTime);
            Parameters.addParameter("@Content", content);
            return submit(OperatorType.Insert);
        }
    }
}

/*
 * SysSend inserts one row with the number, the text and the local creation time, and returns the
 * affected row count, or a negative value when the insert fails.
 */
using System;

namespace BelleRia.Ado
{
    /// <summary>
    /// 手机短信:没有短信网关,消息排入发件箱表 System_SendMobile,由发送程序读取
    /// </summary>
    public class SystemSendMobile : BusinessBase
    {
        public SystemSendMobile() : base("System_SendMobile")
        {
        }

        public int SysSend(string mobile, string content)
        {
            Parameters.addParameter("@Mobile", mobile);
            Parameters.addParameter("@Content", content);
            Parameters.addParameter("@CreateDateTime", DateTime.Now);
            return submit(OperatorType.Insert);
        }
    }
}

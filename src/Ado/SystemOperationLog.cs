/*
 * Each add call inserts one row with the session user (0 outside a web request), the given text
 * and the local time, and returns the BusinessBase.submit result.
 */
using System;

namespace BelleRia.Ado
{
    /// <summary>
    /// 操作日志:一行记录操作的用户、内容和时间
    /// </summary>
    public class SystemOperationLog : BusinessBase
    {
        public SystemOperationLog() : base("System_OperationLog")
        {
        }

        public int @add(string content)
        {
            Parameters.addParameter("@UserID", SystemUsers.UserID);
            Parameters.addParameter("@Content", content);
            Parameters.addParameter("@LogDateTime", DateTime.Now);
            return submit(OperatorType.Insert);
        }
    }
}

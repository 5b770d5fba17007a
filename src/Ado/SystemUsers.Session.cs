/*
 * Ties the class to the System_Users table and reads the logged-in user from the current HTTP
 * session.
 */
using System.Web;
using BelleRia.Base;

namespace BelleRia.Ado
{
    public partial class SystemUsers
    {
        public SystemUsers() : base("System_Users")
        {
        }

        /// <summary>
        /// 登录用户的ID,取自Web会话的 UserID;没有会话时为 0
        /// </summary>
        public static long UserID
        {
            get
            {
                HttpContext context = HttpContext.Current;
                if (context == null || context.Session == null)
                    return 0;
                // A missing or non-numeric session value also gives 0.
                return PublicFuction.CNullToInt64(context.Session["UserID"]);
            }
        }
    }
}

/*
 * Gives each test a fresh SQLite file built from Sql/Schema.sql, plus an in-process HttpContext
 * set as HttpContext.Current whose session holds UserID, so library code reading the session sees
 * the test user. Parallel runs are disabled because tests share the one database file and the
 * static current context.
 */
using System;
using System.IO;
using System.Web;
using System.Web.SessionState;
using BelleRia.Ado;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BelleRia.Tests
{
    /// <summary>
    /// A fresh SQLite file with the library's schema, and a web session for the logged-in user.
    /// </summary>
    public static class Database
    {
        public static void Reset(long userId = 7)
        {
            File.Delete("belleria-tests.db");
            string schema = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Sql", "Schema.sql"));
            foreach (string statement in schema.Split(';'))
            {
                // Splitting on ';' leaves fragments such as trailing whitespace; only fragments
                // containing CREATE are run.
                if (statement.Contains("CREATE"))
                    Run(statement);
            }
            var ctx = new HttpContext(new HttpRequest("", "http://localhost/", ""), new HttpResponse(new StringWriter()));
            var session = new HttpSessionStateContainer("id", new SessionStateItemCollection(), new HttpStaticObjectsCollection(), 10, true,
                HttpCookieMode.UseCookies, SessionStateMode.InProc, false);
            SessionStateUtility.AddHttpSessionStateToContext(ctx, session);
            ctx.Session["UserID"] = userId;
            HttpContext.Current = ctx;
        }

        public static void Run(string sql)
        {
            ReturnCode rc = DataSource.Execute(sql, null);
            Assert.True(rc.Code >= 0, rc.Summary);
        }
    }
}

/*
 * Runs the library end to end against a fresh database. It builds the schema from Sql/Schema.sql,
 * fills a Goods table and reads one page of it through PaginationQuery. It then stores a two-step
 * flow with one forward action and one waiting sub-progress, performs that action through Activity
 * and reads the stored row back. Finally it writes and reads the operation log. Each block uses
 * rows the block before it wrote, so their order matters.
 */
using System;
using System.Data;
using System.IO;
using BelleRia;
using BelleRia.Ado;
using BelleRia.Business.Workflow;
using BelleRia.Entities.Workflow;

namespace BelleRia.Example
{
    /// <summary>
    /// A caller of the library on the SQLite stand-in: a paged list, a workflow step, the operation log.
    /// </summary>
    internal static class Program
    {
        private static void Main()
        {
            // File.Delete does not throw when the file is absent, so a first run and a repeated
            // run start alike.
            File.Delete("belleria-example.db");
            foreach (string statement in File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Sql", "Schema.sql")).Split(';'))
            {
                // Splitting on ';' also yields blank tails and other non-statement text; only
                // pieces holding the upper-case word CREATE are executed, so a lower-case create
                // statement would be skipped.
                if (statement.Contains("CREATE"))
                    DataSource.Execute(statement, null);
            }

            DataSource.Execute("CREATE TABLE Goods (ID bigint NOT NULL PRIMARY KEY, Name nvarchar(50), Kind nvarchar(20))", null);
            string[] names = { "apple", "hammer", "pear", "saw", "plum", "drill", "fig" };
            for (int i = 0; i < names.Length; i++)
            {
                ParameterList pl = new ParameterList();
                pl.addParameter("@ID", i + 1);
                pl.addParameter("@Name", names[i]);
                // Even indices become fruit, so IDs 1, 3, 5 and 7 (apple, pear, plum, fig) are
                // fruit and the other three are tools.
                pl.addParameter("@Kind", i % 2 == 0 ? "fruit" : "tool");
                DataSource.Execute("INSERT INTO Goods VALUES (@ID, @Name, @Kind)", pl);
            }
            PaginationQuery query = new PaginationQuery();
            query.DefineSelectKeySql("select a.ID ");
            query.DefineSelectDataSql("select a.ID, a.Name ");
            query.DefineFromAndJoinSql("from Goods a ");
            query.DefineWhereSql("where 1=1 ");
            query.DefineOrderSql(" order by a.Name ");
            int total;
            DataTable page = query.BindData(2, 2, "a_sKind_e￡fruit", out total);
            Console.WriteLine("Fruit, page 2 of 2 rows each ({0} in all):", total);
            foreach (DataRow row in page.Rows)
                Console.WriteLine("  {0} {1}", row["ID"], row["Name"]);

            var factory = Runtime.GetFactory();
            // Insert writes MAX(ID)+1 back into each entity, so submit and first carry their
            // database IDs afterwards, which the read-back by ID below relies on.
            factory.Insert(new EFlowStep { FlowID = 1, StepID = 1, StepName = "Apply", StepFlag = (int)StepFlagType.Begin, WakeStatus = "00" });
            factory.Insert(new EFlowStep { FlowID = 1, StepID = 2, StepName = "Approve", StepFlag = (int)StepFlagType.End, WakeStatus = "00" });
            EStepAction submit = new EStepAction { FlowID = 1, StepID = 1, ActionID = 1, ActionFlag = (int)ActionFlagType.GoForward, JumpStep = 2, AftStepStatus = (int)OperatorStatusType.Finish, Relationship = '0' };
            factory.Insert(submit);
            factory.Insert(new EProgress { ProgressID = 100, FlowID = 1, BusinessID = 5, Title = "Leave request" });
            ESubProgress first = new ESubProgress { ProgressID = 100, SubProgressID = 1, FlowID = 1, StepID = 1, OperatorStatus = (int)OperatorStatusType.Wait };
            factory.Insert(first);

            Activity activity = new Activity(first);
            Console.WriteLine("Workflow '{0}' at step '{1}', status {2}", activity.CurrProgress.Info.Title, activity.CurrStep.Info.StepName, activity.Status);
            bool done = activity.doAction(new BelleRia.Business.Workflow.Action(submit), new EInformation { Advice = "Agreed", UserId = 9 }, 0);
            // Reads the sub-progress row again from the database by the ID Insert gave it, so the
            // output shows what doAction stored rather than the in-memory object.
            ESubProgress stored = (ESubProgress)factory.GetObject(typeof(ESubProgress), "ID=" + first.ID);
            Console.WriteLine("Acted: {0}; stored status {1}, advice '{2}', user {3}; next step '{4}'", done,
                (OperatorStatusType)stored.OperatorStatus, stored.Advice, stored.UserID, activity.CurrStep.AftSteps[0].Info.StepName);

            // Outside a web request SystemUsers.UserID is 0, so this row is logged with user 0.
            new SystemOperationLog().add("Example finished");
            DataTable log = new DataTable();
            DataSource.Query("SELECT Content FROM System_OperationLog", null, log);
            Console.WriteLine("Operation log: {0} row(s), last '{1}'", log.Rows.Count, log.Rows[log.Rows.Count - 1]["Content"]);
        }
    }
}

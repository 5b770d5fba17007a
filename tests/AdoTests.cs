/*
 * Tests the data layer against the SQLite test database: SystemOperationLog's add and submit
 * calls, the operation-log rows a failing statement leaves, and how a SystemConfigs statement's
 * result maps into its entity. Each test starts with Database.Reset, which rebuilds the file and
 * sets the session user whose ID the log rows carry.
 */
using System.Data;
using BelleRia.Ado;
using BelleRia.Base;
using Xunit;

namespace BelleRia.Tests
{
    public class AdoTests
    {
        /// <summary>
        /// Reads the whole operation log ordered by Content, so assertions can check rows by
        /// position; a non-positive Code fails the test.
        /// </summary>
        private static DataTable Log()
        {
            DataTable dt = new DataTable();
            Assert.True(DataSource.Query("SELECT * FROM System_OperationLog ORDER BY Content", null, dt).Code > 0);
            return dt;
        }

        [Fact]
        public void InsertSelectUpdateDeleteTouchOnlyTheirRows()
        {
            // The session user is 42 rather than the default 7, so the Select below shows that add
            // stamps rows with the session user's ID.
            Database.Reset(userId: 42);
            SystemOperationLog log = new SystemOperationLog();
            Assert.Equal(1, log.add("a"));
            Assert.Equal(1, log.add("b"));
            Assert.Equal(1, log.add("c"));

            log.Parameters.addParameter("@Content", "b");
            Assert.Equal(1, log.submit(BusinessBase.OperatorType.Select));
            Assert.Equal(42L, PublicFuction.CNullToInt64(log.Data.Rows[0]["UserID"]));

            // For Update, the parameter supplies the new Content and the added condition picks the
            // row; only 'a' changes, so the final read sees a2 then b.
            log.Parameters.addParameter("@Content", "a2");
            log.Parameters.addConditions("AND", "Content='a'");
            Assert.Equal(1, log.submit(BusinessBase.OperatorType.Update));

            log.Parameters.addConditions("AND", "Content='c'");
            Assert.Equal(1, log.submit(BusinessBase.OperatorType.Delete));

            DataTable rows = Log();
            Assert.Equal(2, rows.Rows.Count);
            Assert.Equal("a2", rows.Rows[0]["Content"]);
            Assert.Equal("b", rows.Rows[1]["Content"]);
        }

        [Fact]
        public void FailedStatementIsNegativeAndLoggerWritesOneRow()
        {
            Database.Reset();
            // SystemSafety's table and columns are hidden strings, so its statements fail at the database.
            Assert.True(new SystemSafety().findAll() < 0);
            // The failed read leaves the log empty, while the failed update below writes exactly
            // one row stamped with the default session user 7.
            Assert.Equal(0, Log().Rows.Count);

            Assert.True(new SystemSafety().update("1", null, "127.0.0.1", "127.0.0.2", "5") < 0);
            DataTable rows = Log();
            Assert.Equal(1, rows.Rows.Count);
            Assert.Equal(7L, PublicFuction.CNullToInt64(rows.Rows[0]["UserID"]));

            // A version condition without both keys still reads (here nothing, its statement being hidden).
            Assert.Equal(0, new SystemVersion().GetVersion("").Rows.Count);
            Assert.Equal(0, new SystemVersion().GetVersion("Other∝1").Rows.Count);
        }

        [Fact]
        public void SystemConfigsStatementMapsIntoItsEntity()
        {
            Database.Reset();
            Database.Run("INSERT INTO System_Configs VALUES (1, 3, '2026-01-02 03:04:05', NULL, 'Syncing')");
            DataTable dt = new DataTable();
            Assert.True(DataSource.Query(new SystemConfigs().GetSql("GetSystemConfigsByDB"), null, dt).Code > 0);

            SystemConfigsEntity model = new SystemConfigsEntity();
            model.FillPropertyValueAuto(dt.Rows[0], model);
            Assert.Equal(1, model.IsMainDB);
            Assert.Equal(3, model.DBPartitionID);
            Assert.Equal(new System.DateTime(2026, 1, 2, 3, 4, 5), model.PrecinctLastSyncDateTime);
            // The NULL column arrives as DBNull and maps to DateTime.MinValue.
            Assert.Equal(System.DateTime.MinValue, model.CustomerLastSyncDateTime);
            Assert.Equal("Syncing", model.DataSyncState);
        }
    }
}

/*
 * Exercises PaginationQuery against a ten-row Goods table: paged and unpaged reads with a
 * condition string, key lists, and the WHERE fragment each condition operator builds. As the
 * expected fragments show, a condition names an alias, a letter and a column, then an operator,
 * then the value after ￡. GetStringArray is tested on an in-memory key table.
 */
using System.Collections;
using System.Data;
using System.Linq;
using Xunit;

namespace BelleRia.Tests
{
    public class PaginationTests
    {
        /// <summary>
        /// Goods 1..10; the even IDs are fruit.
        /// </summary>
        private static PaginationQuery Goods()
        {
            Database.Reset();
            Database.Run("CREATE TABLE Goods (ID bigint NOT NULL PRIMARY KEY, Name nvarchar(50), Kind nvarchar(20))");
            for (int i = 1; i <= 10; i++)
                Database.Run("INSERT INTO Goods VALUES (" + i + ", 'Item " + i + "', '" + (i % 2 == 0 ? "fruit" : "tool") + "')");
            PaginationQuery query = new PaginationQuery();
            query.DefineSelectKeySql("select a.ID ");
            query.DefineSelectDataSql("select a.ID, a.Name, a.Kind ");
            query.DefineFromAndJoinSql("from Goods a ");
            query.DefineWhereSql("where 1=1 ");
            query.DefineOrderSql(" order by a.ID desc ");
            return query;
        }

        private static long[] Ids(DataTable dt)
        {
            return dt.Rows.Cast<DataRow>().Select(r => System.Convert.ToInt64(r["ID"])).ToArray();
        }

        [Fact]
        public void BindDataReturnsOnePageOfTheBoundConditionAndItsTotal()
        {
            int total;
            // The fruit rows ordered by ID descending are 10, 8, 6, 4, 2, so page 2 of size 2 is 6
            // and 4; total counts all five matches, not just the page.
            DataTable page = Goods().BindData(2, 2, "a_sKind_e￡fruit", out total);
            Assert.Equal(5, total);
            Assert.Equal(new long[] { 6, 4 }, Ids(page));
            Assert.Equal(new[] { "ID", "Name", "Kind" }, page.Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToArray());

            // With no condition, all ten rows count; page 3 of size 4 over 10 down to 1 leaves
            // only 2 and 1.
            DataTable restart = Goods().BindData(true, 3, 4, "", out total);
            Assert.Equal(10, total);
            Assert.Equal(new long[] { 2, 1 }, Ids(restart));

            PaginationQuery noWhere = Goods();
            // Even with the WHERE part emptied, the condition still filters to the same five
            // fruit.
            noWhere.DefineWhereSql("");
            Assert.Equal(new long[] { 10, 8 }, Ids(noWhere.BindData(1, 2, "a_sKind_e￡fruit", out total)));
            Assert.Equal(5, total);

            PaginationQuery kinds = Goods();
            // A distinct query over Kind gives two values, tool then fruit in descending order, so
            // page 2 of size 1 is fruit.
            kinds.DefineSelectKeySql("select distinct a.Kind ");
            kinds.DefineSelectDataSql("select distinct a.Kind ");
            kinds.DefineOrderSql(" order by a.Kind desc ");
            DataTable second = kinds.BindData(2, 1, "", out total);
            Assert.Equal(2, total);
            Assert.Equal("fruit", Assert.Single(second.Rows.Cast<DataRow>())["Kind"]);
        }

        [Fact]
        public void AllDataAndBufferKeysFollowTheCondition()
        {
            // The i condition listing tool and nut matches the same five tools as the e condition,
            // since no row is a nut.
            Assert.Equal(new long[] { 9, 7, 5, 3, 1 }, Ids(Goods().BindAllData("a_sKind_e￡tool")));
            Assert.Equal(new long[] { 9, 7, 5, 3, 1 }, Ids(Goods().BindAllData("a_sKind_i￡tool,nut")));
            Assert.Equal(new long[] { 10, 8, 6, 4, 2 }, Ids(Goods().GetBufferKey(true, "a_sKind_e￡fruit")));

            int total;
            // The more condition keeps the nine IDs from 2 to 10, inclusive as the >= fragment
            // shows; the keys come back as one comma-separated string.
            Assert.Equal("5,6,7", Goods().GetBufferKeyNew("a_iID_more￡2", 3, 2, out total));
            Assert.Equal(9, total);
        }

        [Theory]
        [InlineData("a_sName_e￡O'Brien", " and [a].[Name] = 'O''Brien'")]
        [InlineData("a_iID_e￡5", " and [a].[ID] = 5")]
        [InlineData("a_sName_more￡O'B", " and [a].[Name] >= 'O''B'")]
        [InlineData("a_iID_more￡5", " and [a].[ID] >= 5")]
        [InlineData("a_sName_less￡O'B", " and [a].[Name] <= 'O''B'")]
        [InlineData("a_iID_less￡5", " and [a].[ID] <= 5")]
        [InlineData("a_iID_i￡1,2", " and [a].[ID] in ('1','2')")]
        [InlineData("a_sOrder]_e￡x", " and [a].[Order]]] = 'x'")]
        [InlineData("a_dDay_d￡2026-01-0'1", " and convert(varchar(10),[a].[Day],120) = '2026-01-0''1'")]
        [InlineData("a_dDay_dless￡2026-01-01", " and convert(varchar(10),[a].[Day],120) <= '2026-01-01'")]
        [InlineData("a_dDay_dmore￡2026-01-01", " and convert(varchar(10),[a].[Day],120) >= '2026-01-01'")]
        [InlineData("a_sName_l￡ O'B ", " and [a].[Name]O''B%'")]
        [InlineData("a_sName_x￡O'B", "")]
        public void StandardWhereSqlForEachOperator(string condition, string expected)
        {
            Hashtable pairs;
            // Quotes inside values are doubled, and a ] in a column name is doubled inside its
            // brackets. Date operators compare the first ten characters of a style-120 conversion,
            // and the unknown operator x yields an empty string.
            Assert.Equal(expected, PaginationQuery.GetStandardWhereSql(condition, out pairs));
        }

        [Fact]
        public void StringArrayTakesOnePageOrAllKeys()
        {
            DataTable keys = new DataTable();
            keys.Columns.Add("ID", typeof(long));
            keys.Columns.Add("Code", typeof(string));
            for (int i = 1; i <= 5; i++)
                keys.Rows.Add(i, "c" + i);
            PaginationQuery query = new PaginationQuery();
            // Over keys 1 to 5, page 2 of size 2 is "3,4", page 3 keeps only "5", and a page past
            // the end gives "0". Size -1 with a column name returns every value of that column.
            Assert.Equal("3,4", query.GetStringArray(keys, 2, 2));
            Assert.Equal("5", query.GetStringArray(keys, 3, 2));
            Assert.Equal("0", query.GetStringArray(keys, 4, 2));
            Assert.Equal("c1,c2,c3,c4,c5", query.GetStringArray(keys, 1, -1, "Code"));
        }
    }
}

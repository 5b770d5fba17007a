/*
 * Matches 'select ' and ' from ' ignoring case but cuts from the original text, so 'SELECT a.ID
 * FROM Goods a' yields 'a.ID'.
 */
namespace BelleRia.Base
{
    /// <summary>
    /// 取出 "select 主键 from ..." 语句中的主键字段
    /// </summary>
    public class SqlKeyFieldParser
    {
        private readonly string _Sql;

        public SqlKeyFieldParser(string sql)
        {
            _Sql = sql ?? string.Empty;
        }

        public string GetKeyField()
        {
            string lower = _Sql.ToLower();
            int begin = lower.IndexOf("select ");
            if (begin < 0)
                return string.Empty;
            begin += "select ".Length;
            int end = lower.IndexOf(" from ", begin);
            // A FROM at the start of a line is also accepted; with no FROM the rest of the text is
            // returned, and with no SELECT an empty string.
            if (end < 0)
                end = lower.IndexOf("\nfrom ", begin);
            return (end < 0 ? _Sql.Substring(begin) : _Sql.Substring(begin, end - begin)).Trim();
        }
    }
}

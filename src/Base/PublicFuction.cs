/*
 * Reduces loosely typed values, such as database cells, to plain .NET values by way of their
 * string form, and builds SQL text fragments and parameter lists.
 */
using System;
using System.Collections;
using BelleRia.Ado;

namespace BelleRia.Base
{
    /// <summary>
    /// 公用转换函数:null、DBNull 及无法转换的值得到 ""、0 或 DateTime.MinValue,不抛异常
    /// </summary>
    public static class PublicFuction
    {
        public static string CNullToStr(object obj)
        {
            return obj == null || obj == DBNull.Value ? string.Empty : obj.ToString();
        }

        public static int CNullToInt(object obj)
        {
            // Goes through the string form, so a decimal 3.7 becomes "3.7", fails int parsing and
            // yields 0.
            return CStrToInt(CNullToStr(obj));
        }

        public static long CNullToInt64(object obj)
        {
            long value;
            // Trims before parsing, so " 42 " gives 42.
            return long.TryParse(CNullToStr(obj).Trim(), out value) ? value : 0;
        }

        public static DateTime CNullToDate(object obj)
        {
            // A boxed DateTime is returned unchanged; anything else is parsed with the current
            // culture.
            if (obj is DateTime)
                return (DateTime)obj;
            return CStrToDate(CNullToStr(obj));
        }

        public static decimal CNullToDec(object obj)
        {
            decimal value;
            return decimal.TryParse(CNullToStr(obj).Trim(), out value) ? value : 0;
        }

        public static byte CNullToByte(object obj)
        {
            byte value;
            return byte.TryParse(CNullToStr(obj).Trim(), out value) ? value : (byte)0;
        }

        public static int CStrToInt(string str)
        {
            int value;
            return int.TryParse((str ?? string.Empty).Trim(), out value) ? value : 0;
        }

        public static DateTime CStrToDate(string str)
        {
            DateTime value;
            return DateTime.TryParse((str ?? string.Empty).Trim(), out value) ? value : DateTime.MinValue;
        }

        /// <summary>
        /// 放在SQL单引号字符串中的值
        /// </summary>
        public static string CStrToSqlStr(string str)
        {
            // Doubles each single quote, so it's becomes it''s; null gives an empty string.
            return (str ?? string.Empty).Replace("'", "''");
        }

        /// <summary>
        /// 逗号分隔的列表,转为可放在 IN( ) 中的 '值1','值2'
        /// </summary>
        public static string FormatIN(string str)
        {
            // "a, b" becomes 'a','b'; an empty or null input still gives one item, ''.
            string[] items = (str ?? string.Empty).Split(',');
            for (int i = 0; i < items.Length; i++)
            {
                items[i] = "'" + CStrToSqlStr(items[i].Trim()) + "'";
            }
            return string.Join(",", items);
        }

        public static ParameterList Hashtable2Pl(Hashtable ht)
        {
            ParameterList pl = new ParameterList();
            foreach (DictionaryEntry item in ht)
            {
                // Keys are used as parameter names as they stand, in the order the Hashtable
                // enumerates them.
                pl.addParameter(item.Key.ToString(), item.Value);
            }
            return pl;
        }
    }
}

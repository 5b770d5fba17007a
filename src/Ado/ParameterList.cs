/*
 * Collects named values and text conditions. AddTo binds the values to a command; the conditions
 * are never bound but are appended as SQL by ConditionSql, so any @name a condition uses must also
 * be added as a parameter. BusinessBase reads Items to derive column names and clears both lists
 * after each statement.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

namespace BelleRia.Ado
{
    /// <summary>
    /// SQL参数及查询条件的集合
    /// </summary>
    public class ParameterList
    {
        internal class Parameter
        {
            public string Name;
            public SqlDbType? Type;
            public int Size;
            public object Value;

            /// <summary>
            /// 参数名去掉 @ 即为列名
            /// </summary>
            public string Column
            {
                get { return Name.TrimStart('@'); }
            }
        }

        /// <summary>
        /// Duplicates are kept: adding the same name twice yields two parameters.
        /// </summary>
        internal readonly List<Parameter> Items = new List<Parameter>();
        internal readonly List<KeyValuePair<string, string>> Conditions = new List<KeyValuePair<string, string>>();

        public void addParameter(string name, object value)
        {
            Items.Add(new Parameter { Name = name, Value = value });
        }

        public void addParameter(string name, SqlDbType type, int size, object value)
        {
            Items.Add(new Parameter { Name = name, Type = type, Size = size, Value = value });
        }

        /// <summary>
        /// 增加条件,op 为连接的运算符(AND、OR)
        /// </summary>
        public void addConditions(string op, string condition)
        {
            Conditions.Add(new KeyValuePair<string, string>(op, condition));
        }

        public void clareParameters()
        {
            Items.Clear();
            Conditions.Clear();
        }

        /// <summary>
        /// 条件连成 " op 条件 op 条件"
        /// </summary>
        internal string ConditionSql()
        {
            string sql = string.Empty;
            foreach (KeyValuePair<string, string> item in Conditions)
            {
                // [('AND','ID=@ID'), ('OR','Name=@Name')] gives ' AND ID=@ID OR Name=@Name'.
                sql += " " + item.Key + " " + item.Value;
            }
            return sql;
        }

        internal void AddTo(DbCommand cmd)
        {
            foreach (Parameter item in Items)
            {
                DbParameter p = cmd.CreateParameter();
                p.ParameterName = item.Name;
                // Without a type the provider infers one from the value; Size is applied only
                // together with a type, and only when positive.
                if (item.Type.HasValue)
                {
                    if (p is SqlParameter)
                        ((SqlParameter)p).SqlDbType = item.Type.Value;
                    else
                        p.DbType = new SqlParameter { SqlDbType = item.Type.Value }.DbType;
                    if (item.Size > 0)
                        p.Size = item.Size;
                }
                // A char such as '0' is bound as the string "0", and null becomes DBNull.Value.
                p.Value = item.Value is char ? item.Value.ToString() : item.Value ?? DBNull.Value;
                cmd.Parameters.Add(p);
            }
        }
    }
}

/*
 * Builds and runs paged SQL queries from text fragments that callers store in the instance's
 * fields through the Define methods. GetStandardWhereSql turns a delimited condition string into "
 * and ..." clauses, and SetWhereSql and SetUnionWhereSql append those clauses to the stored where
 * fragments. The Bind methods then take one of two paths. The direct path hands the whole query to
 * a paging overload of DataSource.Query. The key path first collects the keys for the page and
 * then selects rows limited to those keys. Fragments must be defined before any Bind, Get or key
 * method runs, and every one of those methods appends the conditions again.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using System.Data;
using System.Text;
using BelleRia.Base;
using BelleRia.Ado;

namespace BelleRia
{
    /// <summary>
    /// Each instance holds mutable query state: the stored fragments, plus conditions and ordering
    /// that its methods append or fill in. Running a second query on the same instance therefore
    /// builds on what the first one left behind.
    /// </summary>
    public class PaginationQuery
    {
        /// <summary>
        /// Every fragment defaults to an empty string. Most builders join fragments with nothing in
        /// between (for example SelectKeySql + FromAndJoinSql + WhereSql + OrderSql), so each
        /// fragment must carry its own leading or trailing whitespace.
        /// </summary>
        protected String SelectKeySql = "";
        protected String SelectDataSql = "";
        protected String NewSelectDataSql = "";
        protected String NewSelectDataSql2 = "";
        protected String FromAndJoinSql = "";
        protected String WhereSql = "";
        protected String OrderSql = "";
        protected String UnionWhereSql = "";
        /// <summary>
        /// Placed after TempTableSql only in the key queries of GetBufferKeyNew and
        /// GetBufferKeyNewForBill and in the page queries of BindDataNew and BindDataNewForBill.
        /// GetData, BindData, GetBufferKey and BindAllData leave it out.
        /// </summary>
        protected String CteSql = ""; //公用表表达式
        /// <summary>
        /// Placed first in every composed query except the key query of GetBufferKey. The Get and
        /// Bind methods run it as part of the same batch.
        /// </summary>
        protected String TempTableSql = "";

        #region private member
        /// <summary>
        /// DefineBusinessKey overwrites this value. GetBufferKey reads it to build the key under
        /// which the key-query text is stored in DataBuffer.Instance.
        /// </summary>
        protected string BusinessKey = Encoding.Unicode.GetString(Convert.FromBase64String("")); //业务key，一个业务窗口一个key，用于在DataBuffer中填充BufferKey
        /// <summary>
        /// Only GetUserID reads this field. ChargeItemWhereSql takes the user from
        /// SystemUsers.UserID instead.
        /// </summary>
        protected string UserID = String.Empty;
        private string _ManageDepartmentsID = String.Empty;
        #endregion
        #region Constructor function
        /// <summary>
        /// Does nothing. Every fragment comes from later Define calls, so calling a Bind method
        /// first composes its query from empty fragments.
        /// </summary>
        public PaginationQuery()
        {
            
        }
        #endregion
        public void SetUserID(string UserID)
        {
            this.UserID = UserID;
        }
        public string GetUserID()
        {
            return this.UserID;
        }
        public void DefineCteSql(string CteSql)
        {
            this.CteSql = CteSql;
        }
        public void DefineSelectKeySql(String SelectKeySql)
        {
            this.SelectKeySql = SelectKeySql;
        }

        public void DefineSelectDataSql(String SelectDataSql)
        {
            this.SelectDataSql = SelectDataSql;
        }
        public void DefineNewSelectDataSql(String NewSelectDataSql)
        {
            this.NewSelectDataSql = NewSelectDataSql;
        }
        public void DefineNewSelectDataSql2(String NewSelectDataSql2)
        {
            this.NewSelectDataSql2 = NewSelectDataSql2;
        }
        public void DefineFromAndJoinSql(String FromAndJoinSql)
        {
            this.FromAndJoinSql = FromAndJoinSql;
        }

        /// <summary>
        /// Replaces the stored where fragment. SetWhereSql and AddWhereSql append to it instead,
        /// and the appended text stays when DefineWhereSql is not called again.
        /// </summary>
        public void DefineWhereSql(String WhereSql)
        {
            this.WhereSql = WhereSql;
        }

        /// <summary>
        /// A non-empty value sends the BindData overload with Restart and both BindDataNew variants
        /// down the key path, and makes GetBufferKey build the two-select union form.
        /// </summary>
        public void DefineUnionWhereSql(String UnionWhereSql)
        {
            this.UnionWhereSql = UnionWhereSql;
        }

        public void DefineOrderSql(String OrderSql)
        {
            this.OrderSql = OrderSql;
        }
        /// <summary>
        /// 客户端管理部门的ID列表
        /// </summary>
        public string ManageDepartmentsID
        {
            get
            {
                return _ManageDepartmentsID;
            }
            set
            {
                _ManageDepartmentsID = value;
            }
        }
        public void DefineBusinessKey(String BusinessKey)
        {
            this.BusinessKey = BusinessKey;
        }

        public void DefineTempTableSql(String TempTableSql)
        {
            this.TempTableSql = TempTableSql;
        }

        /// <summary>
        /// Parses BindCondition into the out Hashtable and returns the SQL clauses built from it.
        /// Each clause begins with " and ", so the result only makes sense after an existing where
        /// fragment. The method is static and reads no instance state. Items whose keys do not
        /// split into three parts, or whose operator or type prefix matches no branch, add no
        /// clause.
        /// </summary>
        public static string GetStandardWhereSql(String BindCondition, out Hashtable KeyValuePair)
        {
            KeyValuePair = new Hashtable();
            string ret = string.Empty;
            // A null BindCondition throws NullReferenceException on Length. An empty string skips
            // all parsing and returns an empty result.
            if (BindCondition.Length > 0) //存在条件
            {
                string[] arr, arr2;
                // Items are separated by '§', and each item must hold a '￡' between key and value.
                // An item without it makes arr2[1] throw IndexOutOfRangeException.
                arr = BindCondition.Split('§');
                for (int i = 0; i < arr.Length; i++) //把条件项拆分，存储到哈希表
                {
                    arr2 = arr[i].Split('￡');
                    // Assigning through the indexer lets a repeated key overwrite the earlier one,
                    // so only the last value for a key produces a clause.
                    KeyValuePair[arr2[0]] = arr2[1];
                }
                // Hashtable enumeration order does not follow insertion order, so the clauses may
                // come out in a different order from the items in BindCondition.
                IDictionaryEnumerator IDE = KeyValuePair.GetEnumerator();
                while (IDE.MoveNext())
                {
                    string key = IDE.Key.ToString();
                    string value = IDE.Value.ToString();
                    // Doubling single quotes keeps a value inside its quoted SQL literal: O'Neil
                    // becomes O''Neil. The numeric branches parse the raw value instead.
                    string quotedValue = value.Replace("'", "''");
                    // The key must split on '_' into exactly three parts: field, typed column and
                    // operator. A field or column name that itself contains '_' yields more parts,
                    // and the item is skipped.
                    arr = key.Split('_');
                    if (arr.Length == 3)
                    {
                        // For the key t_xCode_op, FieldName is [t] and FieldType is [Code],
                        // because the first character of the middle part is a type prefix and is
                        // dropped. The column reference becomes [t].[Code]. Any ']' in a name is
                        // doubled to keep the brackets closed.
                        string FieldName = "[" + arr[0].Replace("]", "]]") + "]";
                        // An empty middle part yields [], which gives a reference to an empty
                        // column name.
                        string FieldType = "[" + (arr[1].Length > 0 ? arr[1].Substring(1) : "").Replace("]", "]]") + "]";
                        string FieldOperator = arr[2];
                        // The operator part is compared exactly, case included, against a fixed
                        // set of encoded tokens. An operator that matches none adds no clause.
                        if (FieldOperator.Equals(Encoding.Unicode.GetString(Convert.FromBase64String("bAA="))))
                        {
                            // This is the only branch that trims the value before splicing it in.
                            ret += " and " + FieldName + "." + FieldType + Encoding.Unicode.GetString(Convert.FromBase64String("")) + quotedValue.Trim() + Encoding.Unicode.GetString(Convert.FromBase64String("JQAnAA=="));
                        }
                        else if (FieldOperator.Equals(Encoding.Unicode.GetString(Convert.FromBase64String("aQA="))))
                        {
                            // Each comma turns into a quote-comma-quote, so every part becomes its
                            // own literal. The value 1,2 produces '1','2' between the encoded
                            // opening and closing pieces.
                            ret += " and " + FieldName + "." + FieldType + Encoding.Unicode.GetString(Convert.FromBase64String("IABpAG4AIAAoAA==")) + "'" + quotedValue.Replace(",", "','") + "'" + Encoding.Unicode.GetString(Convert.FromBase64String("KQA="));
                        }
                        else if (FieldOperator.Equals(Encoding.Unicode.GetString(Convert.FromBase64String("ZQA="))))
                        {
                            // The first character of the middle part chooses how the value is
                            // written. One prefix writes a quoted, escaped literal; the other
                            // writes a parsed long. A prefix matching neither adds nothing.
                            if (arr[1].StartsWith(Encoding.Unicode.GetString(Convert.FromBase64String("cwA="))))
                            {
                                ret += " and " + FieldName + "." + FieldType + Encoding.Unicode.GetString(Convert.FromBase64String("IAA9ACAAJwA=")) + quotedValue + Encoding.Unicode.GetString(Convert.FromBase64String("JwA="));
                            }
                            else if (arr[1].StartsWith(Encoding.Unicode.GetString(Convert.FromBase64String("aQA="))))
                            {
                                // long.Parse throws FormatException for non-numeric text and
                                // OverflowException for values outside the long range. The parsed
                                // number is written without quotes.
                                ret += " and " + FieldName + "." + FieldType + Encoding.Unicode.GetString(Convert.FromBase64String("IAA9ACAA")) + long.Parse(value);
                            }
                        }
                        else if (FieldOperator.Equals(Encoding.Unicode.GetString(Convert.FromBase64String("bQBvAHIAZQA="))))
                        {
                            if (arr[1].StartsWith(Encoding.Unicode.GetString(Convert.FromBase64String("cwA="))))
                            {
                                ret += " and " + FieldName + "." + FieldType + Encoding.Unicode.GetString(Convert.FromBase64String("IAA+AD0AIAAnAA==")) + quotedValue + Encoding.Unicode.GetString(Convert.FromBase64String("JwA="));
                            }
                            else if (arr[1].StartsWith(Encoding.Unicode.GetString(Convert.FromBase64String("aQA="))))
                            {
                                ret += " and " + FieldName + "." + FieldType + Encoding.Unicode.GetString(Convert.FromBase64String("IAA+AD0AIAA=")) + long.Parse(value);
                            }
                        }
                        else if (FieldOperator.Equals(Encoding.Unicode.GetString(Convert.FromBase64String("bABlAHMAcwA="))))
                        {
                            if (arr[1].StartsWith(Encoding.Unicode.GetString(Convert.FromBase64String("cwA="))))
                            {
                                ret += " and " + FieldName + "." + FieldType + Encoding.Unicode.GetString(Convert.FromBase64String("IAA8AD0AIAAnAA==")) + quotedValue + Encoding.Unicode.GetString(Convert.FromBase64String("JwA="));
                            }
                            else if (arr[1].StartsWith(Encoding.Unicode.GetString(Convert.FromBase64String("aQA="))))
                            {
                                ret += " and " + FieldName + "." + FieldType + Encoding.Unicode.GetString(Convert.FromBase64String("IAA8AD0AIAA=")) + long.Parse(value);
                            }
                        }
                        else if (FieldOperator.Equals(Encoding.Unicode.GetString(Convert.FromBase64String("ZAA="))))
                        {
                            // Wraps the column in a convert to varchar(10) and compares that text
                            // with the quoted value. The rest of the expression comes from the
                            // encoded pieces.
                            ret += " and convert(varchar(10)," + FieldName + "." + FieldType + Encoding.Unicode.GetString(Convert.FromBase64String("LAAxADIAMAApACAAPQAgACcA")) + quotedValue + Encoding.Unicode.GetString(Convert.FromBase64String("JwA="));
                        }
                        else if (FieldOperator.Equals(Encoding.Unicode.GetString(Convert.FromBase64String("ZABsAGUAcwBzAA=="))))
                        {
                            ret += " and convert(varchar(10)," + FieldName + "." + FieldType + Encoding.Unicode.GetString(Convert.FromBase64String("LAAxADIAMAApACAAPAA9ACAAJwA=")) + quotedValue + Encoding.Unicode.GetString(Convert.FromBase64String("JwA="));
                        }
                        else if (FieldOperator.Equals(Encoding.Unicode.GetString(Convert.FromBase64String("ZABtAG8AcgBlAA=="))))
                        {
                            ret += " and convert(varchar(10)," + FieldName + "." + FieldType + Encoding.Unicode.GetString(Convert.FromBase64String("LAAxADIAMAApACAAPgA9ACAAJwA=")) + quotedValue + Encoding.Unicode.GetString(Convert.FromBase64String("JwA="));
                        }
                    }
                }
            }
            // Returns the empty string when no item produced a clause.
            return ret;
        }
        /// <summary>
        /// Virtual, so a subclass can change how conditions are applied. The parsed Hashtable is
        /// thrown away. Each call appends to WhereSql, so calling it twice with the same condition
        /// repeats the clauses.
        /// </summary>
        public virtual void SetWhereSql(String BindCondition)
        {
            Hashtable KeyValuePair;
            WhereSql += GetStandardWhereSql(BindCondition, out KeyValuePair);
        }
        /// <summary>
        /// Parses the same condition format and appends the clauses to UnionWhereSql. GetBufferKey
        /// calls it only when a union fragment has already been defined.
        /// </summary>
        public virtual void SetUnionWhereSql(String BindCondition)
        {
            Hashtable KeyValuePair;
            UnionWhereSql += GetStandardWhereSql(BindCondition, out KeyValuePair);
        }
        /// <summary>
        /// Appends the raw text as given. No " and " is added and no quoting is done, so the caller
        /// must supply well-formed SQL.
        /// </summary>
        public void AddWhereSql(String Sql)
        {
            WhereSql += Sql;
        }
        /// <summary>
        /// Reads the keys from the first column of BufferKey.
        /// </summary>
        public string GetStringArray(DataTable BufferKey, int CurrPage, int PageRows)
        {
            return GetStringArray(BufferKey, CurrPage, PageRows, "");
        }
        /// <summary>
        /// Joins the key values of one page of BufferKey into a single string and cuts off the
        /// final character. When no row falls inside the page, it returns the encoded default held
        /// in ret.
        /// </summary>
        public string GetStringArray(DataTable BufferKey, int CurrPage, int PageRows, String ColumnName)
        {
            // This default is returned when no key falls inside the requested range.
            string ret = Encoding.Unicode.GetString(Convert.FromBase64String("MAA="));
            // For CurrPage 3 and PageRows 20, startIndex is 40 and endIndex is 60, which selects
            // rows 40 through 59. CurrPage must be at least 1 when PageRows is positive; otherwise
            // i starts below zero and row indexing throws.
            int startIndex = (CurrPage - 1) * PageRows; //取当前点
            int endIndex = 0; //取至
            // Any negative PageRows selects every row, whatever CurrPage is.
            if (PageRows < 0) // 提取全部主键
            {
                endIndex = BufferKey.Rows.Count;
                startIndex = 0;
            }
            else // 提取一页
            {
                endIndex = CurrPage * PageRows;
            }
            string keystring = string.Empty;
            for (int i = startIndex; i < endIndex; i++)
            {
                // Indexes past the last row are skipped, so a short last page returns only the
                // rows that exist.
                if (i < BufferKey.Rows.Count)
                {
                    // A named column is read by name and throws when BufferKey has no such column.
                    // Otherwise the first column is used.
                    if (!string.IsNullOrEmpty(ColumnName))
                    {
                        keystring += BufferKey.Rows[i][ColumnName].ToString() + Encoding.Unicode.GetString(Convert.FromBase64String("LAA="));
                    }
                    else
                    {
                        keystring += BufferKey.Rows[i][0].ToString() + Encoding.Unicode.GetString(Convert.FromBase64String("LAA="));
                    }
                }
            }
            if (keystring.Length > 0)
            {
                // Removes the separator appended after the last key.
                ret = keystring.Substring(0, keystring.Length - 1);
            }
            return ret;

        }

        /// <summary>
        /// Runs two queries built from the same fragments. The first fills total from its first
        /// cell. The second returns the keys ranked within the page's 1-based bounds. It returns
        /// those keys joined into one string, or an empty string when no row comes back.
        /// </summary>
        public String GetBufferKeyNew(String BindCondition, int pageSize, int curPage, out int total)
        {
            // WhereSql is changed permanently here, so later calls on this instance see these
            // conditions again.
            SetWhereSql(BindCondition); //主查询语句Sql需添加用户输入条件
          
            // Fragments are joined between encoded prefix and suffix text. OrderSql sits inside
            // that text, so it must be valid where it lands.
            string getTKey = TempTableSql + CteSql + Encoding.Unicode.GetString(Convert.FromBase64String("IABzAGUAbABlAGMAdAAgAEMATwBVAE4AVAAoADEAKQAgAGYAcgBvAG0AKAAgAA==")) + SelectKeySql + FromAndJoinSql + WhereSql + OrderSql + Encoding.Unicode.GetString(Convert.FromBase64String("IAApACAAdAA="));
            DataTable dtCount = new DataTable();
            ReturnCode returnCode = DataSource.Query(getTKey, null, dtCount);
            // Any code of zero or below counts as failure and surfaces as a plain Exception
            // carrying the summary.
            if (returnCode.Code <= 0)
                throw (new Exception(returnCode.Summary));
            total = 0;
            if (dtCount != null && dtCount.Rows.Count > 0)
            {
                // total stays 0 when the first query returns no rows.
                total = PublicFuction.CNullToInt(dtCount.Rows[0][0]);
            }
            // For curPage 2 and pageSize 50, the bounds are 51 and 100, and both are written into
            // the second query as literal numbers.
            int iKeyBeginIndex = (curPage - 1) * pageSize + 1;
            int iKeyEndIndex = curPage * pageSize;

            // The same fragments as the first query, placed inside a different encoded wrapper
            // that ends with the two page bounds.
            string hasSql = TempTableSql + CteSql + Encoding.Unicode.GetString(Convert.FromBase64String("cwBlAGwAZQBjAHQAIAB0AC4ASQBEACAAZgByAG8AbQAoAHMAZQBsAGUAYwB0ACAAdAAuAEkARAAsAFIATwBXAF8ATgBVAE0AQgBFAFIAKAApACAAbwB2AGUAcgAoAG8AcgBkAGUAcgAgAGIAeQAgAHQALgBJAEQAKQAgAGEAcwAgAE4AdQBtACAAZgByAG8AbQAoACAA")) + SelectKeySql + FromAndJoinSql + WhereSql + OrderSql + Encoding.Unicode.GetString(Convert.FromBase64String("IAApACAAdAAgACkAIAB0ACAAdwBoAGUAcgBlACAAdAAuAE4AdQBtACAAYgBlAHQAdwBlAGUAbgAgAA==")) + iKeyBeginIndex + Encoding.Unicode.GetString(Convert.FromBase64String("IABhAG4AZAAgAA==")) + iKeyEndIndex;

            DataTable dt = new DataTable();
            returnCode = DataSource.Query(hasSql, null, dt);
            if (returnCode.Code <= 0)
                throw (new Exception(returnCode.Summary));
            string ids = "";
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // Each key is read from a column named by an encoded string and converted with
                    // CNullToStr before being joined.
                    ids += PublicFuction.CNullToStr(dt.Rows[i][Encoding.Unicode.GetString(Convert.FromBase64String("SQBEAA=="))]) + Encoding.Unicode.GetString(Convert.FromBase64String("LAA="));
                }
                if (ids.Length > 0)
                {
                    // Cuts the trailing separator character off the joined keys.
                    ids = ids.Substring(0, ids.Length - 1);
                }
            }
            return ids;
        }

        /// <summary>
        /// Follows the same flow as GetBufferKeyNew, with a different encoded ranking prefix and a
        /// fixed group by inserted into the second query.
        /// </summary>
        public String GetBufferKeyNewForBill(String BindCondition, int pageSize, int curPage, out int total)
        {
            SetWhereSql(BindCondition); //主查询语句Sql需添加用户输入条件

            string getTKey = TempTableSql + CteSql + Encoding.Unicode.GetString(Convert.FromBase64String("IABzAGUAbABlAGMAdAAgAEMATwBVAE4AVAAoADEAKQAgAGYAcgBvAG0AKAAgAA==")) + SelectKeySql + FromAndJoinSql + WhereSql + OrderSql + Encoding.Unicode.GetString(Convert.FromBase64String("IAApACAAdAA="));
            DataTable dtCount = new DataTable();
            ReturnCode returnCode = DataSource.Query(getTKey, null, dtCount);
            if (returnCode.Code <= 0)
                throw (new Exception(returnCode.Summary));
            total = 0;
            if (dtCount != null && dtCount.Rows.Count > 0)
            {
                total = PublicFuction.CNullToInt(dtCount.Rows[0][0]);
            }
            int iKeyBeginIndex = (curPage - 1) * pageSize + 1;
            int iKeyEndIndex = curPage * pageSize;
            // Placed between WhereSql and OrderSql in the second query only. The first query
            // counts rows without this grouping.
            string grorupType = " group by a.BillDetailID,a.ID ";
            string hasSql = TempTableSql + CteSql + Encoding.Unicode.GetString(Convert.FromBase64String("cwBlAGwAZQBjAHQAIAB0AC4ASQBEACAAZgByAG8AbQAoAHMAZQBsAGUAYwB0ACAAdAAuAEkARAAsAFIATwBXAF8ATgBVAE0AQgBFAFIAKAApACAAbwB2AGUAcgAoAG8AcgBkAGUAcgAgAGIAeQAgAHQALgBCAGkAbABsAEQAZQB0AGEAaQBsAEkARAApACAAYQBzACAATgB1AG0AIABmAHIAbwBtACgAIAA=")) + SelectKeySql + FromAndJoinSql + WhereSql + grorupType + OrderSql + Encoding.Unicode.GetString(Convert.FromBase64String("IAApACAAdAAgACkAIAB0ACAAdwBoAGUAcgBlACAAdAAuAE4AdQBtACAAYgBlAHQAdwBlAGUAbgAgAA==")) + iKeyBeginIndex + Encoding.Unicode.GetString(Convert.FromBase64String("IABhAG4AZAAgAA==")) + iKeyEndIndex;

            DataTable dt = new DataTable();
            returnCode = DataSource.Query(hasSql, null, dt);
            if (returnCode.Code <= 0)
                throw (new Exception(returnCode.Summary));
            string ids = "";
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    ids += PublicFuction.CNullToStr(dt.Rows[i][Encoding.Unicode.GetString(Convert.FromBase64String("SQBEAA=="))]) + Encoding.Unicode.GetString(Convert.FromBase64String("LAA="));
                }
                if (ids.Length > 0)
                {
                    ids = ids.Substring(0, ids.Length - 1);
                }
            }
            return ids;
        }

        /// <summary>
        /// Runs the key query for the whole result and returns every key row. Before running it,
        /// the query text without its ordering is stored in DataBuffer under a key derived from
        /// BusinessKey.
        /// </summary>
        public DataTable GetBufferKey(bool Restart, String BindCondition)//返回查询范围内主键结果集
        {
            DataTable BufferKey = new DataTable();//返回值
            SetWhereSql(BindCondition);//主查询语句Sql需添加用户输入条件
            string BufferKeySql = "";//主键查询语句
            // An empty union fragment means a single select. Any other value builds two selects
            // joined by an encoded separator.
            if (UnionWhereSql == "")//如果不是联合查询
            {
                BufferKeySql = SelectKeySql + FromAndJoinSql + WhereSql + OrderSql;//查询主键的Sql
                string SqlWhereFromJoin = SelectKeySql + FromAndJoinSql + WhereSql;
                // The stored text leaves out OrderSql. It is written before the query runs, so it
                // is saved even when the query then fails.
                DataBuffer.Instance.SetData(BusinessKey + Encoding.Unicode.GetString(Convert.FromBase64String("")), SqlWhereFromJoin);
            }
            else //如果是联合查询，则组织联合SQL
            {
                // Appends the same parsed conditions to UnionWhereSql, so the second select is
                // filtered by them as well as by its own fragment.
                SetUnionWhereSql(BindCondition);
                BufferKeySql = SelectKeySql + FromAndJoinSql + WhereSql +
                        Encoding.Unicode.GetString(Convert.FromBase64String("IAAKACAAVQBuAGkAbwBuACAACgAgAA==")) + //换行，加union
                        SelectKeySql + FromAndJoinSql + UnionWhereSql + OrderSql;//查询主键的Sql
                DataBuffer.Instance.SetData(BusinessKey + Encoding.Unicode.GetString(Convert.FromBase64String("")), SelectKeySql + FromAndJoinSql + WhereSql +
                    Encoding.Unicode.GetString(Convert.FromBase64String("IAAKACAAVQBuAGkAbwBuACAACgAgAA==")) + //换行，加union
                    SelectKeySql + FromAndJoinSql + UnionWhereSql);
            }
            // Code zero or below throws. On success the table holds every matching key, not one
            // page.
            ReturnCode rtCode = DataSource.Query(BufferKeySql, null, BufferKey);
            if (rtCode.Code <= 0)
                throw (new Exception(rtCode.Summary));

            return BufferKey;
        }

        /// <summary>
        /// Composes one full select and passes paging to the DataSource.Query overload that takes a
        /// distinct flag, an order field, a page number and a page size. TotalCount comes back from
        /// that call.
        /// </summary>
        public DataTable GetData(String BindCondition, int CurrentPage, int PageSize, out int TotalCount)
        {
            DataTable BufferData;
            // When no where fragment was defined, a fixed encoded fragment is used first, so the
            // appended " and " clauses have something to follow.
            if (WhereSql.Length == 0)
            {
                WhereSql = Encoding.Unicode.GetString(Convert.FromBase64String("dwBoAGUAcgBlACAAMQAgAD0AIAAxACAA"));
            }
            SetWhereSql(BindCondition);
            // The key field is parsed from the key select and join text. Its cleaned form, with
            // '[' and one encoded substring removed, becomes the order field passed to the paging
            // call.
            SqlKeyFieldParser Parser = new SqlKeyFieldParser(SelectKeySql + FromAndJoinSql);
            string OrderFeild = Parser.GetKeyField().Replace("[", "").Replace(Encoding.Unicode.GetString(Convert.FromBase64String("IAA=")), "");
            int Inc = 0;
            // Inc becomes 1 when the raw key field contains an encoded marker, and it is passed to
            // the paging call as its flag.
            if (Parser.GetKeyField().IndexOf(Encoding.Unicode.GetString(Convert.FromBase64String("ZABpAHMAdABpAG4AYwB0ACAA"))) != -1)//去除重复行
            {
                Inc = 1;
            }
            // The default ordering is written into OrderSql itself, so it stays for later calls on
            // this instance.
            if (OrderSql.Length == 0)
            {
                OrderSql = Encoding.Unicode.GetString(Convert.FromBase64String("bwByAGQAZQByACAAYgB5ACAA")) + OrderFeild;
            }
            string Sql = TempTableSql + Encoding.Unicode.GetString(Convert.FromBase64String("IAA=")) + SelectDataSql + Encoding.Unicode.GetString(Convert.FromBase64String("IAA=")) + FromAndJoinSql + Encoding.Unicode.GetString(Convert.FromBase64String("IAA=")) + WhereSql + Encoding.Unicode.GetString(Convert.FromBase64String("IAA=")) + OrderSql;
            // Only a negative code counts as failure here. Code 0 is accepted, whereas the other
            // methods treat 0 as failure.
            ReturnCode rtCode = DataSource.Query(Sql, Inc, OrderFeild, CurrentPage, PageSize, out BufferData, out TotalCount);
            if (rtCode.Code < 0)
                throw (new Exception(rtCode.Summary));
           
            return BufferData;
        }

        /// <summary>
        /// Takes the same arguments in a different order and forwards them to GetData.
        /// </summary>
        public DataTable BindData(int CurrPage, int PageRows, String BindCondition, out int TotalCount)
        {
            return GetData(BindCondition, CurrPage, PageRows, out TotalCount);
        }




        /// <summary>
        /// Picks the direct GetData path or the key path. The key path loads every matching key,
        /// takes this page's slice, and selects rows limited to those keys.
        /// </summary>
        public DataTable BindData(bool Restart, int CurrPage, int PageRows, String BindCondition, out int TotalCount)
        {
            // All three tests must pass for the direct path. The 6000-character limit is checked
            // before BindCondition's clauses are appended, so the final where text can be longer.
            if (UnionWhereSql == "" && SelectKeySql.ToLower().IndexOf(Encoding.Unicode.GetString(Convert.FromBase64String("ZABpAHMAdABpAG4AYwB0ACAA"))) == -1 && WhereSql.Length < 6000)
            {
                return this.BindData(CurrPage, PageRows, BindCondition, out TotalCount);
            }
            else
            {
                // All keys matching the condition are loaded, not just this page.
                DataTable BufferKey = this.GetBufferKey(Restart, BindCondition);//复用查询结果，封至缓冲，服务器内存中。
                // The total is the number of key rows, so it equals the count of every key
                // returned by the key query.
                TotalCount = BufferKey.Rows.Count;
                // GetStringArray supplies the page's keys, wrapped in an encoded condition prefix
                // and suffix.
                string UnionWhere = Encoding.Unicode.GetString(Convert.FromBase64String("dwBoAGUAcgBlACAAYQAuAEkARAAgAGkAbgAgACgA")) + GetStringArray(BufferKey, CurrPage, PageRows) + Encoding.Unicode.GetString(Convert.FromBase64String("KQAgAA0ACgA="));//生成此页主键集
                string PageSql = TempTableSql + Encoding.Unicode.GetString(Convert.FromBase64String("IAA=")) + SelectDataSql + FromAndJoinSql + UnionWhere + OrderSql;

                // When the lowercased key condition contains a fixed marker string,
                // ChargeItemWhereSql's extra clauses go after the key condition.
                if (UnionWhere.ToLower().Contains(Encoding.Unicode.GetString(Convert.FromBase64String("ajiwcp21qsr3jcls44ur48wis4923814autn20xpz2128mvp65"))))
                {
                    PageSql = TempTableSql + Encoding.Unicode.GetString(Convert.FromBase64String("IAA=")) + SelectDataSql + FromAndJoinSql + UnionWhere + ChargeItemWhereSql() + OrderSql;
                }
                DataTable result = new DataTable();//据此页主键集，收集显示结果集
                ReturnCode rtCode = DataSource.Query(PageSql, null, result);
                // When the first query fails, it is retried once without the charge-item clauses.
                // A second failure throws.
                if (rtCode.Code <= 0)
                {
                    PageSql = TempTableSql + Encoding.Unicode.GetString(Convert.FromBase64String("IAA=")) + SelectDataSql + FromAndJoinSql + UnionWhere + OrderSql;
                    rtCode = DataSource.Query(PageSql, null, result);
                    if (rtCode.Code <= 0)
                    {
                        throw (new Exception(rtCode.Summary));
                    }
                }
                return result;
            }
        }
       

        /// <summary>
        /// Runs the key path through GetBufferKeyNew, which fetches one page of keys plus a total.
        /// The batch begins with the text from GetRemarks and then selects through
        /// NewSelectDataSql2.
        /// </summary>
        public DataTable BindDataNew(bool Restart, int CurrPage, int PageRows, String BindCondition, out int TotalCount)
        {
            if (UnionWhereSql == "" && SelectKeySql.ToLower().IndexOf(Encoding.Unicode.GetString(Convert.FromBase64String("ZABpAHMAdABpAG4AYwB0ACAA"))) == -1 && WhereSql.Length < 6000)
            {
                return this.BindData(CurrPage, PageRows, BindCondition, out TotalCount);
            }
            else
            {
                // TotalCount comes from the first query inside GetBufferKeyNew, not from the
                // number of keys returned.
                string ids = GetBufferKeyNew(BindCondition, PageRows, CurrPage, out TotalCount);
                // An empty page gets an encoded default so that the key condition is not left
                // empty.
                if(string.IsNullOrEmpty(ids))
                {
                    ids = Encoding.Unicode.GetString(Convert.FromBase64String("MAA="));
                }
                string UnionWhere = Encoding.Unicode.GetString(Convert.FromBase64String("dwBoAGUAcgBlACAAYQAuAEkARAAgAGkAbgAgACgA")) + ids + Encoding.Unicode.GetString(Convert.FromBase64String("KQAgAA0ACgA="));//生成此页主键集                
                //该接口改为查询语句前置
                string remark = GetRemarks(ids);
                // The remark text is placed first in the batch, ahead of TempTableSql and CteSql.
                string PageSql = remark + TempTableSql + CteSql + NewSelectDataSql2 + FromAndJoinSql + UnionWhere + OrderSql;
              
                DataTable result = new DataTable();//据此页主键集，收集显示结果集
                ReturnCode rtCode = DataSource.Query(PageSql, null, result);
                if (rtCode.Code <= 0)
                {
                    throw (new Exception(rtCode.Summary));
                }
                return result;
            }
        }

        /// <summary>
        /// Works like BindDataNew, but keys come from GetBufferKeyNewForBill. Rows are selected
        /// through NewSelectDataSql with one named parameter, and no remark text is added.
        /// </summary>
        public DataTable BindDataNewForBill(bool Restart, int CurrPage, int PageRows, String BindCondition, out int TotalCount)
        {
            if (UnionWhereSql == "" && SelectKeySql.ToLower().IndexOf(Encoding.Unicode.GetString(Convert.FromBase64String("ZABpAHMAdABpAG4AYwB0ACAA"))) == -1 && WhereSql.Length < 6000)
            {
                return this.BindData(CurrPage, PageRows, BindCondition, out TotalCount);
            }
            else
            {
                string ids = GetBufferKeyNewForBill(BindCondition, PageRows, CurrPage, out TotalCount);
                if (string.IsNullOrEmpty(ids))
                {
                    ids = Encoding.Unicode.GetString(Convert.FromBase64String("MAA="));
                }
                string UnionWhere = Encoding.Unicode.GetString(Convert.FromBase64String("dwBoAGUAcgBlACAAYQAuAEkARAAgAGkAbgAgACgA")) + ids + Encoding.Unicode.GetString(Convert.FromBase64String("KQAgAA0ACgA="));//生成此页主键集   
                // OrderSql is reassigned on the instance, so the change carries into later calls.
                // The key queries had already used the earlier value.
                if (OrderSql.Length == 0)
                {
                    OrderSql = Encoding.Unicode.GetString(Convert.FromBase64String("")); //没有客户端定义order by则取默认的。
                }
                else
                {
                    OrderSql = OrderSql + Encoding.Unicode.GetString(Convert.FromBase64String(""));
                }

                // Adds one VarChar parameter with size 0 and an empty value. It is passed with the
                // page query, whose text must name it.
                ParameterList ParameterList =new ParameterList();
                ParameterList.addParameter(Encoding.Unicode.GetString(Convert.FromBase64String("QABSAGUAbQBhAHIAawBzAA==")), SqlDbType.VarChar, 0, "");
                // Joins fragments without separators, using the key condition in place of
                // WhereSql.
                string PageSql = TempTableSql + CteSql + NewSelectDataSql + FromAndJoinSql + UnionWhere + OrderSql;
                DataTable result = new DataTable();//据此页主键集，收集显示结果集
                ReturnCode rtCode = DataSource.Query(PageSql, ParameterList, result);
                if (rtCode.Code <= 0)
                {
                    throw (new Exception(rtCode.Summary));
                }
                return result;
            }
        }

        /// <summary>
        /// Returns every matching row without paging, after appending BindCondition's clauses to
        /// WhereSql. Code zero or below throws.
        /// </summary>
        public DataTable BindAllData(String BindCondition)
        {
            DataTable BufferKey = new DataTable();
            SetWhereSql(BindCondition);
            string Sql = TempTableSql + SelectDataSql + FromAndJoinSql + WhereSql + OrderSql;
            ReturnCode rtCode = DataSource.Query(Sql, null, BufferKey);
            if (rtCode.Code <= 0)
                throw (new Exception(rtCode.Summary));
            return BufferKey;
        }

        /// <summary>
        /// Builds SQL text and does not run it. BindDataNew puts this text in front of its page
        /// query so that both run as one batch.
        /// </summary>
        public string GetRemarks(string ids)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.AppendLine(Encoding.Unicode.GetString(Convert.FromBase64String("IABEAEUAQwBMAEEAUgBFACAAQABUAGUAbQBwAFIAZQBtAGEAcgBrACAAVABBAEIATABFACgAQgBpAGwAbABVAHMAZQBkAEkARAAgAGIAaQBnAGkAbgB0ACwAUgBlAG0AYQByAGsAIAB2AGEAcgBjAGgAYQByACgAMQAwADAAMAApACkAIAA=")));
            sbSql.AppendLine(Encoding.Unicode.GetString(Convert.FromBase64String("IABJAE4AUwBFAFIAVAAgAEkATgBUAE8AIABAAFQAZQBtAHAAUgBlAG0AYQByAGsAKABCAGkAbABsAFUAcwBlAGQASQBEACwAUgBlAG0AYQByAGsAKQAgAA==")));
            sbSql.AppendLine(
                 Encoding.Unicode.GetString(Convert.FromBase64String("IABTAEUATABFAEMAVAAgAEIAaQBsAGwAVQBzAGUAZABJAEQALABSAGUAbQBhAHIAawAgAEYAUgBPAE0AIABCAGkAbABsAF8AQgBpAGwAbABVAHMAZQBkAEQAZQB0AGEAaQBsACAAVwBJAFQASAAoAE4ATwBMAE8AQwBLACkAIABXAEgARQBSAEUAIABJAFMATgBVAEwATAAoAFIAZQBtAGEAcgBrACwAJwAnACkAIAAhAD0AIAAnACcAIAA="))
                );
            // ids is inserted as given, so it must already be a valid list for the encoded
            // surrounding text.
            sbSql.AppendLine(Encoding.Unicode.GetString(Convert.FromBase64String("IABBAE4ARAAgAEIAaQBsAGwAVQBzAGUAZABJAEQAIABJAE4AKAA=")) + ids + Encoding.Unicode.GetString(Convert.FromBase64String("KQAgAA==")));
            // The trailing empty line keeps the batch that follows on a new line.
            sbSql.AppendLine("");
            return sbSql.ToString();
        }

        /// <summary>
        /// Runs a query for the current user and returns extra where clauses when its first cell is
        /// non-zero. Otherwise it returns an empty string.
        /// </summary>
        public String ChargeItemWhereSql()
        {
            string chargeItemStr = "";
            string sqlUserChargeItem = Encoding.Unicode.GetString(Convert.FromBase64String("IABkAGUAYwBsAGEAcgBlACAAQABjAG8AdQBuAHQAIABpAG4AdAAgAA0ACgBzAGUAdAAgAEAAYwBvAHUAbgB0AD0AMQANAAoAaQBmACAAZQB4AGkAcwB0AHMAKABzAGUAbABlAGMAdAAgADEAIABmAHIAbwBtACAAUwB5AHMAdABlAG0AXwBSAG8AbABlAEMAaABhAHIAZwBlAEkAdABlAG0AIABXAEkAVABIACgATgBPAEwATwBDAEsAKQAgAHcAaABlAHIAZQAgAHIAbwBsAGUAaQBkACAAaQBuACAAKABzAGUAbABlAGMAdAAgAHIAbwBsAGUAaQBkACAAZgByAG8AbQAgAHMAeQBzAHQAZQBtAF8AcgBvAGwAZQB1AHMAZQByACAAVwBJAFQASAAoAE4ATwBMAE8AQwBLACkAIAB3AGgAZQByAGUAIAB1AHMAZQByAGkAZAAgAD0AIABAAFUAcwBlAHIASQBEACkAKQANAAoAYgBlAGcAaQBuAA0ACgBzAGUAbABlAGMAdAAgAEAAYwBvAHUAbgB0AD0AMAANAAoAZQBuAGQACQANAAoAcwBlAGwAZQBjAHQAIABAAGMAbwB1AG4AdAAgAGEAcwAgAE4AZQBlAGQAUgBvAGwAZQBDAGgAZQBjAGsA"));
            ParameterList ParameterList_userChargeItem = new ParameterList();
            // The user comes from SystemUsers.UserID, not from the UserID field set through
            // SetUserID.
            ParameterList_userChargeItem.addParameter(Encoding.Unicode.GetString(Convert.FromBase64String("QABVAHMAZQByAEkARAA=")), SqlDbType.Int, 0, SystemUsers.UserID);
            DataTable userChargeItemCount = new DataTable();
            ReturnCode userChargeItemCountRc = DataSource.Query(sqlUserChargeItem, ParameterList_userChargeItem, userChargeItemCount);
            // The query must return at least one row, or Rows[0] throws. A zero result adds
            // nothing.
            if (PublicFuction.CNullToInt(userChargeItemCount.Rows[0][0]) != 0)
            {
                // The user id is inserted directly into the fragment text, not passed as a
                // parameter.
                chargeItemStr += Encoding.Unicode.GetString(Convert.FromBase64String("IABhAG4AZAAgACgAaQAuAFsAVABhAGIAbABlAE4AYQBtAGUAXQAgAD0AIAAnAFcAeQBnAGwAXwBDAGgAYQByAGcAZQBfAEMAaABhAHIAZwBlAEQAZQBwAG8AcwBpAHQARABlAHQAYQBpAGwAJwAgAG8AcgAgAGkAcwBuAHUAbABsACgAZQAuAEMAaABhAHIAZwBlAEkAdABlAG0ASQBEACwAMAApAD0AMAAgAG8AcgAgAGUALgBDAGgAYQByAGcAZQBJAHQAZQBtAEkARAAgAGkAbgAgACgAcwBlAGwAZQBjAHQAIABDAGgAYQByAGcAZQBJAHQAZQBtAEkARAAgAGYAcgBvAG0AIABTAHkAcwB0AGUAbQBfAFIAbwBsAGUAQwBoAGEAcgBnAGUASQB0AGUAbQAgAFcASQBUAEgAKABOAE8ATABPAEMASwApACAAdwBoAGUAcgBlACAAcgBvAGwAZQBpAGQAIABpAG4AIAAoAHMAZQBsAGUAYwB0ACAAcgBvAGwAZQBpAGQAIABmAHIAbwBtACAAcwB5AHMAdABlAG0AXwByAG8AbABlAHUAcwBlAHIAIABXAEkAVABIACgATgBPAEwATwBDAEsAKQAgAHcAaABlAHIAZQAgAHUAcwBlAHIAaQBkACAAPQAgAA==")) + SystemUsers.UserID + Encoding.Unicode.GetString(Convert.FromBase64String("KQApACkAIAAKAA=="));
            }
            return chargeItemStr;
        }
    }

}

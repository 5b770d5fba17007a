/*
 * Stores and reads per-user permission data for a web application, on top of the data-access
 * behaviour inherited from BusinessBase. Most read methods join a decoded command prefix with
 * caller or session values. They pass the text to DataSource.Query, which fills a fresh DataTable
 * that the method then inspects or returns. Writes take one of three routes: DataSource.Execute
 * with a ParameterList, DataSource.RunProc with names built from a Hashtable, or the inherited
 * Parameters collection followed by submit with an OperatorType. Many methods read
 * HttpContext.Current.Session or SystemUsers.UserID, so they must run inside a live HTTP request.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using System.Web;
using BelleRia;
using BelleRia.Base;
using BelleRia.Config;

namespace BelleRia.Ado
{
    /// <summary>
    /// SystemUserPermission 的摘要说明。
    /// </summary>
    public class SystemUserPermission : BusinessBase
    {
        /// <summary>
        /// The decoded string goes to the BusinessBase constructor. The inherited Parameters/submit
        /// pipeline used by add, update and delete, and the TableName read in getDocDepartmentsID,
        /// work on whatever state the base class sets up from it.
        /// </summary>
        public SystemUserPermission() : base(StringDecoder.Decode("UwB5AHMAdABlAG0AXwBVAHMAZQByAFAAZQByAG0AaQBzAHMAaQBvAG4A"))
        {
        }

        /// <summary>
        /// Reports whether the number Special appears in the user's comma-separated
        /// special-function list. It prefers the copy held in the session under the decoded key and
        /// goes to the database only when that session entry is null. Matching looks for ",N,", so
        /// the stored list must start and end with a comma. With ",3,12," the value 12 is found at
        /// index 3 and gives true, while 2 gives false because ",2," never occurs. In ",5,7" the
        /// value 7 is missed because there is no trailing comma.
        /// </summary>
        public static bool UserSpecialFunction(int Special)
        {
            // HttpContext.Current must be non-null here or the property access throws. A database
            // result fetched in the first branch is not written back to the session, so each call
            // made while the session value is null runs the query again.
            if (System.Web.HttpContext.Current.Session[StringDecoder.Decode("UwBwAGUAYwBpAGEAbABGAHUAbgBjAHQAaQBvAG4A")] == null)
                return new SystemUserPermission().GetSpecialFunction().IndexOf("," + Special + ",") >= 0;
            else
                return System.Web.HttpContext.Current.Session[StringDecoder.Decode("UwBwAGUAYwBpAGEAbABGAHUAbgBjAHQAaQBvAG4A")].ToString().IndexOf("," + Special + ",") >= 0;
        }

        /// <summary>
        /// Unlike UserSpecialFunction, this ignores the session copy and always queries through
        /// GetSpecialFunction. It therefore reflects what is stored now, at the cost of one query
        /// per call, and uses the same ",N," containment rule.
        /// </summary>
        public static bool UserSpecialFunctionForSql(int Special)
        {
            return new SystemUserPermission().GetSpecialFunction().IndexOf("," + Special + ",") >= 0;
        }

        /// <summary>
        /// 查询当前用户的特殊功能
        /// </summary>
        /// <returns>特殊功能列表</returns>
        public string GetSpecialFunction()
        {
            // The numeric SystemUsers.UserID is appended directly after the decoded prefix, so the
            // result depends on that static value having been set for the current request.
            string strSql = StringDecoder.Decode("UwBlAGwAZQBjAHQAIABTAHAAZQBjAGkAYQBsAEYAdQBuAGMAdABpAG8AbgAgAEYAcgBvAG0AIABTAHkAcwB0AGUAbQBfAFUAcwBlAHIAcwAgACAAVwBJAFQASAAoAE4ATwBMAE8AQwBLACkAIABXAGgAZQByAGUAIABVAHMAZQByAEkARAA9AA==") + SystemUsers.UserID;

            DataTable dt = new DataTable();
            // Query receives null for its parameter list because every value is already inside the
            // command text, and it fills dt in place.
            DataSource.Query(strSql, null, dt);
            // Only the first row is read. With no row the method returns an empty string, and
            // "".IndexOf(",N,") is -1, so both static checks then report false for every number.
            if (dt.Rows.Count > 0)
                return dt.Rows[0][StringDecoder.Decode("UwBwAGUAYwBpAGEAbABGAHUAbgBjAHQAaQBvAG4A")].ToString();
            return string.Empty;
        }

        /// <summary>
        /// 按UserID,Type查找权限
        /// </summary>
        /// <param name="userId">UserID</param>
        /// <param name="type">Type</param>
        /// <returns></returns>
        public DataTable findByUser(string userId, string type)
        {
            // Starts from a fixed decoded command and appends up to two filters, in the order
            // userId then type, before filling and returning a table that may have zero rows.
            string strsql = StringDecoder.Decode("IABTAEUATABFAEMAVAAgAEEALgBVAHMAZQByAEkARAAsAEEALgBUAHkAcABlACwAQQAuAEQAZQBwAGEAcgB0AG0AZQBuAHQAcwBJAEQALABBAC4ATQBhAG4AYQBnAGUARABlAHAAYQByAHQAbQBlAG4AdABzAEkARAAsAEEALgBEAG8AYwBEAGUAcABhAHIAdABtAGUAbgB0AHMASQBEACwAQQAuAFAAcgBlAGMAaQBuAGMAdABOAGEAbQBlACwAQQAuAFAAcgBlAGMAaQBuAGMAdABJAEQALABBAC4ARQBzAHAAZQBjAGkAYQBsAGwAeQAsAEEALgBEAGkAcgBlAGMAdABTAHUAcABlAHIAdgBpAHMAbwByACwAQQAuAFUAcwBlAHIAVQBuAGkAdABJAGQAcwAgACwACgBVAC4AVQBzAGUAcgBOAGEAbQBlACAAQQBzACAARABpAHIAZQBjAHQAUwB1AHAAZQByAHYAaQBzAG8AcgBVAHMAZQByAE4AYQBtAGUAIABGAFIATwBNACAAUwB5AHMAdABlAG0AXwBVAHMAZQByAFAAZQByAG0AaQBzAHMAaQBvAG4AIABBACAAIABXAEkAVABIACgATgBPAEwATwBDAEsAKQAgAAoAIABMAGUAZgB0ACAASgBvAGkAbgAgAFMAeQBzAHQAZQBtAF8AVQBzAGUAcgBzACAAVQAgACAAVwBJAFQASAAoAE4ATwBMAE8AQwBLACkAIABPAG4AIABBAC4ARABpAHIAZQBjAHQAUwB1AHAAZQByAHYAaQBzAG8AcgA9AFUALgBVAHMAZQByAEkARAAgAA==");
            // A null or empty userId adds no user filter at all, so the result is not narrowed to
            // one user.
            if (userId != null && !userId.Equals(""))
            {
                // userId is placed between two decoded fragments exactly as given. Its text
                // becomes part of the command, and nothing here quotes, escapes or validates it.
                strsql = strsql + StringDecoder.Decode("IABXAEgARQBSAEUAIABBAC4AdQBzAGUAcgBJAGQAIAA9ACAAJwA=") + userId + StringDecoder.Decode("JwA=");
            }
            // The type filter is appended whether or not the userId filter was added, so the
            // fragment that follows is joined to whatever text precedes it in either case.
            if (type != null && !type.Equals(""))
            {
                strsql = strsql + StringDecoder.Decode("IABBAE4ARAAgAA==") + type + StringDecoder.Decode("JwA=");
            }
            System.Data.DataTable dt = new DataTable();
            // The caller receives the filled table directly; this method neither checks the row
            // count nor catches errors thrown by Query.
            DataSource.Query(strsql, null, dt);

            return dt;
        }

        /// <summary>
        /// Skin is lowercased first, so a null Skin throws before any database work. GetSkin
        /// lowercases on the way out too, which keeps stored and compared values in one case.
        /// </summary>
        public ReturnCode SetSkin(string Skin, Int64 UserID)
        {
            Skin = Skin.ToLower();

            ParameterList pl = new ParameterList();
            // UserID is bound as a BigInt with size 0, and Skin as a VarChar declared 50 wide.
            // Both values reach the database as parameters, not as command text.
            pl.addParameter(StringDecoder.Decode("QABVAHMAZQByAEkARAA="), System.Data.SqlDbType.BigInt, 0, UserID);
            pl.addParameter(StringDecoder.Decode("QABTAGsAaQBuAA=="), System.Data.SqlDbType.VarChar, 50, Skin);

            string strSql = StringDecoder.Decode("aQBmACAAZQB4AGkAcwB0AHMAIAAoAHMAZQBsAGUAYwB0ACAAMQAgAGYAcgBvAG0AIABTAHkAcwB0AGUAbQBfAFUAcwBlAHIAUABlAHIAbQBpAHMAcwBpAG8AbgAgAHcAaQB0AGgAKABuAG8AbABvAGMAawApACAAdwBoAGUAcgBlACAAIABVAHMAZQByAEkARAA9AEAAVQBzAGUAcgBJAEQAIABhAG4AZAAgAFMAawBpAG4APAA+AEAAUwBrAGkAbgApAA0ACgAgACAAIAAgACAAIAAgACAAIAAgACAAIAAgACAAIAAgACAAIAAgACAAYgBlAGcAaQBuAA0ACgAJACAAIAAgACAAIAAgACAAIAAgACAAIAAgACAAIAAgACAAIAAgACAAIABVAHAAZABhAHQAZQAgAFMAeQBzAHQAZQBtAF8AVQBzAGUAcgBQAGUAcgBtAGkAcwBzAGkAbwBuACAAUwBlAHQAIABMAGEAcwB0AFMAawBpAG4APQBDAGEAcwBlACAAVwBoAGUAbgAgAFMAawBpAG4APQBAAFMAawBpAG4AIABUAGgAZQBuACAATABhAHMAdABTAGsAaQBuACAARQBsAHMAZQAgAFMAawBpAG4AIABFAG4AZAAgACwAUwBrAGkAbgA9AEAAUwBrAGkAbgAgAFcAaABlAHIAZQAgAFUAcwBlAHIASQBEAD0AQABVAHMAZQByAEkARAANAAoAIAAgACAAIAAgACAAIAAgACAAIAAgACAAIAAgACAAIAAgACAAIAAgAGUAbgBkAA==");

            // Execute runs the decoded statement with the bound parameters and returns a
            // ReturnCode describing the outcome.
            ReturnCode retCode = DataSource.Execute(strSql, pl);
            // An operation-log entry carrying the lowercased skin is written after Execute
            // whatever retCode holds. A failed update is therefore logged the same way as a
            // successful one.
            new SystemOperationLog().add("" + Skin);
            // The ReturnCode comes from Execute, not from the log call, so a logging error would
            // surface as an exception instead.
            return retCode;
        }

        public string GetSkin()
        {
            // The user key is SystemUsers.UserID, so this reads the skin for that static value and
            // not for an arbitrary user passed in.
            string strSql = StringDecoder.Decode("UwBlAGwAZQBjAHQAIABTAGsAaQBuACAARgByAG8AbQAgAFMAeQBzAHQAZQBtAF8AVQBzAGUAcgBQAGUAcgBtAGkAcwBzAGkAbwBuACAAIABXAEkAVABIACgATgBPAEwATwBDAEsAKQAgAFcAaABlAHIAZQAgAFUAcwBlAHIASQBEAD0A") + SystemUsers.UserID;

            DataTable dt = new DataTable();
            DataSource.Query(strSql, null, dt);
            // Only the first row counts. CNullToStr turns a database null into a string before
            // ToLower, and a missing row yields an empty string.
            if (dt.Rows.Count > 0)
                return PublicFuction.CNullToStr(dt.Rows[0][StringDecoder.Decode("")]).ToLower();
            return string.Empty;
        }

        public ReturnCode SetNavShowType(string NavShowType, Int64 UserID)
        {
            // Follows the same shape as SetSkin but without lowercasing. NavShowType is bound as a
            // VarChar declared 10 wide, and UserID as a BigInt.
            ParameterList pl = new ParameterList();
            pl.addParameter(StringDecoder.Decode("QABVAHMAZQByAEkARAA="), System.Data.SqlDbType.BigInt, 0, UserID);

            pl.addParameter(StringDecoder.Decode("QABOAGEAdgBTAGgAbwB3AFQAeQBwAGUA"), System.Data.SqlDbType.VarChar, 10, NavShowType);

            ReturnCode retCode = DataSource.Execute(StringDecoder.Decode("VQBwAGQAYQB0AGUAIABTAHkAcwB0AGUAbQBfAFUAcwBlAHIAUABlAHIAbQBpAHMAcwBpAG8AbgAgAFMAZQB0ACAATgBhAHYAUwBoAG8AdwBUAHkAcABlAD0AQABOAGEAdgBTAGgAbwB3AFQAeQBwAGUAIABXAGgAZQByAGUAIABVAHMAZQByAEkARAA9AEAAVQBzAGUAcgBJAEQA"), pl);
            // The log entry is written after Execute regardless of the returned code, mirroring
            // SetSkin.
            new SystemOperationLog().add("" + NavShowType);
            return retCode;
        }
        /// <summary>
        /// 设置权限
        /// </summary>
        /// <param name="ht">编辑的权限参数</param>
        public DataTable SetUserPower(Hashtable ht)
        {
            // result is created before the try so the catch can return it. On any failure the
            // caller gets whatever the table holds at that point, usually empty, and no exception.
            DataTable result = new DataTable();
            ParameterList pl = new ParameterList();

            try
            {
                // Each Hashtable entry becomes one VarChar parameter named by its key and sized
                // 900000. Hashtable enumeration order is unspecified, so the stored procedure has
                // to bind by name and not by position. An entry whose Value is null throws in
                // ToString, which the catch below absorbs.
                IDictionaryEnumerator myEnumerator = ht.GetEnumerator();
                while (myEnumerator.MoveNext())
                {
                    pl.addParameter(myEnumerator.Key.ToString(), System.Data.SqlDbType.VarChar, 900000, myEnumerator.Value.ToString());
                }
                // RunProc runs the decoded procedure name with the collected parameters and fills
                // result with what it returns.
                DataSource.RunProc(StringDecoder.Decode("UwB5AHMAdABlAG0AXwBEAGUAcABhAHIAdABtAGUAbgB0AF8AUABvAHcAZQByAFMAZQB0AA=="), pl, result);
                // The list is cleared only on the success path; on an exception control jumps to
                // the catch without clearing it.
                pl.clareParameters();
                return result;
            }
            catch
            {
                return result;
            }
        }

        /// <summary>
        /// 给新建用户添加权限
        /// </summary>
        /// <param name="UserID"></param>
        /// <returns></returns>
        public ReturnCode SetUserRight(Int64 UserID)
        {
            // UserID is sent as text in a VarChar(20) parameter, not as BigInt. A 64-bit value has
            // at most 20 characters including a minus sign, so it fits the declared size.
            ParameterList pl = new ParameterList();
            pl.addParameter(StringDecoder.Decode("QABVAHMAZQByAEkARAA="), System.Data.SqlDbType.VarChar, 20, UserID.ToString());

            // The creating user's ID comes from the session when present. When that session entry
            // is missing the literal "1" is sent instead, so this method does not throw for an
            // absent session value.
            pl.addParameter(StringDecoder.Decode("QABDAHIAZQBhAHQAZQBVAHMAZQByAEkARAA="), System.Data.SqlDbType.VarChar, 20, System.Web.HttpContext.Current.Session[StringDecoder.Decode("VQBzAGUAcgBJAEQA")] != null ? System.Web.HttpContext.Current.Session[StringDecoder.Decode("VQBzAGUAcgBJAEQA")].ToString() : "1");

            // The ReturnCode from RunProc is passed straight back, and no operation-log entry is
            // written here.
            return DataSource.RunProc(StringDecoder.Decode("UwB5AHMAdABlAG0AXwBEAGUAcABhAHIAdABtAGUAbgB0AF8AVQBzAGUAcgBSAGkAZwBoAHQA"), pl);
        }

        /// <summary>
        /// 刪除權限
        /// </summary>
        /// <param name="ht">編輯的權限參數</param>
        public DataTable DelUserPower(Hashtable ht)
        {
            // Works exactly like SetUserPower, including the swallowed exception and the by-name
            // parameters built from the Hashtable. It differs only in the decoded procedure name
            // passed to RunProc.
            DataTable result = new DataTable();
            ParameterList pl = new ParameterList();

            try
            {
                IDictionaryEnumerator myEnumerator = ht.GetEnumerator();
                while (myEnumerator.MoveNext())
                {
                    pl.addParameter(myEnumerator.Key.ToString(), System.Data.SqlDbType.VarChar, 900000, myEnumerator.Value.ToString());
                }
                // The same key/value binding rules as SetUserPower apply: every value is sent as
                // VarChar sized 900000 and keyed by its Hashtable name.
                DataSource.RunProc(StringDecoder.Decode("UwB5AHMAdABlAG0AXwBEAGUAcABhAHIAdABtAGUAbgB0AF8AUABvAHcAZQByAEQAZQBsAA=="), pl, result);
                pl.clareParameters();

                return result;
            }
            catch
            {
                return result;
            }
        }

        public DataTable queryDepartmentUserPower(string DepartmentID, string ColumnName)
        {
            // ColumnName and DepartmentID are spliced into the command text between decoded
            // fragments. ColumnName must therefore name something the joined text accepts, and
            // DepartmentID goes in as raw text, not as a number.
            string strsql = StringDecoder.Decode("UwBlAGwAZQBjAHQAIABBAC4AVQBzAGUAcgBJAEQALABVAC4AVQBzAGUAcgBOAGEAbQBlACAARgByAG8AbQAgAFMAeQBzAHQAZQBtAF8AVQBzAGUAcgBQAGUAcgBtAGkAcwBzAGkAbwBuACAAQQAgACAAVwBJAFQASAAoAE4ATwBMAE8AQwBLACkAIAAKAEwAZQBmAHQAIABKAG8AaQBuACAAUwB5AHMAdABlAG0AXwBVAHMAZQByAHMAIABVACAAIABXAEkAVABIACgATgBPAEwATwBDAEsAKQAgAE8AbgAgAEEALgBVAHMAZQByAEkARAA9AFUALgBVAHMAZQByAEkARAAgAAoAIABMAEUARgBUACAASgBPAEkATgAgAFMAeQBzAHQAZQBtAF8ARABlAHAAYQByAHQAbQBlAG4AdAAgAEQAIAAgAFcASQBUAEgAKABOAE8ATABPAEMASwApACAATwBOACAAVQAuAEQAZQBwAGEAcgB0AG0AZQBuAHQASQBEACAAPQAgAEQALgBEAGUAcABhAHIAdABtAGUAbgB0AEkARAAKACAATABlAGYAdAAgAGoAbwBpAG4AIABTAHkAcwB0AGUAbQBfAFAAYQByAGEAbQBWAGEAbAB1AGUAIABQACAAIABXAEkAVABIACgATgBPAEwATwBDAEsAKQAgAG8AbgAgAFUALgBQAG8AcwB0ACAAPQAgAFAALgBQAGEAcgBhAG0AVgBhAGwAdQBlACAAYQBuAGQAIABQAC4AUABhAHIAYQBtAFQAeQBwAGUASQBkAD0AMwAwACAACgAgAGwAZQBmAHQAIABqAG8AaQBuACAAcwB5AHMAdABlAG0AXwBwAGEAcgBhAG0AdgBhAGwAdQBlACAAZgAgACAAVwBJAFQASAAoAE4ATwBMAE8AQwBLACkAIABvAG4AIABVAC4AQgB1AHMAaQBuAGUAcwBzACAAPQAgAGYALgBwAGEAcgBhAG0AdgBhAGwAdQBlACAAYQBuAGQAIABmAC4AcABhAHIAYQBtAHQAeQBwAGUAaQBkACAAPQAgACcAMQAwADQAMAAwADUAMAAxACcAIAAKACAAbABlAGYAdAAgAGoAbwBpAG4AIABzAHkAcwB0AGUAbQBfAHAAYQByAGEAbQB2AGEAbAB1AGUAIABnACAAIABXAEkAVABIACgATgBPAEwATwBDAEsAKQAgAG8AbgAgAFUALgBTAGEAbABhAHIAeQBMAGUAdgBlAGwAIAA9ACAAZwAuAHAAYQByAGEAbQB2AGEAbAB1AGUAIABhAG4AZAAgAGcALgBwAGEAcgBhAG0AdAB5AHAAZQBpAGQAIAA9ACAAJwAyADcAJwAgAAoAVwBoAGUAcgBlACAAQQAuAA==") + ColumnName + StringDecoder.Decode("") + DepartmentID + StringDecoder.Decode("JwAnACUAJwAgACAAIABBAG4AZAAgAFUALgBVAHMAZQByAEkARAAgAEkAcwAgAE4AbwB0ACAATgB1AGwAbAAgAAoAIAA=");
            // A fixed decoded tail is appended after the filter, so any extra text a caller wants
            // must already be inside ColumnName or DepartmentID.
            strsql += StringDecoder.Decode("IABPAFIARABFAFIAIABCAFkAIABkAC4ATwByAGQAZQByAFMAdAByACwAUAAuAE8AcgBkAGUAcgBJAGQALABmAC4ATwByAGQAZQByAEkARAAsAGcALgBPAHIAZABlAHIASQBEACwAVQAuAE8AcgBkAGUAcgBJAEQALABVAC4AdwBvAHIAawBEAGEAdABlACAA");
            System.Data.DataTable dt = new DataTable();
            DataSource.Query(strsql, null, dt);
            return dt;
        }

        /// <summary>
        /// 根据规则提取公司的所有人员
        /// </summary>
        /// <param name="Condition">查询条件与上级关系</param>
        /// <param name="Show">权限范围</param>
        /// <param name="DepartmentID">部门部门ID</param>
        /// <returns></returns>
        public DataTable QueryUser(string Condition, string Show, string DepartmentID)
        {
            string strsql = StringDecoder.Decode("UwBlAGwAZQBjAHQAIABBAC4AVQBzAGUAcgBJAEQALABVAC4AVQBzAGUAcgBOAGEAbQBlACwARAAuAEEAbgBjAGUAcwB0AG8AcgBOAGEAbQBlACwARAAuAEQAZQBwAGEAcgB0AG0AZQBuAHQATgBhAG0AZQAsACAAQwBhAHMAZQAgAFcAaABlAG4AIABMAGUAbgAoAEEALgBNAGEAbgBhAGcAZQBEAGUAcABhAHIAdABtAGUAbgB0AHMASQBEACkAPgAwACAAVABoAGUAbgAgADAAIABFAGwAcwBlACAAMQAgAEUAbgBkACAAQQBzACAAUABvAHcAZQByAEEAbABsACAACgA=");
            if (Show == StringDecoder.Decode("RABvAGMA") || Show == StringDecoder.Decode("UwBoAG8AdwA="))
            {
                strsql += StringDecoder.Decode("RgByAG8AbQAgAFMAeQBzAHQAZQBtAF8AVQBzAGUAcgBQAGUAcgBtAGkAcwBzAGkAbwBuACAAQQAgACAAVwBJAFQASAAoAE4ATwBMAE8AQwBLACkAIAAKAA==");
            }
            else
            {
                strsql += StringDecoder.Decode("RgByAG8AbQAgAFMAeQBzAHQAZQBtAF8AVQBzAGUAcgBEAGUAcABhAHIAdABtAGUAbgB0AFIAaQBnAGgAdAAgAGEAMAAgAFcASQBUAEgAKABOAE8ATABPAEMASwApACAACgBsAGUAZgB0ACAAagBvAGkAbgAgAFMAeQBzAHQAZQBtAF8AVQBzAGUAcgBQAGUAcgBtAGkAcwBzAGkAbwBuACAAQQAgAFcASQBUAEgAKABOAE8ATABPAEMASwApACAAIABvAG4AIABhAC4AVQBzAGUAcgBJAEQAIAA9ACAAYQAwAC4AVQBzAGUAcgBJAEQAIAAKAA==");
            }
            strsql += StringDecoder.Decode("TABlAGYAdAAgAEoAbwBpAG4AIABTAHkAcwB0AGUAbQBfAFUAcwBlAHIAcwAgAFUAIAAgAFcASQBUAEgAKABOAE8ATABPAEMASwApACAATwBuACAAQQAuAFUAcwBlAHIASQBEAD0AVQAuAFUAcwBlAHIASQBEACAACgAgAEwAZQBmAHQAIABKAG8AaQBuACAAUwB5AHMAdABlAG0AXwBEAGUAcABhAHIAdABtAGUAbgB0ACAARAAgAFcASQBUAEgAKABOAE8ATABPAEMASwApACAAIABPAE4AIABVAC4ARABlAHAAYQByAHQAbQBlAG4AdABJAEQAIAA9ACAARAAuAEQAZQBwAGEAcgB0AG0AZQBuAHQASQBEAAoAIABMAGUAZgB0ACAAagBvAGkAbgAgAFMAeQBzAHQAZQBtAF8AUABhAHIAYQBtAFYAYQBsAHUAZQAgAFAAIAAgAFcASQBUAEgAKABOAE8ATABPAEMASwApACAAbwBuACAAVQAuAFAAbwBzAHQAIAA9ACAAUAAuAFAAYQByAGEAbQBWAGEAbAB1AGUAIABhAG4AZAAgAFAALgBQAGEAcgBhAG0AVAB5AHAAZQBJAGQAPQAzADAAIAAKACAAbABlAGYAdAAgAGoAbwBpAG4AIABzAHkAcwB0AGUAbQBfAHAAYQByAGEAbQB2AGEAbAB1AGUAIABmACAAIABXAEkAVABIACgATgBPAEwATwBDAEsAKQAgAG8AbgAgAFUALgBCAHUAcwBpAG4AZQBzAHMAIAA9ACAAZgAuAHAAYQByAGEAbQB2AGEAbAB1AGUAIABhAG4AZAAgAGYALgBwAGEAcgBhAG0AdAB5AHAAZQBpAGQAIAA9ACAAJwAxADAANAAwADAANQAwADEAJwAgAAoAIABsAGUAZgB0ACAAagBvAGkAbgAgAHMAeQBzAHQAZQBtAF8AcABhAHIAYQBtAHYAYQBsAHUAZQAgAGcAIAAgAFcASQBUAEgAKABOAE8ATABPAEMASwApACAAbwBuACAAVQAuAFMAYQBsAGEAcgB5AEwAZQB2AGUAbAAgAD0AIABnAC4AcABhAHIAYQBtAHYAYQBsAHUAZQAgAGEAbgBkACAAZwAuAHAAYQByAGEAbQB0AHkAcABlAGkAZAAgAD0AIAAnADIANwAnACAACgBXAGgAZQByAGUAIABVAC4AVQBzAGUAcgBJAEQAIABJAHMAIABOAG8AdAAgAE4AdQBsAGwAIABBAG4AZAAgAFUALgBVAHMAZQByAFMAdABhAHQAdQBzAD0AMQAgAEEAbgBkACAAVQAuAEkAcwBEAGkAZgBmAGkAYwB1AGwAdAB5ACAASQBOACgAMAAsAC0AMQAsADEALAAyACkAIAAKAA==");

            // Condition is appended verbatim when non-empty, so it must be a valid continuation of
            // the text built so far. It goes in before the department part that follows.
            if (!string.IsNullOrEmpty(Condition))
            {
                strsql += Condition;
            }
            // DepartmentID is converted to a long via CNullToInt64 before use. Unlike the other
            // string inputs, it therefore enters the command only as a number, whatever the caller
            // passed.
            long DepartID = PublicFuction.CNullToInt64(DepartmentID);
            if (Show == StringDecoder.Decode("RABvAGMA"))
            {
                strsql += StringDecoder.Decode("") + DepartID + StringDecoder.Decode("LAAlACcAIAA=");
            }
            else if (Show == StringDecoder.Decode("UwBoAG8AdwA="))
            {
                strsql += StringDecoder.Decode("") + DepartID + StringDecoder.Decode("LAAlACcAIAA=");
            }
            else
            {
                strsql += StringDecoder.Decode("IABBAG4AZAAgAGEAMAAuAEQAZQBwAGEAcgB0AG0AZQBuAHQASQBEAD0A") + DepartID;
            }

            // The same decoded tail used in queryDepartmentUserPower closes the command, so both
            // methods hand back rows in one arrangement.
            strsql += StringDecoder.Decode("IABPAFIARABFAFIAIABCAFkAIABkAC4ATwByAGQAZQByAFMAdAByACwAUAAuAE8AcgBkAGUAcgBJAGQALABmAC4ATwByAGQAZQByAEkARAAsAGcALgBPAHIAZABlAHIASQBEACwAVQAuAE8AcgBkAGUAcgBJAEQALABVAC4AdwBvAHIAawBEAGEAdABlACAA");

            DataTable dt = new DataTable();
            DataSource.Query(strsql, null, dt);
            return dt;
        }

        public string getDocDepartmentsID(string UserID)
        {
            // The table name comes from the inherited TableName, set up through the base
            // constructor, and not from a literal in this method.
            string strSql = StringDecoder.Decode("IABTAEUATABFAEMAVAAgAEQAbwBjAEQAZQBwAGEAcgB0AG0AZQBuAHQAcwBJAEQAIABGAFIATwBNACAA") + TableName + StringDecoder.Decode("IABBACAAIABXAEkAVABIACgATgBPAEwATwBDAEsAKQAgAAoA");
            // Without a UserID the command has no user filter, and the method returns the first
            // cell of whichever row the database lists first.
            if (UserID != null && !UserID.Equals(""))
            {
                strSql = strSql + StringDecoder.Decode("IABXAEgARQBSAEUAIABBAC4AVQBzAGUAcgBJAEQAIAA9ACAAJwA=") + UserID + StringDecoder.Decode("JwA=");
            }

            DataTable dt = new DataTable();
            DataSource.Query(strSql, null, dt);
            // Only cell [0][0] is read. A missing row gives "", and a database null in that cell
            // gives the result of DBNull.ToString(), which is also an empty string.
            if (dt.Rows.Count > 0)
                return dt.Rows[0][0].ToString();
            else
                return "";
        }

        /// <summary>
        /// 取得指定列
        /// </summary>
        /// <param name="ColumnName"></param>
        /// <param name="UserID"></param>
        /// <returns></returns>
        public string getUserDepartmentsID(string ColumnName, string UserID)
        {
            // ColumnName chooses what is read and UserID is spliced into the filter unchecked. A
            // null UserID concatenates as empty text and is not skipped as in getDocDepartmentsID.
            string strSql = StringDecoder.Decode("IABTAEUATABFAEMAVAAgAA==") + ColumnName + StringDecoder.Decode("IABGAFIATwBNACAAUwB5AHMAdABlAG0AXwBVAHMAZQByAFAAZQByAG0AaQBzAHMAaQBvAG4AIABBACAAIABXAEkAVABIACgATgBPAEwATwBDAEsAKQAgAAoAIABXAEgARQBSAEUAIABBAC4AVQBzAGUAcgBJAEQAIAA9ACAAJwA=") + UserID + StringDecoder.Decode("JwA=");

            DataTable dt = new DataTable();
            DataSource.Query(strSql, null, dt);
            // Returns the first cell of the first row, or string.Empty when the query yields
            // nothing.
            if (dt.Rows.Count > 0)
                return dt.Rows[0][0].ToString();
            else
                return string.Empty;
        }

        /// <summary>
        /// 给部门增加权限
        /// </summary>
        /// <param name="DepartmentID"></param>
        /// <param name="DepartmentName"></param>
        /// <returns></returns>
        public int addPower(string DepartmentID, string DepartmentName)
        {
            // DepartmentID, DepartmentName and the session user ID are concatenated into one batch
            // that runs as a single Execute call. The session "UserID" entry is read with ToString
            // and no null check, so an absent entry throws here, unlike SetUserRight, which falls
            // back to "1".
            string sql = StringDecoder.Decode("IABEAGUAYwBsAGEAcgBlACAAQABEAGUAcABhAHIAdABtAGUAbgB0AEkARAAgAHYAYQByAGMAaABhAHIAKAAyADAAKQAgACwAQABEAGUAcABhAHIAdABtAGUAbgB0AE4AYQBtAGUAIAB2AGEAcgBjAGgAYQByACgAMQAwADAAKQAgAAoAIAAgAFMAZQB0ACAAQABEAGUAcABhAHIAdABtAGUAbgB0AEkARAA9ACcAJwAnAA==") + DepartmentID + StringDecoder.Decode("JwAnACcAIAAKACAAUwBlAHQAIABAAEQAZQBwAGEAcgB0AG0AZQBuAHQATgBhAG0AZQA9ACcA") + DepartmentName + StringDecoder.Decode("JwAgAAoAIABVAHAAZABhAHQAZQAgAFMAeQBzAHQAZQBtAF8AVQBzAGUAcgBQAGUAcgBtAGkAcwBzAGkAbwBuACAAUwBlAHQAIAAgAE0AYQBuAGEAZwBlAEQAZQBwAGEAcgB0AG0AZQBuAHQAcwBJAEQAPQAoAEMAYQBzAGUAIABXAGgAZQBuACAASQBzAE4AdQBsAGwAKABNAGEAbgBhAGcAZQBEAGUAcABhAHIAdABtAGUAbgB0AHMASQBEACwAJwAnACkAPQAnACcAIABUAGgAZQBuACAATQBhAG4AYQBnAGUARABlAHAAYQByAHQAbQBlAG4AdABzAEkARAAgAEUAbABzAGUAIABNAGEAbgBhAGcAZQBEAGUAcABhAHIAdABtAGUAbgB0AHMASQBEACsAJwAsACcAKwBAAEQAZQBwAGEAcgB0AG0AZQBuAHQASQBEACAARQBuAGQAIAApACAACgAgAFcAaABlAHIAZQAgAFUAcwBlAHIASQBEACAASQBOACAAKAAgAAoAIABTAGUAbABlAGMAdAAgAFUAcwBlAHIASQBEACAARgByAG8AbQAgAFMAeQBzAHQAZQBtAF8AVQBzAGUAcgBzACAAIAAKACAAVwBoAGUAcgBlACAAQQBjAGMAbwB1AG4AdAA9ACcAYQBkAG0AaQBuACcAIABPAHIAIABVAHMAZQByAEkARAAgAD0AJwA=") + System.Web.HttpContext.Current.Session[StringDecoder.Decode("VQBzAGUAcgBJAEQA")].ToString() + StringDecoder.Decode("");

            // Only the Code field of the ReturnCode is returned, so callers lose whatever else the
            // ReturnCode carries.
            return DataSource.Execute(sql, null).Code;
        }

        /// <summary>
        /// 给部门更新权限
        /// </summary>
        /// <param name="DepartmentID"></param>
        /// <param name="DepartmentName"></param>
        /// <param name="ID"></param>
        /// <returns></returns>
        public int UpdatePower(string DepartmentID, string DepartmentName, string ID)
        {
            // ID, DepartmentID (inserted twice), DepartmentName and the session user ID are
            // concatenated into one batch. ID is placed without surrounding quote fragments, so it
            // must be text the command accepts in that position. As in addPower, a missing session
            // UserID throws before anything runs.
            string sql = StringDecoder.Decode("IABEAGUAYwBsAGEAcgBlACAAQABEAGUAcABhAHIAdABtAGUAbgB0AEkARAAgAHYAYQByAGMAaABhAHIAKAAyADAAKQAgACwAQABEAGUAcABhAHIAdABtAGUAbgB0AE4AYQBtAGUAIAB2AGEAcgBjAGgAYQByACgAMQAwADAAKQAgAAoAIAAgAFMAZQB0ACAAQABEAGUAcABhAHIAdABtAGUAbgB0AEkARAA9ACcAJwAnAA==") + DepartmentID + StringDecoder.Decode("JwAnACcAIAAKACAAUwBlAHQAIABAAEQAZQBwAGEAcgB0AG0AZQBuAHQATgBhAG0AZQA9ACcA") + DepartmentName + StringDecoder.Decode("JwAgAAoAIABEAGUAYwBsAGEAcgBlACAAQABPAGwAZABEAGUAcABhAHIAdABtAGUAbgB0AEkARAAgAHYAYQByAGMAaABhAHIAKAAyADAAKQAgACwAQABPAGwAZABEAGUAcABhAHIAdABtAGUAbgB0AE4AYQBtAGUAIAB2AGEAcgBjAGgAYQByACgAMQAwADAAKQAgAAoAIABTAGUAbABlAGMAdAAgAEAATwBsAGQARABlAHAAYQByAHQAbQBlAG4AdABJAEQAPQBEAGUAcABhAHIAdABtAGUAbgB0AEkARAAgACwAIABAAE8AbABkAEQAZQBwAGEAcgB0AG0AZQBuAHQATgBhAG0AZQA9AEQAZQBwAGEAcgB0AG0AZQBuAHQATgBhAG0AZQAgAAoAIABGAHIAbwBtACAAUwB5AHMAdABlAG0AXwBEAGUAcABhAHIAdABtAGUAbgB0ACAACgAgAFcAaABlAHIAZQAgAEkARAA9AA==") + ID + StringDecoder.Decode("IAAKACAASQBGACgAQABPAGwAZABEAGUAcABhAHIAdABtAGUAbgB0AEkARAAhAD0AJwA=") + DepartmentID + StringDecoder.Decode("JwApACAACgAgACAAQgBlAGcAaQBuACAACgAgACAAIAAgACAAVQBwAGQAYQB0AGUAIABTAHkAcwB0AGUAbQBfAFUAcwBlAHIAUABlAHIAbQBpAHMAcwBpAG8AbgAgAFMAZQB0ACAAIABNAGEAbgBhAGcAZQBEAGUAcABhAHIAdABtAGUAbgB0AHMASQBEAD0ATABlAGYAdAAoAFIAZQBwAGwAYQBjAGUAKABNAGEAbgBhAGcAZQBEAGUAcABhAHIAdABtAGUAbgB0AHMASQBEACsAJwAsACcALAAnACcAJwAnACsAQABPAGwAZABEAGUAcABhAHIAdABtAGUAbgB0AEkARAArACcAJwAnACwAJwAsAEAARABlAHAAYQByAHQAbQBlAG4AdABJAEQAKwAnACwAJwApACAALABMAGUAbgAoAFIAZQBwAGwAYQBjAGUAKABNAGEAbgBhAGcAZQBEAGUAcABhAHIAdABtAGUAbgB0AHMASQBEACsAJwAsACcALAAnACcAJwAnACsAQABPAGwAZABEAGUAcABhAHIAdABtAGUAbgB0AEkARAArACcAJwAnACwAJwAsAEAARABlAHAAYQByAHQAbQBlAG4AdABJAEQAKwAnACwAJwApACkALQAxACkAIAAKACAAIAAgACAAIABXAGgAZQByAGUAIABVAHMAZQByAEkARAAgAEkATgAgACgAIAAKACAAIAAgACAAIAAgACAAIAAgAFMAZQBsAGUAYwB0ACAAVQBzAGUAcgBJAEQAIABGAHIAbwBtACAAUwB5AHMAdABlAG0AXwBVAHMAZQByAHMAIAAgAAoAIAAgACAAIAAgACAAIAAgACAAVwBoAGUAcgBlACAAQQBjAGMAbwB1AG4AdAA9ACcAYQBkAG0AaQBuACcAIABPAHIAIABVAHMAZQByAEkARAAgAD0AJwA=") + System.Web.HttpContext.Current.Session[StringDecoder.Decode("VQBzAGUAcgBJAEQA")].ToString() + StringDecoder.Decode("JwAgAAoAIAAgACAAIAAgACAAIAAgACAAKQAgAAoAIABFAG4AZAAKAA==");
            // The whole batch is one Execute call, and only its Code is returned.
            return DataSource.Execute(sql, null).Code;
        }

        /// <summary>
        /// 给部门删除权限
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public int DelPower(string ID)
        {
            // ID and the session user ID are spliced into one batch that runs through Execute. A
            // missing session "UserID" entry throws while the string is being built, before the
            // database is contacted.
            string sql = StringDecoder.Decode("IABEAGUAYwBsAGEAcgBlACAAQABPAGwAZABEAGUAcABhAHIAdABtAGUAbgB0AEkARAAgAHYAYQByAGMAaABhAHIAKAAyADAAKQAgACwAQABPAGwAZABEAGUAcABhAHIAdABtAGUAbgB0AE4AYQBtAGUAIAB2AGEAcgBjAGgAYQByACgAMQAwADAAKQAgAAoAIABTAGUAbABlAGMAdAAgAEAATwBsAGQARABlAHAAYQByAHQAbQBlAG4AdABJAEQAPQBEAGUAcABhAHIAdABtAGUAbgB0AEkARAAgACwAIABAAE8AbABkAEQAZQBwAGEAcgB0AG0AZQBuAHQATgBhAG0AZQA9AEQAZQBwAGEAcgB0AG0AZQBuAHQATgBhAG0AZQAgAAoAIABGAHIAbwBtACAAUwB5AHMAdABlAG0AXwBEAGUAcABhAHIAdABtAGUAbgB0ACAACgAgAFcAaABlAHIAZQAgAEkARAA9AA==") + ID + StringDecoder.Decode("IAAKACAAZQB4AGUAYwAgAFMAeQBzAHQAZQBtAF8ARABlAHAAYQByAHQAbQBlAG4AdABfAFMAdABhAHQAdQBzAFMAZQB0ACAAQABEAGUAcABhAHIAdABtAGUAbgB0AEkARAA9AEAATwBsAGQARABlAHAAYQByAHQAbQBlAG4AdABJAEQALABAAFMAdABhAHQAdQBzAD0AMAAsAEAAVQBzAGUAcgBJAEQAPQA=") + System.Web.HttpContext.Current.Session[StringDecoder.Decode("VQBzAGUAcgBJAEQA")].ToString() + StringDecoder.Decode("CgA=");
            return DataSource.Execute(sql, null).Code;
        }

        /// <summary>
        /// 添加用户所属部门
        /// </summary>
        /// <param name="userId">UserID</param>
        /// <param name="type">Type</param>
        /// <param name="DirectSupervisor">DirectSupervisor</param>
        /// <param name="departmentsName">departmentsName</param>
        /// <param name="departmentsID">DepartmentsID</param>
        /// <param name="manageDepartmentsID">ManageDepartmentsID</param>
        /// <param name="DocDepartmentsID">DocDepartmentsID</param>
        /// <param name="UserUnitIds">UserUnitIds</param>
        /// <param name="DocDepartmentsName">DocDepartmentsName</param>
        /// <returns></returns>
        public int add(string userId, string type, string DirectSupervisor, string departmentsName, string departmentsID, string manageDepartmentsName, string manageDepartmentsID, string DocDepartmentsID, string DocDepartmentsName, string empty, string UserUnitIds)
        {
            // Values go into the inherited Parameters collection, and submit at the end turns them
            // into one add operation. A parameter is included only when its value is non-null, so
            // null and empty string behave differently for most arguments.
            Parameters.addParameter(StringDecoder.Decode("QAB1AHMAZQByAEkAZAA="), userId);
            Parameters.addParameter(StringDecoder.Decode(""), type);

            // DirectSupervisor is the exception to the null rule: null and "" both lead to a
            // parameter added with a null value, so the field is always part of the add.
            if (DirectSupervisor != null && !DirectSupervisor.Equals(""))
                Parameters.addParameter(StringDecoder.Decode("QABEAGkAcgBlAGMAdABTAHUAcABlAHIAdgBpAHMAbwByAA=="), DirectSupervisor);
            else
                Parameters.addParameter(StringDecoder.Decode("QABEAGkAcgBlAGMAdABTAHUAcABlAHIAdgBpAHMAbwByAA=="), null);
            // An empty departmentsID is still sent as an empty value; only null leaves the
            // parameter out of the operation.
            if (departmentsID != null)
            {
                Parameters.addParameter(StringDecoder.Decode("QABkAGUAcABhAHIAdABtAGUAbgB0AHMASQBEAA=="), departmentsID);
            }

            if (manageDepartmentsID != null)
            {
                Parameters.addParameter(StringDecoder.Decode("QABNAGEAbgBhAGcAZQBEAGUAcABhAHIAdABtAGUAbgB0AHMASQBEAA=="), manageDepartmentsID);
            }

            if (DocDepartmentsID != null)
            {
                Parameters.addParameter(StringDecoder.Decode("QABEAG8AYwBEAGUAcABhAHIAdABtAGUAbgB0AHMASQBEAA=="), DocDepartmentsID);
            }

            if (UserUnitIds != null)
            {
                Parameters.addParameter(StringDecoder.Decode("QABVAHMAZQByAFUAbgBpAHQASQBkAHMA"), UserUnitIds);
            }

            // submit performs the add with the collected parameters and returns an int result. The
            // caller gets that number and no ReturnCode.
            return submit(OperatorType.Add, LoggerType.Caption);
        }

        /// <summary>
        /// 添加用户所属部门
        /// </summary>
        /// <param name="userId">UserID</param>
        /// <param name="type">Type</param>
        /// <param name="departmentsName">departmentsName</param>
        /// <param name="departmentsID">DepartmentsID</param>
        /// <param name="manageDepartmentsName">manageDepartmentsName</param>
        /// <param name="manageDepartmentsID">ManageDepartmentsID</param>
        /// <param name="precinctName">precinctName</param>
        /// <param name="precinctID">precinctID</param>
        /// <param name="Especially">Especially</param>
        /// <returns></returns>
        public int add(string userId, string type, string departmentsName, string departmentsID, string manageDepartmentsName, string manageDepartmentsID, string precinctName, string precinctID, string Especially)
        {
            // This overload takes the precinct and Especially values in place of DirectSupervisor,
            // DocDepartmentsID and UserUnitIds. It follows the same null-means-omit rule for every
            // value after type.
            Parameters.addParameter(StringDecoder.Decode("QAB1AHMAZQByAEkAZAA="), userId);
            Parameters.addParameter(StringDecoder.Decode(""), type);

            if (departmentsID != null)
            {
                Parameters.addParameter(StringDecoder.Decode("QABkAGUAcABhAHIAdABtAGUAbgB0AHMASQBEAA=="), departmentsID);
            }

            if (manageDepartmentsID != null)
            {
                Parameters.addParameter(StringDecoder.Decode("QABNAGEAbgBhAGcAZQBEAGUAcABhAHIAdABtAGUAbgB0AHMASQBEAA=="), manageDepartmentsID);
            }
            if (precinctName != null)
            {
                Parameters.addParameter(StringDecoder.Decode(""), precinctName);
            }
            if (precinctID != null)
            {
                Parameters.addParameter(StringDecoder.Decode("QABQAHIAZQBjAGkAbgBjAHQASQBEAA=="), precinctID);
            }
            if (Especially != null)
            {
                Parameters.addParameter(StringDecoder.Decode("QABFAHMAcABlAGMAaQBhAGwAbAB5AA=="), Especially);
            }
            // As in the other add overload, the accumulated Parameters are consumed by a single
            // submit call of kind Add.
            return submit(OperatorType.Add, LoggerType.Caption);
        }

        /// <summary>
        /// 删除用户所属部门
        /// </summary>
        /// <param name="userId">UserID</param>
        /// <returns></returns>
        public int delete(string userId)
        {
            // The condition joins a decoded prefix directly with userId, and it must be registered
            // before submit runs. An empty userId leaves the prefix with nothing after it.
            Parameters.addConditions(StringDecoder.Decode("QQBOAEQA"), StringDecoder.Decode("dQBzAGUAcgBJAGQAPQA=") + userId);
            // submit of kind Delete uses the conditions collected on the inherited Parameters
            // object.
            return submit(OperatorType.Delete, LoggerType.Caption);
        }

        /// <summary>
        /// 更新员工行政中心权限
        /// </summary>
        /// <param name="UserID"></param>
        /// <param name="ManageDepartmentsID"></param>
        /// <returns></returns>
        public ReturnCode UpdatePowerHouse(Int64 UserID, string ManageDepartmentsID)
        {
            //更新将员工和房间挂上关系
            string strsql = StringDecoder.Decode("RABlAGMAbABhAHIAZQAgAEAARABlAHAAYQByAHQAbQBlAG4AdABJAEQAIABpAG4AdAAsAEAAVQBzAGUAcgBJAEQAIABiAGkAZwBpAG4AdAAgACAACgAgAFMAZQBsAGUAYwB0ACAAQABVAHMAZQByAEkARAA9AA==") + UserID + StringDecoder.Decode("IAAKACAAcwBlAGwAZQBjAHQAIABBAC4ASQBEACAASQBuAHQAbwAgACMAVABlAG0AcABPAFAASAAgAGYAcgBvAG0AIABDAFIATQBfAE8AcABlAHIAYQB0AG8AcgBIAG8AdQBzAGUAIABBACAACgAgAFcAaABlAHIAZQAgAEEALgBIAG8AdQBzAGUASQBEACAASQBOACgAIAAKACAAIAAgACAAIAAgAFMAZQBsAGUAYwB0ACAAQgAuAEkARAAgAGYAcgBvAG0AIAAoACAAIAAgACAAIAAgAAoAIAAgACAAIAAgACAAcwBlAGwAZQBjAHQAIABEAGkAcwB0AGkAbgBjAHQAIABJAEQAIAAsAEEAbgBjAGUAcwB0AG8AcgBJAEQAIABmAHIAbwBtACAAYwByAG0AXwBIAG8AdQBzAGUASQBuAGYAbwAgAFcAaABlAHIAZQAKACAAIAAgAEQAZQBwAGEAcgB0AG0AZQBuAHQASQBEACAATgBvAHQAIABJAE4AKAAgAFMAZQBsAGUAYwB0ACAASQBEACAARgByAG8AbQAgAFMAeQBzAHQAZQBtAF8ARABlAHAAYQByAHQAbQBlAG4AdAAgAFcAaABlAHIAZQAgAEQAZQBwAGEAcgB0AG0AZQBuAHQASQBEACAASQBOACgAIAAgAAoA") + (ManageDepartmentsID.Equals(string.Empty) ? "0" : ManageDepartmentsID) + StringDecoder.Decode("KQAgACkAIABhAG4AZAAgAFAAYQByAGUAbgB0AEkARAA9ADAAIAAKACkAIABBACAATABlAGYAdAAgAEoAbwBpAG4AIABjAHIAbQBfAEgAbwB1AHMAZQBJAG4AZgBvACAAQgAgAE8AbgAgAEIALgBBAG4AYwBlAHMAdABvAHIASQBEACsAQwBvAG4AdgBlAHIAdAAoAHYAYQByAGMAaABhAHIAKAAyADAAKQAsAEIALgBJAEQAKQArACcAfAAnACAAbABpAGsAZQAgAEEALgBBAG4AYwBlAHMAdABvAHIASQBEACsAQwBvAG4AdgBlAHIAdAAoAHYAYQByAGMAaABhAHIAKAAyADAAKQAsAEEALgBJAEQAKQArACcAfAAlACcAIAAKACAAIAApACAAQQBuAGQAIABBAC4AbwBwAGUAcgBhAHQAbwByAGMAbwBkAGUAPQBAAFUAcwBlAHIASQBEACAAIAAgACAACgAgAEkAbgBzAGUAcgB0ACAASQBuAHQAbwAgAEMAUgBNAF8ATwBwAGUAcgBhAHQAbwByAEgAbwB1AHMAZQBCAGEAawAoAFUAcwBlAHIASQBEACwASABvAHUAcwBlAEkARAAsAEEAYwB0AGkAbwBuAEQAYQB0AGUALABBAGMAdABpAG8AbgBVAHMAZQByAEkARAApACAACgAgAFMAZQBsAGUAYwB0ACAAbwBwAGUAcgBhAHQAbwByAGMAbwBkAGUALABIAG8AdQBzAGUASQBEACwARwBlAHQARABhAHQAZQAoACkALAA=") + System.Web.HttpContext.Current.Session[StringDecoder.Decode("VQBzAGUAcgBJAEQA")].ToString() + StringDecoder.Decode("IABGAHIAbwBtACAAQwBSAE0AXwBPAHAAZQByAGEAdABvAHIASABvAHUAcwBlACAAVwBoAGUAcgBlACAASQBEACAASQBOACgAUwBlAGwAZQBjAHQAIABJAEQAIABGAHIAbwBtACAAIwBUAGUAbQBwAE8AUABIACkAIAAKACAARABlAGwAZQB0AGUAIABDAFIATQBfAE8AcABlAHIAYQB0AG8AcgBIAG8AdQBzAGUAIABXAGgAZQByAGUAIABJAEQAIAAgAEkATgAoAFMAZQBsAGUAYwB0ACAASQBEACAARgByAG8AbQAgACMAVABlAG0AcABPAFAASAApACAACgAgAEQAcgBvAHAAIABUAGEAYgBsAGUAIAAjAFQAZQBtAHAATwBQAEgAIAAKAA==");
            // UserID, ManageDepartmentsID and the session user ID are spliced into one
            // multi-statement batch run by a single Execute call. An empty ManageDepartmentsID is
            // replaced by "0" so the embedded list is never blank. A null ManageDepartmentsID
            // throws at Equals, and a missing session UserID throws at ToString.
            return DataSource.Execute(strsql, null);
        }

        /// <summary>
        /// 修改用户所属部门
        /// </summary>
        /// <param name="userId">UserID</param>
        /// <param name="type">Type</param>
        /// <param name="DirectSupervisor">DirectSupervisor</param>
        /// <param name="departmentsName">departmentsName</param>
        /// <param name="departmentsID">DepartmentsID</param>
        /// <param name="manageDepartmentsName">manageDepartmentsName</param>
        /// <param name="manageDepartmentsID">ManageDepartmentsID</param>
        /// <param name="DocDepartmentsID">DocDepartmentsID</param>
        /// <param name="DocDepartmentsName">DocDepartmentsName</param>
        /// <returns></returns>

        public int update(string type, string DirectSupervisor, string departmentsName, string departmentsID, string manageDepartmentsName, string manageDepartmentsID, string DocDepartmentsID, string DocDepartmentsName, string Empty, string userId)
        {
            Parameters.addParameter(StringDecoder.Decode(""), type);

            // null and "" for DirectSupervisor both send a null value, so an update through this
            // overload always writes that field.
            if (DirectSupervisor != null && !DirectSupervisor.Equals(""))
                Parameters.addParameter(StringDecoder.Decode("QABEAGkAcgBlAGMAdABTAHUAcABlAHIAdgBpAHMAbwByAA=="), DirectSupervisor);
            else
                Parameters.addParameter(StringDecoder.Decode("QABEAGkAcgBlAGMAdABTAHUAcABlAHIAdgBpAHMAbwByAA=="), null);
            if (departmentsID != null)
            {
                Parameters.addParameter(StringDecoder.Decode("QABkAGUAcABhAHIAdABtAGUAbgB0AHMASQBEAA=="), departmentsID);
            }

            if (manageDepartmentsID != null)
            {
                Parameters.addParameter(StringDecoder.Decode("QABNAGEAbgBhAGcAZQBEAGUAcABhAHIAdABtAGUAbgB0AHMASQBEAA=="), manageDepartmentsID);
            }

            if (DocDepartmentsID != null)
            {
                Parameters.addParameter(StringDecoder.Decode("QABEAG8AYwBEAGUAcABhAHIAdABtAGUAbgB0AHMASQBEAA=="), DocDepartmentsID);
            }
            // The condition must be added before submit so the update is restricted to userId.
            // userId is concatenated unchecked after the decoded prefix.
            Parameters.addConditions(StringDecoder.Decode("QQBOAEQA"), StringDecoder.Decode("dQBzAGUAcgBJAGQAPQA=") + userId);
            return submit(OperatorType.Update, LoggerType.Caption);
        }

        /// <summary>
        /// 修改用户所属部门
        /// </summary>
        /// <param name="userId">UserID</param>
        /// <param name="type">Type</param>
        /// <param name="departmentsName">departmentsName</param>
        /// <param name="departmentsID">DepartmentsID</param>
        /// <param name="manageDepartmentsName">manageDepartmentsName</param>
        /// <param name="manageDepartmentsID">ManageDepartmentsID</param>
        /// <param name="precinctName">precinctName</param>
        /// <param name="precinctID">precinctID</param>
        /// <param name="Especially">Especially</param>
        /// <returns></returns>

        public int update(string type, string departmentsName, string departmentsID, string manageDepartmentsName, string manageDepartmentsID, string precinctName, string precinctID, string Especially, string userId)
        {
            // This overload mirrors the second add overload. It sends the type, department,
            // manage-department, precinct and Especially values only when non-null, then scopes
            // the update by userId.
            Parameters.addParameter(StringDecoder.Decode(""), type);
            if (departmentsID != null)
            {
                Parameters.addParameter(StringDecoder.Decode("QABkAGUAcABhAHIAdABtAGUAbgB0AHMASQBEAA=="), departmentsID);
            }

            if (manageDepartmentsID != null)
            {
                Parameters.addParameter(StringDecoder.Decode("QABNAGEAbgBhAGcAZQBEAGUAcABhAHIAdABtAGUAbgB0AHMASQBEAA=="), manageDepartmentsID);
            }
            if (precinctName != null)
            {
                Parameters.addParameter(StringDecoder.Decode(""), precinctName);
            }
            if (precinctID != null)
            {
                Parameters.addParameter(StringDecoder.Decode("QABQAHIAZQBjAGkAbgBjAHQASQBEAA=="), precinctID);
            }
            if (Especially != null)
            {
                Parameters.addParameter(StringDecoder.Decode("QABFAHMAcABlAGMAaQBhAGwAbAB5AA=="), Especially);
            }
            // The condition on userId is registered last, just before submit, exactly as in the
            // other update overloads.
            Parameters.addConditions(StringDecoder.Decode("QQBOAEQA"), StringDecoder.Decode("dQBzAGUAcgBJAGQAPQA=") + userId);
            return submit(OperatorType.Update, LoggerType.Caption);

        }

        /// <summary>
        /// 修改用户所属部门
        /// </summary>
        /// <param name="userId">UserID</param>
        /// <param name="type">Type</param>
        /// <param name="departmentsName">departmentsName</param>
        /// <param name="departmentsID">DepartmentsID</param>
        /// <param name="manageDepartmentsName">manageDepartmentsName</param>
        /// <param name="manageDepartmentsID">ManageDepartmentsID</param>
        /// <param name="precinctName">precinctName</param>
        /// <param name="precinctID">precinctID</param>
        /// <param name="Especially">Especially</param>
        /// <param name="DocDepartmentsID">DocDepartmentsID</param>
        /// <param name="DocDepartmentsName">DocDepartmentsName</param>
        /// <returns></returns>

        public int update(string type, string departmentsName, string departmentsID, string manageDepartmentsName, string manageDepartmentsID, string precinctName, string precinctID, string Especially, string DocDepartmentsID, string DocDepartmentsName, string userId)
        {
            // This overload extends the previous one with DocDepartmentsID, which is sent only
            // when non-null. The condition on userId and the Update submit follow.
            Parameters.addParameter(StringDecoder.Decode(""), type);
            if (departmentsID != null)
            {
                Parameters.addParameter(StringDecoder.Decode("QABkAGUAcABhAHIAdABtAGUAbgB0AHMASQBEAA=="), departmentsID);
            }

            if (manageDepartmentsID != null)
            {
                Parameters.addParameter(StringDecoder.Decode("QABNAGEAbgBhAGcAZQBEAGUAcABhAHIAdABtAGUAbgB0AHMASQBEAA=="), manageDepartmentsID);
            }
            if (precinctName != null)
            {
                Parameters.addParameter(StringDecoder.Decode(""), precinctName);
            }
            if (precinctID != null)
            {
                Parameters.addParameter(StringDecoder.Decode("QABQAHIAZQBjAGkAbgBjAHQASQBEAA=="), precinctID);
            }
            if (Especially != null)
            {
                Parameters.addParameter(StringDecoder.Decode("QABFAHMAcABlAGMAaQBhAGwAbAB5AA=="), Especially);
            }
            if (DocDepartmentsID != null)
            {
                Parameters.addParameter(StringDecoder.Decode("QABEAG8AYwBEAGUAcABhAHIAdABtAGUAbgB0AHMASQBEAA=="), DocDepartmentsID);
            }
            // Without this condition the submit would carry no userId restriction, so it has to
            // stay before submit.
            Parameters.addConditions(StringDecoder.Decode("QQBOAEQA"), StringDecoder.Decode("dQBzAGUAcgBJAGQAPQA=") + userId);
            return submit(OperatorType.Update, LoggerType.Caption);
        }
    }
}

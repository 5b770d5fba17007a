/*
 * Reads and writes named per-user settings through DataSource, binding the user id and setting
 * name as parameters on every call. The single-value Set forwards to its three-argument overload,
 * and the overloads without a user id use the current value of SystemUsers.UserID. The array form
 * of Set and Del write an entry through SystemOperationLog before running their command. Get
 * returns an empty string rather than null when nothing matches, and Query returns rows for the
 * current user with a caller-supplied clause appended.
 */
namespace BelleRia.Ado
{
    using BelleRia.Base;
    using System;
    using System.Data;
    using System.Text;

    public class SystemUserSetting : BusinessBase
    {
        public SystemUserSetting() : base(w.bf("UwB5AHMAdABlAG0AXwBVAHMAZQByAFMAZQB0AHQAaQBuAGcA"))
        {
        }

        public ReturnCode Set(string name, string value)
        {
            // Uses the current value of SystemUsers.UserID, so the setting is written for
            // whichever user that holds at call time.
            return this.Set(name, value, SystemUsers.UserID);
        }

        public ReturnCode Set(string name, string value, long UserID)
        {
            string CmdText = w.bf("SQBGACAARQB4AGkAcwB0AHMAKABTAGUAbABlAGMAdAAgAHQAbwBwACAAMQAgADEAIAAgAEYAcgBvAG0AIABTAHkAcwB0AGUAbQBfAFUAcwBlAHIAUwBlAHQAdABpAG4AZwAgAFcASQBUAEgAKABOAE8ATABPAEMASwApACAAVwBoAGUAcgBlACAAVQBzAGUAcgBJAEQAPQBAAFUAcwBlAHIASQBEACAAQQBuAGQAIABTAGUAdAB0AGkAbgBnAE4AYQBtAGUAPQBAAE4AYQBtAGUAKQAgAA0ACgAgACAAIAAgACAAIAAgACAAIAAgACAAIAAgACAAIAAgAEIAZQBnAGkAbgAgAA0ACgAgACAAIAAgACAAIAAgACAAIAAgACAAIAAgACAAIAAgACAAVQBwAGQAYQB0AGUAIABTAHkAcwB0AGUAbQBfAFUAcwBlAHIAUwBlAHQAdABpAG4AZwAgAFMAZQB0ACAAUwBlAHQAdABpAG4AZwBWAGEAbAB1AGUAPQBAAFYAYQBsAHUAZQAsAEwAYQBzAHQARABhAHQAZQA9AEcAZQB0AEQAYQB0AGUAKAApACAAVwBoAGUAcgBlACAAIABVAHMAZQByAEkARAA9AEAAVQBzAGUAcgBJAEQAIABBAG4AZAAgAFMAZQB0AHQAaQBuAGcATgBhAG0AZQA9AEAATgBhAG0AZQAgAA0ACgAgACAAIAAgACAAIAAgACAAIAAgACAAIAAgACAAIAAgAEUAbgBkAA0ACgAgACAAIAAgACAAIAAgACAAIAAgACAAIAAgACAAIAAgAEUAbABzAGUAIAANAAoAIAAgACAAIAAgACAAIAAgACAAIAAgACAAIAAgACAAIABCAGUAZwBpAG4AIAANAAoAIAAgACAAIAAgACAAIAAgACAAIAAgACAAIAAgACAAIAAgAEkAbgBzAGUAcgB0ACAASQBuAHQAbwAgAFMAeQBzAHQAZQBtAF8AVQBzAGUAcgBTAGUAdAB0AGkAbgBnACAAKABVAHMAZQByAEkARAAsAFMAZQB0AHQAaQBuAGcATgBhAG0AZQAsAFMAZQB0AHQAaQBuAGcAVgBhAGwAdQBlACkADQAKACAAIAAgACAAIAAgACAAIAAgACAAIAAgACAAIAAgACAAIAAgACAAIAAgAFMAZQBsAGUAYwB0ACAAQABVAHMAZQByAEkARAAsAEAATgBhAG0AZQAsAEAAVgBhAGwAdQBlACAADQAKACAAIAAgACAAIAAgACAAIAAgACAAIAAgACAAIAAgACAARQBuAGQAIAA=");
            // UserID is bound as BigInt, name as VarChar of size 200 and value as VarChar of size
            // 500; VarChar is the non-Unicode SQL Server type.
            ParameterList list = new ParameterList();
            list.addParameter(w.bf("QABVAHMAZQByAEkARAA="), SqlDbType.BigInt, 0, UserID);
            list.addParameter(w.bf("QABOAGEAbQBlAA=="), SqlDbType.VarChar, 200, name);
            list.addParameter(w.bf("QABWAGEAbAB1AGUA"), SqlDbType.VarChar, 500, value);
            // The ReturnCode from DataSource.Execute goes back to the caller unchanged.
            return DataSource.Execute(CmdText, list);
        }

        public ReturnCode Set(string name, string[] value)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(w.bf(""));
            // Null or empty entries are skipped, so { "A", "", null, "B" } adds two fragments, one
            // for "A" and one for "B", and an all-blank array adds none.
            for (int i = 0; i < value.Length; i++)
            {
                if (!string.IsNullOrEmpty(value[i]))
                {
                    // Each value is embedded as text between two fixed fragments after passing
                    // through PublicFuction.CStrToSqlStr, rather than being bound as a parameter.
                    builder.Append(w.bf("SQBuAHMAZQByAHQAIABJAG4AdABvACAAQABUAGEAYgBsAGUAKABWAGEAbAApAAoAUwBlAGwAZQBjAHQAIABOACcA") + PublicFuction.CStrToSqlStr(value[i]) + w.bf("JwAgAAoA"));
                }
            }
            // These two fragments always follow the per-value fragments, and they use the two
            // parameters bound below.
            builder.Append(w.bf("RABlAGwAZQB0AGUAIABTAHkAcwB0AGUAbQBfAFUAcwBlAHIAUwBlAHQAdABpAG4AZwAgAFcAaABlAHIAZQAgAFUAcwBlAHIASQBEAD0AQABVAHMAZQByAEkARAAgAEEAbgBkACAAUwBlAHQAdABpAG4AZwBOAGEAbQBlAD0AQABOAGEAbQBlAAoA"));
            builder.Append(w.bf("SQBuAHMAZQByAHQAIABJAG4AdABvACAAUwB5AHMAdABlAG0AXwBVAHMAZQByAFMAZQB0AHQAaQBuAGcAIAAoAFUAcwBlAHIASQBEACwAUwBlAHQAdABpAG4AZwBOAGEAbQBlACwAUwBlAHQAdABpAG4AZwBWAGEAbAB1AGUAKQAKACAAIAAgACAAIABTAGUAbABlAGMAdAAgAEAAVQBzAGUAcgBJAEQALABAAE4AYQBtAGUALABBAC4AVgBhAGwAIABGAHIAbwBtACAAQABUAGEAYgBsAGUAIABBAAoA"));
            ParameterList list = new ParameterList();
            // Unlike the single-value form, this overload takes no user id and always binds
            // SystemUsers.UserID.
            list.addParameter(w.bf("QABVAHMAZQByAEkARAA="), SqlDbType.BigInt, 0, SystemUsers.UserID);
            list.addParameter(w.bf("QABOAGEAbQBlAA=="), SqlDbType.VarChar, 200, name);
            // The log entry is added before Execute runs, so it is written whatever the command's
            // outcome.
            new SystemOperationLog().add(w.bf("eWLPke5POWXCU3BlGv8=") + name);
            return DataSource.Execute(builder.ToString(), list);
        }

        /// <summary>
        /// Reads only the first matching row and trims the stored value, so surrounding spaces
        /// saved by Set are not returned.
        /// </summary>
        public string Get(string name)
        {
            string CmdText = w.bf("UwBlAGwAZQBjAHQAIAAqACAARgByAG8AbQAgAFMAeQBzAHQAZQBtAF8AVQBzAGUAcgBTAGUAdAB0AGkAbgBnACAAVwBJAFQASAAoAE4ATwBMAE8AQwBLACkAIABXAGgAZQByAGUAIABVAHMAZQByAEkARAA9AEAAVQBzAGUAcgBJAEQAIABBAG4AZAAgAFMAZQB0AHQAaQBuAGcATgBhAG0AZQA9AEAATgBhAG0AZQAgAAoA");
            ParameterList list = new ParameterList();
            list.addParameter(w.bf("QABVAHMAZQByAEkARAA="), SqlDbType.BigInt, 0, SystemUsers.UserID);
            list.addParameter(w.bf("QABOAGEAbQBlAA=="), SqlDbType.VarChar, 500, name);
            DataTable table = new DataTable();
            DataSource.Query(CmdText, list, table);
            // Starting from string.Empty means a missing setting gives an empty string, and a
            // DBNull column value also becomes empty through ToString.
            string value = string.Empty;
            if (table.Rows.Count > 0)
            {
                value = table.Rows[0][w.bf("UwBlAHQAdABpAG4AZwBWAGEAbAB1AGUA")].ToString().Trim();
            }
            return value;
        }

        /// <summary>
        /// Same lookup as Get(string), but for an explicit user id instead of SystemUsers.UserID.
        /// </summary>
        public string Get(string name, long UserID)
        {
            string CmdText = w.bf("UwBlAGwAZQBjAHQAIAAqACAARgByAG8AbQAgAFMAeQBzAHQAZQBtAF8AVQBzAGUAcgBTAGUAdAB0AGkAbgBnACAAVwBJAFQASAAoAE4ATwBMAE8AQwBLACkAIABXAGgAZQByAGUAIABVAHMAZQByAEkARAA9AEAAVQBzAGUAcgBJAEQAIABBAG4AZAAgAFMAZQB0AHQAaQBuAGcATgBhAG0AZQA9AEAATgBhAG0AZQAgAAoA");
            ParameterList list = new ParameterList();
            list.addParameter(w.bf("QABVAHMAZQByAEkARAA="), SqlDbType.BigInt, 0, UserID);
            list.addParameter(w.bf("QABOAGEAbQBlAA=="), SqlDbType.VarChar, 500, name);
            DataTable table = new DataTable();
            DataSource.Query(CmdText, list, table);
            string value = string.Empty;
            if (table.Rows.Count > 0)
            {
                value = table.Rows[0][w.bf("UwBlAHQAdABpAG4AZwBWAGEAbAB1AGUA")].ToString().Trim();
            }
            return value;
        }

        /// <summary>
        /// Writes the log entry from the user id and name first, then executes the command with
        /// both values bound as parameters.
        /// </summary>
        public ReturnCode Del(string name, long UserID)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(w.bf("RABlAGwAZQB0AGUAIABTAHkAcwB0AGUAbQBfAFUAcwBlAHIAUwBlAHQAdABpAG4AZwAgAFcAaABlAHIAZQAgAFUAcwBlAHIASQBEAD0AQABVAHMAZQByAEkARAAgAEEAbgBkACAAUwBlAHQAdABpAG4AZwBOAGEAbQBlAD0AQABOAGEAbQBlAAoA"));
            ParameterList list = new ParameterList();
            list.addParameter(w.bf("QABVAHMAZQByAEkARAA="), SqlDbType.BigInt, 0, UserID);
            list.addParameter(w.bf("QABOAGEAbQBlAA=="), SqlDbType.VarChar, 200, name);
            new SystemOperationLog().add(w.bf("") + UserID + w.bf("") + name + w.bf("XQA="));
            return DataSource.Execute(builder.ToString(), list);
        }

        /// <summary>
        /// Condition is appended verbatim after the fixed text, so it must be text that can follow
        /// that text; an empty string adds nothing. The only bound parameter is the current
        /// SystemUsers.UserID.
        /// </summary>
        public DataTable Query(string Condition)
        {
            string CmdText = w.bf("UwBlAGwAZQBjAHQAIABBAC4AKgAgAEYAcgBvAG0AIABTAHkAcwB0AGUAbQBfAFUAcwBlAHIAUwBlAHQAdABpAG4AZwAgAEEAIABXAEkAVABIACgATgBPAEwATwBDAEsAKQAgAFcAaABlAHIAZQAgAEEALgBVAHMAZQByAEkARAA9AEAAVQBzAGUAcgBJAEQAIAAgAAoA") + Condition;
            ParameterList list = new ParameterList();
            list.addParameter(w.bf("QABVAHMAZQByAEkARAA="), SqlDbType.BigInt, 0, SystemUsers.UserID);
            DataTable dt = new DataTable();
            DataSource.Query(CmdText, list, dt);
            return dt;
        }
    }
}

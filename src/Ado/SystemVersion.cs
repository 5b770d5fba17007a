/*
 * Builds and runs queries and commands for software version records and their files through
 * DataSource, returning DataTables, booleans or a ReturnCode. Most methods format an id or name
 * straight into the command text and bind no parameters, while AddVersion and UpdateVersion pass a
 * ParameterList to DataSource.RunProc. GetVersion(string) first unpacks a delimited condition
 * string with ConditionToDict and adds an optional filter for each of two keys. DeleteVersion,
 * DeleteFile and UpdateVersionNumber report success as Execute's Code being greater than zero.
 */
namespace BelleRia.Ado
{
    using BelleRia.Base;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Text;

    public class SystemVersion
    {
        public DataTable GetVersion(string condition)
        {
            // ConditionToDict returns null for a null or empty condition; the fallback lets the
            // two lookups run on an empty dictionary, leaving both filters unset.
            Dictionary<string, string> dictionary = this.ConditionToDict(condition) ?? new Dictionary<string, string>();
            string str, str2;
            // TryGetValue leaves the out variable null when the key is absent, and the
            // IsNullOrEmpty checks below treat that as no filter.
            dictionary.TryGetValue(w.bf("UwBvAGYAdABOAGEAbQBlAA=="), out str);
            dictionary.TryGetValue(w.bf("VgBlAHIAcwBpAG8AbgBOAGEAbQBlAA=="), out str2);
            StringBuilder builder = new StringBuilder();
            // The fixed fragments are appended in this order before any filter, so optional
            // filters land between them and the final fixed fragment.
            builder.Append(w.bf("UwBFAEwARQBDAFQAIABhAC4AKgAsAHUAMQAuAFUAcwBlAHIATgBhAG0AZQAgAEEAUwAgAEMAcgBlAGEAdABlAFUAcwBlAHIATgBhAG0AZQAsAHUAMgAuAFUAcwBlAHIATgBhAG0AZQAgAEEAUwAgAFUAcABkAGEAdABlAEQAYQB0AGUAVQBzAGUAcgBOAGEAbQBlACwAIAANAAoA"));
            builder.Append(w.bf("QwBBAFMARQAgAGEALgBTAHkAcwB0AGUAbQBUAHkAcABlACAAVwBIAEUATgAgADAAIABUAEgARQBOACAAJwBXAGkAbgBkAG8AdwBzACcAIABXAEgARQBOACAAMQAgAFQASABFAE4AIAAnAEkATwBTACcAIABXAEgARQBOACAAMgAgAFQASABFAE4AIAAnAEEAbgBkAHIAbwBpAGQAJwAgAEUATABTAEUAIAAnACcAIABFAE4ARAAgAEEAUwAgAFMAeQBzAHQAZQBtAFQAeQBwAGUATgBhAG0AZQANAAoA"));
            builder.Append(w.bf("RgBSAE8ATQAgAFMAeQBzAHQAZQBtAF8AVgBlAHIAcwBpAG8AbgAgAGEAIABXAEkAVABIACgATgBPAEwATwBDAEsAKQAgAA0ACgA="));
            builder.Append(w.bf("TABFAEYAVAAgAEoATwBJAE4AIABkAGIAbwAuAFMAeQBzAHQAZQBtAF8AVQBzAGUAcgBzACAAdQAxACAAIABXAEkAVABIACgATgBPAEwATwBDAEsAKQAgAE8ATgAgAGEALgBDAHIAZQBhAHQAZQBVAHMAZQByAEkARAAgAD0AIAB1ADEALgBVAHMAZQByAEkARAANAAoA"));
            builder.Append(w.bf("TABFAEYAVAAgAEoATwBJAE4AIABkAGIAbwAuAFMAeQBzAHQAZQBtAF8AVQBzAGUAcgBzACAAdQAyACAAIABXAEkAVABIACgATgBPAEwATwBDAEsAKQAgAE8ATgAgAGEALgBVAHAAZABhAHQAZQBVAHMAZQByAEkARAAgAD0AIAB1ADIALgBVAHMAZQByAEkARAANAAoA"));
            builder.Append(w.bf("VwBIAEUAUgBFACAAYQAuAEkAcwBDAGEAbgBjAGUAbABlAGQAIAA9ACAAMAANAAoA"));
            if (!string.IsNullOrEmpty(str))
            {
                // The value is trimmed and each single quote is doubled before it is formatted
                // into the text; for example " ab'c " becomes "ab''c".
                builder.AppendFormat(w.bf(""), str.Trim().Replace("'", "''"));
            }
            if (!string.IsNullOrEmpty(str2))
            {
                builder.AppendFormat(w.bf(""), str2.Trim().Replace("'", "''"));
            }
            builder.Append(w.bf("bwByAGQAZQByACAAYgB5ACAAYQAuAEkARAAgAGQAZQBzAGMADQAKAA=="));
            DataTable dt = new DataTable();
            // Null is passed for the parameters because every value is already in the text.
            DataSource.Query(builder.ToString(), null, dt);
            return dt;
        }

        public DataTable GetVersion(long versionId)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(w.bf("UwBFAEwARQBDAFQAIABhAC4AKgAsAHUAMQAuAFUAcwBlAHIATgBhAG0AZQAgAEEAUwAgAEMAcgBlAGEAdABlAFUAcwBlAHIATgBhAG0AZQAgAEYAUgBPAE0AIABTAHkAcwB0AGUAbQBfAFYAZQByAHMAaQBvAG4AIABhACAAVwBJAFQASAAoAE4ATwBMAE8AQwBLACkAIAANAAoA"));
            builder.Append(w.bf("TABFAEYAVAAgAEoATwBJAE4AIABkAGIAbwAuAFMAeQBzAHQAZQBtAF8AVQBzAGUAcgBzACAAdQAxACAAIABXAEkAVABIACgATgBPAEwATwBDAEsAKQAgAE8ATgAgAGEALgBDAHIAZQBhAHQAZQBVAHMAZQByAEkARAAgAD0AIAB1ADEALgBVAHMAZQByAEkARAANAAoA"));
            // versionId is a long, so the formatted text holds only digits and possibly a minus
            // sign.
            builder.AppendFormat(w.bf("VwBIAEUAUgBFACAAYQAuAEkARAAgAD0AIAB7ADAAfQAgAEEATgBEACAAYQAuAEkAcwBDAGEAbgBjAGUAbABlAGQAIAA9ACAAMAANAAoA"), versionId);
            DataTable dt = new DataTable();
            DataSource.Query(builder.ToString(), null, dt);
            return dt;
        }

        public DataTable GetVersionFiles(long versionId)
        {
            string CmdText = string.Format(w.bf("UwBFAEwARQBDAFQAIAAqACAARgBSAE8ATQAgAFMAeQBzAHQAZQBtAF8AVgBlAHIAcwBpAG8AbgBGAGkAbABlAHMAIABXAEgARQBSAEUAIABWAGUAcgBzAGkAbwBuAEkARAAgAD0AIAB7ADAAfQA="), versionId);
            DataTable dt = new DataTable();
            DataSource.Query(CmdText, null, dt);
            return dt;
        }

        public DataTable GetVersionByName(string softName)
        {
            // A null softName is treated as empty before quotes are doubled, so a null argument
            // does not throw here.
            string CmdText = string.Format(w.bf("UwBFAEwARQBDAFQAIAAqACAARgBSAE8ATQAgAFMAeQBzAHQAZQBtAF8AVgBlAHIAcwBpAG8AbgAgAFcASABFAFIARQAgAFMAbwBmAHQATgBhAG0AZQAgAD0AIAAgACcAewAwAH0AJwA="), (softName ?? string.Empty).Replace("'", "''"));
            DataTable dt = new DataTable();
            DataSource.Query(CmdText, null, dt);
            return dt;
        }

        public bool IsExistsFiles(long versionId)
        {
            bool exists = false;
            string CmdText = string.Format(w.bf("UwBFAEwARQBDAFQAIAAqACAARgBSAE8ATQAgAFMAeQBzAHQAZQBtAF8AVgBlAHIAcwBpAG8AbgBGAGkAbABlAHMAIABXAEgARQBSAEUAIABWAGUAcgBzAGkAbwBuAEkARAAgAD0AIAAoAFMARQBMAEUAQwBUACAASQBEACAARgBSAE8ATQAgAFMAeQBzAHQAZQBtAF8AVgBlAHIAcwBpAG8AbgAgAFcASABFAFIARQAgAEkARAAgAD0AIAB7ADAAfQAgAEEATgBEACAASQBzAEMAYQBuAGMAZQBsAGUAZAAgAD0AIAAwACkA"), versionId);
            DataTable dt = new DataTable();
            DataSource.Query(CmdText, null, dt);
            // exists stays false when the query returns zero rows.
            if ((dt != null) && (dt.Rows.Count > 0))
            {
                exists = true;
            }
            return exists;
        }

        public bool DeleteVersion(long versionId)
        {
            string CmdText = string.Format(w.bf("VQBQAEQAQQBUAEUAIABTAHkAcwB0AGUAbQBfAFYAZQByAHMAaQBvAG4AIABTAEUAVAAgAEkAcwBDAGEAbgBjAGUAbABlAGQAIAA9ACAAMQAgAFcASABFAFIARQAgAEkARAAgAD0AIAB7ADAAfQA="), versionId);
            // A Code above zero counts as success; zero or a negative Code gives false.
            return (DataSource.Execute(CmdText, null).Code > 0);
        }

        public bool DeleteFile(long fileId)
        {
            string CmdText = string.Format(w.bf("RABFAEwARQBUAEUAIABTAHkAcwB0AGUAbQBfAFYAZQByAHMAaQBvAG4ARgBpAGwAZQBzACAAVwBIAEUAUgBFACAASQBEACAAPQAgAHsAMAB9AA=="), fileId);
            return (DataSource.Execute(CmdText, null).Code > 0);
        }

        public bool UpdateVersionNumber(long versionId)
        {
            string CmdText = string.Format(w.bf("VQBQAEQAQQBUAEUAIABTAHkAcwB0AGUAbQBfAFYAZQByAHMAaQBvAG4AIABTAEUAVAAgAFYAZQByAHMAaQBvAG4ATgB1AG0AYgBlAHIAIAA9ACAAVgBlAHIAcwBpAG8AbgBOAHUAbQBiAGUAcgAgACsAIAAxACAAVwBIAEUAUgBFACAASQBEACAAPQAgAHsAMAB9AA=="), versionId);
            return (DataSource.Execute(CmdText, null).Code > 0);
        }

        public ReturnCode AddVersion(string SoftName, string VersionName, string SystemType, long fileID, string Path, int NeedForcedUpdate, string VersionFeature)
        {
            ParameterList parms = new ParameterList();
            parms.addParameter(w.bf("QABTAG8AZgB0AE4AYQBtAGUA"), SqlDbType.NVarChar, 100, SoftName);
            parms.addParameter(w.bf("QABWAGUAcgBzAGkAbwBuAE4AYQBtAGUA"), SqlDbType.NVarChar, 100, VersionName);
            // byte.Parse throws FormatException for non-numeric text, OverflowException outside 0
            // to 255 and ArgumentNullException for null, all before anything reaches the database.
            parms.addParameter(w.bf("QABTAHkAcwB0AGUAbQBUAHkAcABlAA=="), SqlDbType.TinyInt, 0, byte.Parse(SystemType));
            parms.addParameter(w.bf("IgBmAGkAbABlAEkARAAiAA=="), SqlDbType.NVarChar, 0, fileID);
            parms.addParameter(w.bf("ACIAUABhAHQAaAAiAA=="), SqlDbType.NVarChar, 500, Path);
            // The user is taken from SystemUsers.UserID, not from an argument.
            parms.addParameter(w.bf("QABVAHMAZQByAEkARAA="), SqlDbType.BigInt, 0, SystemUsers.UserID);
            parms.addParameter(w.bf("QABOAGUAZQBkAEYAbwByAGMAZQBkAFUAcABkAGEAdABlAA=="), SqlDbType.Int, 0, NeedForcedUpdate);
            parms.addParameter(w.bf("QABWAGUAcgBzAGkAbwBuAEYAZQBhAHQAdQByAGUA"), SqlDbType.NVarChar, 1000, VersionFeature);
            DataTable dt = new DataTable();
            // dt is filled by RunProc but not returned; only the ReturnCode reaches the caller.
            return DataSource.RunProc(w.bf("UwB5AHMAdABlAG0AXwBWAGUAcgBzAGkAbwBuAF8AQQBkAGQA"), parms, dt);
        }

        public ReturnCode UpdateVersion(string ID, string SoftName, string VersionName, string SystemType, long fileID, string Path, int NeedForcedUpdate, string VersionFeature)
        {
            ParameterList parms = new ParameterList();
            // The string ID is converted by PublicFuction.CNullToInt64 and bound as BigInt.
            parms.addParameter(w.bf("QABJAEQA"), SqlDbType.BigInt, 0, PublicFuction.CNullToInt64(ID));
            parms.addParameter(w.bf("QABTAG8AZgB0AE4AYQBtAGUA"), SqlDbType.NVarChar, 100, SoftName);
            parms.addParameter(w.bf("QABWAGUAcgBzAGkAbwBuAE4AYQBtAGUA"), SqlDbType.NVarChar, 100, VersionName);
            parms.addParameter(w.bf("QABTAHkAcwB0AGUAbQBUAHkAcABlAA=="), SqlDbType.TinyInt, 0, byte.Parse(SystemType));
            parms.addParameter(w.bf("IgBmAGkAbABlAEkARAAiAA=="), SqlDbType.NVarChar, 0, fileID);
            parms.addParameter(w.bf("ACIAUABhAHQAaAAiAA=="), SqlDbType.NVarChar, 500, Path);
            parms.addParameter(w.bf("QABVAHMAZQByAEkARAA="), SqlDbType.BigInt, 0, SystemUsers.UserID);
            parms.addParameter(w.bf("QABOAGUAZQBkAEYAbwByAGMAZQBkAFUAcABkAGEAdABlAA=="), SqlDbType.Int, 0, NeedForcedUpdate);
            parms.addParameter(w.bf("QABWAGUAcgBzAGkAbwBuAEYAZQBhAHQAdQByAGUA"), SqlDbType.NVarChar, 1000, VersionFeature);
            DataTable dt = new DataTable();
            return DataSource.RunProc(w.bf("UwB5AHMAdABlAG0AXwBWAGUAcgBzAGkAbwBuAF8AVQBwAGQAYQB0AGUA"), parms, dt);
        }

        /// <summary>
        /// Splits condition on '§' and each non-empty part on '∝', using the first piece as key and
        /// the second as value, and a later duplicate key overwrites an earlier one. Example:
        /// "k1∝v1§§k2∝v2§k1∝v3" gives {k1: v3, k2: v2}, and the empty part between the two '§' is
        /// skipped. Returns null, not an empty dictionary, for a null or empty condition.
        /// </summary>
        protected Dictionary<string, string> ConditionToDict(string condition)
        {
            Dictionary<string, string> dictionary = null;
            if (!string.IsNullOrEmpty(condition))
            {
                dictionary = new Dictionary<string, string>();
                string[] pairs = condition.Split(new char[] { '§' });
                for (int i = 0; i < pairs.Length; i++)
                {
                    if (!string.IsNullOrEmpty(pairs[i]))
                    {
                        string[] pair = pairs[i].Split(new char[] { '∝' });
                        // Each non-empty part must contain '∝' because pair[1] is read
                        // unconditionally; any text after a second '∝' is ignored.
                        dictionary[pair[0]] = pair[1];
                    }
                }
            }
            return dictionary;
        }
    }
}

/*
 * Carries one record of a string ParamValueID and ParamValueName plus integer ParamTypeID,
 * PrecinctID and ParamValue, all publicly settable.
 */
namespace BelleRia.Ado
{
    public class SystemParamValueEntity
    {
        /// <summary>
        /// Only the ID and name are set here; the three integer properties stay 0 until assigned
        /// separately.
        /// </summary>
        public SystemParamValueEntity(string paramvalueid, string paramvaluename)
        {
            ParamValueID = paramvalueid;
            ParamValueName = paramvaluename;
        }
        public string ParamValueID { get; set; }
        /// <summary>
        /// 系統參數數值
        /// </summary>
        public string ParamValueName { get; set; }
        /// <summary>
        /// 參數類型
        /// </summary>
        public int ParamTypeID { get; set; }
        /// <summary>
        /// 管轄區域編號
        /// </summary>
        public int PrecinctID { get; set; }
        /// <summary>
        /// 參數數值
        /// </summary>
        public int ParamValue { get; set; }
    }
}

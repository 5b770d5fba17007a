namespace BelleRia.Ado {
    /// <summary>
    /// Stores one set of security settings through BusinessBase, queuing values in Parameters
    /// before each submit call.
    /// </summary>
    public class SystemSafety:BusinessBase {
        #region constructor
        public SystemSafety()
            : base(StringCodec.Decode(""))
        {
        }
        #endregion

        #region 重写基类方法
        /// <summary>
        /// Adds no parameters or conditions before submitting, so the Select is limited only by
        /// whatever Parameters already holds.
        /// </summary>
        public override int findAll() {
            return this.submit(BusinessBase.OperatorType.Select);
        }
        #endregion

        #region 自定义方法
        /// <summary>
        /// All four values are queued even when null, then submitted as a single Insert.
        /// </summary>
        public int @add(string passwdStatus, string picPass, string fromIP, string endIP) {
            Parameters.addParameter(StringCodec.Decode("QABwAGEAcwBzAHcAZABTAHQAYQB0AHUAcwA="), passwdStatus);
            Parameters.addParameter(StringCodec.Decode(""), picPass);
            Parameters.addParameter(StringCodec.Decode("QABmAHIAbwBtAEkAUAA="), fromIP);
            Parameters.addParameter(StringCodec.Decode("QABlAG4AZABJAFAA"), endIP);
            return this.submit(BusinessBase.OperatorType.Insert);
        }

        public int update(string passwdStatus, string picPass, string fromIP, string endIP, string id) {
            // Only non-null arguments are queued, so a null argument sends nothing for that
            // setting.
            if (passwdStatus != null)
                Parameters.addParameter(StringCodec.Decode("QABwAGEAcwBzAHcAZABTAHQAYQB0AHUAcwA="), passwdStatus);
            if (picPass != null)
                Parameters.addParameter(StringCodec.Decode(""), picPass);
            if (fromIP != null)
                Parameters.addParameter(StringCodec.Decode("QABmAHIAbwBtAEkAUAA="), fromIP);
            if (endIP != null)
                Parameters.addParameter(StringCodec.Decode("QABlAG4AZABJAFAA"), endIP);
            // The id is string-concatenated into the condition value, so a null id contributes
            // nothing.
            Parameters.addConditions(StringCodec.Decode("QQBOAEQA"), StringCodec.Decode("") + id);
            // Unlike add, the update passes LoggerType.Record to submit.
            return this.submit(BusinessBase.OperatorType.Update, BusinessBase.LoggerType.Record);
        }
        #endregion

    }
}

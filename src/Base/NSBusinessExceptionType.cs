namespace BelleRia.Base {
    /// <summary>
    /// 业务异常类型
    /// </summary>
    public enum NSBusinessExceptionType {
        /// <summary>
        /// 错误类型不知
        /// </summary>
        UnKnow = 0,
        /// <summary>
        /// 自定义的错误
        /// </summary>
        CustomError = 1,
    }
}

namespace BelleRia.Business {
    /// <summary>
    /// 缓存的类型
    /// </summary>
    public enum BufferType : short
    {
        /// <summary>
        /// 结构体
        /// </summary>
        Structure = 0,
        /// <summary>
        /// 参数类型
        /// </summary>
        ParamterType = 1,
        /// <summary>
        /// 参数值
        /// </summary>
        ParamterValue = 2,
        /// <summary>
        /// 类型，也是参数值,使用在BufferValue.KindCache使用
        /// </summary>
        Kind = 3,
    }
}

namespace BelleRia.Matrix
{
    /// <summary>
    /// 操作类型
    /// </summary>
    public enum OpType
    {
        /// <summary>
        /// 增加名称和维度
        /// </summary>
        AddNameAndDimension = 1,
        /// <summary>
        /// 修改矩阵名称
        /// </summary>
        MatrixName = 2,
        /// <summary>
        /// 修改矩阵维度
        /// </summary>
        MatrixDimension = 3,
        /// <summary>
        /// 矩阵维度名称
        /// </summary>
        MatrixDimensionName = 4,
        /// <summary>
        /// 矩阵的具体值
        /// </summary>
        MatrixData = 5,
        /// <summary>
        /// 删除矩阵
        /// </summary>
        DelMatrix = 6,
        /// <summary>
        /// 删除维度
        /// </summary>
        DelDimension = 7,
        /// <summary>
        /// 删除值
        /// </summary>
        DelData = 8
    }

}

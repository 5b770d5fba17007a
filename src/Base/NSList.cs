/*
 * A List<T> of entities filled from ADO.NET rows. Each fill method walks a DataTable, a DataRow
 * array or a row range of a table. For every row it creates a new T, copies matching columns
 * through FillPropertyValueAuto and appends the result. RecodeCount records the size of the
 * source, not the number of items added.
 */
using System.Collections.Generic;
using System.Data;

namespace BelleRia.Base
{
    /// <summary>
    /// 封装了List<T>
    /// 并实现了自动带入数据的进程
    /// </summary>
    public class NSList<T> : List<T> where T : NSEntityBase, new()
    {
        #region 构造函数
        public NSList() : base() { }

        public NSList(DataTable dt)
            : base()
        {
            this.FillFromDataTable(dt);
        }

        public NSList(DataRow[] drs)
            : base()
        {
            this.FillFromDataTable(drs);
        }

        /// <summary>
        /// 从带入数据的时候，可以在某个范围内带入！
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="beginRow"></param>
        /// <param name="endRow"></param>
        public NSList(DataTable dt, int beginRow, int endRow)
            : base()
        {
            this.FillFromDataTable(dt, beginRow, endRow);
        }
        #endregion

        #region 属性

        private int _recodeCount;
        /// <summary>
        /// 返回引用的DataTable的总记录数
        /// </summary>
        public int RecodeCount
        {
            get { return _recodeCount; }
            set { _recodeCount = value; }
        }
        #endregion

        #region 方法
        /// <summary>
        /// 填充
        /// </summary>
        /// <param name="dt">数据源</param>
        public void FillFromDataTable(DataTable dt)
        {
            // A null source returns without touching RecodeCount or the list. The fill methods
            // append and never clear, so filling twice keeps the earlier items while RecodeCount
            // reflects only the last source.
            if (dt == null) { return; }

            _recodeCount = dt.Rows.Count;//保存“总记录数”
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                AddItemFromDataRow(dt.Rows[i]);//具体的转换方法
            }
        }
        /// <summary>
        /// 填充数据
        /// </summary>
        /// <param name="drs"></param>
        public void FillFromDataTable(DataRow[] drs)
        {
            if (drs == null) { return; }

            _recodeCount = drs.Length;//保存数量
            for (int i = 0; i < drs.Length; i++)
            {
                AddItemFromDataRow(drs[i]);//具体的转换方法
            }
        }
        /// <summary>
        /// 填充
        /// </summary>
        /// <param name="dt">数据源</param>
        public void FillFromDataTable(DataTable dt, int beginRow, int endRow)
        {
            if (dt == null) { return; }

            _recodeCount = dt.Rows.Count;//保存“总记录数”

            // beginRow and endRow are 1-based and inclusive. With 10 rows, (3, 5) adds the rows at
            // indexes 2 to 4, three items, and RecodeCount stays 10. An endRow of 20 is clamped to
            // 10, and a beginRow of 0 or less starts at the first row.
            endRow = endRow > dt.Rows.Count ? dt.Rows.Count : endRow;//修改结束行
            beginRow--;//修改开始行
            beginRow = beginRow < 0 ? 0 : beginRow;
            //开始转换
            for (int i = beginRow; i < endRow; i++)
            {
                AddItemFromDataRow(dt.Rows[i]);//具体的转换方法
            }
        }
        /// <summary>
        /// 添加item
        /// </summary>
        /// <param name="dr"></param>
        private void AddItemFromDataRow(DataRow dr)
        {
            T VOObj = new T();
            VOObj.FillPropertyValueAuto(dr, VOObj);
            this.Add(VOObj);
        }
        #endregion
    }
}

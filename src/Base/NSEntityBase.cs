/*
 * Copies a DataRow into an entity by matching column names to the entity's writable property
 * names, on top of common fields every entity carries (ID, remark, creator, updater and their
 * times). FillPropertyValueAuto asks NSEntityCacheHelper.Get for the type's cached property list.
 * For each property whose name is also a column, it converts the cell and writes it through the
 * cached typed setter delegate, or through reflection for enums. Columns without a matching
 * property, and properties without a matching column, are ignored.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace BelleRia.Base
{
    /// <summary>
    /// 实体对象的基类
    /// </summary>
    public class NSEntityBase
    {
        #region 构造函数
        /// <summary>
        /// A public parameterless constructor is required because NSList&lt;T&gt; and the cache
        /// helper constrain T with new().
        /// </summary>
        public NSEntityBase() { }
        #endregion

        #region 属性
        private long _ID;
        /// <summary>
        /// 记录表里的ID编号
        /// </summary>
        public long ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private string _Remark;
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark
        {
            get { return _Remark; }
            set { _Remark = value; }
        }

        private long _CreateUserID;
        /// <summary>
        /// 创建人ID
        /// </summary>
        public long CreateUserID
        {
            get { return _CreateUserID; }
            set { _CreateUserID = value; }
        }

        private string _CreateUserName;
        /// <summary>
        /// 创建人姓名
        /// </summary>
        public string CreateUserName
        {
            get { return _CreateUserName; }
            set { _CreateUserName = value; }
        }

        private long _UpdateUserID;
        /// <summary>
        /// 更新人ID
        /// </summary>
        public long UpdateUserID
        {
            get { return _UpdateUserID; }
            set { _UpdateUserID = value; }
        }

        private string _UpdateUserName;
        /// <summary>
        /// 更新人姓名
        /// </summary>
        public string UpdateUserName
        {
            get { return _UpdateUserName; }
            set { _UpdateUserName = value; }
        }

        private DateTime _UpdateDateTime;
        /// <summary>
        /// 更新时间
        /// </summary>
        public DateTime UpdateDateTime
        {
            get { return _UpdateDateTime; }
            set { _UpdateDateTime = value; }
        }

        private DateTime _CreateDateTime;
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateDateTime
        {
            get { return _CreateDateTime; }
            set { _CreateDateTime = value; }
        }
        #endregion

        #region 虚拟方法     
        /// <summary>
        /// 按照DR的列名和T的属性名进行数据填充
        /// 按照DR的列名和T的属性名进行对应,当DR中有T没有的字段或属性时，将不进行处理
        /// </summary>
        /// <param name="dr">数据记录DataRow</param>
        /// <param name="t">实体类继承于NSEntityBase</param>
        public virtual void FillPropertyValueAuto<T>(System.Data.DataRow dr, T t) where T : NSEntityBase, new()
        {
            // The cache is keyed by the compile-time T. Its list holds only public writable
            // properties of primitive, string, DateTime, decimal or enum type, so nullable types
            // never appear here.
            NSEntityClassInfo tClassInfo = NSEntityCacheHelper.Get(t);
            foreach (KeyValuePair<string, NSEntityPropertyInfo> item in tClassInfo.PropertyList)
            {
                // A property is set only when the row's table has a column of the same name;
                // otherwise it keeps its current value. Property types with no branch below, such
                // as float or short, are also left unchanged.
                if (dr.Table.Columns.Contains(item.Key))
                {
                    // Each branch casts the stored Delegate to DelegateOfSetMethod<T, X>, where X
                    // is the property type, matching how CreateSetDelegate built it. The cell
                    // first goes through the matching PublicFuction conversion.
                    if (item.Value.PropertyType == typeof(System.String))
                    {
                        ((DelegateOfSetMethod<T, string>)item.Value.TheSetMethodDelegate)
                            (t, PublicFuction.CNullToStr(dr[item.Key]));
                    }
                    else if (item.Value.PropertyType == typeof(System.Int32))
                    {
                        ((DelegateOfSetMethod<T, int>)item.Value.TheSetMethodDelegate)
                            (t, PublicFuction.CNullToInt(dr[item.Key]));
                    }
                    else if (item.Value.PropertyType == typeof(System.Int64))
                    {
                        ((DelegateOfSetMethod<T, long>)item.Value.TheSetMethodDelegate)
                            (t, PublicFuction.CNullToInt64(dr[item.Key]));
                    }
                    else if (item.Value.PropertyType == typeof(bool))
                    {
                        // Empty text gives false, and text equal to "true" in any letter case
                        // gives true. Any other value is true exactly when its integer conversion
                        // is non-zero, so "TRUE" gives true and a cell whose integer value is 0
                        // gives false.
                        int iVal = PublicFuction.CNullToInt(dr[item.Key]);
                        string strVal = PublicFuction.CNullToStr(dr[item.Key]);
                        bool bIsSet = true;
                        if (strVal.ToLower().Equals(""))
                        {
                            bIsSet = false;
                        }
                        else if (strVal.ToLower().Equals("true"))
                        {
                            bIsSet = true;
                        }
                        else
                        {
                            if (iVal == 0)
                            {
                                bIsSet = false;
                            }
                            else
                            {
                                bIsSet = true;
                            }
                        }
                        ((DelegateOfSetMethod<T, bool>)item.Value.TheSetMethodDelegate)
                            (t, bIsSet);
                    }
                    else if (item.Value.PropertyType == typeof(System.DateTime))
                    {
                        ((DelegateOfSetMethod<T, DateTime>)item.Value.TheSetMethodDelegate)
                            (t, PublicFuction.CNullToDate(dr[item.Key]));
                    }
                    else if (item.Value.PropertyType == typeof(System.Double))
                    {
                        double d_temp;
                        // If the text does not parse as a double, TryParse leaves d_temp at 0, so
                        // an empty or unparsable cell sets the property to 0.
                        double.TryParse(PublicFuction.CNullToStr(dr[item.Key]), out d_temp);
                        ((DelegateOfSetMethod<T, double>)item.Value.TheSetMethodDelegate)
                         (t, d_temp);
                    }
                    else if (item.Value.PropertyType == typeof(System.Decimal))
                    {
                        ((DelegateOfSetMethod<T, decimal>)item.Value.TheSetMethodDelegate)
                            (t, PublicFuction.CNullToDec(dr[item.Key]));
                    }
                    else if (item.Value.PropertyType == typeof(System.Char))
                    {
                        char c_temp;
                        // char.TryParse succeeds only for text of exactly one character; otherwise
                        // c_temp is '\0', so "AB" or an empty cell sets the null character.
                        char.TryParse(PublicFuction.CNullToStr(dr[item.Key]), out c_temp);
                        ((DelegateOfSetMethod<T, char>)item.Value.TheSetMethodDelegate)
                         (t, c_temp);
                    }
                    else if (item.Value.PropertyType == typeof(Byte))
                    {
                        ((DelegateOfSetMethod<T, byte>)item.Value.TheSetMethodDelegate)
                            (t, PublicFuction.CNullToByte(dr[item.Key]));
                    }
                    else if (item.Value.PropertyType.IsEnum)
                    {
                        // Enum properties have no cached setter delegate, so they are handled
                        // here. A DBNull cell leaves the property as it was; any other value is
                        // parsed as a name or numeric text by Enum.Parse, which throws for text
                        // that is neither.
                        if (dr[item.Key] != DBNull.Value)
                        {
                            object obj = Enum.Parse(item.Value.PropertyType, dr[item.Key].ToString());
                            t.GetType().GetProperty(item.Key).SetValue(t, obj, null);
                        }
                    }
                }
            }
        }
        #endregion
    }
}

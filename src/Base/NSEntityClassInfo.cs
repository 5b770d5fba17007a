/*
 * Holds the cached reflection result for one entity type. ClassName is the dictionary key written
 * by the cache helper. LoadTime is set on load and on every cache hit and drives the one-hour
 * expiry. PropertyList maps each settable property to its type and setter delegate.
 */
using System;
using System.Collections.Generic;

namespace BelleRia.Base
{//反射缓存的实体类对象
    public class NSEntityClassInfo
    {
        #region 属性

        private string _DllVersionId;
        /// <summary>
        /// 版本ID
        /// </summary>
        public string DllVersionId
        {
            get { return _DllVersionId; }
            set { _DllVersionId = value; }
        }

        private string _ClassName;
        /// <summary>
        /// 【反射信息】属性 类名
        /// </summary>
        public string ClassName
        {
            get { return _ClassName; }
            set { _ClassName = value; }
        }

        private DateTime _LoadTime;
        /// <summary>
        /// 【反射信息】属性 加载时间
        /// </summary>
        public DateTime LoadTime
        {
            get { return _LoadTime; }
            set { _LoadTime = value; }
        }

        /// <summary>
        /// Keyed by property name; only properties that passed the type filter in
        /// LoadPropertyMethod are present.
        /// </summary>
        private Dictionary<string, NSEntityPropertyInfo> _PropertyList;
        /// <summary>
        /// 参数"属性集"
        /// 返回一个类型的属性信息，和属性中的set方法的委托创建。
        /// </summary>
        public Dictionary<string, NSEntityPropertyInfo> PropertyList
        {
            get { return _PropertyList; }
            set { _PropertyList = value; }
        }
        #endregion
    }
}

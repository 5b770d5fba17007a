/*
 * Wraps a dictionary from full class name to NSEntityClassInfo together with a MaxCount value.
 * Both are public settable properties, and a new instance starts with an empty dictionary and
 * MaxCount 0.
 */
using System.Collections.Generic;

namespace BelleRia.Base
{
    //两个管理缓存的业务 
    //(1)存储实体类的属性值，为了在应用程序启动时优化操作。通过Dictionary的对象存储查询条件的类型信息(类名，属性，属性类型等)。
    //(2) 缓存最大值，设置缓存中对象的最大容量为1000。当实体类对象的缓存中达到1000时，增加最大值的值(*1.1，为了防在最删除中有未超时的对象)。 

    /// <summary>
    /// 用于存储实体类的反射缓存
    /// 为了在应用程序启动时首次对应用程序中的类进行操作以及大量操作时进行优化所做出的设计
    /// </summary>
    public class NSEntityReflectionCache
    {
        #region [ 构造函数 ]
        public NSEntityReflectionCache()
        {
            // Creating the dictionary here keeps CacheData non-null unless a caller assigns null
            // through the setter.
            _CacheData = new Dictionary<string, NSEntityClassInfo>();
            _MaxCount = 0;
        }
        #endregion

        #region [ 属性 ]
        private long _MaxCount;
        /// <summary>
        /// 缓存中对象的最大容量（超过此数的量后在增加时,要计算出缓存中对象的LoadTiem,如果超时1小时,则删除）
        /// </summary>
        public long MaxCount
        {
            get { return _MaxCount; }
            set { _MaxCount = value; }
        }

        private Dictionary<string, NSEntityClassInfo> _CacheData;
        /// <summary>
        /// Dictionary格式
        /// Token为"类名"，Value为对实体类名动态分析出的详细信息
        /// Dictionary<string,NSEntityClassInfo>
        /// 每个NSEntityClassInfo包括：类名，属性,属性类型等
        /// </summary>
        public Dictionary<string, NSEntityClassInfo> CacheData
        {
            get { return _CacheData; }
            set { _CacheData = value; }
        }
        #endregion
    }
}

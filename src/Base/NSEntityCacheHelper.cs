/*
 * Builds and caches, per entity type, the list of settable properties with a compiled setter
 * delegate for each, so rows can be copied into entities without reflecting every time. Get looks
 * up the type's full name in the shared NsEntityReflectionCache.CacheData dictionary under
 * ThreadLock and refreshes LoadTime on a hit. On a miss, Load walks the properties through
 * LoadPropertyMethod and CreateSetDelegate, and Add stores the result. When a new entry pushes the
 * count past _MaxCacheSize, entries not loaded or read within the last hour are removed, and the
 * limit may grow.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using BelleRia.Business.Runtime;

namespace BelleRia.Base
{
    /// <summary>
    /// NsEntity反射的缓存处理类
    /// </summary>
    public class NSEntityCacheHelper
    {
        #region [ 成员定义 ]
        // 对缓存对象操作的锁定对象
        private static object ThreadLock = new Object();
        // 缓存对象的最大容量（超过此数的量后在增加时,要计算出缓存中对象的LoadTiem,如果超时1小时,则删除）
        private static int _MaxCacheSize = 1000;
        #endregion

        #region [ 公共方法 ]
        /// <summary>
        /// 从缓存中获取指定类型的反射信息；如果缓存中没有,则加载该类型的属性信息，并将其存储到缓存中。
        /// 注意：泛型T必须继承自NSEntityBase。
        /// </summary>
        /// <param name="entityClass">实体类，必须继承自NSEntityBase</param>
        /// <returns>返回该实体类的反射信息</returns>
        public static NSEntityClassInfo Get<T>(T entityClass)
            where T : NSEntityBase, new()
        {
            string strClassName = typeof(T).FullName;
            NSEntityClassInfo tClassInfo = null;
            lock (ThreadLock)
            {
                if (NsEntityReflectionCache.CacheData.ContainsKey(strClassName))
                {
                    tClassInfo = NsEntityReflectionCache.CacheData[strClassName];
                    // Refreshing LoadTime on each hit means expiry is measured from the last use,
                    // so types in regular use are not removed.
                    tClassInfo.LoadTime = DateTime.Now;
                }
            }
            // Load runs outside the lock, so two threads missing on the same type at once may both
            // build an entry; Add handles that by overwriting the existing key.
            if (tClassInfo == null)
            {
                tClassInfo = Load(entityClass);
                Add(tClassInfo);
            }
            return tClassInfo;
        }
        #endregion
         
        #region [ 私有方法 ]   
        /// <summary>
        /// 增加"实体类反射缓存"
        /// </summary>
        /// <param name="tClassInfo"></param>
        private static void Add(NSEntityClassInfo tClassInfo)
        {
            lock (ThreadLock)//对共享集合进行线程锁定
            {
                if (NsEntityReflectionCache.CacheData.ContainsKey(tClassInfo.ClassName))
                {
                    NsEntityReflectionCache.CacheData[tClassInfo.ClassName] = tClassInfo;
                }
                else
                {
                    NsEntityReflectionCache.CacheData.Add(tClassInfo.ClassName, tClassInfo);
                    // Cleanup runs only when a new key takes the count above the limit, for
                    // example on adding the 1001st entry while the limit is 1000.
                    if (NsEntityReflectionCache.CacheData.Count > _MaxCacheSize)//如果缓存中的信息达到指定容量
                    {
                        //删除"缓存最大时间"超时的对象  
                        DeleteExpiredClasses();
                    }
                }
            }
        }

        /// <summary>
        /// 删除"缓存最大时间"超时的对象
        /// </summary>
        private static void DeleteExpiredClasses()
        {
            // 1小时
            List<string> expiredKeys = new List<string>();
            // Expired keys are gathered first and removed in a second loop because a Dictionary
            // cannot be modified while it is being enumerated. This runs inside the lock taken by
            // Add.
            foreach (KeyValuePair<string, NSEntityClassInfo> item in NsEntityReflectionCache.CacheData)
            {
                NSEntityClassInfo tDelClassInfo = item.Value;
                if (tDelClassInfo.LoadTime.AddHours(1) < DateTime.Now)
                {
                    expiredKeys.Add(item.Key);
                }
            }
            foreach (string key in expiredKeys)
            {
                NsEntityReflectionCache.CacheData.Remove(key);
            }
            // 防止删除后仍超过最大容量，这里自动变大一点
            if (NsEntityReflectionCache.CacheData.Count > _MaxCacheSize)
            {
                // The limit only ever grows. For example, 1001 entries left after removal give
                // 1101.1, which Convert.ToInt32 rounds to 1101, so the next few adds do not each
                // trigger a full scan.
                _MaxCacheSize = Convert.ToInt32(NsEntityReflectionCache.CacheData.Count * 1.1);
            }
             
        }

        /// <summary>
        /// 加载实体类的反射内容
        /// </summary>
        /// <param name="entityClass"></param>
        /// <returns></returns>
        private static NSEntityClassInfo Load<T>(T entityClass) where T : NSEntityBase, new()
        {
            NSEntityClassInfo tClassInfo = new NSEntityClassInfo();

            Type entityType = entityClass.GetType();
            tClassInfo.ClassName = entityType.FullName;

            // 设置加载时间
            tClassInfo.LoadTime = DateTime.Now;

            // 设置属性集合
            tClassInfo.PropertyList = LoadPropertyMethod<T>(entityType);
          
            // 返回加载结果
            return tClassInfo;
        }

        /// <summary>
        /// 声明了实体工具类(T)中属性的信息
        /// </summary>
        /// <param name="t_type"></param>
        /// <returns></returns>
        private static Dictionary<string, NSEntityPropertyInfo> LoadPropertyMethod<T>(Type t_type) where T : NSEntityBase, new()
        {
            Dictionary<string, NSEntityPropertyInfo> PropertyList = new Dictionary<string, NSEntityPropertyInfo>();
            // 获取对象的Public属性 
            PropertyInfo[] pis = t_type.GetProperties();
            // A property is kept only if it has a setter and its name was not already taken by an
            // earlier property in the array. Its type must also be a primitive, string, DateTime,
            // decimal or enum; nullable types such as int? are not primitive and are skipped.
            for (int i = 0; i < pis.Length; i++)
            {
                PropertyInfo ptemp = pis[i];
                // 不取只读属性 和没有在数据库对应列的属性
                if (ptemp.CanWrite && !PropertyList.ContainsKey(ptemp.Name)
                    && (ptemp.PropertyType.IsPrimitive || ptemp.PropertyType == typeof(string)
                    || ptemp.PropertyType == typeof(DateTime) || ptemp.PropertyType == typeof(decimal) || ptemp.PropertyType.IsEnum))
                {
                    // 获取实体类的属性信息
                    NSEntityPropertyInfo tEntityPropertyInfo = Load<T>(ptemp);
                    // 添加到属性列表
                    PropertyList.Add(tEntityPropertyInfo.PropertyName, tEntityPropertyInfo);
                }
            }
            return PropertyList;
        }
        /// <summary>
        /// 加载单个属性的信息
        /// </summary>
        /// <param name="pi"></param>
        /// <returns></returns>
        private static NSEntityPropertyInfo Load<T>(PropertyInfo pi) where T : NSEntityBase, new()
        {
            NSEntityPropertyInfo tProperty = new NSEntityPropertyInfo();
            tProperty.PropertyName = pi.Name;
            tProperty.PropertyType = pi.PropertyType;
            // Enum properties get no delegate and keep TheSetMethodDelegate null;
            // FillPropertyValueAuto sets them through reflection instead.
            if (pi.PropertyType.IsEnum==false)
            {
                tProperty.TheSetMethodDelegate = CreateSetDelegate<T>(pi);
            }
            return tProperty;
        }

        /// <summary>
        /// 创建set方法的委托
        /// </summary>
        /// <param name="pi"></param>
        /// <returns></returns>
        private static Delegate CreateSetDelegate<T>(PropertyInfo pi)
            where T : NSEntityBase, new()
        {
            // Builds DelegateOfSetMethod<T, propertyType> as an open-instance delegate: the null
            // target means the entity is passed as the first argument on each call.
            // GetSetMethod(true) also returns a non-public setter.
            Type type = typeof(DelegateOfSetMethod<,>).MakeGenericType(typeof(T), pi.PropertyType);
            return Delegate.CreateDelegate(type, null, pi.GetSetMethod(true));
        }
        #endregion
    }
}

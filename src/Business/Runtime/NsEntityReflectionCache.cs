/*
 * Exposes the CacheData dictionary of one NSEntityReflectionCache, created when this type is first
 * used, so every caller shares the same cache.
 */
using System.Collections.Generic;
using BelleRia.Base;

namespace BelleRia.Business.Runtime
{
    /// <summary>
    /// 实体类反射缓存的唯一实例(BelleRia.Base.NSEntityReflectionCache)
    /// </summary>
    public static class NsEntityReflectionCache
    {
        private static readonly NSEntityReflectionCache _Instance = new NSEntityReflectionCache();

        public static Dictionary<string, NSEntityClassInfo> CacheData
        {
            get { return _Instance.CacheData; }
        }
    }
}

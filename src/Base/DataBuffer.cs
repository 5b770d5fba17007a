/*
 * Holds one process-wide dictionary behind the Instance singleton; SetData adds or replaces the
 * value under a key while holding a lock on that dictionary.
 */
using System.Collections.Generic;

namespace BelleRia.Base
{
    /// <summary>
    /// 服务器内存中的查询缓冲,按业务key保存
    /// </summary>
    public class DataBuffer
    {
        private static readonly DataBuffer _Instance = new DataBuffer();
        private readonly Dictionary<string, object> _Data = new Dictionary<string, object>();

        public static DataBuffer Instance
        {
            get { return _Instance; }
        }

        public void SetData(string key, object value)
        {
            lock (_Data)
            {
                _Data[key] = value;
            }
        }
    }
}

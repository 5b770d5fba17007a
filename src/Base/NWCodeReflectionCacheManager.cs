/*
 * Maps business codes to handler methods. Load scans named assemblies for types assignable to
 * IServerAPIHandler and registers each public instance method they declare that carries a
 * CodeAttribute, storing its class and method under the attribute's Code in a static dictionary.
 * Get returns the entry for a code under a lock, or null when the code was never registered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace BelleRia.Base
{//一.通过历史api的标记，获得了api类的Type 二.挂起了历史api标记的业务方法
    public class NWCodeReflectionCacheManager
    {
        private static object _lock = new object();

        private static Dictionary<string, ServerAPIHandlerClassInfo> _Cache = new Dictionary<string, ServerAPIHandlerClassInfo>();

        /// <summary>
        /// An instance property over the static dictionary, so every instance sees the same
        /// entries.
        /// </summary>
        public Dictionary<string, ServerAPIHandlerClassInfo> Cache
        {
            get { return _Cache; }
        }

        /// <summary>
        /// 指点业务编号,取得该业务对应的业务类的元数据
        /// </summary>
        /// <param name="NWCode">历史业务的标记</param>
        /// <returns></returns>
        public static ServerAPIHandlerClassInfo Get(string NWCode)
        {
            ServerAPIHandlerClassInfo serverType = null;
            lock (_lock)
            {
                if (_Cache.ContainsKey(NWCode)) { serverType = _Cache[NWCode]; }
            }
            return serverType;
        }

        /// <summary>
        /// 从指定的列表中加载的程序集加载程序集的Type
        /// </summary>
        /// <param name="AssemblyList"></param>
        public void Load(List<string> AssemblyList)
        {
            // Assembly.Load takes an assembly name and throws when the assembly cannot be found;
            // entries registered from earlier names in the list remain.
            foreach (string iAssemblyDLL in AssemblyList)
            {
                //获得DLL程序集Type
                Assembly assembly = Assembly.Load(iAssemblyDLL);
                Type[] types = assembly.GetTypes();
                foreach (Type type in types)
                {
                    //找到实现了IServerAPIHandler接口的Type
                    if (typeof(IServerAPIHandler).IsAssignableFrom(type))
                    {
                        //获得当前遍历API类的共有方法
                        MethodInfo[] Methods = type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                        // DeclaredOnly leaves out inherited methods, so a coded method on a base
                        // class is registered only if that base class itself passes the interface
                        // check.
                        foreach (MethodInfo method in Methods)
                        {
                            //获得具有业务标记的方法
                            object[] _attributes = method.GetCustomAttributes(typeof(CodeAttribute), false);
                            if (_attributes.Length > 0)
                            {
                                //获得历史的业务的标记
                                CodeAttribute nwCodeAttr = _attributes[0] as CodeAttribute;
                                if (nwCodeAttr != null)
                                {
                                    // The first method registered for a code wins; later methods
                                    // with the same code, in this or a later assembly, are ignored
                                    // without error.
                                    if (!_Cache.Keys.Contains(nwCodeAttr.Code))
                                    {
                                        string nwCode = nwCodeAttr.Code;
                                        //指定业务标记,尝试并加入缓存.缓存的的内容为api类和业务方法
                                        ServerAPIHandlerClassInfo serverType = new ServerAPIHandlerClassInfo();
                                        serverType.ClassType = type;
                                        serverType.HandleMethod = method;
                                        _Cache.Add(nwCode, serverType);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}

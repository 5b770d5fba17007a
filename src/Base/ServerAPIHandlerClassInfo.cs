/*
 * ServerAPIHandlerClassInfo pairs a class type with one of its methods, and CodeAttribute, allowed
 * only on methods, tags a method with a string business code.
 */
using System;
using System.Reflection;

namespace BelleRia.Base
{
    /// <summary>
    /// 业务编号对应的API类及其业务方法
    /// </summary>
    public class ServerAPIHandlerClassInfo
    {
        public Type ClassType { get; set; }

        public MethodInfo HandleMethod { get; set; }
    }

    /// <summary>
    /// 业务方法的编号
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class CodeAttribute : Attribute
    {
        public CodeAttribute(string code)
        {
            Code = code;
        }

        public string Code { get; private set; }
    }
}

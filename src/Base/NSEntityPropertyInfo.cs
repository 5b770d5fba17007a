/*
 * Describes one cached entity property: its name, its type, and a setter delegate of type
 * DelegateOfSetMethod<T, PropertyType>, which FillPropertyValueAuto casts back according to
 * PropertyType.
 */
using System;

namespace BelleRia.Base
{//反射缓存的实体类的属性对象
    public class NSEntityPropertyInfo
    {
        private string _PropertyName;
        /// <summary>
        /// 属性名
        /// </summary>
        public string PropertyName
        {
            get { return _PropertyName; }
            set { _PropertyName = value; }
        }

        private Type _PropertyType;
        /// <summary>
        /// 属性类型
        /// </summary>
        public Type PropertyType
        {
            get { return _PropertyType; }
            set { _PropertyType = value; }
        }

        /// <summary>
        /// Null for enum properties, which are set through reflection instead.
        /// </summary>
        private Delegate _TheSetMethodDelegate;
        /// <summary>
        /// 每个属性对应的set方法的委托
        /// </summary>
        public Delegate TheSetMethodDelegate
        {
            get { return _TheSetMethodDelegate; }
            set { _TheSetMethodDelegate = value; }
        }
    }
}

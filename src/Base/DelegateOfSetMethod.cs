namespace BelleRia.Base
{
    /// <summary>
    /// 实体属性set方法的委托
    /// </summary>
    public delegate void DelegateOfSetMethod<T, V>(T obj, V value);
}

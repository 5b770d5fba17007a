/*
 * Maps entity types to tables through their [Table] attribute and moves data both ways. Reads
 * build SELECT text and turn the rows into entities with NSList. Writes match the entity's
 * properties to the table's current columns and hand them to BusinessBase. Reads return null
 * rather than an empty list, and a failed query or a negative submit result is thrown as an
 * exception.
 */
using System;
using System.Collections;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data;
using System.Reflection;
using BelleRia.Ado;
using BelleRia.Base;

namespace BelleRia.Business.Runtime
{
    /// <summary>
    /// 实体对象的读写:实体的表取自其 [Table] 标记,行经 NSList 映射为实体;查询失败时抛出异常
    /// </summary>
    public class ObjectFactory
    {
        public object GetObject(Type type, string condition)
        {
            return GetObject(type, condition, null);
        }

        /// <summary>
        /// 第一个符合条件的对象,没有时为 null
        /// </summary>
        public object GetObject(Type type, string condition, string orderBy)
        {
            ArrayList list = GetObjectSet(type, condition, orderBy);
            // GetObjectSet never returns an empty list, so list[0] exists whenever list is not
            // null.
            return list == null ? null : list[0];
        }

        public ArrayList GetObjectSet(Type type, string condition)
        {
            return GetObjectSet(type, condition, null);
        }

        /// <summary>
        /// 符合条件的对象集合,没有时为 null
        /// </summary>
        public ArrayList GetObjectSet(Type type, string condition, string orderBy)
        {
            return GetObjectSet(type, condition, orderBy, null);
        }

        /// <summary>
        /// 条件中的值以参数 pl 传入
        /// </summary>
        internal ArrayList GetObjectSet(Type type, string condition, string orderBy, ParameterList pl)
        {
            // condition and orderBy are inserted as SQL text; values belong in pl, and the
            // condition refers to them by their @names.
            string sql = "SELECT * FROM " + TableOf(type)
                + (string.IsNullOrEmpty(condition) ? "" : " WHERE " + condition)
                + (string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY " + orderBy);
            // Builds an NSList of the requested entity type from the rows through reflection,
            // since that type is known only at run time.
            IList list = (IList)Activator.CreateInstance(typeof(NSList<>).MakeGenericType(type), Query(sql, pl));
            return list.Count > 0 ? new ArrayList(list) : null;
        }

        /// <summary>
        /// 新增,ID 取表中最大 ID 加 1
        /// </summary>
        public void Insert(object entity)
        {
            string table = TableOf(entity.GetType());
            ((NSEntityBase)entity).ID = PublicFuction.CNullToInt64(Query("SELECT MAX(ID) FROM " + table, null).Rows[0][0]) + 1;
            Submit(entity, table, BusinessBase.OperatorType.Insert, true);
        }

        /// <summary>
        /// 按 ID 更新
        /// </summary>
        public void Update(object entity)
        {
            Submit(entity, TableOf(entity.GetType()), BusinessBase.OperatorType.Update, true);
        }

        /// <summary>
        /// 按 ID 删除
        /// </summary>
        public void Remove(object entity)
        {
            Submit(entity, TableOf(entity.GetType()), BusinessBase.OperatorType.Delete, false);
        }

        private static string TableOf(Type type)
        {
            // The type must carry a [Table] attribute.
            return ((TableAttribute)Attribute.GetCustomAttribute(type, typeof(TableAttribute))).Name;
        }

        private static DataTable Query(string sql, ParameterList pl)
        {
            DataTable dt = new DataTable();
            ReturnCode rc = DataSource.Query(sql, pl, dt);
            // A failed query surfaces as an exception carrying the provider's message.
            if (rc.Code <= 0)
                throw new Exception(rc.Summary);
            return dt;
        }

        /// <summary>
        /// 实体中与表的列同名的属性作为参数;allColumns 为 false 时只用 ID
        /// </summary>
        private static void Submit(object entity, string table, BusinessBase.OperatorType type, bool allColumns)
        {
            BusinessBase business = new BusinessBase(table);
            // WHERE 1=0 returns no rows, only the columns. Only properties matching a current
            // column, compared ignoring case, become parameters, each named after the property,
            // such as @FlowID.
            foreach (DataColumn column in Query("SELECT * FROM " + table + " WHERE 1=0", null).Columns)
            {
                PropertyInfo pi = entity.GetType().GetProperty(column.ColumnName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (pi != null && (allColumns || pi.Name == "ID"))
                    business.Parameters.addParameter("@" + pi.Name, pi.GetValue(entity, null));
            }
            // Update sets every matching column, ID included, and this condition limits it to the
            // entity's row; Delete relies on the WHERE that BusinessBase builds from the single
            // @ID.
            if (type == BusinessBase.OperatorType.Update)
                business.Parameters.addConditions("AND", "ID=@ID");
            // A result of 0 rows is not treated as failure.
            if (business.submit(type) < 0)
                throw new Exception("Failed: " + type + " " + table);
        }
    }
}

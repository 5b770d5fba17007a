/*
 * Plain data holder for a user's ID, name, account, department, remark, sex and business values,
 * exposed as get/set properties on top of NSEntityBase, with no logic of its own.
 */
namespace BelleRia.Ado
{
    using BelleRia.Base;

    public class SystemUsersQueryByDepartmentE : NSEntityBase
    {
        public string UserName { get; set; }

        public long UserID { get; set; }

        public string AncestorName { get; set; }

        public string Account { get; set; }

        public string DepartmentID { get; set; }

        public string DepartmentName { get; set; }

        public string Remark { get; set; }

        public string Sex { get; set; }

        public string Business { get; set; }

        public string BusinessName { get; set; }
    }
}

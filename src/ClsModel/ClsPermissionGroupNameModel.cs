/*
 * Plain data holder for one PermissionGroupName row, which is a group's display name in one
 * language.
 */
namespace ClsModel
{
    public class ClsPermissionGroupNameModel
    {
        public int PermissionGroupNameID { get; set; }
        public int PermissionGroupID { get; set; }
        public int LangID { get; set; }
        public string PermissionGroupName { get; set; }
    }
}

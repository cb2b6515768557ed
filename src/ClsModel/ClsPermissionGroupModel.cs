/*
 * Plain data holder for one PermissionGroup row, filled and saved by PermissionGroupService.
 */
namespace ClsModel
{
    public class ClsPermissionGroupModel
    {
        public int PermissionGroupID { get; set; }
        public int PermissionGroupOrder { get; set; }
        public int Deleted { get; set; }
    }
}

/*
 * Reads and writes PermissionGroup rows, each holding an ID, a display order and a Deleted value,
 * over an already open MySqlConnection that the caller supplies. Lookups fill
 * ClsPermissionGroupModel lists from query rows, and the max-ID query returns its single number
 * inside a one-item list. Insert and update pass their SQL to one private helper, which runs it
 * once per list item with all three fields bound.
 */
#region NameSpace

using System;
using System.Collections.Generic;

using ClsModel;
using POSMySQL.POSControl;
using MySql.Data.MySqlClient;
#endregion

namespace ClsService
{
    public class PermissionGroupService
    {
        /// <summary>
        /// The one returned model carries the highest PermissionGroupID, or 0 on an empty table,
        /// and its order and Deleted values stay 0.
        /// </summary>
        public List<ClsPermissionGroupModel> getMaxPermissionGroupID(CDBUtil db, MySqlConnection conn)
        {
            List<ClsPermissionGroupModel> listPermissionGroup = new List<ClsPermissionGroupModel>();
            ClsPermissionGroupModel permissionGroup = new ClsPermissionGroupModel();

            MySqlCommand cmd = new MySqlCommand("SELECT IFNULL(MAX(PermissionGroupID), 0) FROM PermissionGroup", conn);
            permissionGroup.PermissionGroupID = Convert.ToInt32(cmd.ExecuteScalar());

            listPermissionGroup.Add(permissionGroup);
            return listPermissionGroup;
        }

        /// <summary>
        /// Returns a list rather than a single model, so an absent ID gives an empty list instead
        /// of an error.
        /// </summary>
        public List<ClsPermissionGroupModel> getPermissionGroup(CDBUtil db, MySqlConnection conn, int permissionGroupID)
        {
            List<ClsPermissionGroupModel> listPermissionGroup = new List<ClsPermissionGroupModel>();

            MySqlCommand cmd = new MySqlCommand("SELECT PermissionGroupID, PermissionGroupOrder, Deleted FROM PermissionGroup WHERE PermissionGroupID = @PermissionGroupID", conn);
            cmd.Parameters.AddWithValue("@PermissionGroupID", permissionGroupID);

            // Disposing the reader before returning frees the connection for the caller's next
            // command.
            using (MySqlDataReader reader = cmd.ExecuteReader())
            {
                while (reader.Read())
                {
                    ClsPermissionGroupModel permissionGroup = new ClsPermissionGroupModel();
                    permissionGroup.PermissionGroupID = Convert.ToInt32(reader["PermissionGroupID"]);
                    permissionGroup.PermissionGroupOrder = Convert.ToInt32(reader["PermissionGroupOrder"]);
                    permissionGroup.Deleted = Convert.ToInt32(reader["Deleted"]);
                    listPermissionGroup.Add(permissionGroup);
                }
            }
            return listPermissionGroup;
        }

        public void insertPermissionGroup(CDBUtil db, MySqlConnection conn, List<ClsPermissionGroupModel> listPermissionGroup)
        {
            savePermissionGroup(conn, "INSERT INTO PermissionGroup (PermissionGroupID, PermissionGroupOrder, Deleted) VALUES (@PermissionGroupID, @PermissionGroupOrder, @Deleted)", listPermissionGroup);
        }

        public void updatePermissionGroup(CDBUtil db, MySqlConnection conn, List<ClsPermissionGroupModel> listPermissionGroup)
        {
            // Keyed on PermissionGroupID, so order and Deleted are overwritten on the matching
            // row, and the ID itself cannot be changed through this call.
            savePermissionGroup(conn, "UPDATE PermissionGroup SET PermissionGroupOrder = @PermissionGroupOrder, Deleted = @Deleted WHERE PermissionGroupID = @PermissionGroupID", listPermissionGroup);
        }

        /// <summary>
        /// Each item gets its own command, run in list order with no transaction here, so a failure
        /// stops the loop with earlier items already saved; an empty list does nothing.
        /// </summary>
        private void savePermissionGroup(MySqlConnection conn, String sql, List<ClsPermissionGroupModel> listPermissionGroup)
        {
            foreach (ClsPermissionGroupModel permissionGroup in listPermissionGroup)
            {
                MySqlCommand cmd = new MySqlCommand(sql, conn);
                cmd.Parameters.AddWithValue("@PermissionGroupID", permissionGroup.PermissionGroupID);
                cmd.Parameters.AddWithValue("@PermissionGroupOrder", permissionGroup.PermissionGroupOrder);
                cmd.Parameters.AddWithValue("@Deleted", permissionGroup.Deleted);
                cmd.ExecuteNonQuery();
            }
        }
    }
}

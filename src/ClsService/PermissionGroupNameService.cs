/*
 * Reads and writes the per-language names of permission groups in the PermissionGroupName table,
 * over an already open MySqlConnection that the caller supplies. Queries turn result rows into
 * ClsPermissionGroupNameModel lists, and the max-ID query wraps its single number in a one-item
 * list of the same type. Insert and update both pass their SQL to one private helper. That helper
 * runs the SQL once per list item and binds every model field, so each statement finds whichever
 * parameters it names.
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
    public class PermissionGroupNameService
    {
        /// <summary>
        /// Returns every name row for the given group and language, in the order MySQL yields them,
        /// and an empty list when none match.
        /// </summary>
        public List<ClsPermissionGroupNameModel> getPermissionGroupNameByPermissionGroupID(CDBUtil db, MySqlConnection conn, int permissionGroupID, int langID)
        {
            List<ClsPermissionGroupNameModel> listPermissionGroupName = new List<ClsPermissionGroupNameModel>();

            MySqlCommand cmd = new MySqlCommand("SELECT PermissionGroupNameID, PermissionGroupID, LangID, PermissionGroupName FROM PermissionGroupName WHERE PermissionGroupID = @PermissionGroupID AND LangID = @LangID", conn);
            cmd.Parameters.AddWithValue("@PermissionGroupID", permissionGroupID);
            cmd.Parameters.AddWithValue("@LangID", langID);

            // The reader is disposed before returning because a MySqlConnection allows only one
            // open reader, and the caller's connection stays in use afterwards.
            using (MySqlDataReader reader = cmd.ExecuteReader())
            {
                while (reader.Read())
                {
                    ClsPermissionGroupNameModel permissionGroupName = new ClsPermissionGroupNameModel();
                    permissionGroupName.PermissionGroupNameID = Convert.ToInt32(reader["PermissionGroupNameID"]);
                    permissionGroupName.PermissionGroupID = Convert.ToInt32(reader["PermissionGroupID"]);
                    permissionGroupName.LangID = Convert.ToInt32(reader["LangID"]);
                    permissionGroupName.PermissionGroupName = reader["PermissionGroupName"].ToString();
                    listPermissionGroupName.Add(permissionGroupName);
                }
            }
            return listPermissionGroupName;
        }

        /// <summary>
        /// Returns a one-item list whose PermissionGroupNameID is the table's highest ID, or 0 when
        /// the table is empty; IDs 1, 2 and 5 give 5, and the other fields keep their defaults.
        /// </summary>
        public List<ClsPermissionGroupNameModel> getMaxPermissionGroupNameID(CDBUtil db, MySqlConnection conn)
        {
            List<ClsPermissionGroupNameModel> listPermissionGroupName = new List<ClsPermissionGroupNameModel>();
            ClsPermissionGroupNameModel permissionGroupName = new ClsPermissionGroupNameModel();

            MySqlCommand cmd = new MySqlCommand("SELECT IFNULL(MAX(PermissionGroupNameID), 0) FROM PermissionGroupName", conn);
            permissionGroupName.PermissionGroupNameID = Convert.ToInt32(cmd.ExecuteScalar());

            listPermissionGroupName.Add(permissionGroupName);
            return listPermissionGroupName;
        }

        public void insertPermissionGroupName(CDBUtil db, MySqlConnection conn, List<ClsPermissionGroupNameModel> listPermissionGroupName)
        {
            savePermissionGroupName(conn, "INSERT INTO PermissionGroupName (PermissionGroupNameID, PermissionGroupID, LangID, PermissionGroupName) VALUES (@PermissionGroupNameID, @PermissionGroupID, @LangID, @PermissionGroupName)", listPermissionGroupName);
        }

        /// <summary>
        /// Rows are matched by PermissionGroupID and LangID, so every row with that pair gets the
        /// new name and PermissionGroupNameID is left unchanged.
        /// </summary>
        public void updatePermissionGroupName(CDBUtil db, MySqlConnection conn, List<ClsPermissionGroupNameModel> listPermissionGroupName)
        {
            savePermissionGroupName(conn, "UPDATE PermissionGroupName SET PermissionGroupName = @PermissionGroupName WHERE PermissionGroupID = @PermissionGroupID AND LangID = @LangID", listPermissionGroupName);
        }

        /// <summary>
        /// Runs the statement once per item in list order, each in its own command and with no
        /// transaction here, so an error partway through leaves earlier rows written; an empty list
        /// runs nothing.
        /// </summary>
        private void savePermissionGroupName(MySqlConnection conn, String sql, List<ClsPermissionGroupNameModel> listPermissionGroupName)
        {
            foreach (ClsPermissionGroupNameModel permissionGroupName in listPermissionGroupName)
            {
                MySqlCommand cmd = new MySqlCommand(sql, conn);
                cmd.Parameters.AddWithValue("@PermissionGroupNameID", permissionGroupName.PermissionGroupNameID);
                cmd.Parameters.AddWithValue("@PermissionGroupID", permissionGroupName.PermissionGroupID);
                cmd.Parameters.AddWithValue("@LangID", permissionGroupName.LangID);
                cmd.Parameters.AddWithValue("@PermissionGroupName", permissionGroupName.PermissionGroupName);
                cmd.ExecuteNonQuery();
            }
        }
    }
}

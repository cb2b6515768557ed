// Stand-in for POSMySQL.POSControl.CDBUtil, outside code that can't be had here.
// It holds only the member the page calls: EstablishConnection opens a connection
// to the given server and database as the user that db/schema.sql creates.
using MySql.Data.MySqlClient;

namespace POSMySQL.POSControl
{
    public class CDBUtil
    {
        public MySqlConnection EstablishConnection(string server, string dbName)
        {
            MySqlConnection conn = new MySqlConnection("Server=" + server + ";Database=" + dbName + ";Uid=security;Pwd=security;CharSet=utf8mb4");
            conn.Open();
            return conn;
        }
    }
}

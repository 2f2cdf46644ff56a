/*
 * Command decrypts the connection string with the site's key on each call, binds the values and
 * opens a new connection; GetDataSet and ExecuteScalar each use it once, then dispose command and
 * connection.
 */
using System.Configuration;
using System.Data;
using MySqlConnector;

namespace DataAccessLayer
{
    // Runs SQL with positional ? parameters on the database named by web.config's encrypted
    // DBConnection.
    public static class DBHelper
    {
        static MySqlCommand Command(string sql, object[] values)
        {
            string connection = Cryptographys.Cryptography.Decrypt(
                ConfigurationManager.ConnectionStrings["DBConnection"].ConnectionString, Base.BasePage.strEncryptionKey);
            MySqlCommand command = new MySqlCommand(sql, new MySqlConnection(connection));
            // Values bind by position, so their order must follow the ? marks from left to right.
            foreach (object value in values)
                command.Parameters.Add(new MySqlParameter { Value = value });
            command.Connection.Open();
            return command;
        }

        public static DataSet GetDataSet(string sql, params object[] values)
        {
            // The second using closes the connection Command opened; disposing the command alone
            // does not.
            using (MySqlCommand command = Command(sql, values))
            using (command.Connection)
            {
                DataSet ds = new DataSet();
                new MySqlDataAdapter(command).Fill(ds);
                return ds;
            }
        }

        public static object ExecuteScalar(string sql, params object[] values)
        {
            using (MySqlCommand command = Command(sql, values))
            using (command.Connection)
                return command.ExecuteScalar();
        }
    }
}

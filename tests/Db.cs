/*
 * Gives the tests one-shot helpers against the test database. Each call opens its own connection
 * and runs one command whose ? markers take the given values in order. The connection is disposed
 * before the call returns, so a Query result is read fully into a DataTable first.
 */
using System.Data;
using MySqlConnector;

// The database `ta` that the scripts load, reached as the programs reach it.
public static class Db
{
    public const string ConnectionString = "Server=127.0.0.1;Port=3306;Database=ta;User ID=ta;Password=ta;AllowUserVariables=true";

    public static void Execute(string sql, params object[] values)
    {
        using var connection = new MySqlConnection(ConnectionString);
        connection.Open();
        using var command = Command(connection, sql, values);
        command.ExecuteNonQuery();
    }

    public static object Scalar(string sql, params object[] values)
    {
        using var connection = new MySqlConnection(ConnectionString);
        connection.Open();
        using var command = Command(connection, sql, values);
        return command.ExecuteScalar();
    }

    public static DataTable Query(string sql, params object[] values)
    {
        using var connection = new MySqlConnection(ConnectionString);
        connection.Open();
        using var command = Command(connection, sql, values);
        var table = new DataTable();
        table.Load(command.ExecuteReader());
        return table;
    }

    static MySqlCommand Command(MySqlConnection connection, string sql, object[] values)
    {
        var command = new MySqlCommand(sql, connection);
        foreach (var value in values)
            command.Parameters.Add(new MySqlParameter { Value = value ?? DBNull.Value });
        return command;
    }

    // The checkout's top folder, found from the test assembly's folder.
    public static string Root
    {
        get
        {
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            // Climbs from the test output folder through its parents until one holds
            // scripts/start-service.
            while (!File.Exists(Path.Combine(dir.FullName, "scripts", "start-service")))
                dir = dir.Parent;
            return dir.FullName;
        }
    }
}

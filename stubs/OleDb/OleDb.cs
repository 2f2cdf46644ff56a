// Stand-in for the OLE DB provider (System.Data.OleDb), which Mono does not implement.
// It holds only the members the service calls and hands every command on to MySqlConnector,
// against the MariaDB database that stands in for SQL Server. The service's project compiles
// this file into its own assembly, so these types win over System.Data's (warning CS0436).
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace System.Data.OleDb
{
    public class OleDbConnection : IDisposable
    {
        internal readonly MySqlConnection Inner;

        public OleDbConnection(string connectionString)
        {
            // "Provider" names the OLE DB driver; the rest of the string is for the server.
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder { ConnectionString = connectionString };
            builder.Remove("Provider");
            Inner = new MySqlConnection(builder.ConnectionString);
        }

        public ConnectionState State { get { return Inner.State; } }

        public void Open() { Inner.Open(); }

        public void Close() { Inner.Close(); }

        public void Dispose() { Inner.Dispose(); }

        public OleDbCommand CreateCommand() { return new OleDbCommand { Connection = this }; }
    }

    public class OleDbParameter
    {
        public OleDbParameter(string name, object value)
        {
            ParameterName = name;
            Value = value;
        }

        public string ParameterName { get; set; }

        public object Value { get; set; }
    }

    public class OleDbParameterCollection : List<OleDbParameter>
    {
        public OleDbParameter AddWithValue(string parameterName, object value)
        {
            OleDbParameter parameter = new OleDbParameter(parameterName, value);
            Add(parameter);
            return parameter;
        }
    }

    public class OleDbCommand : IDisposable
    {
        public OleDbConnection Connection { get; set; }

        public string CommandText { get; set; }

        public CommandType CommandType { get; set; } = CommandType.Text;

        public int CommandTimeout { get; set; }

        public OleDbParameterCollection Parameters { get; } = new OleDbParameterCollection();

        // OLE DB binds parameters by position, so a stored procedure becomes CALL name(?, ?, ...)
        // with the parameters in array order. A text batch that is only a procedure's name runs
        // that procedure, as SQL Server runs it.
        internal MySqlCommand ToMySql()
        {
            string text = CommandText.Trim();
            if (CommandType == CommandType.StoredProcedure || Regex.IsMatch(text, @"^\w+$"))
                text = "CALL " + text + "(" + string.Join(", ", Parameters.Select(p => "?")) + ")";
            MySqlCommand command = new MySqlCommand(text, Connection.Inner) { CommandTimeout = CommandTimeout };
            foreach (OleDbParameter parameter in Parameters)
                command.Parameters.Add(new MySqlParameter { Value = parameter.Value ?? DBNull.Value });
            return command;
        }

        public int ExecuteNonQuery()
        {
            using (MySqlCommand command = ToMySql())
                return command.ExecuteNonQuery();
        }

        public object ExecuteScalar()
        {
            using (MySqlCommand command = ToMySql())
                return command.ExecuteScalar();
        }

        public void Dispose() { }
    }

    public class OleDbDataAdapter : IDisposable
    {
        public OleDbDataAdapter() { }

        public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
        {
            SelectCommand = new OleDbCommand { CommandText = selectCommandText, Connection = selectConnection };
        }

        public OleDbCommand SelectCommand { get; set; }

        public int Fill(DataSet dataSet) { return Fill(dataSet, "Table"); }

        public int Fill(DataSet dataSet, string srcTable)
        {
            using (MySqlCommand command = SelectCommand.ToMySql())
            using (MySqlDataAdapter adapter = new MySqlDataAdapter(command))
                return adapter.Fill(dataSet, srcTable);
        }

        public void Dispose() { }
    }
}

// Stand-in for SQL Server's client library (System.Data.SqlClient). SQL Server can't be had here, so each class
// below hands its calls on to MariaDB through MySqlConnector. It declares only the members that DataAccessLayer and
// DBLayer call. Compiled into the application, these types take the place of System.Data's (warning CS0436).
using System.Threading.Tasks;
using MySqlConnector;

namespace System.Data.SqlClient
{
    public class SqlConnection : IDisposable
    {
        internal readonly MySqlConnection Connection;

        public SqlConnection(string connectionString)
        {
            Connection = new MySqlConnection(connectionString);
        }

        // MariaDB reads SQL Server's [bracketed] names in the inline queries once the session is in MSSQL mode.
        public void Open()
        {
            Connection.Open();
            // Unlike SqlConnection.Open, which only opens the connection, this runs a statement on
            // the server before it returns.
            new MySqlCommand("SET sql_mode = 'MSSQL'", Connection).ExecuteNonQuery();
        }

        public async Task OpenAsync()
        {
            await Connection.OpenAsync();
            await new MySqlCommand("SET sql_mode = 'MSSQL'", Connection).ExecuteNonQueryAsync();
        }

        public void Close() => Connection.Close();

        public void Dispose() => Connection.Dispose();
    }

    public class SqlCommand : IDisposable
    {
        internal readonly MySqlCommand Command;

        public SqlCommand(string commandText, SqlConnection connection)
        {
            Command = new MySqlCommand(commandText, connection.Connection);
            Parameters = new SqlParameterCollection(Command.Parameters);
        }

        public CommandType CommandType
        {
            get => Command.CommandType;
            set => Command.CommandType = value;
        }

        public SqlParameterCollection Parameters { get; }

        public int ExecuteNonQuery() => Command.ExecuteNonQuery();

        public Task<int> ExecuteNonQueryAsync() => Command.ExecuteNonQueryAsync();

        public object ExecuteScalar() => Command.ExecuteScalar();

        public SqlDataReader ExecuteReader() => new SqlDataReader(Command.ExecuteReader());

        public async Task<SqlDataReader> ExecuteReaderAsync() => new SqlDataReader(await Command.ExecuteReaderAsync());

        public void Dispose() => Command.Dispose();
    }

    public class SqlParameter
    {
        public SqlParameter(string parameterName, object value)
        {
            ParameterName = parameterName;
            Value = value;
        }

        // MariaDB takes the type from the value, so the SQL Server type is not passed on.
        public SqlParameter(string parameterName, SqlDbType dbType)
        {
            ParameterName = parameterName;
        }

        public string ParameterName { get; }

        public object Value { get; set; }
    }

    public class SqlParameterCollection
    {
        private readonly MySqlParameterCollection parameters;

        internal SqlParameterCollection(MySqlParameterCollection parameters)
        {
            this.parameters = parameters;
        }

        public SqlParameter Add(SqlParameter parameter)
        {
            // Only the name and the value at this moment are copied into the MariaDB collection,
            // so setting the returned parameter's Value afterwards changes nothing in the command.
            // SqlClient, by contrast, keeps the added SqlParameter object and sends its value when
            // the command runs.
            parameters.AddWithValue(parameter.ParameterName, parameter.Value);
            return parameter;
        }

        public SqlParameter AddWithValue(string parameterName, object value) => Add(new SqlParameter(parameterName, value));

        public void AddRange(SqlParameter[] values)
        {
            foreach (SqlParameter parameter in values)
                Add(parameter);
        }
    }

    public class SqlDataReader : IDisposable
    {
        private readonly MySqlDataReader reader;

        internal SqlDataReader(MySqlDataReader reader)
        {
            this.reader = reader;
        }

        public object this[string name] => reader[name];

        public bool Read() => reader.Read();

        public Task<bool> ReadAsync() => reader.ReadAsync();

        public int GetOrdinal(string name) => reader.GetOrdinal(name);

        public bool IsDBNull(int ordinal) => reader.IsDBNull(ordinal);

        public int GetInt32(int ordinal) => reader.GetInt32(ordinal);

        public string GetString(int ordinal) => reader.GetString(ordinal);

        public DateTime GetDateTime(int ordinal) => reader.GetDateTime(ordinal);

        public bool GetBoolean(int ordinal) => reader.GetBoolean(ordinal);

        public void Dispose() => reader.Dispose();
    }

    public class SqlDataAdapter : IDisposable
    {
        private readonly MySqlDataAdapter adapter;

        public SqlDataAdapter(SqlCommand selectCommand)
        {
            adapter = new MySqlDataAdapter(selectCommand.Command);
        }

        public int Fill(DataTable dataTable) => adapter.Fill(dataTable);

        public void Dispose() => adapter.Dispose();
    }
}

// Stand-in for SQL Server: the System.Data.SqlClient types that SqlHelper calls, handing
// their work to PostgreSQL through Npgsql. A stored procedure is a PostgreSQL function.
using System.Threading.Tasks;
using Npgsql;

namespace System.Data.SqlClient
{
    public class SqlConnection
    {
        internal readonly NpgsqlConnection Connection;

        public SqlConnection(string connectionString)
        {
            Connection = new NpgsqlConnection(connectionString);
        }
        public void Open() => Connection.Open();
        public void Close() => Connection.Close();
    }

    public class SqlParameter : NpgsqlParameter
    {
        public SqlParameter(string parameterName, object value) : base(parameterName, value) { }
    }

    public class SqlCommand : NpgsqlCommand
    {
        static SqlCommand()
        {
            AppContext.SetSwitch("Npgsql.EnableStoredProcedureCompatMode", true);
        }
        public SqlCommand(string cmdText, SqlConnection connection) : base(cmdText, connection.Connection) { }
        public new SqlDataReader ExecuteReader() => new SqlDataReader(base.ExecuteReader());
        /// <summary>
        /// Runs the command to completion and returns an already finished task, unlike SqlClient,
        /// whose BeginExecuteNonQuery returns while the command is still running.
        /// </summary>
        public IAsyncResult BeginExecuteNonQuery() => Task.FromResult(ExecuteNonQuery());
        public int EndExecuteNonQuery(IAsyncResult asyncResult) => ((Task<int>)asyncResult).Result;
    }

    public class SqlDataReader
    {
        private readonly NpgsqlDataReader _reader;

        internal SqlDataReader(NpgsqlDataReader reader)
        {
            _reader = reader;
        }
        public int FieldCount => _reader.FieldCount;
        public int RecordsAffected => _reader.RecordsAffected;
        public DataTable GetSchemaTable() => _reader.GetSchemaTable();
        public bool Read() => _reader.Read();
        public bool NextResult() => _reader.NextResult();
        public object GetValue(int i) => _reader.GetValue(i);
        public void Close() => _reader.Close();
    }
}

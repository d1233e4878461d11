/*
 * Runs one SQL command on a connection that each constructor opens, so a caller builds an
 * instance, calls an Execute method and then calls Close. The second constructor copies each
 * parameter's name and value into the command. ExecuteDataset turns each result set into a
 * DataTable, and uses a one-row RowsAffected table for a result that has no columns. Close waits
 * for a pending asynchronous non-query before it closes the connection.
 */
using System;
using System.Data.SqlClient;
using System.Data;

namespace HelperLib
{
    public class SqlHelper
    {
        private SqlConnection _mySqlConn = null;
        private SqlCommand _mySqlCommand = null;
        private string _sql = "";
        private string _spName = "";
        private IAsyncResult _asyncResult = null;

        public SqlHelper(string connString, CommandType commType, string sql)
        {
            _sql = sql;
            _mySqlConn = new SqlConnection(connString);
            _mySqlConn.Open();
            _mySqlCommand = new SqlCommand(sql, _mySqlConn);
            _mySqlCommand.CommandType = commType;
            // A timeout of zero lets the command run with no time limit.
            _mySqlCommand.CommandTimeout = 0;
        }
        public SqlHelper(string connString, CommandType commType, string spName, params Object[] parameterValues)
        {
            _spName = spName;
            _mySqlConn = new SqlConnection(connString);
            _mySqlCommand = new SqlCommand(spName, _mySqlConn);
            _mySqlCommand.CommandType = commType;
            _mySqlCommand.CommandTimeout = 0;

            for (int i = 0; i < parameterValues.Length; i++)
            {
                // Each argument must be a SqlParameter, or this cast throws InvalidCastException.
                // Only the name and value are copied, so the direction, type and size set on the
                // argument are not kept.
                SqlParameter sp = (SqlParameter)parameterValues[i];
                _mySqlCommand.Parameters.AddWithValue(sp.ParameterName, sp.Value);
                
            }          
            _mySqlConn.Open();
        }
        public Object ExecuteScalar()
        {
            return _mySqlCommand.ExecuteScalar();        
        }
        public SqlDataReader ExecuteReader()
        {

          return _mySqlCommand.ExecuteReader();
          
        }
        public DataSet ExecuteDataset()
        {
            SqlDataReader dr = _mySqlCommand.ExecuteReader();
            DataSet ds = new DataSet();
            do
            {
                DataTable schemaTable = dr.GetSchemaTable();
                DataTable dt = new DataTable();
                // GetSchemaTable gives null when the current result has no columns, as for an
                // UPDATE, so the else branch stores its affected-row count.
                if (schemaTable != null)
                {        
                    for (int i = 0; i < schemaTable.Rows.Count; i++)
                    {
                        DataRow dataRow = schemaTable.Rows[i];
                        string columnName = (string)dataRow["ColumnName"];
                        // A repeated column name gets the schema row index added until it is
                        // unique. For example, a second Id at index 3 becomes Id3, or Id33 if Id3
                        // is taken.
                        while (dt.Columns.Contains(columnName))
                        {
                            columnName += i;
                        }
                        DataColumn column = new DataColumn(columnName, (Type)dataRow["DataType"]);
                        dt.Columns.Add(column);
                    }
                    
                    ds.Tables.Add(dt);
                    while (dr.Read())
                    {
                        DataRow dataRow = dt.NewRow();
                        for (int i = 0; i < dr.FieldCount; i++)
                        {
                            // Values are copied by position, which works because the columns were
                            // added in schema order.
                            dataRow[i] = dr.GetValue(i);                       
                        }
                        dt.Rows.Add(dataRow);
                        
                    }
                }
                else
                {
                  
                    DataColumn column = new DataColumn("RowsAffected");
                    dt.Columns.Add(column);
                    ds.Tables.Add(dt);
                    DataRow dataRow = dt.NewRow();
                    dataRow[0] = dr.RecordsAffected;
                    dt.Rows.Add(dataRow);
                }
            } while (dr.NextResult());
            dr.Close();
            return ds;
        }
        public void ExecuteNonQuery()
        {
            _mySqlCommand.ExecuteNonQuery();
        }
        public void ExecuteNonQueryAsync()
        {
             // The IAsyncResult is kept so that Close waits for the command and raises its errors.
             _asyncResult = _mySqlCommand.BeginExecuteNonQuery();
        }
        public void Close()
        {
            try
            {
                if (_asyncResult != null)
                {
                    _mySqlCommand.EndExecuteNonQuery(_asyncResult);
                }
            }
            finally
            {
                // The finally block closes the connection even when EndExecuteNonQuery throws the
                // pending command's error.
                _mySqlConn.Close();
            }
        }
    }
}

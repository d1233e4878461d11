/*
 * Integration tests of SqlHelper against a live database that accepts PostgreSQL syntax, reached
 * through the fixed connection string. Each test first drops and recreates its own table through
 * Run, so tests share no rows and can be rerun. Run builds a helper, takes its scalar result and
 * closes it, and setup statements ignore that result. The tests fix what each Execute method
 * returns and that stored procedures take only SqlParameter values.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using HelperLib;
using Xunit;

namespace Tests
{
    public class SqlHelperTests
    {
        const string Conn = "Server=localhost;Port=55432;Database=postgres;User Id=postgres";

        static object Run(CommandType type, string sql, params object[] parameters)
        {
            var helper = new SqlHelper(Conn, type, sql, parameters);
            object value = helper.ExecuteScalar();
            helper.Close();
            return value;
        }

        [Fact]
        public void TextCommandInsertsWithParametersAndScalarReadsItBack()
        {
            Run(CommandType.Text, "DROP TABLE IF EXISTS scalar_jobs; CREATE TABLE scalar_jobs (id int, title text)");
            var helper = new SqlHelper(Conn, CommandType.Text, "INSERT INTO scalar_jobs VALUES (@id, @title)", new SqlParameter("@id", 7), new SqlParameter("@title", "Developer"));
            helper.ExecuteNonQuery();
            helper.Close();
            // The bound 7 and Developer come back joined by the database, so both named parameters
            // reached the insert.
            Assert.Equal("Developer7", Run(CommandType.Text, "SELECT title || id FROM scalar_jobs"));
        }

        [Fact]
        public void DatasetHoldsATableForEachResultAndRowsAffectedForACommand()
        {
            Run(CommandType.Text, "DROP TABLE IF EXISTS dataset_jobs; CREATE TABLE dataset_jobs (title text); INSERT INTO dataset_jobs VALUES ('Designer'), ('Tester')");
            var helper = new SqlHelper(Conn, CommandType.Text, "SELECT title FROM dataset_jobs ORDER BY title; SELECT count(*) AS total FROM dataset_jobs; SELECT a.title, b.title FROM dataset_jobs a JOIN dataset_jobs b ON a.title < b.title");
            var tables = helper.ExecuteDataset().Tables;
            helper.Close();
            Assert.Equal(3, tables.Count);
            // Sorted titles are Designer then Tester, so row 1 is Tester.
            Assert.Equal("Tester", tables[0].Rows[1]["title"]);
            // count(*) yields a 64-bit integer in PostgreSQL, hence 2L.
            Assert.Equal(2L, tables[1].Rows[0]["total"]);
            // The join keeps only pairs whose first title sorts lower, which leaves the single row
            // Designer, Tester.
            Assert.Equal("Tester", tables[2].Rows[0][1]);

            helper = new SqlHelper(Conn, CommandType.Text, "DELETE FROM dataset_jobs");
            tables = helper.ExecuteDataset().Tables;
            helper.Close();
            Assert.Single(tables);
            // A command with no result rows gives one table whose RowsAffected column holds the
            // count as text, here 2 for the two deleted rows.
            Assert.Equal("2", tables[0].Rows[0]["RowsAffected"]);
        }

        [Fact]
        public void ReaderReadsRowsInOrder()
        {
            Run(CommandType.Text, "DROP TABLE IF EXISTS reader_jobs; CREATE TABLE reader_jobs (title text); INSERT INTO reader_jobs VALUES ('First'), ('Second')");
            var helper = new SqlHelper(Conn, CommandType.Text, "SELECT title FROM reader_jobs ORDER BY title");
            var reader = helper.ExecuteReader();
            var titles = new List<object>();
            while (reader.Read())
            {
                titles.Add(reader.GetValue(0));
            }
            helper.Close();
            Assert.Equal(new object[] { "First", "Second" }, titles);
        }

        [Fact]
        public void StoredProcedureTakesSqlParametersOnly()
        {
            Run(CommandType.Text, "CREATE OR REPLACE FUNCTION proc_double(n int) RETURNS int AS 'SELECT n * 2' LANGUAGE sql");
            Assert.Equal(42, Run(CommandType.StoredProcedure, "proc_double", new SqlParameter("@n", 21)));
            // A plain value instead of a SqlParameter makes the constructor itself throw when the
            // command is a stored procedure.
            Assert.Throws<InvalidCastException>(() => new SqlHelper(Conn, CommandType.StoredProcedure, "proc_double", 21));
        }

        [Fact]
        public void NonQueryAsyncHasRunWhenClosed()
        {
            Run(CommandType.Text, "DROP TABLE IF EXISTS async_jobs; CREATE TABLE async_jobs (title text)");
            var helper = new SqlHelper(Conn, CommandType.Text, "INSERT INTO async_jobs VALUES (@title)", new SqlParameter("@title", "Driver"));
            helper.ExecuteNonQueryAsync();
            // The row is read only after Close, so the test expects the asynchronous insert to
            // have finished by then.
            helper.Close();
            Assert.Equal("Driver", Run(CommandType.Text, "SELECT title FROM async_jobs"));
        }
    }
}

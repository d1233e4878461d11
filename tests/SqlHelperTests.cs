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

        static void Run(string sql, params object[] parameters)
        {
            var helper = new SqlHelper(Conn, CommandType.Text, sql, parameters);
            helper.ExecuteNonQuery();
            helper.Close();
        }

        static object Scalar(CommandType type, string sql, params object[] parameters)
        {
            var helper = new SqlHelper(Conn, type, sql, parameters);
            object value = helper.ExecuteScalar();
            helper.Close();
            return value;
        }

        [Fact]
        public void TextCommandInsertsWithParametersAndScalarReadsItBack()
        {
            Run("DROP TABLE IF EXISTS scalar_jobs; CREATE TABLE scalar_jobs (id int, title text)");
            Run("INSERT INTO scalar_jobs VALUES (@id, @title)", new SqlParameter("@id", 7), new SqlParameter("@title", "Developer"));
            Assert.Equal("Developer", Scalar(CommandType.Text, "SELECT title FROM scalar_jobs WHERE id = @id", new SqlParameter("@id", 7)));
        }

        [Fact]
        public void DatasetHoldsATableForEachResultAndRowsAffectedForACommand()
        {
            Run("DROP TABLE IF EXISTS dataset_jobs; CREATE TABLE dataset_jobs (id int, title text); INSERT INTO dataset_jobs VALUES (1, 'Tester'), (2, 'Designer')");
            var helper = new SqlHelper(Conn, CommandType.Text, "SELECT id, title FROM dataset_jobs ORDER BY id; SELECT count(*) AS total FROM dataset_jobs");
            var tables = helper.ExecuteDataset().Tables;
            helper.Close();
            Assert.Equal(2, tables.Count);
            Assert.Equal("title", tables[0].Columns[1].ColumnName);
            Assert.Equal("Designer", tables[0].Rows[1]["title"]);
            Assert.Equal(2L, tables[1].Rows[0]["total"]);

            helper = new SqlHelper(Conn, CommandType.Text, "UPDATE dataset_jobs SET title = 'Lead'");
            tables = helper.ExecuteDataset().Tables;
            helper.Close();
            Assert.Single(tables);
            Assert.Equal("RowsAffected", tables[0].Columns[0].ColumnName);
            Assert.Equal("2", tables[0].Rows[0][0]);
        }

        [Fact]
        public void ReaderReadsRowsInOrder()
        {
            Run("DROP TABLE IF EXISTS reader_jobs; CREATE TABLE reader_jobs (title text); INSERT INTO reader_jobs VALUES ('First'), ('Second')");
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
            Run("DROP TABLE IF EXISTS proc_jobs; CREATE TABLE proc_jobs (title text, category text); INSERT INTO proc_jobs VALUES ('Nurse', 'Health'), ('Coder', 'IT')");
            Run("CREATE OR REPLACE FUNCTION proc_titles(category_name text) RETURNS SETOF text AS 'SELECT title FROM proc_jobs WHERE category = category_name' LANGUAGE sql");
            Assert.Equal("Coder", Scalar(CommandType.StoredProcedure, "proc_titles", new SqlParameter("@category_name", "IT")));
            Assert.Throws<InvalidCastException>(() => new SqlHelper(Conn, CommandType.StoredProcedure, "proc_titles", "IT"));
        }

        [Fact]
        public void NonQueryAsyncHasRunWhenClosed()
        {
            Run("DROP TABLE IF EXISTS async_jobs; CREATE TABLE async_jobs (title text)");
            var helper = new SqlHelper(Conn, CommandType.Text, "INSERT INTO async_jobs VALUES (@title)", new SqlParameter("@title", "Driver"));
            helper.ExecuteNonQueryAsync();
            helper.Close();
            Assert.Equal(1L, Scalar(CommandType.Text, "SELECT count(*) FROM async_jobs"));
        }
    }
}

/*
 * Exercises the Jobs models and SqlHelper end to end. It validates two categories by their data
 * annotations and builds jobs and applicants in memory. It then stores the jobs through SqlHelper
 * and reads them back as a scalar, a data set, a reader and a stored-procedure call. Each
 * SqlHelper runs one command and is closed before the next is made. args[0] must hold the
 * connection string.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using HelperLib;
using Jobs.Models;
using WebApp.Models;

namespace Example
{
    class Program
    {
        static void Main(string[] args)
        {
            var category = new Category { CategoryName = "IT", CategoryDescription = "Software" };
            // The second category has no name, so it fails validation and its first error message
            // is printed instead.
            foreach (var candidate in new[] { category, new Category { CategoryDescription = "Unnamed" } })
            {
                var errors = new List<ValidationResult>();
                // Passing true checks every validation attribute, not only the required ones.
                bool valid = Validator.TryValidateObject(candidate, new ValidationContext(candidate), errors, true);
                Console.WriteLine(valid ? "Category IT is valid" : errors[0].ErrorMessage);
            }
            var owner = new ApplicationUser { UserName = "employer" };
            var jobs = new[] { "Developer", "Tester" }.Select(title => new Job { JobTitle = title, Category = category, UseID = owner.Id, User = owner }).ToArray();
            var applicants = new[] { new ApplicationUser { UserName = "ana" }, new ApplicationUser { UserName = "ion" } };
            // Items is a deferred Select, so fresh ApplyForJob objects are built each time it is
            // enumerated, here once on the next line.
            var view = new JobsViewModel { JobTitle = jobs[0].JobTitle, Items = applicants.Select(user => new ApplyForJob { Job = jobs[0], UseID = user.Id, User = user }) };
            Console.WriteLine(view.JobTitle + ", applicants: " + string.Join(", ", view.Items.Select(item => item.User.UserName)));
            Console.WriteLine("Role: " + new RoleViewModel { Name = "Employer" }.Name);

            // Recreating the table empties it on every run, so the count below is always 2, and
            // example_titles is the function the stored-procedure call at the end runs.
            var sql = new SqlHelper(args[0], CommandType.Text, "DROP TABLE IF EXISTS example_jobs; CREATE TABLE example_jobs (title text, category text); "
                + "CREATE OR REPLACE FUNCTION example_titles(name text) RETURNS SETOF text AS 'SELECT title FROM example_jobs WHERE category = name' LANGUAGE sql");
            sql.ExecuteNonQuery();
            sql.Close();
            foreach (var job in jobs)
            {
                sql = new SqlHelper(args[0], CommandType.Text, "INSERT INTO example_jobs VALUES (@title, @category)", new SqlParameter("@title", job.JobTitle), new SqlParameter("@category", job.Category.CategoryName));
                sql.ExecuteNonQuery();
                sql.Close();
            }
            sql = new SqlHelper(args[0], CommandType.Text, "SELECT count(*) FROM example_jobs");
            Console.WriteLine("Jobs stored: " + sql.ExecuteScalar());
            sql.Close();
            sql = new SqlHelper(args[0], CommandType.Text, "SELECT title FROM example_jobs");
            Console.WriteLine("Data set: " + string.Join(", ", sql.ExecuteDataset().Tables[0].AsEnumerable().Select(row => row[0])));
            sql.Close();
            sql = new SqlHelper(args[0], CommandType.Text, "SELECT title FROM example_jobs");
            SqlDataReader reader = sql.ExecuteReader();
            while (reader.Read())
            {
                Console.WriteLine("Reader: " + reader.GetValue(0));
            }
            sql.Close();
            // With category IT both stored jobs match the function's filter, so the result holds
            // Developer and Tester.
            sql = new SqlHelper(args[0], CommandType.StoredProcedure, "example_titles", new SqlParameter("@name", category.CategoryName));
            Console.WriteLine("Stored procedure: " + string.Join(", ", sql.ExecuteDataset().Tables[0].AsEnumerable().Select(row => row[0])));
            sql.Close();
        }
    }
}

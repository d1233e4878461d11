/*
 * Tests the Jobs models: Validate runs every data-annotation rule on a model and returns the
 * failures, and Shown returns the display name TypeDescriptor reports for a property, so each test
 * checks rules and display names together.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Jobs.Models;
using Xunit;

namespace Tests
{
    public class ModelTests
    {
        static List<ValidationResult> Validate(object model)
        {
            var results = new List<ValidationResult>();
            Validator.TryValidateObject(model, new ValidationContext(model), results, true);
            return results;
        }

        static string Shown<T>(string property)
        {
            return TypeDescriptor.GetProperties(typeof(T))[property].DisplayName;
        }

        [Fact]
        public void CategoryNeedsANameAndShowsItsFieldsAsJobType()
        {
            // Assert.Single also shows that a missing name is the only failure when a description
            // is present.
            var error = Assert.Single(Validate(new Category { CategoryDescription = "Work from home" }));
            Assert.Equal(new[] { "CategoryName" }, error.MemberNames);
            Assert.Empty(Validate(new Category { CategoryName = "IT", CategoryDescription = "Software" }));
            Assert.Equal("Job type", Shown<Category>("CategoryName"));
            Assert.Equal("Type description", Shown<Category>("CategoryDescription"));
        }

        [Fact]
        public void JobPassesWithEmptyFieldsAndShowsItsTitleAsJobName()
        {
            // A Job with every property left at its default has no failures, so none of its
            // properties is required.
            Assert.Empty(Validate(new Job()));
            Assert.Equal("Job name", Shown<Job>("JobTitle"));
        }
    }
}

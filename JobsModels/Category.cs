using System;
using System.Collections.Generic;
using System.Web;

namespace Jobs.Models
{
    /// <summary>
    /// Modelul pentru tabela "Categories" din baza de date
    /// </summary>
    public class Category
    {
        /// <summary>
        /// Entity Framework treats a property named Id as the primary key of the Categories table.
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// Required makes MVC model validation reject a category without a name and makes the
        /// column non-nullable.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Required]
        [System.ComponentModel.DisplayName("Job type")]
        public string CategoryName { get; set; }
        [System.ComponentModel.DataAnnotations.Required]
        [System.ComponentModel.DisplayName("Type description")]
        public string CategoryDescription { get; set; }

        /// <summary>
        /// Referință către colecția de joburi avute în această categorie
        /// </summary>
        public virtual ICollection<Job> jobs { get; set; }

    }
}

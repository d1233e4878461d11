using System;
using System.Web;
using WebApp.Models;

namespace Jobs.Models
{
    /// <summary>
    /// Modelul pentru tabela "Jobs" din baza de date
    /// </summary>
    public class Job
    {
        public int Id { get; set; }

        /// <summary>
        /// Unlike Category, no field here is marked Required, so empty titles and contents pass
        /// model validation.
        /// </summary>
        [System.ComponentModel.DisplayName("Job name")]
        public string JobTitle { get; set; }

        [System.ComponentModel.DisplayName("Job description")]
        public string JobContent { get; set; }

        [System.ComponentModel.DisplayName("Job image")]
        public string JobImage { get; set; }


        /// <summary>
        /// Foreign key to Category.Id, matched by the name CategoryId.
        /// </summary>
        [System.ComponentModel.DisplayName("Type job")]
        public int CategoryId { get; set; }
        /// <summary>
        /// Referință către "owner-ul" jobului
        /// </summary>

        public string UseID { get; set; }

        /// <summary>
        /// Referință către categoria din care face parte jobul
        /// </summary>
        public virtual Category Category { get; set; }
        /// <summary>
        /// Virtual lets Entity Framework load the owner lazily, like Category above.
        /// </summary>
        public virtual ApplicationUser User { get; set; }

    }
}

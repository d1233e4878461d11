using WebApp.Models;

namespace Jobs.Models
{
    /// <summary>
    /// One person's application for one job
    /// </summary>
    public class ApplyForJob
    {
        public int Id { get; set; }

        public int JobId { get; set; }

        public string UseID { get; set; }

        public virtual Job Job { get; set; }

        public virtual ApplicationUser User { get; set; }
    }
}

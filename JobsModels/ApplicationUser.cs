using Microsoft.AspNet.Identity.EntityFramework;

namespace WebApp.Models
{
    /// <summary>
    /// The ASP.NET Identity user who owns jobs and applies for them
    /// </summary>
    public class ApplicationUser : IdentityUser
    {
    }
}

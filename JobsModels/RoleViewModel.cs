/*
 * Carries a role's string identifier and its name as plain settable properties.
 */
using System.Web;

namespace Jobs.Models
{
    public class RoleViewModel
    {
        public string Id { get; set; }
        public string Name { get; set; }

    }
}

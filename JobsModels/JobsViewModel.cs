/*
 * Pairs one job title with a sequence of ApplyForJob entries for display.
 */
using System;
using System.Collections.Generic;
using System.Web;

namespace Jobs.Models
{
    public class JobsViewModel
    {
        public String JobTitle { get; set; }
        public IEnumerable<ApplyForJob> Items { get; set; }
    }
}

/*
 * Names a category; each category owns a collection of ServiceGroup rows, which point back through
 * ServiceCategoryId.
 */
using Sydabex.Core.Entity;
using System.Collections.Generic;

namespace Sydabex.Entities.Levels
{
    public class ServiceCategory : BaseEntity
    {
        public string CategoryName { get; set; }

        public virtual ICollection<ServiceGroup> ServiceGroups { get; set; }
    }
}

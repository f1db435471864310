using Sydabex.Core.Entity;
using Sydabex.Entities.Companies;
using System.Collections.Generic;

namespace Sydabex.Entities.Standards
{
    /// <summary>
    /// Standard groups that allow the user to maintain lists of certain standards.
    /// For example "7.4G Complete-MASTER", "GAGE Block", and "GENERIC Unclassified".
    /// </summary>
    public class StandardGroup : BaseEntity
    {
        /// <summary>
        /// Groups are scoped per company, so the same GroupName can exist under different
        /// companies.
        /// </summary>
        public int CompanyId { get; set; }

        public string GroupName { get; set; }

        // Navigation properties
        public virtual Company Company { get; set; }

        /// <summary>
        /// Standards in this group; each one points back through StandardGroupId.
        /// </summary>
        public virtual ICollection<Standard> Standards { get; set; }
    }

}

using Sydabex.Core.Entity;
using Sydabex.Mobile.Reporting.Domain.Models.Assets;
using System.Collections.Generic;

namespace Sydabex.Mobile.Reporting.Domain.Models.Companies
{
    /// <summary>
    /// A named department that assets may belong to.
    /// </summary>
    public class Department : BaseEntity
    {
        public string Name { get; set; }

        public virtual ICollection<Asset> Assets { get; set; }
    }
}

using Sydabex.Core.Entity;

namespace Sydabex.Entities.Products
{
    /// <summary>
    /// Represents a tool manufacturer in the system.
    /// </summary>
    public sealed class Manufacturer : BaseEntity
    {
        /// <summary>
        /// A null CompanyId leaves the manufacturer with no company scope.
        /// </summary>
        public string Name { get; set; }

        public int? CompanyId { get; set; }
    }
}

namespace Sydabex.Mobile.Synchronization.Domain.Models.Standards
{
    using Sydabex.Core.Entity;

    /// <summary>
    /// Standard Group
    /// </summary>
    public class StandardGroup : BaseEntity 
    {
        /// <summary>
        /// Gets or sets the Company Id for this Standard Group
        /// </summary>
        public int CompanyId { get; set; }

        /// <summary>
        /// Gets or sets the Group Name
        /// </summary>
        public string GroupName { get; set; }
    }
}

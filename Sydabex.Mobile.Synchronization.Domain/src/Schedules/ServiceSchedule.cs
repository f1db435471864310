namespace Sydabex.Mobile.Synchronization.Domain.Models.Schedules
{
    using Sydabex.Core.Entity;

    /// <summary>
    /// ServiceSchedule
    /// </summary>
    public class ServiceSchedule : BaseEntity
    {
        /// <summary>
        /// Gets or sets the Company Id
        /// </summary>
        public int CompanyId { get; set; }

        /// <summary>
        /// Gets or sets the Client Vendor Id
        /// </summary>
        public int? ClientVendorId { get; set; }
        
        /// <summary>
        /// Gets or sets the ScheduleName
        /// </summary>
        public string ScheduleName { get; set; }

        /// <summary>
        /// Gets or sets the IsDeleted
        /// </summary>
        public bool IsDeleted { get; set; }

        /// <summary>
        /// Gets or sets the Service Agreement Item the Schedule is linked to
        /// </summary>
        public int? ServiceAgreementItemId { get; set; }

        /// <summary>
        /// Gets or sets the IsInserted
        /// </summary>
        public bool IsInserted { get; set; }
    }
}

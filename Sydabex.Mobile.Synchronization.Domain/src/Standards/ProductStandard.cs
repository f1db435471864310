namespace Sydabex.Mobile.Synchronization.Domain.Models.Standards
{
    using Sydabex.Core.Entity;

    /// <summary>
    /// Product Standard
    /// </summary>
    public class ProductStandard : BaseEntity
    {
        /// <summary>
        /// Gets or sets StandardId
        /// </summary>
        public int StandardId { get; set; }

        /// <summary>
        /// Gets or sets ProductId
        /// </summary>
        public int ProductId { get; set; }
    }
}

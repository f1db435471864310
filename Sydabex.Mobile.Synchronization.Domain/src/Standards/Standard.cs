namespace Sydabex.Mobile.Synchronization.Domain.Models.Standards
{
    using Sydabex.Core.Entity;

    /// <summary>
    /// Standard
    /// </summary>
    public class Standard : BaseEntity 
    {
        /// <summary>
        /// Gets or sets Standard Title
        /// </summary>
        public string StandardTitle { get; set; }
        
        /// <summary>
        /// Gets or sets Standard Group Id
        /// </summary>
        public int StandardGroupId { get; set; }

        /// <summary>
        /// Gets or sets the Standard Subtitle
        /// </summary>
        public string StandardSubtitle { get; set; }

        /// <summary>
        /// Gets or sets the Asset Related
        /// </summary>
        public bool AssetRelated { get; set; }

        /// <summary>
        /// Gets or sets the Apply Force
        /// </summary>
        public bool ApplyForce { get; set; }

        /// <summary>
        /// Gets or sets Apply Fit
        /// </summary>
        public bool ApplyFit { get; set; }

        /// <summary>
        /// Gets or sets DataVersion
        /// </summary>
        public byte[] DataVersion { get; set; }
    }
}

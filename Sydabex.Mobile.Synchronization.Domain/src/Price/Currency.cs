namespace Sydabex.Mobile.Synchronization.Domain.Models.Price
{
    using Sydabex.Core.Entity;

    /// <summary>
    /// Currency
    /// </summary>
    public class Currency : BaseEntity 
    {
        /// <summary>
        /// Gets or sets the Symbol used for User Interface such as "$" 
        /// </summary>
        public string IsoSymbol { get; set; }

        /// <summary>
        /// Gets or sets the Name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the Culture Name of this CCY
        /// </summary>
        public string Culture { get; set; }
    }
}

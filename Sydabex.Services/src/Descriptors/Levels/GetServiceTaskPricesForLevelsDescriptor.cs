namespace Sydabex.Services.Descriptors.Levels
{
    /// <summary>
    /// Descriptor for getting the price for levels.
    /// It same as options but without service level id param.
    /// </summary>
    public class GetServiceTaskPricesForLevelsDescriptor
    {
        /// <summary>
        /// Unlike the options descriptor, this one has no ServiceLevelId and takes a ServiceGroupId
        /// instead.
        /// </summary>
        public int ServiceGroupId { get; set; }

        public int ProviderCompanyId { get; set; }

        public int ClientCompanyId { get; set; }

        public int CategoryId { get; set; }

        public int ServiceOrderItemId { get; set; }

        public int CurrencyId { get; set; }

        /// <summary>
        /// Optional; null leaves the pricing choice to the price service.
        /// </summary>
        public int? ServicePricingId { get; set; }
    }
}

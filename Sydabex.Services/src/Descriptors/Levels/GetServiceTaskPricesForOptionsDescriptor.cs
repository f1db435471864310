/*
 * Unlike the levels descriptor, this one carries a service level id and no service group id.
 * ServicePricingId is the only optional value, and every other id defaults to zero when unset.
 */
namespace Sydabex.Services.Descriptors.Levels
{
    /// <summary>
    /// Descriptor for getting the price for options.
    /// </summary>
    public sealed class GetServiceTaskPricesForOptionsDescriptor
    {
        public int ServiceOrderItemId { get; set; }

        public int ServiceLevelId { get; set; }

        public int ProviderCompanyId { get; set; }

        public int ClientCompanyId { get; set; }

        public int CategoryId { get; set; }

        public int CurrencyId { get; set; }

        public int? ServicePricingId { get; set; }
    }
}

/*
 * Query view gathering, for one service order item, the ids of its currency, category, product,
 * client and vendor parties and vendor site, plus optional standard groups, service group, level
 * and pricing.
 */
namespace Sydabex.Data.Views.Levels
{
    using Sydabex.Database.Interfaces;

    public sealed class ServiceLevelInformationView : IQueryView
    {
        public int ServiceOrderItemId { get; set; }

        public int CurrencyId { get; set; }

        public int CategoryId { get; set; }

        /// <summary>
        /// The standard group, service group, service level and pricing ids are nullable, so a null
        /// must be handled before any lookup by them.
        /// </summary>
        public int? AsFoundStandardGroupId { get; set; }

        public int? AsLeftStandardGroupId { get; set; }

        public int? ServiceGroupId { get; set; }

        public int? ServiceLevelId { get; set; }

        public int ProductId { get; set; }

        public int ClientVendorId { get; set; }

        public int ClientCompanyId { get; set; }

        public int VendorCompanyId { get; set; }

        public int VendorSiteId { get; set; }

        public int? ServicePricingId { get; set; }

        public bool Internal { get; set; }
    }
}

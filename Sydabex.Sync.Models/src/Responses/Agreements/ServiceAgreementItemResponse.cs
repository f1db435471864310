/*
 * Returns one service agreement item: its agreement id, optional group, level, asset, product and
 * pricing ids, sale, list and contract prices, an hourly flag, a unit count, a description and UTC
 * timestamps.
 */
using System;

namespace Sydabex.Sync.Models.Responses.Agreements
{
    public sealed class ServiceAgreementItemResponse : BaseResponse
    {
        public int ServiceAgreementId { get; set; }
        public int? ServiceGroupId { get; set; }
        public int? ServiceLevelId { get; set; }
        public int? AssetId { get; set; }
        public int? ProductId { get; set; }
        /// <summary>
        /// The three prices are separate nullable fields, and none is derived from another here.
        /// </summary>
        public decimal? SalePrice { get; set; }
        public decimal? ListPrice { get; set; }
        public decimal? ContractPrice { get; set; }
        public bool HourlyPrice { get; set; }
        public int? NumberOfUnits { get; set; }
        public int? ServicePricingId { get; set; }
        public DateTime CreatedOnUtc { get; set; }
        public DateTime UpdatedOnUtc { get; set; }
        public string ServiceDescription { get; set; }
    }
}

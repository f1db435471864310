/*
 * Carries one asset's service summary row. It pairs the recorded serial number, tag and user with
 * the changes made during service, and adds charges, schedule, provider and result fields.
 * SelectLabelsReport in AssetSummaryViewExtension reads every property here to build an
 * AssetSummaryReport. When a change value is not blank, it wins over the recorded one.
 */
namespace Sydabex.Mobile.Reporting.Storage.Views
{
    public sealed class AssetSummaryView : Sydabex.Database.Interfaces.IQueryView
    {
        public int ServiceOrderItemId { get; set; }
        public int AssetId { get; set; }
        public int ServiceOrderId { get; set; }
        /// <summary>
        /// A non-blank value here replaces SerialNumber in the label report; a null, empty or
        /// whitespace value falls back to SerialNumber.
        /// </summary>
        public string SerialNumberChange { get; set; }
        public string SerialNumber { get; set; }
        public string PartNumber { get; set; }
        public string DisplayPartNumber { get; set; }
        /// <summary>
        /// Same override rule as SerialNumberChange, applied to AssetTag.
        /// </summary>
        public string AssetTagChange { get; set; }
        public string AssetTag { get; set; }
        /// <summary>
        /// Same override rule, applied to AssetUser.
        /// </summary>
        public string AssetUserChange { get; set; }
        public string AssetUser { get; set; }
        public string AssetDescription { get; set; }
        public string AssetName { get; set; }
        public System.DateTime? ServiceDate { get; set; }
        public System.DateTime? NextServiceDate { get; set; }
        public string ProviderCompany { get; set; }
        public string ProviderPhone { get; set; }
        public int? ServiceOrderNumber { get; set; }
        public string CustomOrderNumber { get; set; }
        public string CertificateNumber { get; set; }
        public string ServiceNotes { get; set; }
        public string ProviderTechnician { get; set; }
        /// <summary>
        /// The label mapping reads this only when ProviderTechnician is null or whitespace.
        /// </summary>
        public string CompletedByName { get; set; }
        /// <summary>
        /// A blank alias reaches the report as an empty string, never null.
        /// </summary>
        public string CompletedByAlias { get; set; }
            public decimal? ServiceCharge { get; set; }
        public System.DateTime? DueDate { get; set; }
        public decimal? PartsCharge { get; set; }
        public decimal? PartsChargeBeforeDiscount { get; set; }
        public decimal? RepairsCharge { get; set; }
        public string ScheduleName { get; set; }
        public string SegmentName { get; set; }
        public string NextSegmentName { get; set; }
        public int OwnerCompanyId { get; set; }
        public string OwnerCompanyName { get; set; }
        public int? OrderItemNumber { get; set; }
        public int ResultStatus { get; set; }
        public string ServiceLevel { get; set; }
        public string ServiceLevelCode { get; set; }
        public string NextServiceLevel { get; set; }
        public string NextServiceLevelCode { get; set; }
        public int? AsFoundResult { get; set; }
        public int? AsLeftResult { get; set; }
        public string EquipmentId { get; set; }
        public string LegacyIdentifier { get; set; }
        public string Class { get; set; }
        public string Condition { get; set; }
        public string Criticality { get; set; }
        public string AssetPool { get; set; }
        public string Room { get; set; }
        public string Station { get; set; }
    }
}

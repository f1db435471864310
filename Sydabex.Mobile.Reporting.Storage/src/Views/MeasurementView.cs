/*
 * Flattens one measurement record into a single wide row. The row holds batch header and
 * statistics, the individual reading, the service order item and order, shipping, asset identity,
 * parameter and tolerance settings, primary and secondary tool details, and product data. Two
 * properties are computed rather than stored: PaymentTerms derives from the two grace periods
 * through OrderInterfaceUtil, and IsByChannel classifies ChannelsType. Nothing here validates the
 * fields against each other, so their consistency rests on whatever fills them.
 */
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Utils;

namespace Sydabex.Mobile.Reporting.Storage.Views
{
    public sealed class MeasurementView : Sydabex.Database.Interfaces.IQueryView
    {
        /// <summary>
        /// Non-nullable batch key; MeasurementId below is nullable, so a row may carry a batch with
        /// no individual measurement.
        /// </summary>
        public int MeasurementBatchId { get; set; }
        public int? StandardId { get; set; }
        public int ServiceOrderItemId { get; set; }
        public string SpecificationTitle { get; set; }
        public string SpecificationSubtitle { get; set; }
        public string SpecificationGroup { get; set; }
        public MeasurementBatchType BatchType { get; set; }
        public MeasurementBatchResult? BatchResult { get; set; }
        public System.DateTime? CommencedOn { get; set; }
        public string CommencedFirstName { get; set; }
        public string CommencedLastName { get; set; }
        public System.DateTime? MeasurementLocalTime { get; set; }
        public int? MeasurementId { get; set; }
        public string Values { get; set; }
        public double? MinimumMeasuredValue { get; set; }
        public double? MaximumMeasuredValue { get; set; }
        /// <summary>
        /// These statistics are double, while nominal, tolerance and resolution values further down
        /// are decimal. C# has no implicit conversion between the two, so comparing them needs an
        /// explicit cast.
        /// </summary>
        public double? Sd { get; set; }
        public double? Range { get; set; }
        public double? Delta { get; set; }
        public double? Cv { get; set; }
        public double? Mu { get; set; }
        public double? Cmc { get; set; }
        public double? LabMu { get; set; }
        public double? Tur { get; set; }
        public double? Tar { get; set; }
        /// <summary>
        /// Nullable, unlike ToleranceType and PrecisionType, so readers must handle a missing
        /// guard-band rule.
        /// </summary>
        public GuardBandLogic? GuardBandLogic { get; set; }
        public string GuardBand { get; set; }
        public string UncertaintyBudget { get; set; }
        public double? CalculatedUncertainty { get; set; }
        public double? Mean { get; set; }
        public double? MeanRaw { get; set; }
        public double? Error { get; set; }
        /// <summary>
        /// Result and BatchResult are separate nullable outcomes of different enum types: one for
        /// this reading, one for the batch.
        /// </summary>
        public MeasurementResult? Result { get; set; }
        public int? Channel { get; set; }
        public string UpdatedBy { get; set; }
        public System.DateTime? UpdatedOn { get; set; }
        public int? MeasurementConditionId { get; set; }
        public string AccuracyClass { get; set; }
        public decimal? AccuracyClassMin { get; set; }
        public decimal? AccuracyClassMax { get; set; }
        public int WorkStatus { get; set; }
        public string ServiceType { get; set; }
        public string ServiceLevel { get; set; }
        public string ServiceComments { get; set; }
        public int? OrderItemNumber { get; set; }
        public decimal? ServiceTotal { get; set; }
        public decimal? RepairsTotal { get; set; }
        public decimal? PartsTotal { get; set; }
        public string CompletedByName { get; set; }
        public System.DateTime? CompletedOn { get; set; }
        public bool IsLimited { get; set; }
        /// <summary>
        /// Non-nullable here but int? in AssetSummaryView, so copying a value from there into here
        /// needs a null check.
        /// </summary>
        public int ServiceOrderNumber { get; set; }
        public string CustomOrderNumber { get; set; }
        public string PoNumber { get; set; }
        public string SecondaryPo { get; set; }
        public ShipmentStatus ShipmentStatus { get; set; }
        public System.DateTime? ShippedOn { get; set; }
        public System.DateTime? DeliveredOn { get; set; }
        public string TrackingNumber { get; set; }
        public string ShippingMethod { get; set; }
        public string SiteAccessNotes { get; set; }
        public int ServiceOrderId { get; set; }
        public int? VendorCompanyId { get; set; }
        public string SegmentName { get; set; }
        public string ScheduleName { get; set; }
        public string NextSegmentName { get; set; }
        public System.DateTime? ServiceDate { get; set; }
        public System.DateTime? NextServiceDate { get; set; }
        /// <summary>
        /// These change fields sit beside AssetTag, AssetUser and SerialNumber further down; unlike
        /// the label mapping for AssetSummaryView, nothing in this type chooses between them.
        /// </summary>
        public string AssetTagChange { get; set; }
        public string AssetUserChange { get; set; }
        public string SerialNumberChange { get; set; }
        public int? ContractGracePeriod { get; set; }
        public int VendorGracePeriod { get; set; }
        /// <summary>
        /// Get-only and computed on each read by OrderInterfaceUtil.CalculatedGracePeriod, so it
        /// cannot be assigned and follows any change to either grace period.
        /// </summary>
        public int PaymentTerms => OrderInterfaceUtil.CalculatedGracePeriod(ContractGracePeriod, VendorGracePeriod);
        public string AssetTag { get; set; }
        public string AssetUser { get; set; }
        public string SerialNumber { get; set; }
        public string Barcode { get; set; }
        public string EquipmentId { get; set; }
        public string LegacyIdentifier { get; set; }
        public string AssetName { get; set; }
        public string AssetDescription { get; set; }
        public string AssetMaker { get; set; }
        public string Location { get; set; }
        public string SiteName { get; set; }
        public string Station { get; set; }
        public string Room { get; set; }
        /// <summary>
        /// MeasurementPointId, ParameterId and DisplayOrder are non-nullable, so they read 0 when a
        /// row leaves them unset.
        /// </summary>
        public int MeasurementPointId { get; set; }
        public int ParameterId { get; set; }
        public string ParameterName { get; set; }
        public int DisplayOrder { get; set; }
        public string UnitOfMeasure { get; set; }
        public string DisplayFormat { get; set; }
        public decimal? Precision { get; set; }
        public decimal? Nominal { get; set; }
        public decimal? ExpectedValue { get; set; }
        /// <summary>
        /// Text form kept beside the decimal ExpectedValue; the two are set independently, so they
        /// can disagree.
        /// </summary>
        public string ExpectedValueRaw { get; set; }
        public decimal? TestValue { get; set; }
        public decimal? BaseValue { get; set; }
        public decimal? ToleranceMin { get; set; }
        public decimal? ToleranceMax { get; set; }
        public decimal? Resolution { get; set; }
        /// <summary>
        /// Non-nullable decimal, unlike Resolution, so an unset row reads 0 rather than null.
        /// </summary>
        public decimal ResolutionCount { get; set; }
        public ToleranceType ToleranceType { get; set; }
        public PrecisionType PrecisionType { get; set; }
        /// <summary>
        /// Nullable outcome paired with the free-text MeasurementNotTakenReason two lines down.
        /// </summary>
        public MeasurementNotTakenResult? MeasurementNotTakenResult { get; set; }
        public bool HideFromCertificate { get; set; }
        public string MeasurementNotTakenReason { get; set; }
        public int Readings { get; set; }
        /// <summary>
        /// Readings reads 0 when unset, while ChannelCount stays null.
        /// </summary>
        public int? ChannelCount { get; set; }
        public MultipleChannelLogic ChannelsType { get; set; }
        /// <summary>
        /// True for exactly the two members This_Reading_Recorded_ and This_Reading_Recorded; any
        /// other ChannelsType value gives false.
        /// </summary>
        public bool IsByChannel => ChannelsType == MultipleChannelLogic.This_Reading_Recorded_ 
                                || ChannelsType == MultipleChannelLogic.This_Reading_Recorded;
        public int MeasurementSetId { get; set; }
        public bool UseExpectedValue { get; set; }
        public ReadingEntryLogic ReadingEntryLogic { get; set; }
        public ReadingEntryMath ReadingEntryMath { get; set; }
        public bool IsAccredited { get; set; }
        public EnvironmentMask EnvironmentMask { get; set; }
        /// <summary>
        /// DecimalPlaces and SignificantFigures are both nullable and independent of Precision and
        /// PrecisionType above; this type does not decide which one applies.
        /// </summary>
        public int? DecimalPlaces { get; set; }
        public int? SignificantFigures { get; set; }
        public string MeasurementSetName { get; set; }
        public string SpecificationName { get; set; }
        /// <summary>
        /// Primary tool details are flattened here, and a parallel Secondary set follows after the
        /// tool ids, so a row carries at most two tools.
        /// </summary>
        public System.DateTime? PrimaryToolLastServiceDate { get; set; }
        public System.DateTime? PrimaryToolNextServiceDate { get; set; }
        public string PrimaryToolCalibratedBy { get; set; }
        public string PrimaryToolToolName { get; set; }
        public string PrimaryToolToolDescription { get; set; }
        public string PrimaryToolToolTypeName { get; set; }
        public string PrimaryToolManufacturer { get; set; }
        public string PrimaryToolManufacturerPartNumber { get; set; }
        public string PrimaryToolSerialNumber { get; set; }
        /// <summary>
        /// Both tool ids are nullable, so a row may have no tool recorded.
        /// </summary>
        public int? MeasurementToolId { get; set; }
        public int? ToolId { get; set; }
        public System.DateTime? SecondaryToolLastServiceDate { get; set; }
        public System.DateTime? SecondaryToolNextServiceDate { get; set; }
        public string SecondaryToolCalibratedBy { get; set; }
        public string SecondaryToolToolName { get; set; }
        public string SecondaryToolToolDescription { get; set; }
        public string SecondaryToolToolTypeName { get; set; }
        public string SecondaryToolManufacturer { get; set; }
        public string SecondaryToolManufacturerPartNumber { get; set; }
        public string SecondaryToolSerialNumber { get; set; }
        public bool RequireAdjustment { get; set; }
        public decimal? AdjustmentThreshold { get; set; }
        public string PartNumber { get; set; }
        public string ProductDescription { get; set; }
        public string ProductName { get; set; }
        public string DisplayName { get; set; }
        public string DisplayPartNumber { get; set; }
        public string VendorTag { get; set; }
        public string VendorServiceNotes { get; set; }
        public string AbbreviatedUOM { get; set; }
    }
}

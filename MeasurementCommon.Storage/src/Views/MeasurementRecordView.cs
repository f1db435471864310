/*
 * Read model of a measurement record, built as a tree. The record holds order, asset, service and
 * charge fields plus MeasurementBatches. Each batch holds MeasurementSets, each set holds
 * MeasurementPoints, and each point holds Measurements, ConditionFactors and up to two tool
 * descriptions. The classes carry data only and have no methods, so any agreement between levels
 * depends on whoever fills them. No property has an initializer, so lists and nested views are
 * null until a caller assigns them.
 */
using System;
using System.Collections.Generic;
using Sydabex.Core.Lib.Enums;

namespace MeasurementCommon.Storage.Views
{
    public sealed class MeasurementRecordView
    {
        /// <summary>
        /// ServiceOrderId is a plain int, while ServiceOrderNumber and OrderItemNumber are nullable
        /// and CustomOrderNumber is free text. A record can therefore carry an id with no number.
        /// </summary>
        public int ServiceOrderId { get; set; }
        public int? ServiceOrderNumber { get; set; }
        public string CustomOrderNumber { get; set; }
        public int? OrderItemNumber { get; set; }
        public string CertificateNumber { get; set; } 
        /// <summary>
        /// ResultStatus, AsFoundResult and AsLeftResult share the AssetServiceResultStatus enum and
        /// are not nullable, so each reads as the enum's default member until set.
        /// </summary>
        public AssetServiceResultStatus ResultStatus { get; set; }
        public AssetServiceResultStatus AsFoundResult { get; set; }
        public AssetServiceResultStatus AsLeftResult { get; set; }
        public DateTime? ServiceDate { get; set; }
        public string SerialNumber { get; set; }
        public string AssetTag { get; set; }
        public string AssetUser { get; set; }
        /// <summary>
        /// Each Change string is a separate property from its base value, so the current and
        /// changed text travel side by side.
        /// </summary>
        public string AssetTagChange { get; set; }
        public string AssetUserChange { get; set; }
        public string ServiceNotes { get; set; }
        public string SerialNumberChange { get; set; }
        public DateTime? DueDate { get; set; }

        public DateTime? NextServiceDate { get; set; }
        public string ServiceLevel { get; set; }
        public string ServiceLevelCode { get; set; }
        public string NextServiceLevel { get; set; }
        public string NextServiceLevelCode { get; set; }

        public string AssetName { get; set; }
        public string AssetDescription { get; set; }

        /// <summary>
        /// Charges are nullable decimals, so a missing charge stays null instead of 0.
        /// PartsChargeBeforeDiscount sits next to PartsCharge so both amounts are available.
        /// </summary>
        public decimal? PartsCharge { get; set; }
        public decimal? PartsChargeBeforeDiscount { get; set; }
        public decimal? ServiceCharge { get; set; }
        public decimal? RepairsCharge { get; set; } 
        public string SegmentName { get; set; }
        public string ScheduleName { get; set; }
        /// <summary>
        /// ServiceScheduleSegmentId and ForwardSegmentId are nullable, while ForwardNextService is
        /// a plain bool that reads false until set.
        /// </summary>
        public int? ServiceScheduleSegmentId { get; set; }
        public bool ForwardNextService { get; set; }
        public int? ForwardSegmentId { get; set; }

        /// <summary>
        /// One entry per measurement batch. The list is null until assigned, so readers should
        /// expect null as well as an empty list.
        /// </summary>
        public List<MeasurementBatchView> MeasurementBatches { get; set; }

        /// <summary>
        /// Batch level of the tree. Its BatchType uses the same MeasurementBatchType enum that
        /// AssetCustomFieldView tests for AsLeft.
        /// </summary>
        public sealed class MeasurementBatchView
        {
            public MeasurementBatchType BatchType { get; set; }
            public MeasurementBatchResult BatchResult { get; set; }
            /// <summary>
            /// SpecificationView is declared on MeasurementRecordView instead of inside this class,
            /// yet this property is its only use.
            /// </summary>
            public SpecificationView Specification { get; set; }
            public List<MeasurementSetView> MeasurementSets { get; set; }

            /// <summary>
            /// Set level of the tree. It carries the name, quantity, rounding and display settings,
            /// plus the list of points.
            /// </summary>
            public sealed class MeasurementSetView
            {
                public string MeasurementName { get; set; }
                public bool IsAccredited { get; set; }
                public int? MeasurementQuantityId { get; set; }
                public int? DefaultUnitOfMeasureId { get; set; }
                /// <summary>
                /// DecimalPlaces and SignificantFigures are both nullable, so a set can carry
                /// either, both or neither.
                /// </summary>
                public int? DecimalPlaces { get; set; }
                public int? SignificantFigures { get; set; }
                /// <summary>
                /// DisplayOptions and CustomFields are declared inside MeasurementBatchView but are
                /// used here, on the set.
                /// </summary>
                public DisplayOptions DisplayOptions { get; set; }
                public CustomFields CustomFields { get; set; }
                public List<MeasurementPointView> MeasurementPoints { get; set; }

                /// <summary>
                /// Point level of the tree. It holds the specification, range, tolerance and
                /// precision settings for one point, plus its measurements, condition factors and
                /// tools.
                /// </summary>
                public sealed class MeasurementPointView
                {
                    public string SpecificationName { get; set; }
                    public string MeasurementQuantity { get; set; }
                    public int? UnitOfMeasureId { get; set; }
                    public string UnitOfMeasure { get; set; }
                    public decimal? RangeMin { get; set; }
                    public decimal? RangeMax { get; set; }
                    /// <summary>
                    /// The five mode and type enums are not nullable and read as their default
                    /// member until set, unlike the nullable range and tolerance numbers. Readings
                    /// and ChannelCount likewise default to 0.
                    /// </summary>
                    public ToleranceType ToleranceType { get; set; }
                    public SpecificationMode SpecificationMode { get; set; }
                    public ToleranceMode ToleranceMode { get; set; }
                    public ToleranceUnit ToleranceUnit { get; set; }
                    public PrecisionType PrecisionType { get; set; }
                    public int Readings { get; set; }
                    public MultipleChannelLogic ChannelsType { get; set; }
                    public int ChannelCount { get; set; }
                    public decimal? Precision { get; set; }
                    public decimal? ToleranceMinimum { get; set; }
                    public decimal? ToleranceMaximum { get; set; }
                    public decimal? Resolution { get; set; }
                    /// <summary>
                    /// ResolutionCount is a non-nullable decimal next to the nullable Resolution,
                    /// so when unset it reads 0 while Resolution reads null.
                    /// </summary>
                    public decimal ResolutionCount { get; set; }
                    public decimal? Nominal { get; set; }
                    public decimal? ExpectedValue { get; set; }
                    public decimal? BaseValue { get; set; }
                    public decimal? TestValue { get; set; }
                    /// <summary>
                    /// Nullable here, unlike the plain bool IsAccredited on the set, so a point can
                    /// leave the value unset.
                    /// </summary>
                    public bool? IsAccredited { get; set; }
                    public List<MeasurementView> Measurements { get; set; }
                    public List<MeasurementConditionFactorView> ConditionFactors { get; set; }
                    /// <summary>
                    /// Primary and secondary tools share MeasurementToolView. Neither has an
                    /// initializer, so each is null until assigned.
                    /// </summary>
                    public MeasurementToolView PrimaryMeasurementTool { get; set; }
                    public MeasurementToolView SecondaryMeasurementTool { get; set; }

                    /// <summary>
                    /// Description of one measurement tool on the record: service dates,
                    /// calibration details and asset identifiers, every one of them optional.
                    /// </summary>
                    public sealed class MeasurementToolView
                    {
                        public DateTime? LastServiceDate { get; set; }
                        public DateTime? NextServiceDate { get; set; }
                        public string CalibratedBy { get; set; }
                        public string CertificateNumber { get; set; }
                        public string ToolName { get; set; }
                        public string ToolDescription { get; set; }
                        public string Manufacturer { get; set; }
                        public string ManufacturerPartNumber { get; set; }
                        public string SerialNumber { get; set; }
                        public string AssetTag { get; set; }
                        public string AssetUser { get; set; }
                        public string EquipmentId { get; set; }
                    }

                    /// <summary>
                    /// Condition factor values for the point. It has the same FactorId, FactorName,
                    /// FactorValue, FactorUom and LastModifiedOnUtc members as FactorViewBase, but
                    /// not ValidUom or the valid range.
                    /// </summary>
                    public sealed class MeasurementConditionFactorView
                    {
                        public EnvironmentFactors FactorId { get; set; }
                        public string FactorName { get; set; }
                        public decimal? FactorValue { get; set; }
                        public string FactorUom { get; set; }
                        public DateTime? LastModifiedOnUtc { get; set; }
                    }

                    /// <summary>
                    /// One measurement result. Its statistics are nullable doubles while the
                    /// point's settings are decimals, so converting between the two can lose
                    /// decimal precision.
                    /// </summary>
                    public sealed class MeasurementView
                    {
                        /// <summary>
                        /// Values is a single string, not a list, so all the readings travel as one
                        /// text value.
                        /// </summary>
                        public string Values { get; set; }
                        public double? Mean { get; set; }
                        public double? SD { get; set; }
                        public double? Range { get; set; }
                        public double? Delta { get; set; }
                        public double? CV { get; set; }
                        public double? CMC { get; set; }
                        public double? MU { get; set; }
                        public double? TUR { get; set; }
                        public double? TAR { get; set; }
                        public double? MaxValue { get; set; }
                        public double? MinValue { get; set; }
                        public double? Error { get; set; }
                        /// <summary>
                        /// Result is not nullable and reads as MeasurementResult's default member
                        /// until set.
                        /// </summary>
                        public MeasurementResult Result { get; set; }
                        public DateTime? UpdatedOn { get; set; }
                        public string UpdatedBy { get; set; }
                    }
                }
            }

            /// <summary>
            /// Flags whose names match MeasurementView members: Err for Error, Max for MaxValue,
            /// Min for MinValue, Sd for SD, and so on. Tol has no matching member there. Every flag
            /// defaults to false.
            /// </summary>
            public sealed class DisplayOptions
            {
                public bool Err { get; set; }
                public bool Mean { get; set; }
                public bool Max { get; set; }
                public bool Min { get; set; }
                public bool Sd { get; set; }
                public bool Cv { get; set; }
                public bool Tar { get; set; }
                public bool Tur { get; set; }
                public bool Mu { get; set; }
                public bool Cmc { get; set; }
                public bool Tol { get; set; }
                public bool Delta { get; set; }
                public bool Range { get; set; }
            }

            /// <summary>
            /// Custom field block of a set: a description, a CustomFieldResult and the field
            /// entries in Items.
            /// </summary>
            public sealed class CustomFields
            {
                public string Description { get; set; }
                public CustomFieldResult Result { get; set; }
                public List<CreateMeasurementFieldView> Items { get; set; }

                /// <summary>
                /// One custom field entry. Value and ValidValues are plain strings whatever the
                /// field's Type is.
                /// </summary>
                public sealed class CreateMeasurementFieldView
                {
                    public string Name { get; set; }
                    public CustomFieldType Type { get; set; }
                    public string Value { get; set; }
                    public string FieldId { get; set; }
                    public string ValidValues { get; set; }
                }
            }
        }

        /// <summary>
        /// Title, subtitle and group text, referenced only by MeasurementBatchView.Specification.
        /// </summary>
        public sealed class SpecificationView
        {
            public string Title { get; set; }
            public string Subtitle { get; set; }
            public string Group { get; set; }
        }
    }
}

/*
 * Declares three persistence entities for measurement work. MeasurementSet holds one batch set's
 * configuration for rounding, display and pass/fail checks. MeasurementTool keeps its own copy of
 * a tool's descriptive and service data for one service order item. ServiceMeasurementField
 * defines one custom field of a service measurement. All three carry a DataVersion byte array
 * through IRowVersion, and the first two also carry creation and update timestamps and a
 * GetMetadata string built from a name and a parent id. Their methods either format that string or
 * assign properties; none validates input, reads another entity or saves, so persisting a change
 * is left to the caller.
 */
namespace MeasurementCommon.Domain.Models.Measurements {
    using Attribute = MeasurementCommon.Domain.Models.Attributes.Attribute;

    using System;
    using Sydabex.Core.Entities;
    using Sydabex.Core.Lib.Enums;
    using System.Collections.Generic;
    using MeasurementCommon.Domain.Models.Tools;
    using MeasurementCommon.Domain.Models.Clients;
    using MeasurementCommon.Domain.Models.Orders;
    using MeasurementCommon.Domain.Models.Companies;
    using MeasurementCommon.Domain.Models.Customers;
    using MeasurementCommon.Domain.Models.Attributes;
    using MeasurementCommon.Domain.Models.ServiceCapabilities;

    /// <summary>
    /// Entity describing one measurement set within a batch, with its rounding, display and
    /// pass/fail settings. GetMetadata, Update and UpdateHysteresis are its only methods; the other
    /// members are plain properties.
    /// </summary>
    public class MeasurementSet : BaseMeasurementCommonEntity<int>, IUpdatedOnUtc, ICreatedOnUtc, ILogMetadata, IRowVersion
    {
        public string Color { get; set; }
        public string MeasurementName { get; set; }
        public bool IsAccredited { get; set; }
        public int? FileContainerId { get; set; }
        public string ExcelFormName { get; set; }
        public int? TechniqueId { get; set; }
        public virtual Technique Technique { get; set; }
        public Sydabex.Core.Lib.Enums.EnvironmentMask EnvironmentMask { get; set; }
        public Sydabex.Core.Lib.Enums.EnvironmentMask EnvironmentMaskFluctuation { get; set; }
        public bool TrackEnvironmentConditionsSeparately { get; set; }
        public string Metadata { get; set; }
        /// <summary>
        /// ToolTypeId is a non-nullable int, so it always holds a value, zero when never set, while
        /// DefaultParameterId just below is nullable and pairs with the DefaultParameter navigation
        /// further down.
        /// </summary>
        public int ToolTypeId { get; set; }
        public int? DefaultParameterId { get; set; }
        public virtual ToolType ToolType { get; set; }
        public int DisplayOrder { get; set; }
        public int? DecimalPlaces { get; set; }
        public bool UseExpectedValue { get; set; }
        public bool UseBaseValue { get; set; }
        public bool SetExpectedValueFromTool { get; set; }
        public bool AllowManualPassFail { get; set; }
        public bool IsPrimaryToolEnabled { get; set; }
        public bool IsSecondaryToolEnabled { get; set; }
        public bool IsReagentEnabled { get; set; }
        public bool IsManualEntryProhibited { get; set; }
        /// <summary>
        /// Update sets DecimalPlaces and SignificantFigures but never these two, so changing the
        /// decimal places logic or its value means setting these properties directly.
        /// </summary>
        public Sydabex.Core.Lib.Enums.DecimalPlacesLogic DecimalPlacesLogic { get; set; }
        public string DecimalPlacesValue { get; set; }
        public int? SignificantFigures { get; set; }
        public bool DisplayAmbiguousPassFail { get; set; }
        public Sydabex.Core.Lib.Enums.ReadingEntryLogic ReadingEntryLogic { get; set; }
        public Sydabex.Core.Lib.Enums.ReadingEntryMath ReadingEntryMath { get; set; }
        public Sydabex.Core.Lib.Enums.DoubleSubstitutionSequence DoubleSubstitutionSequence { get; set; }
        /// <summary>
        /// Readings get a rule expression here but, unlike the nominal through TUR groups below, no
        /// ConversionLogic property, so the reading rounding group that follows has only type,
        /// method, parameter and shift.
        /// </summary>
        public string ReadingRuleExpression { get; set; }
        /// <summary>
        /// The reading, nominal, specification, mean, SD, CV, TOL, TAR and TUR values each carry
        /// their own group of rounding type, method, parameter and shift. Editing one group leaves
        /// the others unchanged.
        /// </summary>
        public Sydabex.Core.Lib.Enums.RoundingType? ReadingRoundingType { get; set; }
        public Sydabex.Core.Lib.Enums.RoundingMethod? ReadingRoundingMethod { get; set; }
        /// <summary>
        /// The rounding parameter is stored as text in every group, while the shift is a nullable
        /// int.
        /// </summary>
        public string ReadingRoundingParameter { get; set; }
        public int? ReadingRoundingShift { get; set; }
        /// <summary>
        /// Each group's conversion logic and rounding fields are nullable, so a group may be left
        /// entirely unset.
        /// </summary>
        public Sydabex.Core.Lib.Enums.ConversionLogic? NominalConversionLogic { get; set; }
        /// <summary>
        /// From here each group repeats the same six fields in the same order: conversion logic,
        /// rule expression, rounding type, rounding method, rounding parameter and rounding shift,
        /// for nominal, specification, mean, SD, CV, TOL, TAR and TUR in turn. A new group should
        /// follow this pattern.
        /// </summary>
        public string NominalRuleExpression { get; set; }
        public Sydabex.Core.Lib.Enums.RoundingType? NominalRoundingType { get; set; }
        public Sydabex.Core.Lib.Enums.RoundingMethod? NominalRoundingMethod { get; set; }
        public string NominalRoundingParameter { get; set; }
        public int? NominalRoundingShift { get; set; }
        public Sydabex.Core.Lib.Enums.ConversionLogic? SpecificationConversionLogic { get; set; }
        public string SpecificationRuleExpression { get; set; }
        public Sydabex.Core.Lib.Enums.RoundingType? SpecificationRoundingType { get; set; }
        public Sydabex.Core.Lib.Enums.RoundingMethod? SpecificationRoundingMethod { get; set; }
        public string SpecificationRoundingParameter { get; set; }
        public int? SpecificationRoundingShift { get; set; }
        public Sydabex.Core.Lib.Enums.ConversionLogic? MeanValueConversionLogic { get; set; }
        public string MeanValueRuleExpression { get; set; }
        public Sydabex.Core.Lib.Enums.RoundingType? MeanValueRoundingType { get; set; }
        public Sydabex.Core.Lib.Enums.RoundingMethod? MeanValueRoundingMethod { get; set; }
        public string MeanValueRoundingParameter { get; set; }
        public int? MeanValueRoundingShift { get; set; }
        public Sydabex.Core.Lib.Enums.ConversionLogic? SdValueConversionLogic { get; set; }
        public string SdValueRuleExpression { get; set; }
        public Sydabex.Core.Lib.Enums.RoundingType? SdValueRoundingType { get; set; }
        public Sydabex.Core.Lib.Enums.RoundingMethod? SdValueRoundingMethod { get; set; }
        public string SdValueRoundingParameter { get; set; }
        public int? SdValueRoundingShift { get; set; }
        public Sydabex.Core.Lib.Enums.ConversionLogic? CvValueConversionLogic { get; set; }
        public string CvValueRuleExpression { get; set; }
        public Sydabex.Core.Lib.Enums.RoundingType? CvValueRoundingType { get; set; }
        public Sydabex.Core.Lib.Enums.RoundingMethod? CvValueRoundingMethod { get; set; }
        public string CvValueRoundingParameter { get; set; }
        public int? CvValueRoundingShift { get; set; }
        public Sydabex.Core.Lib.Enums.ConversionLogic? TolConversionLogic { get; set; }
        public string TolRuleExpression { get; set; }
        public Sydabex.Core.Lib.Enums.RoundingType? TolRoundingType { get; set; }
        public Sydabex.Core.Lib.Enums.RoundingMethod? TolRoundingMethod { get; set; }
        public string TolRoundingParameter { get; set; }
        public int? TolRoundingShift { get; set; }
        public Sydabex.Core.Lib.Enums.ConversionLogic? TarConversionLogic { get; set; }
        public string TarRuleExpression { get; set; }
        public Sydabex.Core.Lib.Enums.RoundingType? TarRoundingType { get; set; }
        public Sydabex.Core.Lib.Enums.RoundingMethod? TarRoundingMethod { get; set; }
        public string TarRoundingParameter { get; set; }
        public int? TarRoundingShift { get; set; }
        public Sydabex.Core.Lib.Enums.ConversionLogic? TurConversionLogic { get; set; }
        public string TurRuleExpression { get; set; }
        public Sydabex.Core.Lib.Enums.RoundingType? TurRoundingType { get; set; }
        public Sydabex.Core.Lib.Enums.RoundingMethod? TurRoundingMethod { get; set; }
        public string TurRoundingParameter { get; set; }
        public int? TurRoundingShift { get; set; }
        /// <summary>
        /// Guard band logic is a single nullable setting for the whole set, not one per value
        /// group.
        /// </summary>
        public Sydabex.Core.Lib.Enums.GuardBandLogic? GuardBandLogic { get; set; }
        public bool DisplayMeasurementError { get; set; }
        public bool DisplaySelectedSpecification { get; set; }
        public decimal? AcceptableError { get; set; }
        public decimal? SignificantOot { get; set; }
        /// <summary>
        /// RequireAdjustment and AdjustmentThreshold are independent; this class neither requires a
        /// threshold when adjustment is on nor clears it when adjustment is off.
        /// </summary>
        public bool RequireAdjustment { get; set; }
        public decimal? AdjustmentThreshold { get; set; }
        /// <summary>
        /// The Display flags and the InSpec flags are separate booleans, so showing a statistic and
        /// checking it against the specification are set independently, and nothing in this class
        /// keeps a pair consistent.
        /// </summary>
        public bool DisplayMean { get; set; }
        public bool MeanInSpec { get; set; }
        public bool CvInSpec { get; set; }
        public bool DisplayMax { get; set; }
        public bool DisplayMin { get; set; }
        public bool DisplaySd { get; set; }
        public bool SdInSpec { get; set; }
        public bool DisplayCv { get; set; }
        public bool DisplayTar { get; set; }
        public bool DisplayTur { get; set; }
        public bool DisplayMu { get; set; }
        public bool DisplayCmc { get; set; }
        public bool DisplayTol { get; set; }
        public bool DisplayRange { get; set; }
        public bool DisplayDelta { get; set; }
        public bool RangeInSpec { get; set; }
        public bool DeltaInSpec { get; set; }
        /// <summary>
        /// Each acceptable limit is a nullable decimal, so a set can leave any of the CV, min, max,
        /// TAR or TUR limits without a value.
        /// </summary>
        public decimal? AcceptableCv { get; set; }
        public decimal? AcceptableMin { get; set; }
        public decimal? AcceptableMax { get; set; }
        public decimal? AcceptableTar { get; set; }
        public decimal? AcceptableTur { get; set; }
        public string MeasuredValueTitle { get; set; }
        public string ChannelTitle { get; set; }
        public string SubtitlesToReadings { get; set; }
        /// <summary>
        /// Neither Update nor UpdateHysteresis touches these timestamps, so they change only when
        /// something sets them directly.
        /// </summary>
        public DateTime UpdatedOnUtc { get; set; }
        public DateTime CreatedOnUtc { get; set; }
        /// <summary>
        /// Neither MeasurementPoints nor MeasurementFields is initialized in this class, so both
        /// are null on a new instance until they are assigned or loaded.
        /// </summary>
        public virtual ICollection<MeasurementPoint> MeasurementPoints { get; set; }
        public virtual Parameter DefaultParameter { get; set; }
        public string CustomFieldsDescription { get; set; }
        public bool AllowCustomFieldPassFail { get; set; }
        public Sydabex.Core.Lib.Enums.CustomFieldResult CustomFieldResult { get; set; }
        public virtual ICollection<MeasurementField> MeasurementFields { get; set; }

        /// <summary>
        /// MeasurementBatchId is the value GetMetadata places after the name, and it is
        /// non-nullable.
        /// </summary>
        public int MeasurementBatchId { get; set; }
        public virtual MeasurementBatch MeasurementBatch { get; set; }
        
        /// <summary>
        /// Composes "MeasurementName|MeasurementBatchId". For example, "Length|42". A null name
        /// yields "|42", because interpolation renders null as empty.
        /// </summary>
        public string GetMetadata()
        {
            // An instance whose MeasurementBatchId was never set gives "Length|0", since an unset
            // int is zero.
            return $"{MeasurementName}|{MeasurementBatchId}";
        }

        /// <summary>
        /// Row version bytes used for concurrency checks through IRowVersion.
        /// </summary>
        public byte[] DataVersion { get ; set; }
        public int? AcclimationTime { get; set; }
        public Guid? SectionGuid { get; set; }
        /// <summary>
        /// UpdateHysteresis stores both limits as given without comparing them, and it does not
        /// change this repeat flag or the point order.
        /// </summary>
        public bool RepeatMeasurementAndCalculateHysteresis { get; set; }
        public MeasurementPointOrder MeasurementPointOrder { get; set; }
        public decimal? MaxHysteresis { get; set; }
        public decimal? MinHysteresis { get; set; }
        
        /// <summary>
        /// Overwrites exactly these five fields, including with nulls. Every other setting keeps
        /// its current value.
        /// </summary>
        public void Update(string measurementName, 
            bool isAccredited, 
            bool useExpectedValue,
            int? decimalPlaces,
            int? significantFigures)
        {
            // Passing null for decimalPlaces or significantFigures clears the stored value, unlike
            // MeasurementTool's single-date methods, which ignore null.
            this.MeasurementName = measurementName;
            this.IsAccredited = isAccredited;
            this.UseExpectedValue = useExpectedValue;
            this.DecimalPlaces = decimalPlaces;
            this.SignificantFigures = significantFigures;
        }

        /// <summary>
        /// The parameters come in min-then-max order while the assignments go max first. Callers
        /// pass the minimum first.
        /// </summary>
        public void UpdateHysteresis(decimal? hysteresisMin, decimal? hysteresisMax)
        {
            // The two assignments are independent, so their order has no effect. For example,
            // UpdateHysteresis(0.1m, 0.5m) stores MinHysteresis 0.1 and MaxHysteresis 0.5, and
            // swapping the arguments swaps the stored values.
            this.MaxHysteresis = hysteresisMax;
            this.MinHysteresis = hysteresisMin;
        }
    }
}

namespace MeasurementCommon.Domain.Models.Measurements
{
    using MeasurementCommon.Domain.Models.Tools;
    using MeasurementCommon.Domain.Models.Companies;
    using MeasurementCommon.Domain.Models.Orders;
    using MeasurementCommon.Domain.Models.Configuration;

    using System;
    using System.Collections.Generic;
    using Sydabex.Core.Entities;
    using Sydabex.Core.Lib.Enums;
    using MeasurementCommon.Domain.Models.Assets;
    using Environment = MeasurementCommon.Domain.Models.Environment;
    using MeasurementCommon.Domain.Models.Catalog;

    /// <summary>
    /// Snapshot of a tool used on a service order item. Descriptive fields are copied here so the
    /// record stands apart from later edits to Tool.
    /// </summary>
    public class MeasurementTool : BaseMeasurementCommonEntity<int>, IUpdatedOnUtc, ICreatedOnUtc, IRowVersion, ILogMetadata
    {
        /// <summary>
        /// ToolId is nullable, so a measurement tool can exist with no linked Tool, while
        /// ServiceOrderItemId is non-nullable and supplies the number in GetMetadata.
        /// </summary>
        public int? ToolId { get; set; }
        public int ServiceOrderItemId { get; set; }
        /// <summary>
        /// IsAuxiliary and MeasurementToolType are stored separately, and no method here changes
        /// either one.
        /// </summary>
        public bool IsAuxiliary { get; set; }
        public MeasurementToolType MeasurementToolType { get; set; }
        /// <summary>
        /// Self-reference to a main measurement tool. A null value means this tool has no main
        /// tool.
        /// </summary>
        public int? MainMeasurementToolId { get; set; }
        public virtual MeasurementTool MainMeasurementTool { get; set; }
        /// <summary>
        /// Both service dates are nullable. Update can set them to null, while
        /// UpdateLastServiceDate and UpdateNextServiceDate can only replace them with a value.
        /// </summary>
        public DateTime? LastServiceDate { get; set; }
        public DateTime? NextServiceDate { get; set; }
        public string CalibratedBy { get; set; }
        public string CertificateNumber { get; set; }
        public string ToolName { get; set; }
        public string ToolSite { get; set; }
        public string ToolRoom { get; set; }
        public string ToolStation { get; set; }
        public string ToolLocation { get; set; }
        public string ToolTypeName { get; set; }
        public string ToolDescription { get; set; }
        public string Manufacturer { get; set; }
        public string ManufacturerPartNumber { get; set; }
        public string SerialNumber { get; set; }
        public string AssetTag { get; set; }
        public string EquipmentId { get; set; }
        public string AssetUser { get; set; }
        public DateTime CreatedOnUtc { get; set; }
        public DateTime UpdatedOnUtc { get; set; }
        /// <summary>
        /// DataVersion is the concurrency value that IRowVersion exposes, and no method in this
        /// class writes it.
        /// </summary>
        public byte[] DataVersion { get; set; }
        public virtual ServiceOrderItem ServiceOrderItem { get; set; }
        public virtual Tool Tool { get; set; }
        /// <summary>
        /// Measurements is not initialized here, so it is null on a new instance until assigned or
        /// loaded.
        /// </summary>
        public virtual ICollection<Measurement> Measurements { get; set; }

        /// <summary>
        /// Composes "ToolName|ServiceOrderItemId". For example, "Gauge A|7".
        /// </summary>
        public string GetMetadata()
        {
            // A null ToolName gives "|7", because interpolation renders null as empty.
            return $"{ToolName}|{ServiceOrderItemId}";
        }

        /// <summary>
        /// Overwrites every listed field, and null arguments clear stored values. Site, room,
        /// station, location, type name and equipment id are left untouched.
        /// </summary>
        public void Update(
            DateTime? lastServiceDate,
            DateTime? nextServiceDate,
            string calibratedBy,
            string certificateNumber,
            string toolName,
            string toolDescription,
            string manufacturer,
            string manufacturerPartNumber,
            string serialNumber,
            string assetTag,
            string assetUser
        )
        {
            // Both dates are assigned straight from the arguments, so a null here clears a date
            // that the single-date update methods below would keep.
            this.LastServiceDate = lastServiceDate;
            this.NextServiceDate = nextServiceDate;
            this.CalibratedBy = calibratedBy;
            this.CertificateNumber = certificateNumber;
            this.ToolName = toolName;
            this.ToolDescription = toolDescription;
            this.Manufacturer = manufacturer;
            this.ManufacturerPartNumber = manufacturerPartNumber;
            this.SerialNumber = serialNumber;
            this.AssetTag = assetTag;
            this.AssetUser = assetUser;
        }
        /// <summary>
        /// A null argument leaves the stored date unchanged, so this method can never clear the
        /// next service date.
        /// </summary>
        public void UpdateNextServiceDate(DateTime? nextServiceDate)
        {
            // Only a supplied value reaches the assignment; for example, a call with null leaves
            // an existing next service date as it was.
            if (nextServiceDate.HasValue)
            { 
                this.NextServiceDate = nextServiceDate.Value;
            }
        }
        /// <summary>
        /// Like UpdateNextServiceDate, null is ignored and the existing last service date is kept.
        /// </summary>
        public void UpdateLastServiceDate(DateTime? lastServiceDate)
        {
            if (lastServiceDate.HasValue)
            {
                // Assigning the nullable directly gives the same result as UpdateNextServiceDate's
                // use of .Value, because this branch runs only when a value is present.
                this.LastServiceDate = lastServiceDate;
            }
        }
        /// <summary>
        /// Clears both the navigation and the foreign key so that neither one restores the link on
        /// save.
        /// </summary>
        public void ClearMainMeasurementTool()
        {
            // After this call both members are null; the main tool entity itself is not modified
            // by this method.
            this.MainMeasurementTool = null;
            this.MainMeasurementToolId = null;
        }
    }
}

namespace MeasurementCommon.Domain.Models.Measurements
{
    using MeasurementCommon.Domain.Models.Orders;
    using MeasurementCommon.Domain.Models.ServiceCapabilities;

    using System;
    using System.Collections.Generic;
    using Sydabex.Core.Entities;
    using Sydabex.Core.Lib.Enums;

    /// <summary>
    /// Field definition attached to a service measurement. DisplayOrder places it among its sibling
    /// fields.
    /// </summary>
    public class ServiceMeasurementField : BaseMeasurementCommonEntity<int>, IDisplayOrder, IRowVersion
    {
        public string Name { get; set; }
        public CustomFieldType Type { get; set; }
        /// <summary>
        /// Width is a plain int with no range check here, so zero or negative values are stored as
        /// given.
        /// </summary>
        public int Width { get; set; }
        /// <summary>
        /// New instances default to Public unless the caller sets another visibility.
        /// </summary>
        public ServiceMeasurementFieldVisibility Visibility { get; set; } = ServiceMeasurementFieldVisibility.Public;
        public string DefaultValue { get; set; }
        /// <summary>
        /// DefaultValue and ValidValues are both stored as text, and this class applies no check
        /// between them or against IsRequired.
        /// </summary>
        public string ValidValues { get; set; }
        public bool IsRequired { get; set; }
        public bool LineBreakAfter { get; set; }
        /// <summary>
        /// DisplayOrder is the property that IDisplayOrder exposes, and it sets the field's
        /// position among the fields of the same service measurement.
        /// </summary>
        public int DisplayOrder { get; set; }
        /// <summary>
        /// FieldId is a string, separate from the int key type given to
        /// BaseMeasurementCommonEntity.
        /// </summary>
        public string FieldId { get; set; }
        public byte[] DataVersion { get; set; }
        public string LinkedAttribute { get; set; }
        /// <summary>
        /// ServiceMeasurementId is a non-nullable int, and this class has no navigation property
        /// for the service measurement it points to.
        /// </summary>
        public int ServiceMeasurementId { get; set; }
        /// <summary>
        /// Static and Calculated are separate flags, so both may be true at once, and nothing here
        /// stops it.
        /// </summary>
        public bool Static { get; set; }
        public bool Calculated { get; set; }
        /// <summary>
        /// ServiceOptionFields is not initialized in this class, so it is null on a new instance
        /// until assigned or loaded.
        /// </summary>
        public virtual ICollection<ServiceOptionField> ServiceOptionFields { get; set; }
    }
}

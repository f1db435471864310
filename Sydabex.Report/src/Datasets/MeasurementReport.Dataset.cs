/*
 * Flattens one measurement row for reports, putting asset, service order, shipment, reference
 * tools, environment conditions, point specification, computed statistics and up to twenty
 * readings side by side as flat properties. Almost every member is a plain settable property. The
 * only members with code are the barcode setter, the two batch-type helpers and a read-only alias
 * for the point id. Integer keys such as ServiceOrderItemId and MeasurementSetId share their names
 * with other datasets in this namespace. BatchType is held as a raw int, so the helpers cast the
 * enum to compare rather than the field.
 */
using System;
using Newtonsoft.Json;
using Sydabex.Database.Interfaces;
using Sydabex.Core.Shared.Reports.Models;
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Report.Datasets
{
    /// <summary>
    /// Serializable lets the runtime serializer copy instances, and every member it reaches must be
    /// serializable too, so adding a member of a non-serializable type would make that
    /// serialization fail.
    /// </summary>
    [Serializable]
    public sealed class MeasurementReport : IBaseImage
    {
        // Barcodes
        // This barcodes is use to show the TCR number   
        // Used in Busyflow 2.0 Reports
        public byte[]? QrCode { get; set; }         // QR Code Values = Serial, Tag, User, IP

        // Specific Calibration Barcode
        public byte[]? BarCode { get; set; }        // PNG Binary Image
        /// <summary>
        /// Text form of the barcode, kept beside the BarCode image and set together with it through
        /// UpdateBarcodeData.
        /// </summary>
        public string? BarCodeString { get; set; }  // String Value

        /// <summary>
        /// Overwrites both barcode members in one call. Null for either argument clears that
        /// member, and nothing checks that the string matches the image.
        /// </summary>
        public void UpdateBarcodeData(byte[]? barcode, string? barCodeString)
        {
            this.BarCode = barcode;
            this.BarCodeString = barCodeString;
        }

        public bool IsAccredited { get; set; }
        /// <summary>
        /// IsAccredited always has a value, while IsRangeAccredited is nullable, so a range with no
        /// answer reads as null rather than false.
        /// </summary>
        public bool? IsRangeAccredited { get; set; }
        /// <summary>
        /// Totals stay nullable so that a missing total can be told apart from a total of zero.
        /// </summary>
        public decimal? ServiceTotal { get; set; }
        public decimal? RepairsTotal { get; set; }
        public decimal? PartsTotal { get; set; }
        public int ParameterId { get; set; }
        /// <summary>
        /// Primary and secondary reference tool details sit in two parallel groups, and each
        /// Primary member has a Secondary twin with the same suffix.
        /// </summary>
        public DateTime? PrimaryToolLastServiceDate { get; set; }
        public DateTime? PrimaryToolNextServiceDate { get; set; }
        public string? PrimaryToolCalibratedBy { get; set; }
        public string? PrimaryToolToolName { get; set; }
        public string? PrimaryToolToolDescription { get; set; }
        public string? PrimaryToolToolTypeName { get; set; }
        public string? PrimaryToolManufacturer { get; set; }
        public string? PrimaryToolManufacturerPartNumber { get; set; }
        public string? PrimaryToolSerialNumber { get; set; }
        // Secondary Tool Info
        public DateTime? SecondaryToolLastServiceDate { get; set; }
        public DateTime? SecondaryToolNextServiceDate { get; set; }
        public string? SecondaryToolCalibratedBy { get; set; }
        public string? SecondaryToolToolName { get; set; }
        public string? SecondaryToolToolDescription { get; set; }
        public string? SecondaryToolToolTypeName { get; set; }
        public string? SecondaryToolManufacturer { get; set; }
        public string? SecondaryToolManufacturerPartNumber { get; set; }
        public string? SecondaryToolSerialNumber { get; set; }

        // Measurement Set & Sub Params
        public string? MeasurementSetName { get; set; }
        /// <summary>
        /// Both rounding settings are nullable, and nothing in this class stops both, or neither,
        /// from being set.
        /// </summary>
        public int? DecimalPlaces { get; set; }
        public int? SignificantFigures { get; set; }
        public decimal? SDHeader { get; set; }
        public decimal? CVHeader { get; set; }

        // Measurement Row Data
        public DateTime? MeasurementLocalTime { get; set; }

        // MEAN
        public double? Mean { get; set; }
        /// <summary>
        /// Each statistic follows one pattern: a display value, a Raw value, its own decimal-place
        /// count and an Extended string. SD and CV repeat it below.
        /// </summary>
        public double? MeanRaw { get; set; }
        public int? MeanDecimalPlaces { get; set; }
        public string? MeanExtended { get; set; }

        // StdDev
        public double? SD { get; set; }
        /// <summary>
        /// Raw twin of SD, kept apart from the display value in the same way as MeanRaw.
        /// </summary>
        public double? SDRaw { get; set; }
        public int? SDDecimalPlaces { get; set; }
        public string? SDExtended { get; set; }

        /// <summary>
        /// AccuracyClassMin and AccuracyClassMax are decimal while the measured minimum and maximum
        /// are double, so comparing them needs an explicit conversion.
        /// </summary>
        public string? AccuracyClass { get; set; }
        public decimal? AccuracyClassMin { get; set; }
        public decimal? AccuracyClassMax { get; set; }
        public double? MinimumMeasuredValue { get; set; }
        public double? MaximumMeasuredValue { get; set; }
        /// <summary>
        /// One Extended string covers both measured extremes, unlike the statistics, which each
        /// have their own.
        /// </summary>
        public string? MinMaxValueExtended { get; set; }

        // ERROR
        public double? Error { get; set; }
        /// <summary>
        /// Error has an Extended string but no Raw value or decimal-place count.
        /// </summary>
        public string? ErrorExtended { get; set; }

        // As Left
        public bool RequireAdjustment { get; set; }
        /// <summary>
        /// The threshold is nullable and independent of RequireAdjustment, so a true flag with a
        /// null threshold is not prevented here.
        /// </summary>
        public decimal? AdjustmentThreshold { get; set; }

        /// <summary>
        /// Percent of Tolerance (POT) measures the percentage error relative to the test point value: POT = (MEAN – TP) / TP
        /// </summary>
        public decimal? PercentOfTolerance { get; set; }
        /// <summary>
        /// Text form of PercentOfTolerance. The decimal itself is not computed in this class, so it
        /// holds whatever value it was given.
        /// </summary>
        public string? PercentOfToleranceExtended { get; set; }

        // CV
        public double? CV { get; set; }
        /// <summary>
        /// Raw twin of CV, following the same pattern as MeanRaw and SDRaw.
        /// </summary>
        public double? CVRaw { get; set; }
        public int? CVDecimalPlaces { get; set; }
        public string? CVExtended { get; set; }

        /// <summary>
        /// Range and Delta each pair a double with an Extended string, with no raw value or
        /// decimal-place count.
        /// </summary>
        public double? Range { get; set; }
        public string? RangeExtended { get; set; }
        public double? Delta { get; set; }
        public string? DeltaExtended { get; set; }
        /// <summary>
        /// Result is a nullable int rather than an enum, so any integer can be stored.
        /// </summary>
        public int? Result { get; set; }
        public double? Mu { get; set; }
        public string? MuExtended { get; set; }

        public double? Cmc { get; set; } // The Adjusted CMC for displaying adjusted CMCs that are less than the instruments resolution (TSD3621)
        /// <summary>
        /// The budget is kept as text with its own significant-digit count, apart from the numeric
        /// CalculatedUncertainty.
        /// </summary>
        public string? UncertaintyBudget { get; set; }
        public int? UncertaintyBudgetSignificantDigits { get; set; }
        public double? CalculatedUncertainty { get; set; }

        /// <summary>
        /// TUR and TAR follow the statistics pattern minus the Extended string: a display value, a
        /// raw value and a decimal-place count.
        /// </summary>
        public double? Tur { get; set; }
        public double? TurRaw { get; set; }
        public int? TURDecimalPlaces { get; set; }

        public double? Tar { get; set; }
        public double? TARRaw { get; set; }
        public int? TARDecimalPlaces { get; set; }

        /// <summary>
        /// GuardBand is text and GuardBandLogic is a separate nullable value. This class does not
        /// derive either one from the other.
        /// </summary>
        public string? GuardBand { get; set; }
        public GuardBandLogic? GuardBandLogic { get; set; }
        public double? LabMU { get; set; }
        public int? Channel { get; set; }

        public string? UpdatedBy { get; set; }
        public DateTime? UpdatedOn { get; set; }

        // Measurement Spec Points
        public string? AbbreviatedUOM { get; set; }
        public string? SpecificationTitle { get; set; }
        public string? SpecificationSubtitle { get; set; }
        public string? SpecificationGroup { get; set; }
        /// <summary>
        /// BatchType is stored as int, not as MeasurementBatchType, so it can hold any integer,
        /// including one that no enum member has.
        /// </summary>
        public int BatchType { get; set; }
        /// <summary>
        /// Nullable result for the batch as a whole, held apart from the row-level Result.
        /// </summary>
        public int? BatchResult { get; set; }

        // Measurement Spec By Channel
        public bool IsByChannel { get; set; }
        /// <summary>
        /// ChannelCount can be null even when IsByChannel is true, because nothing here ties the
        /// two together.
        /// </summary>
        public int? ChannelCount { get; set; }

        // Measurement Conditions
        public DateTime? CommencedOn { get; set; }
        /// <summary>
        /// CommencedBy is free text beside the CommencedOn date.
        /// </summary>
        public string? CommencedBy { get; set; }
        /// <summary>
        /// Each quantity from ZFactor to WindSpeed has a matching string member with the Uom suffix
        /// below, fourteen of each, so a new factor needs both a value and a unit member.
        /// </summary>
        public decimal? ZFactor { get; set; }
        public decimal? AirBuoyancy { get; set; }
        public decimal? EvaporationRate { get; set; }
        public decimal? AirHumidity { get; set; }
        public decimal? Altitude { get; set; }
        public decimal? AmbientTemperature { get; set; }
        public decimal? BarometricPressure { get; set; }
        public decimal? LightIntensity { get; set; }
        public decimal? NoiseLevel { get; set; }
        public decimal? PhLevel { get; set; }
        public decimal? WaterConductivity { get; set; }
        public decimal? WaterTemperature { get; set; }
        public decimal? SolarRadiation { get; set; }
        public decimal? WindSpeed { get; set; }
        /// <summary>
        /// Units are plain strings, and nothing checks that a unit suits its value.
        /// </summary>
        public string? ZFactorUom { get; set; }
        public string? AirBuoyancyUom { get; set; }
        public string? EvaporationRateUom { get; set; }
        public string? AirHumidityUom { get; set; }
        public string? AltitudeUom { get; set; }
        public string? AmbientTemperatureUom { get; set; }
        public string? BarometricPressureUom { get; set; }
        public string? LightIntensityUom { get; set; }
        public string? NoiseLevelUom { get; set; }
        public string? PhLevelUom { get; set; }
        public string? WaterConductivityUom { get; set; }
        public string? WaterTemperatureUom { get; set; }
        public string? SolarRadiationUom { get; set; }
        public string? WindSpeedUom { get; set; }

        // Specification
        public string? SpecificationName { get; set; }
        public string? ParameterName { get; set; }
        /// <summary>
        /// Both order keys are non-nullable ints and default to 0 when unset.
        /// </summary>
        public int MeasurementSetDisplayOrder { get; set; }
        public int DisplayOrder { get; set; }
        public string? UnitOfMeasure { get; set; }
        public string? DisplayFormat { get; set; }
        public string? SubtitlesToReadings { get; set; }
        /// <summary>
        /// Precision is a nullable decimal, held beside the PrecisionType enum further down.
        /// </summary>
        public decimal? Precision { get; set; }

        // Point
        public decimal? Minimum { get; set; }
        /// <summary>
        /// Nominal and ExpectedValue can both be filled at once, and the UseExpectedValue flag is
        /// stored separately rather than derived from which one has a value.
        /// </summary>
        public decimal? Nominal { get; set; }

        public decimal? ExpectedValue { get; set; }
        /// <summary>
        /// String form of ExpectedValue, kept beside the decimal and the Extended text.
        /// </summary>
        public string? ExpectedValueRaw { get; set; }
        public decimal? TestValue { get; set; }
        public decimal? BaseValue { get; set; }
        public bool UseExpectedValue { get; set; }
        public ReadingEntryLogic ReadingEntryLogic { get; set; }
        /// <summary>
        /// ReadingEntryMath has a string counterpart, ReadingEntryMathString, near the end of the
        /// class.
        /// </summary>
        public ReadingEntryMath ReadingEntryMath { get; set; }
        public DoubleSubstitutionSequence DoubleSubstitutionSequence { get; set; }
        public string? NominalExtended { get; set; }
        public string? ExpectedValueExtended { get; set; }

        /// <summary>
        /// Maximum pairs with Minimum above, and nothing here checks that Minimum is not greater
        /// than Maximum.
        /// </summary>
        public decimal? Maximum { get; set; }
        public decimal? ToleranceMin { get; set; }
        public decimal? ToleranceMax { get; set; }
        public decimal? Resolution { get; set; }
        /// <summary>
        /// ResolutionCount is a non-nullable decimal while Resolution is nullable, so an unset
        /// count reads as 0 rather than null.
        /// </summary>
        public decimal ResolutionCount { get; set; }
        public string? MinMaxHeader { get; set; }

        // Environment
        public EnvironmentMask EnvironmentMask { get; set; }

        // Asset
        public string? DisplayName { get; set; }
        public string? DisplayPartNumber { get; set; }
        /// <summary>
        /// PartNumber is held separately from DisplayPartNumber, and neither is derived from the
        /// other.
        /// </summary>
        public string? PartNumber { get; set; }
        public int? VendorCompanyId { get; set; }

        // Service Order
        public int ServiceOrderNumber { get; set; }
        /// <summary>
        /// Text order number kept beside the integer ServiceOrderNumber.
        /// </summary>
        public string? CustomOrderNumber { get; set; }
        public string? CompletedByName { get; set; }
        public DateTime? CompletedOn { get; set; }

        // Service Item & Service
        public bool IsLimited { get; set; }
        public string? VendorTag { get; set; }
        public string? VendorServiceNotes { get; set; }
        public string? Room { get; set; }
        public string? SegmentName { get; set; }
        public string? ScheduleName { get; set; }
        public string? NextSegmentName { get; set; }
        public string? CertificateNumber { get; set; }
        /// <summary>
        /// WorkStatus is a plain int, so any integer can be stored.
        /// </summary>
        public int WorkStatus { get; set; }
        public string? ServiceType { get; set; }
        public string? ServiceLevel { get; set; }
        public string? ServiceComments { get; set; }
        public int? OrderItemNumber { get; set; }               // Order Item Number for Rentals (DRS-1488)

        // Asset
        public string? AssetTag { get; set; }
        public string? AssetUser { get; set; }
        public string? SerialNumber { get; set; }
        public string? SiteName { get; set; }
        /// <summary>
        /// Barcode, with a lowercase c, is a string separate from the BarCode image and
        /// BarCodeString above, and UpdateBarcodeData does not touch it.
        /// </summary>
        public string? Barcode { get; set; }
        public string? EquipmentId { get; set; }
        public string? LegacyIdentifier { get; set; }
        public string? AssetName { get; set; }
        public string? AssetDescription { get; set; }
        public string? ProductName { get; set; }                // This is the Unit Model Name
        public string? ProductDescription { get; set; }         // This is the Unit Model Description
        public string? AssetMaker { get; set; }                 // This is the Unit Model Manufacturer
        public string? Station { get; set; }

        /// <summary>
        /// The Change members are separate strings from AssetTag, AssetUser and SerialNumber, and
        /// this class never compares them with the originals.
        /// </summary>
        public string? AssetTagChange { get; set; }
        public string? AssetUserChange { get; set; }
        public string? SerialNumberChange { get; set; }
        public DateTime? ServiceDate { get; set; }

        public DateTime? NextServiceDate { get; set; }
        /// <summary>
        /// Non-nullable keys read as 0 when unset, while StandardId, ToolId and MeasurementToolId
        /// are nullable and read as null.
        /// </summary>
        public int ServiceOrderItemId { get; set; }
        public int ServiceOrderId { get; set; }
        public int MeasurementBatchId { get; set; }
        public int MeasurementId { get; set; }
        public int? StandardId { get; set; }
        public int? ToolId { get; set; }
        public int? MeasurementToolId { get; set; }
        public int MeasurementConditionId { get; set; }
        public int MeasurementPointId { get; set; }
        public int MeasurementSetId { get; set; }
        /// <summary>
        /// IsHidden is separate from HideFromCertificate further down, and this class does not
        /// combine them.
        /// </summary>
        public bool IsHidden { get; set; }
        /// <summary>
        /// Readings is a plain int held apart from the twenty Value slots, and nothing here limits
        /// it to twenty.
        /// </summary>
        public int Readings { get; set; }
        public ToleranceType ToleranceType { get; set; }
        /// <summary>
        /// Text form held beside the ToleranceType enum. The two are not kept in step here.
        /// </summary>
        public string? ToleranceTypeString { get; set; }
        public PrecisionType PrecisionType { get; set; }
        public SpecificationMode SpecificationMode { get; set; }
        public ToleranceMode ToleranceMode { get; set; }
        public ToleranceUnit ToleranceUnit { get; set; }

        // Shipment
        public string? PONumber { get; set; }
        public string? SecondaryPo { get; set; }
        /// <summary>
        /// ShippedDate and ShippedOn are separate nullable dates, and nothing here keeps them
        /// equal.
        /// </summary>
        public DateTime? ShippedDate { get; set; }
        public ShipmentStatus ShipmentStatus { get; set; }
        public DateTime? ShippedOn { get; set; }
        public DateTime? DeliveredOn { get; set; }
        public string? TrackingNumber { get; set; }
        public int PaymentTerms { get; set; }
        public string? ShippingMethod { get; set; }
        public string? Location { get; set; }
        public string? SiteAccessNotes { get; set; }

        // DRS-1252 Not Taken
        public MeasurementNotTakenResult? MeasurementNotTakenResult { get; set; }
        /// <summary>
        /// Not-taken details sit in three independent members, so a reason can exist without a
        /// result and the reverse.
        /// </summary>
        public bool HideFromCertificate { get; set; }
        public string? MeasurementNotTakenReason { get; set; }

        // Measurement Conditions Reading
        public string? EnvironmentText1 { get; set; }
        /// <summary>
        /// Six free-text environment slots, separate from the typed condition values above.
        /// </summary>
        public string? EnvironmentText2 { get; set; }
        public string? EnvironmentText3 { get; set; }
        public string? EnvironmentText4 { get; set; }
        public string? EnvironmentText5 { get; set; }
        public string? EnvironmentText6 { get; set; }

        /// <summary>
        /// Values is one string held beside the numbered slots, and this class does not build
        /// either from the other.
        /// </summary>
        public string? Values { get; set; }
        /// <summary>
        /// Readings use twenty fixed slots. Each ValueN has a RawValueN and a ValueSubtitleN with
        /// the same N, and a twenty-first reading has no slot.
        /// </summary>
        public string? Value1 { get; set; }
        public string? Value2 { get; set; }
        public string? Value3 { get; set; }
        public string? Value4 { get; set; }
        public string? Value5 { get; set; }
        public string? Value6 { get; set; }
        public string? Value7 { get; set; }
        public string? Value8 { get; set; }
        public string? Value9 { get; set; }
        public string? Value10 { get; set; }
        public string? Value11 { get; set; }
        public string? Value12 { get; set; }
        public string? Value13 { get; set; }
        public string? Value14 { get; set; }
        public string? Value15 { get; set; }
        public string? Value16 { get; set; }
        public string? Value17 { get; set; }
        public string? Value18 { get; set; }
        public string? Value19 { get; set; }
        public string? Value20 { get; set; }

        // Raw Reading
        public string? RawValue1 { get; set; }
        public string? RawValue2 { get; set; }
        public string? RawValue3 { get; set; }
        public string? RawValue4 { get; set; }
        public string? RawValue5 { get; set; }
        public string? RawValue6 { get; set; }
        public string? RawValue7 { get; set; }
        public string? RawValue8 { get; set; }
        public string? RawValue9 { get; set; }
        public string? RawValue10 { get; set; }
        public string? RawValue11 { get; set; }
        public string? RawValue12 { get; set; }
        public string? RawValue13 { get; set; }
        public string? RawValue14 { get; set; }
        public string? RawValue15 { get; set; }
        public string? RawValue16 { get; set; }
        public string? RawValue17 { get; set; }
        public string? RawValue18 { get; set; }
        public string? RawValue19 { get; set; }
        public string? RawValue20 { get; set; }

        // Subtitle Readings
        public string? ValueSubtitle1 { get; set; }
        public string? ValueSubtitle2 { get; set; }
        public string? ValueSubtitle3 { get; set; }
        public string? ValueSubtitle4 { get; set; }
        public string? ValueSubtitle5 { get; set; }
        public string? ValueSubtitle6 { get; set; }
        public string? ValueSubtitle7 { get; set; }
        public string? ValueSubtitle8 { get; set; }
        public string? ValueSubtitle9 { get; set; }
        public string? ValueSubtitle10 { get; set; }
        public string? ValueSubtitle11 { get; set; }
        public string? ValueSubtitle12 { get; set; }
        public string? ValueSubtitle13 { get; set; }
        public string? ValueSubtitle14 { get; set; }
        public string? ValueSubtitle15 { get; set; }
        public string? ValueSubtitle16 { get; set; }
        public string? ValueSubtitle17 { get; set; }
        public string? ValueSubtitle18 { get; set; }
        public string? ValueSubtitle19 { get; set; }
        public string? ValueSubtitle20 { get; set; }

        /// <summary>
        /// Obsolete without the error flag, so existing uses still compile and only raise a
        /// warning.
        /// </summary>
        [Obsolete("Don't use it anymore")]
        public string? EnvironmentFlags { get; set; }
        [Obsolete("Don't use it anymore")]
        public string? TemperatureUnit { get; set; }
        /// <summary>
        /// Read-only alias that returns MeasurementPointId. It has no setter, so it always equals
        /// that key.
        /// </summary>
        [Obsolete("Don't use it anymore")]
        public int MeasurementSpecificationId => MeasurementPointId;

        [Obsolete("Don't use it anymore")]
        public string? CreatedBy { get; set; }

        // This properties are not bind in SP
        public bool OnlyAsFound() => BatchType == (int)MeasurementBatchType.AsFound;
        /// <summary>
        /// Both helpers compare the raw int with an enum member's value, so they can't both be
        /// true, and a value that matches neither member makes both false.
        /// </summary>
        public bool OnlyAsLeft() => BatchType == (int)MeasurementBatchType.AsLeft;

        /// <summary>
        /// No code here assigns it, so it stays 0 until a caller sets it.
        /// </summary>
        public int SequenceNumberInGroup { get; set; }

        /// <summary>
        /// Text beside the ReadingEntryMath enum. The two are independent properties and are not
        /// synchronised.
        /// </summary>
        public string? ReadingEntryMathString { get; set; }
    }
}

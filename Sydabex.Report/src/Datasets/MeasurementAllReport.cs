/*
 * Combines an as-found and an as-left MeasurementReport into one flat, serializable row for report
 * datasets, with each per-measurement field repeated under an AsFound and an AsLeft prefix. The
 * public constructor reads each side through null-conditional access, so either report may be
 * null. A missing side leaves that side's nullable fields null, while its non-nullable fields fall
 * back to 0, false or DateTime.MinValue. Fields that describe the asset, order and service are
 * stored once: they are taken from the as-found report and fall back to the as-left report. After
 * construction, UpdateBarcodeData can attach barcode bytes and replace the barcode text, and every
 * stored property stays publicly settable.
 */
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Shared.Reports.Models;
using System;

namespace Sydabex.Report.Datasets
{
    /// <summary>
    /// Marked [Serializable] and sealed. Runtime serialization captures the backing field of each
    /// auto-property, so renaming or retyping a property changes the serialized shape of the row.
    /// </summary>
    [Serializable]
    public sealed class MeasurementAllReport : IBaseImage
    {
        /// <summary>
        /// The private parameterless constructor assigns nothing, so every property keeps its type
        /// default: null, 0, false or DateTime.MinValue. Outside code cannot call it directly,
        /// although reflection-based tooling that reaches non-public constructors can.
        /// </summary>
        private MeasurementAllReport()
		{
		}

		/// <summary>
		/// Either argument, or both, may be null without throwing, because every read goes through
		/// ?. and each non-nullable target gets an explicit fallback. Each assignment reads only
		/// from the two arguments and never from another property of this object, so the statements
		/// can be reordered freely. Passing the same report for both sides fills both prefixes with
		/// identical values.
		/// </summary>
		public MeasurementAllReport(MeasurementReport asFound, MeasurementReport asLeft)
        {
            this.AsLeftMeasurementSetName = asLeft?.MeasurementSetName;
            this.AsFoundMeasurementSetName = asFound?.MeasurementSetName;
            // MeasurementSetId lands in a non-nullable int, so the null-propagated value needs ??
            // 0. With asLeft null, AsLeftMeasurementSetId becomes 0, and consumers cannot tell a
            // missing side from a real id of 0.
            this.AsLeftMeasurementSetId = asLeft?.MeasurementSetId ?? 0;
            this.AsFoundMeasurementSetId = asFound?.MeasurementSetId ?? 0;
            // The not-taken reason and result are copied as they are on each side. A missing side
            // leaves both null, which differs from a report that carries an explicit result.
            this.AsFoundMeasurementNotTakenReason = asFound?.MeasurementNotTakenReason;
            this.AsLeftMeasurementNotTakenReason = asLeft?.MeasurementNotTakenReason;
            this.AsFoundMeasurementNotTakenResult = asFound?.MeasurementNotTakenResult;
            this.AsLeftMeasurementNotTakenResult = asLeft?.MeasurementNotTakenResult;
            // HideFromCertificate becomes false for a missing side, so an absent report never
            // turns the hide flag on.
            this.AsFoundHideFromCertificate = asFound?.HideFromCertificate ?? false;
            this.AsLeftHideFromCertificate = asLeft?.HideFromCertificate ?? false;
            // DecimalPlaces stays nullable, so a missing side yields null rather than an assumed
            // precision.
            this.AsLeftDecimalPlaces = asLeft?.DecimalPlaces;
            this.AsFoundDecimalPlaces = asFound?.DecimalPlaces;
            // The *Extended strings are copied straight from the source report. Nothing here
            // formats them or recomputes them from the numeric Mean, SD, Range, Delta, CV or
            // Nominal values, so they can disagree with those numbers if either is changed after
            // construction.
            this.AsLeftCVExtended = asLeft?.CVExtended;
            this.AsFoundCVExtended = asFound?.CVExtended;
            this.AsLeftSDExtended = asLeft?.SDExtended;
            this.AsLeftRangeExtended = asLeft?.RangeExtended;
            this.AsLeftDeltaExtended = asLeft?.DeltaExtended;
            this.AsFoundSDExtended = asFound?.SDExtended;
            this.AsFoundRangeExtended = asFound?.RangeExtended;
            this.AsFoundDeltaExtended = asFound?.DeltaExtended;
            this.AsLeftMeanExtended = asLeft?.MeanExtended;
            this.AsFoundMeanExtended = asFound?.MeanExtended;
            this.AsLeftNominalExtended = asLeft?.NominalExtended;
            this.AsFoundNominalExtended = asFound?.NominalExtended;
            // MinMaxHeader and MinMaxValueExtended are text copied per side. The numeric
            // MinimumMeasuredValue and MaximumMeasuredValue are copied separately further down.
            this.AsLeftMinMaxHeader = asLeft?.MinMaxHeader;
            this.AsFoundMinMaxHeader = asFound?.MinMaxHeader;
            this.AsFoundMinMaxValueExtended = asFound?.MinMaxValueExtended;
            this.AsLeftMinMaxValueExtended = asLeft?.MinMaxValueExtended;
            // Error is a double? and PercentOfTolerance is a decimal?, each with a preformatted
            // Extended string beside it. Both members of each pair come from the same source
            // report.
            this.AsFoundError = asFound?.Error;
            this.AsFoundErrorExtended = asFound?.ErrorExtended;
            this.AsLeftError = asLeft?.Error;
            this.AsLeftErrorExtended = asLeft?.ErrorExtended;
            this.AsFoundPercentOfTolerance = asFound?.PercentOfTolerance;
            this.AsFoundPercentOfToleranceExtended = asFound?.PercentOfToleranceExtended;
            this.AsLeftPercentOfTolerance = asLeft?.PercentOfTolerance;
            this.AsLeftPercentOfToleranceExtended = asLeft?.PercentOfToleranceExtended;
            // These are the primary-tool fields for the as-found side, and the as-left set is
            // copied later in the same order. The two sides are never merged, so a tool change
            // between as-found and as-left appears as differing values on the row.
            this.AsFoundPrimaryToolLastServiceDate = asFound?.PrimaryToolLastServiceDate;
            this.AsFoundPrimaryToolNextServiceDate = asFound?.PrimaryToolNextServiceDate;
            this.AsFoundPrimaryToolCalibratedBy = asFound?.PrimaryToolCalibratedBy;
            this.AsFoundPrimaryToolToolName = asFound?.PrimaryToolToolName;
            this.AsFoundPrimaryToolToolDescription = asFound?.PrimaryToolToolDescription;
            this.AsFoundPrimaryToolToolTypeName = asFound?.PrimaryToolToolTypeName;
            this.AsFoundPrimaryToolManufacturer = asFound?.PrimaryToolManufacturer;
            this.AsFoundPrimaryToolManufacturerPartNumber = asFound?.PrimaryToolManufacturerPartNumber;
            this.AsFoundPrimaryToolSerialNumber = asFound?.PrimaryToolSerialNumber;
            // The secondary-tool fields mirror the primary-tool block, and each one stays null
            // when asFound is null.
            this.AsFoundSecondaryToolLastServiceDate = asFound?.SecondaryToolLastServiceDate;
            this.AsFoundSecondaryToolNextServiceDate = asFound?.SecondaryToolNextServiceDate;
            this.AsFoundSecondaryToolCalibratedBy = asFound?.SecondaryToolCalibratedBy;
            this.AsFoundSecondaryToolToolName = asFound?.SecondaryToolToolName;
            this.AsFoundSecondaryToolToolDescription = asFound?.SecondaryToolToolDescription;
            this.AsFoundSecondaryToolToolTypeName = asFound?.SecondaryToolToolTypeName;
            this.AsFoundSecondaryToolManufacturer = asFound?.SecondaryToolManufacturer;
            this.AsFoundSecondaryToolManufacturerPartNumber = asFound?.SecondaryToolManufacturerPartNumber;
            this.AsFoundSecondaryToolSerialNumber = asFound?.SecondaryToolSerialNumber;
            // AdjustmentThreshold and the SD and CV header values are decimal? and stay null for a
            // missing side.
            this.AsFoundAdjustmentThreshold = asFound?.AdjustmentThreshold;
            this.AsFoundSDHeader = asFound?.SDHeader;
            this.AsFoundCVHeader = asFound?.CVHeader;
            // MeasurementLocalTime is a non-nullable DateTime, so a null asFound produces new
            // DateTime(), which is DateTime.MinValue, rather than null. Code that prints or
            // compares this field should check for that value whenever the as-found report may be
            // absent.
            this.AsFoundMeasurementLocalTime = asFound?.MeasurementLocalTime ?? new DateTime();
            // Tur and Tar are double?. The guard-band text and the GuardBandLogic value beside
            // them are copied separately and are not checked against each other here.
            this.AsFoundTur = asFound?.Tur;
            this.AsFoundTar = asFound?.Tar;
            this.AsFoundGuardBand = asFound?.GuardBand;
            this.AsFoundGuardBandLogic = asFound?.GuardBandLogic;
            // Unlike the set id above, MeasurementId and ToolId stay nullable, so null means the
            // side was missing or carried no id.
            this.AsFoundMeasurementId = asFound?.MeasurementId;
            this.AsFoundToolId = asFound?.ToolId;
            // ReadingEntryMath is kept as a nullable enum together with its string form. Both come
            // from the source, and neither is derived from the other here.
            this.AsFoundReadingEntryMath = asFound?.ReadingEntryMath;
            this.AsFoundReadingEntryMathString = asFound?.ReadingEntryMathString;
            // Reading slots Value1 to Value20 are copied one to one from the matching source
            // properties. Only these twenty slots exist on the row, and a slot that the source
            // leaves null stays null.
            this.AsFoundValue1 = asFound?.Value1;
            this.AsFoundValue2 = asFound?.Value2;
            this.AsFoundValue3 = asFound?.Value3;
            this.AsFoundValue4 = asFound?.Value4;
            this.AsFoundValue5 = asFound?.Value5;
            this.AsFoundValue6 = asFound?.Value6;
            this.AsFoundValue7 = asFound?.Value7;
            this.AsFoundValue8 = asFound?.Value8;
            this.AsFoundValue9 = asFound?.Value9;
            this.AsFoundValue10 = asFound?.Value10;
            this.AsFoundValue11 = asFound?.Value11;
            this.AsFoundValue12 = asFound?.Value12;
            this.AsFoundValue13 = asFound?.Value13;
            this.AsFoundValue14 = asFound?.Value14;
            this.AsFoundValue15 = asFound?.Value15;
            this.AsFoundValue16 = asFound?.Value16;
            this.AsFoundValue17 = asFound?.Value17;
            this.AsFoundValue18 = asFound?.Value18;
            this.AsFoundValue19 = asFound?.Value19;
            this.AsFoundValue20 = asFound?.Value20;
            // RawValue1 to RawValue20 are copied index for index beside Value1 to Value20. The row
            // links the two sets only by the shared number.
            this.AsFoundRawValue1 = asFound?.RawValue1;
            this.AsFoundRawValue2 = asFound?.RawValue2;
            this.AsFoundRawValue3 = asFound?.RawValue3;
            this.AsFoundRawValue4 = asFound?.RawValue4;
            this.AsFoundRawValue5 = asFound?.RawValue5;
            this.AsFoundRawValue6 = asFound?.RawValue6;
            this.AsFoundRawValue7 = asFound?.RawValue7;
            this.AsFoundRawValue8 = asFound?.RawValue8;
            this.AsFoundRawValue9 = asFound?.RawValue9;
            this.AsFoundRawValue10 = asFound?.RawValue10;
            this.AsFoundRawValue11 = asFound?.RawValue11;
            this.AsFoundRawValue12 = asFound?.RawValue12;
            this.AsFoundRawValue13 = asFound?.RawValue13;
            this.AsFoundRawValue14 = asFound?.RawValue14;
            this.AsFoundRawValue15 = asFound?.RawValue15;
            this.AsFoundRawValue16 = asFound?.RawValue16;
            this.AsFoundRawValue17 = asFound?.RawValue17;
            this.AsFoundRawValue18 = asFound?.RawValue18;
            this.AsFoundRawValue19 = asFound?.RawValue19;
            this.AsFoundRawValue20 = asFound?.RawValue20;
            // The statistics block (SD, Range, Delta, CV, Mu, Cmc, CalculatedUncertainty,
            // UncertaintyBudget and LabMU) is copied as stored on the source. No statistic is
            // recomputed from the reading slots.
            this.AsFoundSD = asFound?.SD;
            // AccuracyClass is text, while its Min and Max bounds are decimal?. All three come
            // from the same source report.
            this.AsFoundAccuracyClass = asFound?.AccuracyClass;
            this.AsFoundAccuracyClassMin = asFound?.AccuracyClassMin;
            this.AsFoundAccuracyClassMax = asFound?.AccuracyClassMax;
            this.AsFoundRange = asFound?.Range;
            this.AsFoundDelta = asFound?.Delta;
            this.AsFoundCV = asFound?.CV;
            this.AsFoundMu = asFound?.Mu;
            this.AsFoundCmc = asFound?.Cmc;
            this.AsFoundCalculatedUncertainty = asFound?.CalculatedUncertainty;
            this.AsFoundUncertaintyBudget = asFound?.UncertaintyBudget;
            this.AsFoundLabMU = asFound?.LabMU;
            this.AsFoundMean = asFound?.Mean;
            this.AsFoundMeanRaw = asFound?.MeanRaw;
            // Result is held as an int?, so a missing side gives null rather than a pass or fail
            // code.
            this.AsFoundResult = asFound?.Result;
            this.AsFoundChannel = asFound?.Channel;
            this.AsFoundUpdatedBy = asFound?.UpdatedBy;
            this.AsFoundUpdatedOn = asFound?.UpdatedOn;
            // Minimum and maximum measured values are double?. The as-left pair is copied in the
            // as-left block below.
            this.AsFoundMinimumMeasuredValue = asFound?.MinimumMeasuredValue;
            this.AsFoundMaximumMeasuredValue = asFound?.MaximumMeasuredValue;
            // The ids for batch, standard and measurement condition stay nullable, so a missing
            // side yields null, not 0.
            this.AsFoundMeasurementBatchId = asFound?.MeasurementBatchId;
            this.AsFoundStandardId = asFound?.StandardId;
            this.AsFoundSpecificationTitle = asFound?.SpecificationTitle;
            this.AsFoundSpecificationSubtitle = asFound?.SpecificationSubtitle;
            this.AsFoundSpecificationGroup = asFound?.SpecificationGroup;
            // BatchType is stored as a plain int. When asFound is null, the literal 0 is used
            // before the explicit cast, so a missing side reads as 0. That is the same number as
            // any BatchType value that converts to 0.
            this.AsFoundBatchType = (int)(asFound?.BatchType ?? 0);
            // BatchResult is cast to int? instead, so a missing side stays null rather than 0. The
            // two batch fields therefore treat an absent report differently.
            this.AsFoundBatchResult = (int?)asFound?.BatchResult;
            // IsByChannel falls back to false for a missing side, while ChannelCount and the
            // commenced time and user stay null.
            this.AsFoundIsByChannel = asFound?.IsByChannel ?? false;
            this.AsFoundChannelCount = asFound?.ChannelCount;
            this.AsFoundCommencedOn = asFound?.CommencedOn;
            this.AsFoundCommencedBy = asFound?.CommencedBy;
            this.AsFoundMeasurementConditionId = asFound?.MeasurementConditionId;
            // The environmental readings are decimal? values, each paired with a Uom string copied
            // a little further down. The number and its unit always come from the same report, and
            // nothing here converts between units.
            this.AsFoundZFactor = asFound?.ZFactor;
            this.AsFoundAirBuoyancy = asFound?.AirBuoyancy;
            this.AsFoundEvaporationRate = asFound?.EvaporationRate;
            this.AsFoundAmbientTemperature = asFound?.AmbientTemperature;
            this.AsFoundAirHumidity = asFound?.AirHumidity;
            this.AsFoundBarometricPressure = asFound?.BarometricPressure;
            this.AsFoundAltitude = asFound?.Altitude;
            this.AsFoundWindSpeed = asFound?.WindSpeed;
            this.AsFoundSolarRadiation = asFound?.SolarRadiation;
            this.AsFoundLightIntensity = asFound?.LightIntensity;
            this.AsFoundNoiseLevel = asFound?.NoiseLevel;
            this.AsFoundPhLevel = asFound?.PhLevel;
            this.AsFoundWaterConductivity = asFound?.WaterConductivity;
            this.AsFoundWaterTemperature = asFound?.WaterTemperature;
            // These are the unit strings for the environmental readings above, copied in the same
            // order, one per reading.
            this.AsFoundZFactorUom = asFound?.ZFactorUom;
            this.AsFoundAirBuoyancyUom = asFound?.AirBuoyancyUom;
            this.AsFoundEvaporationRateUom = asFound?.EvaporationRateUom;
            this.AsFoundAmbientTemperatureUom = asFound?.AmbientTemperatureUom;
            this.AsFoundAirHumidityUom = asFound?.AirHumidityUom;
            this.AsFoundBarometricPressureUom = asFound?.BarometricPressureUom;
            this.AsFoundAltitudeUom = asFound?.AltitudeUom;
            this.AsFoundWindSpeedUom = asFound?.WindSpeedUom;
            this.AsFoundSolarRadiationUom = asFound?.SolarRadiationUom;
            this.AsFoundLightIntensityUom = asFound?.LightIntensityUom;
            this.AsFoundNoiseLevelUom = asFound?.NoiseLevelUom;
            this.AsFoundPhLevelUom = asFound?.PhLevelUom;
            this.AsFoundWaterConductivityUom = asFound?.WaterConductivityUom;
            this.AsFoundWaterTemperatureUom = asFound?.WaterTemperatureUom;
            // MeasurementPointId also backs the obsolete AsFoundMeasurementSpecificationId, which
            // reads this property.
            this.AsFoundMeasurementPointId = asFound?.MeasurementPointId;
            // ParameterId and DisplayOrder are non-nullable ints, so a missing side becomes 0. If
            // rows are sorted by AsFoundDisplayOrder, a row with no as-found report sorts as order
            // 0.
            this.AsFoundParameterId = asFound?.ParameterId ?? 0;
            this.AsFoundSpecificationName = asFound?.SpecificationName;
            this.AsFoundParameterName = asFound?.ParameterName;
            this.AsFoundDisplayOrder = asFound?.DisplayOrder ?? 0;
            this.AsFoundUnitOfMeasure = asFound?.UnitOfMeasure;
            // DisplayFormat, Precision and PrecisionType are copied untouched. This class never
            // applies them to the values it holds.
            this.AsFoundDisplayFormat = asFound?.DisplayFormat;
            this.AsFoundPrecision = asFound?.Precision;
            this.AsFoundPrecisionType = asFound?.PrecisionType;
            // Minimum, Nominal, Maximum, ExpectedValue, TestValue and BaseValue stay decimal?.
            // ExpectedValueRaw keeps the source's text form beside the number.
            this.AsFoundMinimum = asFound?.Minimum;
            this.AsFoundNominal = asFound?.Nominal;
            this.AsFoundExpectedValue = asFound?.ExpectedValue;
            this.AsFoundExpectedValueRaw = asFound?.ExpectedValueRaw;
            this.AsFoundTestValue = asFound?.TestValue;
            this.AsFoundBaseValue = asFound?.BaseValue;
            this.AsFoundResolution = asFound?.Resolution;
            // ResolutionCount is a non-nullable decimal, so a missing side becomes 0 while
            // Resolution itself stays null.
            this.AsFoundResolutionCount = asFound?.ResolutionCount ?? 0;
            this.AsFoundAbbreviatedUOM = asFound?.AbbreviatedUOM;
            this.AsFoundMaximum = asFound?.Maximum;
            // Values is a single string copied as it is, held apart from the Value1 to Value20
            // slots.
            this.AsFoundValues = asFound?.Values;
            // IsAccredited falls back to false for a missing side, so an absent report never marks
            // the row accredited.
            this.AsFoundIsAccredited = asFound?.IsAccredited ?? false;
            // ToleranceType is cast to int?. The source's ToleranceMin and ToleranceMax go into
            // properties named ToleranceMinimum and ToleranceMaximum, so renaming either end must
            // keep this mapping in step.
            this.AsFoundToleranceType = (int?)asFound?.ToleranceType;
            this.AsFoundToleranceMinimum = asFound?.ToleranceMin;
            this.AsFoundToleranceMaximum = asFound?.ToleranceMax;
            // From here the as-left side repeats the as-found block with asLeft as the source. A
            // field added to one side needs a matching line here to keep the two halves symmetric.
            this.AsLeftPrimaryToolLastServiceDate = asLeft?.PrimaryToolLastServiceDate;
            this.AsLeftPrimaryToolNextServiceDate = asLeft?.PrimaryToolNextServiceDate;
            this.AsLeftPrimaryToolCalibratedBy = asLeft?.PrimaryToolCalibratedBy;
            this.AsLeftPrimaryToolToolName = asLeft?.PrimaryToolToolName;
            this.AsLeftPrimaryToolToolDescription = asLeft?.PrimaryToolToolDescription;
            this.AsLeftPrimaryToolToolTypeName = asLeft?.PrimaryToolToolTypeName;
            this.AsLeftPrimaryToolManufacturer = asLeft?.PrimaryToolManufacturer;
            this.AsLeftPrimaryToolManufacturerPartNumber = asLeft?.PrimaryToolManufacturerPartNumber;
            this.AsLeftPrimaryToolSerialNumber = asLeft?.PrimaryToolSerialNumber;
            this.AsLeftSecondaryToolLastServiceDate = asLeft?.SecondaryToolLastServiceDate;
            this.AsLeftSecondaryToolNextServiceDate = asLeft?.SecondaryToolNextServiceDate;
            this.AsLeftSecondaryToolCalibratedBy = asLeft?.SecondaryToolCalibratedBy;
            this.AsLeftSecondaryToolToolName = asLeft?.SecondaryToolToolName;
            this.AsLeftSecondaryToolToolDescription = asLeft?.SecondaryToolToolDescription;
            this.AsLeftSecondaryToolToolTypeName = asLeft?.SecondaryToolToolTypeName;
            this.AsLeftSecondaryToolManufacturer = asLeft?.SecondaryToolManufacturer;
            this.AsLeftSecondaryToolManufacturerPartNumber = asLeft?.SecondaryToolManufacturerPartNumber;
            this.AsLeftSecondaryToolSerialNumber = asLeft?.SecondaryToolSerialNumber;
            // The null rules match the as-found side: decimal? and string fields become null when
            // asLeft is null.
            this.AsLeftAdjustmentThreshold = asLeft?.AdjustmentThreshold;
            this.AsLeftSDHeader = asLeft?.SDHeader;
            this.AsLeftCVHeader = asLeft?.CVHeader;
            // As with the as-found time, a null asLeft yields DateTime.MinValue in a non-nullable
            // field instead of null.
            this.AsLeftMeasurementLocalTime = asLeft?.MeasurementLocalTime ?? new DateTime();
            this.AsLeftTur = asLeft?.Tur;
            this.AsLeftTar = asLeft?.Tar;
            this.AsLeftGuardBand = asLeft?.GuardBand;
            this.AsLeftGuardBandLogic = asLeft?.GuardBandLogic;
            this.AsLeftMeasurementId = asLeft?.MeasurementId;
            this.AsLeftToolId = asLeft?.ToolId;
            this.AsLeftReadingEntryMath = asLeft?.ReadingEntryMath;
            this.AsLeftReadingEntryMathString = asLeft?.ReadingEntryMathString;
            // The as-left reading slots line up index for index with the as-found slots, so slot n
            // of each side can be shown next to the other.
            this.AsLeftValue1 = asLeft?.Value1;
            this.AsLeftValue2 = asLeft?.Value2;
            this.AsLeftValue3 = asLeft?.Value3;
            this.AsLeftValue4 = asLeft?.Value4;
            this.AsLeftValue5 = asLeft?.Value5;
            this.AsLeftValue6 = asLeft?.Value6;
            this.AsLeftValue7 = asLeft?.Value7;
            this.AsLeftValue8 = asLeft?.Value8;
            this.AsLeftValue9 = asLeft?.Value9;
            this.AsLeftValue10 = asLeft?.Value10;
            this.AsLeftValue11 = asLeft?.Value11;
            this.AsLeftValue12 = asLeft?.Value12;
            this.AsLeftValue13 = asLeft?.Value13;
            this.AsLeftValue14 = asLeft?.Value14;
            this.AsLeftValue15 = asLeft?.Value15;
            this.AsLeftValue16 = asLeft?.Value16;
            this.AsLeftValue17 = asLeft?.Value17;
            this.AsLeftValue18 = asLeft?.Value18;
            this.AsLeftValue19 = asLeft?.Value19;
            this.AsLeftValue20 = asLeft?.Value20;
            // The as-left raw slots pair with AsLeftValue1 to AsLeftValue20 by number only, as on
            // the as-found side.
            this.AsLeftRawValue1 = asLeft?.RawValue1;
            this.AsLeftRawValue2 = asLeft?.RawValue2;
            this.AsLeftRawValue3 = asLeft?.RawValue3;
            this.AsLeftRawValue4 = asLeft?.RawValue4;
            this.AsLeftRawValue5 = asLeft?.RawValue5;
            this.AsLeftRawValue6 = asLeft?.RawValue6;
            this.AsLeftRawValue7 = asLeft?.RawValue7;
            this.AsLeftRawValue8 = asLeft?.RawValue8;
            this.AsLeftRawValue9 = asLeft?.RawValue9;
            this.AsLeftRawValue10 = asLeft?.RawValue10;
            this.AsLeftRawValue11 = asLeft?.RawValue11;
            this.AsLeftRawValue12 = asLeft?.RawValue12;
            this.AsLeftRawValue13 = asLeft?.RawValue13;
            this.AsLeftRawValue14 = asLeft?.RawValue14;
            this.AsLeftRawValue15 = asLeft?.RawValue15;
            this.AsLeftRawValue16 = asLeft?.RawValue16;
            this.AsLeftRawValue17 = asLeft?.RawValue17;
            this.AsLeftRawValue18 = asLeft?.RawValue18;
            this.AsLeftRawValue19 = asLeft?.RawValue19;
            this.AsLeftRawValue20 = asLeft?.RawValue20;
            // The as-left statistics are copied from asLeft without reference to the as-found
            // statistics. No difference between the two sides is computed on this row.
            this.AsLeftSD = asLeft?.SD;
            this.AsLeftAccuracyClass = asLeft?.AccuracyClass;
            this.AsLeftAccuracyClassMin = asLeft?.AccuracyClassMin;
            this.AsLeftAccuracyClassMax = asLeft?.AccuracyClassMax;
            this.AsLeftRange = asLeft?.Range;
            this.AsLeftDelta = asLeft?.Delta;
            this.AsLeftCV = asLeft?.CV;
            this.AsLeftMu = asLeft?.Mu;
            this.AsLeftCmc = asLeft?.Cmc;
            this.AsLeftCalculatedUncertainty = asLeft?.CalculatedUncertainty;
            this.AsLeftUncertaintyBudget = asLeft?.UncertaintyBudget;
            // In this block the measured min and max pair sits among the statistics rather than
            // after the channel fields. The order has no effect, because every assignment is
            // independent.
            this.AsLeftMinimumMeasuredValue = asLeft?.MinimumMeasuredValue;
            this.AsLeftMaximumMeasuredValue = asLeft?.MaximumMeasuredValue;
            this.AsLeftLabMU = asLeft?.LabMU;
            this.AsLeftMean = asLeft?.Mean;
            this.AsLeftMeanRaw = asLeft?.MeanRaw;
            this.AsLeftResult = asLeft?.Result;
            this.AsLeftChannel = asLeft?.Channel;
            this.AsLeftUpdatedBy = asLeft?.UpdatedBy;
            this.AsLeftUpdatedOn = asLeft?.UpdatedOn;
            this.AsLeftMeasurementBatchId = asLeft?.MeasurementBatchId;
            this.AsLeftStandardId = asLeft?.StandardId;
            this.AsLeftSpecificationTitle = asLeft?.SpecificationTitle;
            this.AsLeftSpecificationSubtitle = asLeft?.SpecificationSubtitle;
            this.AsLeftSpecificationGroup = asLeft?.SpecificationGroup;
            // This uses the same int cast and 0 fallback as AsFoundBatchType, and BatchResult
            // again stays null for a missing side.
            this.AsLeftBatchType = (int)(asLeft?.BatchType ?? 0);
            this.AsLeftBatchResult = (int?)asLeft?.BatchResult;
            // IsByChannel falls back to false when asLeft is null, as on the as-found side.
            this.AsLeftIsByChannel = asLeft?.IsByChannel ?? false;
            this.AsLeftChannelCount = asLeft?.ChannelCount;
            this.AsLeftCommencedOn = asLeft?.CommencedOn;
            this.AsLeftCommencedBy = asLeft?.CommencedBy;
            this.AsLeftMeasurementConditionId = asLeft?.MeasurementConditionId;
            this.AsLeftZFactor = asLeft?.ZFactor;
            this.AsLeftAirBuoyancy = asLeft?.AirBuoyancy;
            this.AsLeftEvaporationRate = asLeft?.EvaporationRate;
            this.AsLeftAmbientTemperature = asLeft?.AmbientTemperature;
            this.AsLeftAirHumidity = asLeft?.AirHumidity;
            this.AsLeftBarometricPressure = asLeft?.BarometricPressure;
            this.AsLeftAltitude = asLeft?.Altitude;
            this.AsLeftWindSpeed = asLeft?.WindSpeed;
            this.AsLeftSolarRadiation = asLeft?.SolarRadiation;
            this.AsLeftLightIntensity = asLeft?.LightIntensity;
            this.AsLeftNoiseLevel = asLeft?.NoiseLevel;
            this.AsLeftPhLevel = asLeft?.PhLevel;
            this.AsLeftWaterConductivity = asLeft?.WaterConductivity;
            this.AsLeftWaterTemperature = asLeft?.WaterTemperature;
            this.AsLeftZFactorUom = asLeft?.ZFactorUom;
            this.AsLeftAirBuoyancyUom = asLeft?.AirBuoyancyUom;
            this.AsLeftEvaporationRateUom = asLeft?.EvaporationRateUom;
            this.AsLeftAmbientTemperatureUom = asLeft?.AmbientTemperatureUom;
            this.AsLeftAirHumidityUom = asLeft?.AirHumidityUom;
            this.AsLeftBarometricPressureUom = asLeft?.BarometricPressureUom;
            this.AsLeftAltitudeUom = asLeft?.AltitudeUom;
            this.AsLeftWindSpeedUom = asLeft?.WindSpeedUom;
            this.AsLeftSolarRadiationUom = asLeft?.SolarRadiationUom;
            this.AsLeftLightIntensityUom = asLeft?.LightIntensityUom;
            this.AsLeftNoiseLevelUom = asLeft?.NoiseLevelUom;
            this.AsLeftPhLevelUom = asLeft?.PhLevelUom;
            this.AsLeftWaterConductivityUom = asLeft?.WaterConductivityUom;
            this.AsLeftWaterTemperatureUom = asLeft?.WaterTemperatureUom;
            this.AsLeftMeasurementPointId = asLeft?.MeasurementPointId;
            // ParameterId, DisplayOrder and, below, ResolutionCount fall back to 0 for a missing
            // as-left report, matching the as-found rules.
            this.AsLeftParameterId = asLeft?.ParameterId ?? 0;
            this.AsLeftSpecificationName = asLeft?.SpecificationName;
            this.AsLeftParameterName = asLeft?.ParameterName;
            this.AsLeftDisplayOrder = asLeft?.DisplayOrder ?? 0;
            this.AsLeftUnitOfMeasure = asLeft?.UnitOfMeasure;
            this.AsLeftDisplayFormat = asLeft?.DisplayFormat;
            this.AsLeftPrecision = asLeft?.Precision;
            this.AsLeftPrecisionType = asLeft?.PrecisionType;
            this.AsLeftMinimum = asLeft?.Minimum;
            this.AsLeftNominal = asLeft?.Nominal;
            this.AsLeftExpectedValue = asLeft?.ExpectedValue;
            this.AsLeftExpectedValueRaw = asLeft?.ExpectedValueRaw;
            this.AsLeftTestValue = asLeft?.TestValue;
            this.AsLeftBaseValue = asLeft?.BaseValue;
            this.AsLeftResolution = asLeft?.Resolution;
            // AsLeftResolutionCount is 0 with asLeft null, even though AsLeftResolution just above
            // stays null.
            this.AsLeftResolutionCount = asLeft?.ResolutionCount ?? 0;
            this.AsLeftAbbreviatedUOM = asLeft?.AbbreviatedUOM;
            this.AsLeftMaximum = asLeft?.Maximum;
            this.AsLeftValues = asLeft?.Values;
            this.AsLeftIsAccredited = asLeft?.IsAccredited ?? false;
            // This uses the same int? cast and the same ToleranceMin/Max to Minimum/Maximum
            // renaming as the as-found side.
            this.AsLeftToleranceType = (int?)asLeft?.ToleranceType;
            this.AsLeftToleranceMinimum = asLeft?.ToleranceMin;
            this.AsLeftToleranceMaximum = asLeft?.ToleranceMax;
            // The shared fields start here. Each is read from asFound first and, through ??, from
            // asLeft when the as-found value is null. The fallback applies per field, so one row
            // can mix both reports. For example, a null as-found PONumber with a set as-left
            // PONumber gives the as-left number, while ShippedDate may still come from asFound.
            this.PONumber = asFound?.PONumber ?? asLeft?.PONumber;
            this.ShippedDate = asFound?.ShippedDate ?? asLeft?.ShippedDate;
            // PaymentTerms chooses by report, not by value. Whenever asFound is non-null, its
            // PaymentTerms is used even if null, and asLeft is read only when asFound itself is
            // null. Example: asFound present with PaymentTerms null and asLeft with 30 gives null
            // here, where the ?? pattern on the lines around it would give 30.
            this.PaymentTerms = asFound != null ? asFound.PaymentTerms : asLeft?.PaymentTerms;
            this.TrackingNumber = asFound?.TrackingNumber ?? asLeft?.TrackingNumber;
            this.ShippingMethod = asFound?.ShippingMethod ?? asLeft?.ShippingMethod;
            this.SiteAccessNotes = asFound?.SiteAccessNotes ?? asLeft?.SiteAccessNotes;
            this.Location = asFound?.Location ?? asLeft?.Location;
            this.AssetTag = asFound?.AssetTag ?? asLeft?.AssetTag;
            this.AssetUser = asFound?.AssetUser ?? asLeft?.AssetUser;
            // SerialNumber and the related asset fields each fall back on their own, so the serial
            // number can come from one report and the asset tag from the other.
            this.SerialNumber = asFound?.SerialNumber ?? asLeft?.SerialNumber;
            this.Barcode = asFound?.Barcode ?? asLeft?.Barcode;
            this.EquipmentId = asFound?.EquipmentId ?? asLeft?.EquipmentId;
            this.LegacyIdentifier = asFound?.LegacyIdentifier ?? asLeft?.LegacyIdentifier;
            this.AssetName = asFound?.AssetName ?? asLeft?.AssetName;
            this.AssetDescription = asFound?.AssetDescription ?? asLeft?.AssetDescription;
            this.ProductName = asFound?.ProductName ?? asLeft?.ProductName;
            this.ProductDescription = asFound?.ProductDescription ?? asLeft?.ProductDescription;
            this.AssetMaker = asFound?.AssetMaker ?? asLeft?.AssetMaker;
            this.AssetTagChange = asFound?.AssetTagChange ?? asLeft?.AssetTagChange;
            this.AssetUserChange = asFound?.AssetUserChange ?? asLeft?.AssetUserChange;
            this.SerialNumberChange = asFound?.SerialNumberChange ?? asLeft?.SerialNumberChange;
            this.ServiceDate = asFound?.ServiceDate ?? asLeft?.ServiceDate;
            // ServiceOrderItemId, ServiceOrderNumber, WorkStatus and IsLimited are non-nullable,
            // so their chains end in 0 or false. That default applies only when neither report
            // supplies a value.
            this.ServiceOrderItemId = asFound?.ServiceOrderItemId ?? asLeft?.ServiceOrderItemId ?? 0;
            this.NextServiceDate = asFound?.NextServiceDate ?? asLeft?.NextServiceDate;
            this.SiteName = asFound?.SiteName ?? asLeft?.SiteName;
            this.VendorCompanyId = asFound?.VendorCompanyId ?? asLeft?.VendorCompanyId;
            // ServiceOrderNumber follows the same chain, so 0 means neither report gave a value.
            this.ServiceOrderNumber = asFound?.ServiceOrderNumber ?? asLeft?.ServiceOrderNumber ?? 0;
            this.BarCodeString = asFound?.BarCodeString ?? asLeft?.BarCodeString;
            this.CompletedByName = asFound?.CompletedByName ?? asLeft?.CompletedByName;
            this.CompletedOn = asFound?.CompletedOn ?? asLeft?.CompletedOn;
            // IsLimited is false when neither report supplies a value. A non-null false from
            // asFound is a real value and is kept rather than replaced by asLeft's.
            this.IsLimited = asFound?.IsLimited ?? asLeft?.IsLimited ?? false;
            this.VendorTag = asFound?.VendorTag ?? asLeft?.VendorTag;
            this.Room = asFound?.Room ?? asLeft?.Room;
            this.SegmentName = asFound?.SegmentName ?? asLeft?.SegmentName;
            this.ScheduleName = asFound?.ScheduleName ?? asLeft?.ScheduleName;
            this.NextSegmentName = asFound?.NextSegmentName ?? asLeft?.NextSegmentName;
            this.CertificateNumber = asFound?.CertificateNumber ?? asLeft?.CertificateNumber;
            // WorkStatus falls back to 0 when neither report has one, so 0 also stands for "not
            // supplied".
            this.WorkStatus = asFound?.WorkStatus ?? asLeft?.WorkStatus ?? 0;
            this.ServiceType = asFound?.ServiceType ?? asLeft?.ServiceType;
            this.ServiceLevel = asFound?.ServiceLevel ?? asLeft?.ServiceLevel;
            this.ServiceComments = asFound?.ServiceComments ?? asLeft?.ServiceComments;
            this.OrderItemNumber = asFound?.OrderItemNumber ?? asLeft?.OrderItemNumber;
            this.DisplayName = asFound?.DisplayName ?? asLeft?.DisplayName;
            this.DisplayPartNumber = asFound?.DisplayPartNumber ?? asLeft?.DisplayPartNumber;
            this.PartNumber = asFound?.PartNumber ?? asLeft?.PartNumber;
            // The totals are decimal? and follow the as-found-first rule. Each total is taken
            // whole from one report, and the two reports are never added together.
            this.ServiceTotal = asFound?.ServiceTotal ?? asLeft?.ServiceTotal;
            this.RepairsTotal = asFound?.RepairsTotal ?? asLeft?.RepairsTotal;
            this.PartsTotal = asFound?.PartsTotal ?? asLeft?.PartsTotal;
        }

        /// <summary>
        /// ReadingEntryMath and its string form are held per side, and all four are plain copies of
        /// the source reports.
        /// </summary>
        public ReadingEntryMath? AsFoundReadingEntryMath { get; set; }
        public string AsFoundReadingEntryMathString { get; set; }
        public ReadingEntryMath? AsLeftReadingEntryMath { get; set; }
        public string AsLeftReadingEntryMathString { get; set; }
        /// <summary>
        /// ToleranceType is held as an int? after the constructor's cast, so consumers compare it
        /// against numeric codes.
        /// </summary>
        public int? AsLeftToleranceType { get; set; }
		public decimal? AsLeftToleranceMinimum { get; set; }
		public decimal? AsLeftToleranceMaximum { get; set; }
		public int? AsFoundToleranceType { get; set; }
		public decimal? AsFoundToleranceMinimum { get; set; }
		public decimal? AsFoundToleranceMaximum { get; set; }
		public byte[] QrCode { get; set; }
		/// <summary>
		/// BarCode holds bytes and is set only through UpdateBarcodeData or its own setter, never
		/// by the constructor. It is separate from the Barcode string copied from the reports.
		/// </summary>
		public byte[] BarCode { get; set; }
		/// <summary>
		/// BarCodeString is first copied from the reports, as-found first, and UpdateBarcodeData
		/// overwrites it.
		/// </summary>
		public string BarCodeString { get; set; }
		public string DisplayName { get; set; }
		public string DisplayPartNumber { get; set; }
		public string PartNumber { get; set; }
		public int? VendorCompanyId { get; set; }
		/// <summary>
		/// ServiceOrderNumber is non-nullable, so 0 stands for a value that neither report
		/// supplied.
		/// </summary>
		public int ServiceOrderNumber { get; set; }
		public string CompletedByName { get; set; }
		public DateTime? CompletedOn { get; set; }
		/// <summary>
		/// IsLimited is false by default and after construction whenever neither report gives a
		/// value.
		/// </summary>
		public bool IsLimited { get; set; }
		public string VendorTag { get; set; }
		public string Room { get; set; }
		public string SegmentName { get; set; }
		public string ScheduleName { get; set; }
		public string NextSegmentName { get; set; }
		public string CertificateNumber { get; set; }
		/// <summary>
		/// WorkStatus is an int with 0 as the fallback when both reports lack it.
		/// </summary>
		public int WorkStatus { get; set; }
		public string ServiceType { get; set; }
		public string ServiceLevel { get; set; }
		public string ServiceComments { get; set; }
		public int? OrderItemNumber { get; set; }
		public decimal? ServiceTotal { get; set; }
		public decimal? RepairsTotal { get; set; }
		public decimal? PartsTotal { get; set; }
		/// <summary>
		/// The asset identity fields are stored once for both sides and taken from the as-found
		/// report first.
		/// </summary>
		public string AssetTag { get; set; }
		public string AssetUser { get; set; }
		public string SerialNumber { get; set; }
		public string Barcode { get; set; }
		public string EquipmentId { get; set; }
		public string LegacyIdentifier { get; set; }
		public string AssetName { get; set; }
		public string AssetDescription { get; set; }
		public string ProductName { get; set; }
		public string ProductDescription { get; set; }
		public string AssetMaker { get; set; }
		/// <summary>
		/// The *Change fields are copied like any other shared string. No comparison with AssetTag,
		/// AssetUser or SerialNumber happens in this class.
		/// </summary>
		public string AssetTagChange { get; set; }
		public string AssetUserChange { get; set; }
		public string SerialNumberChange { get; set; }
		public DateTime? ServiceDate { get; set; }
		public DateTime? NextServiceDate { get; set; }
		/// <summary>
		/// ServiceOrderItemId is non-nullable and is 0 when neither report has one. It is distinct
		/// from the obsolete per-side ServiceOrderItemId properties.
		/// </summary>
		public int ServiceOrderItemId { get; set; }
		public string SiteName { get; set; }
		public string PONumber { get; set; }
		public DateTime? ShippedDate { get; set; }
		public string TrackingNumber { get; set; }
		/// <summary>
		/// PaymentTerms is the one shared field that does not fall back per value; see the
		/// constructor.
		/// </summary>
		public int? PaymentTerms { get; set; }
		public string ShippingMethod { get; set; }
		public string Location { get; set; }
		public string SiteAccessNotes { get; set; }
		public int? AsLeftDecimalPlaces { get; set; }
		public string AsLeftMeasurementSetName { get; set; }
		/// <summary>
		/// AsLeftMeasurementSetId is 0 when asLeft is null, not null.
		/// </summary>
		public int AsLeftMeasurementSetId { get; set; }
		public string AsLeftMeanExtended { get; set; }
		public string AsLeftSDExtended { get; set; }
		public string AsLeftRangeExtended { get; set; }
		public string AsLeftDeltaExtended { get; set; }
		public string AsLeftCVExtended { get; set; }
		public string AsLeftNominalExtended { get; set; }
		public string AsLeftMinMaxHeader { get; set; }
		/// <summary>
		/// The as-left measured minimum and maximum are double?, unlike the decimal? specification
		/// bounds.
		/// </summary>
		public double? AsLeftMinimumMeasuredValue { get; set; }
		public double? AsLeftMaximumMeasuredValue { get; set; }
		public string AsLeftMinMaxValueExtended { get; set; }
		public DateTime? AsLeftPrimaryToolLastServiceDate { get; set; }
		public DateTime? AsLeftPrimaryToolNextServiceDate { get; set; }
		public string AsLeftPrimaryToolCalibratedBy { get; set; }
		public string AsLeftPrimaryToolToolName { get; set; }
		public string AsLeftPrimaryToolToolDescription { get; set; }
		public string AsLeftPrimaryToolToolTypeName { get; set; }
		public string AsLeftPrimaryToolManufacturer { get; set; }
		public string AsLeftPrimaryToolManufacturerPartNumber { get; set; }
		public string AsLeftPrimaryToolSerialNumber { get; set; }
		/// <summary>
		/// AsFoundMeasurementSetName is null and AsFoundMeasurementSetId is 0 when asFound is null.
		/// </summary>
		public string AsFoundMeasurementSetName { get; set; }
		public int AsFoundMeasurementSetId { get; set; }
		public int? AsFoundDecimalPlaces { get; set; }
		public string AsFoundMeanExtended { get; set; }
		public string AsFoundSDExtended { get; set; }
		public string AsFoundRangeExtended { get; set; }
		public string AsFoundDeltaExtended { get; set; }
		public string AsFoundCVExtended { get; set; }
		public string AsFoundNominalExtended { get; set; }
		public string AsFoundMinMaxHeader { get; set; }
		public double? AsFoundMinimumMeasuredValue { get; set; }
		public double? AsFoundMaximumMeasuredValue { get; set; }
		public string AsFoundMinMaxValueExtended { get; set; }
		/// <summary>
		/// Error is double? while PercentOfTolerance below is decimal?, so arithmetic mixing them
		/// needs an explicit conversion.
		/// </summary>
		public double? AsFoundError { get; set; }
		public string AsFoundErrorExtended { get; set; }
		public double? AsLeftError { get; set; }
		public string AsLeftErrorExtended { get; set; }
		/// <summary>
		/// PercentOfTolerance pairs with its Extended string. Both are set together in the
		/// constructor and do not update each other afterwards.
		/// </summary>
		public decimal? AsFoundPercentOfTolerance { get; set; }
		public string AsFoundPercentOfToleranceExtended { get; set; }
		public decimal? AsLeftPercentOfTolerance { get; set; }
		public string AsLeftPercentOfToleranceExtended { get; set; }
		public DateTime? AsFoundPrimaryToolLastServiceDate { get; set; }
		public DateTime? AsFoundPrimaryToolNextServiceDate { get; set; }
		public string AsFoundPrimaryToolCalibratedBy { get; set; }
		public string AsFoundPrimaryToolToolName { get; set; }
		public string AsFoundPrimaryToolToolDescription { get; set; }
		public string AsFoundPrimaryToolToolTypeName { get; set; }
		public string AsFoundPrimaryToolManufacturer { get; set; }
		public string AsFoundPrimaryToolManufacturerPartNumber { get; set; }
		public string AsFoundPrimaryToolSerialNumber { get; set; }
		public DateTime? AsLeftSecondaryToolLastServiceDate { get; set; }
		public DateTime? AsLeftSecondaryToolNextServiceDate { get; set; }
		public string AsLeftSecondaryToolCalibratedBy { get; set; }
		public string AsLeftSecondaryToolToolName { get; set; }
		public string AsLeftSecondaryToolToolDescription { get; set; }
		public string AsLeftSecondaryToolToolTypeName { get; set; }
		public string AsLeftSecondaryToolManufacturer { get; set; }
		public string AsLeftSecondaryToolManufacturerPartNumber { get; set; }
		public string AsLeftSecondaryToolSerialNumber { get; set; }
		public DateTime? AsFoundSecondaryToolLastServiceDate { get; set; }
		public DateTime? AsFoundSecondaryToolNextServiceDate { get; set; }
		public string AsFoundSecondaryToolCalibratedBy { get; set; }
		public string AsFoundSecondaryToolToolName { get; set; }
		public string AsFoundSecondaryToolToolDescription { get; set; }
		public string AsFoundSecondaryToolToolTypeName { get; set; }
		public string AsFoundSecondaryToolManufacturer { get; set; }
		public string AsFoundSecondaryToolManufacturerPartNumber { get; set; }
		public string AsFoundSecondaryToolSerialNumber { get; set; }
        /// <summary>
        /// The not-taken result is a nullable enum, and null also covers a missing as-found report.
        /// </summary>
        public MeasurementNotTakenResult? AsFoundMeasurementNotTakenResult { get; set; }
		public bool AsFoundHideFromCertificate { get; set; }
		public string AsFoundMeasurementNotTakenReason { get; set; }
		/// <summary>
		/// The combined Values string per side is separate from the numbered slots.
		/// </summary>
		public string AsLeftValues { get; set; }
		public bool AsLeftIsAccredited { get; set; }
		public string AsFoundValues { get; set; }
        public bool AsFoundIsAccredited { get; set; }
		/// <summary>
		/// AsFoundParameterId is 0 when asFound is null.
		/// </summary>
		public int AsFoundParameterId { get; set; }
		public decimal? AsFoundSDHeader { get; set; }
		public decimal? AsFoundCVHeader { get; set; }
		/// <summary>
		/// A non-nullable time, so DateTime.MinValue marks a missing as-found report.
		/// </summary>
		public DateTime AsFoundMeasurementLocalTime { get; set; }
		/// <summary>
		/// The reading slots are strings, not numbers, so the source text, including any
		/// formatting, reaches the report unchanged.
		/// </summary>
		public string AsFoundValue1 { get; set; }
		public string AsFoundValue2 { get; set; }
		public string AsFoundValue3 { get; set; }
		public string AsFoundValue4 { get; set; }
		public string AsFoundValue5 { get; set; }
		public string AsFoundValue6 { get; set; }
		public string AsFoundValue7 { get; set; }
		public string AsFoundValue8 { get; set; }
		public string AsFoundValue9 { get; set; }
		public string AsFoundValue10 { get; set; }
		public string AsFoundValue11 { get; set; }
		public string AsFoundValue12 { get; set; }
		public string AsFoundValue13 { get; set; }
		public string AsFoundValue14 { get; set; }
		public string AsFoundValue15 { get; set; }
		public string AsFoundValue16 { get; set; }
		public string AsFoundValue17 { get; set; }
		public string AsFoundValue18 { get; set; }
		public string AsFoundValue19 { get; set; }
		public string AsFoundValue20 { get; set; }
		public string AsFoundRawValue1 { get; set; }
		public string AsFoundRawValue2 { get; set; }
		public string AsFoundRawValue3 { get; set; }
		public string AsFoundRawValue4 { get; set; }
		public string AsFoundRawValue5 { get; set; }
		public string AsFoundRawValue6 { get; set; }
		public string AsFoundRawValue7 { get; set; }
		public string AsFoundRawValue8 { get; set; }
		public string AsFoundRawValue9 { get; set; }
		public string AsFoundRawValue10 { get; set; }
		public string AsFoundRawValue11 { get; set; }
		public string AsFoundRawValue12 { get; set; }
		public string AsFoundRawValue13 { get; set; }
		public string AsFoundRawValue14 { get; set; }
		public string AsFoundRawValue15 { get; set; }
		public string AsFoundRawValue16 { get; set; }
		public string AsFoundRawValue17 { get; set; }
		public string AsFoundRawValue18 { get; set; }
		public string AsFoundRawValue19 { get; set; }
		public string AsFoundRawValue20 { get; set; }
		/// <summary>
		/// Mean and MeanRaw are double? copied from the source, not computed from the slots.
		/// </summary>
		public double? AsFoundMean { get; set; }
		public double? AsFoundMeanRaw { get; set; }
		public double? AsFoundSD { get; set; }
		public string AsFoundAccuracyClass { get; set; }
		public decimal? AsFoundAccuracyClassMin { get; set; }
		public decimal? AsFoundAccuracyClassMax { get; set; }
		public double? AsFoundRange { get; set; }
		public double? AsFoundDelta { get; set; }
		public double? AsFoundCV { get; set; }
		/// <summary>
		/// Result is an int?, so null covers both "no result" and "no as-found report".
		/// </summary>
		public int? AsFoundResult { get; set; }
		public double? AsFoundMu { get; set; }
		public double? AsFoundCmc { get; set; }
		public double? AsFoundCalculatedUncertainty { get; set; }
		public string AsFoundUncertaintyBudget { get; set; }
		public double? AsFoundLabMU { get; set; }
		public int? AsFoundChannel { get; set; }
		public string AsFoundUpdatedBy { get; set; }
		public DateTime? AsFoundUpdatedOn { get; set; }
		public string AsFoundAbbreviatedUOM { get; set; }
		public string AsFoundSpecificationTitle { get; set; }
		public string AsFoundSpecificationSubtitle { get; set; }
		public string AsFoundSpecificationGroup { get; set; }
		/// <summary>
		/// BatchType is a non-nullable int, so 0 covers a missing as-found report.
		/// </summary>
		public int AsFoundBatchType { get; set; }
		public int? AsFoundBatchResult { get; set; }
		public bool AsFoundIsByChannel { get; set; }
		public int? AsFoundChannelCount { get; set; }
		public DateTime? AsFoundCommencedOn { get; set; }
		public string AsFoundCommencedBy { get; set; }
		/// <summary>
		/// Marked [Obsolete], so code that uses it gets a build warning. Neither constructor
		/// assigns it, so it stays null unless set directly. The per-reading *Uom strings carry the
		/// units.
		/// </summary>
		[Obsolete("Don't use it anymore")]
		public string AsFoundTemperatureUnit { get; set; }
		/// <summary>
		/// The environmental readings are decimal? values, and each has its unit in the matching
		/// *Uom property below.
		/// </summary>
		public decimal? AsFoundZFactor { get; set; }
		public decimal? AsFoundAirBuoyancy { get; set; }
		public decimal? AsFoundEvaporationRate { get; set; }
		public decimal? AsFoundAmbientTemperature { get; set; }
		public decimal? AsFoundAirHumidity { get; set; }
		public decimal? AsFoundBarometricPressure { get; set; }
		public decimal? AsFoundAltitude { get; set; }
		public decimal? AsFoundWindSpeed { get; set; }
		public decimal? AsFoundSolarRadiation { get; set; }
		public decimal? AsFoundLightIntensity { get; set; }
		public decimal? AsFoundNoiseLevel { get; set; }
		public decimal? AsFoundPhLevel { get; set; }
		public decimal? AsFoundWaterConductivity { get; set; }
		public decimal? AsFoundWaterTemperature { get; set; }
		public decimal? AsFoundAdjustmentThreshold { get; set; }
		/// <summary>
		/// The unit strings pair by name with the readings above, for example
		/// AsFoundAmbientTemperatureUom with AsFoundAmbientTemperature.
		/// </summary>
		public string AsFoundZFactorUom { get; set; }
		public string AsFoundAirBuoyancyUom { get; set; }
		public string AsFoundEvaporationRateUom { get; set; }
		public string AsFoundAmbientTemperatureUom { get; set; }
		public string AsFoundAirHumidityUom { get; set; }
		public string AsFoundBarometricPressureUom { get; set; }
		public string AsFoundAltitudeUom { get; set; }
		public string AsFoundWindSpeedUom { get; set; }
		public string AsFoundSolarRadiationUom { get; set; }
		public string AsFoundLightIntensityUom { get; set; }
		public string AsFoundNoiseLevelUom { get; set; }
		public string AsFoundPhLevelUom { get; set; }
		public string AsFoundWaterConductivityUom { get; set; }
		public string AsFoundWaterTemperatureUom { get; set; }
		public string AsFoundSpecificationName { get; set; }
		public string AsFoundParameterName { get; set; }
		public int AsFoundDisplayOrder { get; set; }
		public string AsFoundUnitOfMeasure { get; set; }
		public string AsFoundDisplayFormat { get; set; }
		public decimal? AsFoundPrecision { get; set; }
		/// <summary>
		/// PrecisionType is kept as a nullable enum and is not used by this class.
		/// </summary>
		public PrecisionType? AsFoundPrecisionType { get; set; }
		public decimal? AsFoundMinimum { get; set; }
		public decimal? AsFoundNominal { get; set; }
		public decimal? AsFoundExpectedValue { get; set; }
		public string AsFoundExpectedValueRaw { get; set; }
		public decimal? AsFoundTestValue { get; set; }
		public decimal? AsFoundBaseValue { get; set; }
		public decimal? AsFoundMaximum { get; set; }
		public decimal? AsFoundResolution { get; set; }
		/// <summary>
		/// ResolutionCount is a non-nullable decimal, so 0 means either a real zero or a missing
		/// as-found report.
		/// </summary>
		public decimal AsFoundResolutionCount { get; set; }
		/// <summary>
		/// Marked [Obsolete] and never assigned by the constructor, so it stays null unless a
		/// caller sets it.
		/// </summary>
		[Obsolete("Don't use it anymore")]
		public string AsFoundEnvironmentFlags { get; set; }
		/// <summary>
		/// Marked [Obsolete] and left unassigned by the constructor. The shared ServiceOrderItemId
		/// is the one filled from the reports.
		/// </summary>
		[Obsolete("Don't use it anymore")]
		public int? AsFoundServiceOrderItemId { get; set; }
		public int? AsFoundMeasurementBatchId { get; set; }
		public int? AsFoundMeasurementId { get; set; }
		public int? AsFoundStandardId { get; set; }
		public int? AsFoundToolId { get; set; }
		public int? AsFoundMeasurementConditionId { get; set; }
		/// <summary>
		/// This obsolete read-only alias has no storage of its own and returns
		/// AsFoundMeasurementPointId on every read, so the two always match. Serialization based on
		/// fields does not store it separately.
		/// </summary>
		[Obsolete("Don't use it anymore")]
        public int? AsFoundMeasurementSpecificationId => AsFoundMeasurementPointId;
        /// <summary>
        /// The storage behind the obsolete AsFoundMeasurementSpecificationId alias.
        /// </summary>
        public int? AsFoundMeasurementPointId { get; set; }
		/// <summary>
		/// Tur and Tar are double? per side, null when that side's report is missing.
		/// </summary>
		public double? AsFoundTur { get; set; }
		public double? AsLeftTur { get; set; }
		public double? AsFoundTar { get; set; }
		public double? AsLeftTar { get; set; }
		public string AsFoundGuardBand { get; set; }
		public string AsLeftGuardBand { get; set; }
        /// <summary>
        /// GuardBandLogic stays a nullable enum, unlike BatchType and ToleranceType, which are
        /// flattened to int.
        /// </summary>
        public GuardBandLogic? AsFoundGuardBandLogic { get; set; }
        public GuardBandLogic? AsLeftGuardBandLogic { get; set; }
		/// <summary>
		/// AsLeftParameterId is 0 when asLeft is null.
		/// </summary>
		public int AsLeftParameterId { get; set; }
		public decimal? AsLeftSDHeader { get; set; }
		public decimal? AsLeftCVHeader { get; set; }
		/// <summary>
		/// DateTime.MinValue marks a missing as-left report.
		/// </summary>
		public DateTime AsLeftMeasurementLocalTime { get; set; }
		public string AsLeftValue1 { get; set; }
		public string AsLeftValue2 { get; set; }
		public string AsLeftValue3 { get; set; }
		public string AsLeftValue4 { get; set; }
		public string AsLeftValue5 { get; set; }
		public string AsLeftValue6 { get; set; }
		public string AsLeftValue7 { get; set; }
		public string AsLeftValue8 { get; set; }
		public string AsLeftValue9 { get; set; }
		public string AsLeftValue10 { get; set; }
		public string AsLeftValue11 { get; set; }
		public string AsLeftValue12 { get; set; }
		public string AsLeftValue13 { get; set; }
		public string AsLeftValue14 { get; set; }
		public string AsLeftValue15 { get; set; }
		public string AsLeftValue16 { get; set; }
		public string AsLeftValue17 { get; set; }
		public string AsLeftValue18 { get; set; }
		public string AsLeftValue19 { get; set; }
		public string AsLeftValue20 { get; set; }
		public string AsLeftRawValue1 { get; set; }
		public string AsLeftRawValue2 { get; set; }
		public string AsLeftRawValue3 { get; set; }
		public string AsLeftRawValue4 { get; set; }
		public string AsLeftRawValue5 { get; set; }
		public string AsLeftRawValue6 { get; set; }
		public string AsLeftRawValue7 { get; set; }
		public string AsLeftRawValue8 { get; set; }
		public string AsLeftRawValue9 { get; set; }
		public string AsLeftRawValue10 { get; set; }
		public string AsLeftRawValue11 { get; set; }
		public string AsLeftRawValue12 { get; set; }
		public string AsLeftRawValue13 { get; set; }
		public string AsLeftRawValue14 { get; set; }
		public string AsLeftRawValue15 { get; set; }
		public string AsLeftRawValue16 { get; set; }
		public string AsLeftRawValue17 { get; set; }
		public string AsLeftRawValue18 { get; set; }
		public string AsLeftRawValue19 { get; set; }
		public string AsLeftRawValue20 { get; set; }
		public double? AsLeftMean { get; set; }
		public double? AsLeftMeanRaw { get; set; }
		public double? AsLeftSD { get; set; }
		public string AsLeftAccuracyClass { get; set; }
		public decimal? AsLeftAccuracyClassMin { get; set; }
		public decimal? AsLeftAccuracyClassMax { get; set; }
		public double? AsLeftRange { get; set; }
		public double? AsLeftDelta { get; set; }
		public double? AsLeftCV { get; set; }
		public int? AsLeftResult { get; set; }
		public double? AsLeftMu { get; set; }
		public double? AsLeftCmc { get; set; }
		public double? AsLeftCalculatedUncertainty { get; set; }
		public string AsLeftUncertaintyBudget { get; set; }
		public double? AsLeftLabMU { get; set; }
		public int? AsLeftChannel { get; set; }
		public string AsLeftUpdatedBy { get; set; }
		public DateTime? AsLeftUpdatedOn { get; set; }
		public string AsLeftAbbreviatedUOM { get; set; }
		public string AsLeftSpecificationTitle { get; set; }
		public string AsLeftSpecificationSubtitle { get; set; }
		public string AsLeftSpecificationGroup { get; set; }
		/// <summary>
		/// AsLeftBatchType is 0 when asLeft is null, while AsLeftBatchResult stays null.
		/// </summary>
		public int AsLeftBatchType { get; set; }
		public int? AsLeftBatchResult { get; set; }
		public bool AsLeftIsByChannel { get; set; }
		public int? AsLeftChannelCount { get; set; }
		public DateTime? AsLeftCommencedOn { get; set; }
		public string AsLeftCommencedBy { get; set; }
		public decimal? AsLeftAdjustmentThreshold { get; set; }
		/// <summary>
		/// Marked [Obsolete] and never assigned by the constructor; the per-reading *Uom strings
		/// carry the as-left units.
		/// </summary>
		[Obsolete("Don't use it anymore")]
		public string AsLeftTemperatureUnit { get; set; }
		public decimal? AsLeftZFactor { get; set; }
		public decimal? AsLeftAirBuoyancy { get; set; }
		public decimal? AsLeftEvaporationRate { get; set; }
		public decimal? AsLeftAmbientTemperature { get; set; }
		public decimal? AsLeftAirHumidity { get; set; }
		public decimal? AsLeftBarometricPressure { get; set; }
		public decimal? AsLeftAltitude { get; set; }
		public decimal? AsLeftWindSpeed { get; set; }
		public decimal? AsLeftSolarRadiation { get; set; }
		public decimal? AsLeftLightIntensity { get; set; }
		public decimal? AsLeftNoiseLevel { get; set; }
		public decimal? AsLeftPhLevel { get; set; }
		public decimal? AsLeftWaterConductivity { get; set; }
		public decimal? AsLeftWaterTemperature { get; set; }
		public string AsLeftZFactorUom { get; set; }
		public string AsLeftAirBuoyancyUom { get; set; }
		public string AsLeftEvaporationRateUom { get; set; }
		public string AsLeftAmbientTemperatureUom { get; set; }
		public string AsLeftAirHumidityUom { get; set; }
		public string AsLeftBarometricPressureUom { get; set; }
		public string AsLeftAltitudeUom { get; set; }
		public string AsLeftWindSpeedUom { get; set; }
		public string AsLeftSolarRadiationUom { get; set; }
		public string AsLeftLightIntensityUom { get; set; }
		public string AsLeftNoiseLevelUom { get; set; }
		public string AsLeftPhLevelUom { get; set; }
		public string AsLeftWaterConductivityUom { get; set; }
		public string AsLeftWaterTemperatureUom { get; set; }
		public string AsLeftSpecificationName { get; set; }
		public string AsLeftParameterName { get; set; }
		public int AsLeftDisplayOrder { get; set; }
		public string AsLeftUnitOfMeasure { get; set; }
		public string AsLeftDisplayFormat { get; set; }
		public decimal? AsLeftPrecision { get; set; }
		public PrecisionType? AsLeftPrecisionType { get; set; }
		public decimal? AsLeftMinimum { get; set; }
		public decimal? AsLeftNominal { get; set; }
		public decimal? AsLeftExpectedValue { get; set; }
		public string AsLeftExpectedValueRaw { get; set; }
		public decimal? AsLeftTestValue { get; set; }
		public decimal? AsLeftBaseValue { get; set; }
		public decimal? AsLeftMaximum { get; set; }
		public decimal? AsLeftResolution { get; set; }
		/// <summary>
		/// AsLeftResolutionCount is 0 when asLeft is null.
		/// </summary>
		public decimal AsLeftResolutionCount { get; set; }
        /// <summary>
        /// A nullable enum, where null also covers a missing as-left report.
        /// </summary>
        public MeasurementNotTakenResult? AsLeftMeasurementNotTakenResult { get; set; }
		public bool AsLeftHideFromCertificate { get; set; }
		public string AsLeftMeasurementNotTakenReason { get; set; }
		/// <summary>
		/// Marked [Obsolete] and left unassigned by the constructor, so it stays null unless a
		/// caller sets it.
		/// </summary>
		[Obsolete("Don't use it anymore")]
		public string AsLeftEnvironmentFlags { get; set; }
		/// <summary>
		/// Marked [Obsolete] and not assigned; the shared ServiceOrderItemId carries the value from
		/// the reports.
		/// </summary>
		[Obsolete("Don't use it anymore")]
		public int? AsLeftServiceOrderItemId { get; set; }
		public int? AsLeftMeasurementBatchId { get; set; }
		public int? AsLeftMeasurementId { get; set; }
		public int? AsLeftStandardId { get; set; }
		public int? AsLeftToolId { get; set; }
		public int? AsLeftMeasurementConditionId { get; set; }
		/// <summary>
		/// This obsolete alias returns AsLeftMeasurementPointId on each read and has no setter or
		/// storage of its own.
		/// </summary>
		[Obsolete("Don't use it anymore")]
        public int? AsLeftMeasurementSpecificationId => AsLeftMeasurementPointId;

        /// <summary>
        /// The storage behind the obsolete AsLeftMeasurementSpecificationId alias.
        /// </summary>
        public int? AsLeftMeasurementPointId { get; set; }

        /// <summary>
        /// Attaches barcode data after construction. It stores the given array reference in
        /// BarCode, without copying it, so later changes to that array show through BarCode. It
        /// also replaces BarCodeString, including any value the constructor took from the reports.
        /// Null arguments are accepted and clear the fields.
        /// </summary>
        public void UpdateBarcodeData(byte[] barcode, string barCodeString)
        {
            BarCode = barcode;
            // This overwrites the text copied from the reports, so the latest call decides what
            // BarCodeString holds.
            BarCodeString = barCodeString;
        }
    }
}

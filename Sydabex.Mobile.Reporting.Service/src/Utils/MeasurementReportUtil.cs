/*
 * Fills in the display fields of measurement report rows and pairs as-found rows with as-left rows
 * for the combined report. UpdateAdditionalMeasurementReportData works in place in three passes:
 * it drops extra channel rows, derives per-row values (factors, limits, formatted statistics,
 * reading slots, hidden flag), then builds up to six environment texts. It ends by numbering rows
 * within their groups. GetMeasurementAllReportData relies on those sequence numbers to match rows,
 * so both input lists must have been through that numbering first. ToMeasurementChartModels turns
 * chart views into chart models, keeping only rows whose mean and SD pass the validity checks.
 */
using Newtonsoft.Json;
using Sydabex.Core.Lib.Measurements.ReadingEntryLogics;
using Sydabex.Core.Lib.Utils;
using Sydabex.Report.Chart.Models;
using Sydabex.Report.Core.Enums;
using Sydabex.Report.Datasets;
using Sydabex.Report.Views;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Sydabex.Core.Lib.Calculation;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Localization.Properties;
using Sydabex.Report.Helpers;

namespace Sydabex.Mobile.Reporting.Service.Utils
{
    internal static class MeasurementReportUtil
    {
        /// <summary>
        /// Mutates the given reports and may shrink the collection. Cleanup runs first so that
        /// later passes, and the final sequence numbering, only see the rows that remain.
        /// </summary>
        public static void UpdateAdditionalMeasurementReportData(ICollection<MeasurementReport> measurementReports, ICollection<MeasurementConditionFactorReport> measurementFactors)
        {
            // Clean measurements data
            foreach (var measurementGroup in measurementReports.GroupBy(item => item.MeasurementPointId))
            {
                // GroupBy reads the whole collection into its groups before it yields the first
                // one, so the removals below do not change the groups being walked.
                var firstMeasurement = measurementGroup.First();
                // The first row of the point decides for the whole group. A point with several
                // channels that is not recorded by channel keeps only its rows with Channel 1 or
                // lower.
                if (firstMeasurement.ChannelCount > 1 && !firstMeasurement.IsByChannel)
                {
                    // Remove extra measurements that could have been added for display purpose only
                    foreach (var extraMeasurement in measurementGroup.Where(item => item.Channel > 1))
                    {
                        measurementReports.Remove(extraMeasurement);
                    }

                }
            }

            foreach (var report in measurementReports)
            {
                // Derives the certificate number from the custom order number and the order item
                // number, and picks the shipped date from the status and its two candidate dates.
                report.CertificateNumber = ServiceOrderUtil.ServiceOrderItemFullNumber(report.CustomOrderNumber, report.OrderItemNumber);
                report.ShippedDate = OrderStatusDateUtil.GetShipmentStatusDate
                    (report.ShipmentStatus, report.ShippedOn, report.DeliveredOn);

                // Only the factors whose MeasurementConditionId matches this report are used. An
                // empty result leaves every factor value and unit null.
                var factors = measurementFactors.Where(item => item.MeasurementConditionId == report.MeasurementConditionId).ToList();

                report.ZFactor = GetFactorValue(factors, EnvironmentFactors.ZFactor);
                report.AirBuoyancy = GetFactorValue(factors, EnvironmentFactors.AirBuoyancy);
                report.EvaporationRate = GetFactorValue(factors, EnvironmentFactors.EvaporationRate);
                report.AirHumidity = GetFactorValue(factors, EnvironmentFactors.AirHumidity);
                report.Altitude = GetFactorValue(factors, EnvironmentFactors.Altitude);
                report.AmbientTemperature = GetFactorValue(factors, EnvironmentFactors.AmbientTemperature);
                report.BarometricPressure = GetFactorValue(factors, EnvironmentFactors.BarometricPressure);
                report.LightIntensity = GetFactorValue(factors, EnvironmentFactors.LightIntensity);
                report.NoiseLevel = GetFactorValue(factors, EnvironmentFactors.NoiseLevel);
                report.PhLevel = GetFactorValue(factors, EnvironmentFactors.PhLevel);
                report.WaterConductivity = GetFactorValue(factors, EnvironmentFactors.WaterConductivity);
                report.WaterTemperature = GetFactorValue(factors, EnvironmentFactors.WaterTemperature);
                report.SolarRadiation = GetFactorValue(factors, EnvironmentFactors.SolarRadiation);
                report.WindSpeed = GetFactorValue(factors, EnvironmentFactors.WindSpeed);

                report.ZFactorUom = GetFactorUom(factors, EnvironmentFactors.ZFactor);
                report.AirBuoyancyUom = GetFactorUom(factors, EnvironmentFactors.AirBuoyancy);
                report.EvaporationRateUom = GetFactorUom(factors, EnvironmentFactors.EvaporationRate);
                report.AirHumidityUom = GetFactorUom(factors, EnvironmentFactors.AirHumidity);
                report.AltitudeUom = GetFactorUom(factors, EnvironmentFactors.Altitude);
                report.AmbientTemperatureUom = GetFactorUom(factors, EnvironmentFactors.AmbientTemperature);
                report.BarometricPressureUom = GetFactorUom(factors, EnvironmentFactors.BarometricPressure);
                report.LightIntensityUom = GetFactorUom(factors, EnvironmentFactors.LightIntensity);
                report.NoiseLevelUom = GetFactorUom(factors, EnvironmentFactors.NoiseLevel);
                report.PhLevelUom = GetFactorUom(factors, EnvironmentFactors.PhLevel);
                report.WaterConductivityUom = GetFactorUom(factors, EnvironmentFactors.WaterConductivity);
                report.WaterTemperatureUom = GetFactorUom(factors, EnvironmentFactors.WaterTemperature);
                report.SolarRadiationUom = GetFactorUom(factors, EnvironmentFactors.SolarRadiation);
                report.WindSpeedUom = GetFactorUom(factors, EnvironmentFactors.WindSpeed);

                // The tolerance limits are built around the expected value chosen here from
                // Nominal, ExpectedValue and UseExpectedValue. The same chosen value feeds the SD
                // and CV headers below.
                var expectedValue = MeasurementMath.GetExpectedValue(report.Nominal, report.ExpectedValue, report.UseExpectedValue);

                var (min, max) = MeasurementMath.MeasurementMinMaxOld
                    (expectedValue, report.ToleranceMin, report.ToleranceMax, report.ToleranceType, report.ToleranceMode, report.ToleranceUnit, report.ResolutionCount, report.Resolution);

                report.Minimum = min;
                report.Maximum = max;
                // The null-conditional keeps a missing time as null. Otherwise the stored value is
                // replaced by its local-time conversion.
                report.MeasurementLocalTime = report.MeasurementLocalTime?.ToLocalTime(); ;
                report.MinMaxHeader = MeasurementMath.GetMinMaxString(min, max, report.DecimalPlaces);
                report.SDHeader = MeasurementMath.GetMaxAllowedSd(expectedValue, report.Precision, report.PrecisionType);
                report.CVHeader = MeasurementMath.GetMaxAllowedCv(expectedValue, report.Precision, report.PrecisionType);
                report.ToleranceTypeString =
                    MeasurementMath.GetToleranceTypeString(report.ToleranceType, report.ToleranceMode, report.ToleranceUnit, report.UnitOfMeasure);

                // Measured Values
                var values = ReadingEntryLogicFactory.Create(report.ReadingEntryLogic, report.ReadingEntryMath, report.DoubleSubstitutionSequence).DeserializeToStringArray(report.Values, report.Readings);
                report.ReadingEntryMathString = report.ReadingEntryMath.ToString("G");
                // The array fills the ten fixed report columns in order. Entries past the tenth
                // are not shown, and any slot past the array length keeps its previous value.
                if (values.Length > 0)
                {
                    report.Value1 = values[0];
                }
                if (values.Length > 1)
                {
                    report.Value2 = values[1];
                }
                if (values.Length > 2)
                {
                    report.Value3 = values[2];
                }
                if (values.Length > 3)
                {
                    report.Value4 = values[3];
                }
                if (values.Length > 4)
                {
                    report.Value5 = values[4];
                }
                if (values.Length > 5)
                {
                    report.Value6 = values[5];
                }
                if (values.Length > 6)
                {
                    report.Value7 = values[6];
                }
                if (values.Length > 7)
                {
                    report.Value8 = values[7];
                }
                if (values.Length > 8)
                {
                    report.Value9 = values[8];
                }
                if (values.Length > 9)
                {
                    report.Value10 = values[9];
                }

                // A missing measured minimum or maximum is passed as decimal.MinValue or
                // decimal.MaxValue, so GetMinMaxString always gets two bounds.
                report.MinMaxValueExtended = MeasurementMath.GetMinMaxString(
                    !report.MinimumMeasuredValue.HasValue ? decimal.MinValue : (decimal)report.MinimumMeasuredValue.Value,
                    !report.MaximumMeasuredValue.HasValue ? decimal.MaxValue : (decimal)report.MaximumMeasuredValue.Value,
                    report.DecimalPlaces);

                // Each statistic is formatted with the report's decimal places and significant
                // figures. Nominal and ExpectedValue use decimal places only.
                report.MeanExtended = DoubleUtil.ApplyDecimalPlacesToMean(report.Mean, report.DecimalPlaces, report.SignificantFigures);
                report.SDExtended = DoubleUtil.ApplyDecimalPlacesToSd(report.SD, report.DecimalPlaces, report.SignificantFigures);
                report.DeltaExtended = DoubleUtil.ApplyDecimalPlacesToDelta(report.Delta, report.DecimalPlaces, report.SignificantFigures);
                report.RangeExtended = DoubleUtil.ApplyDecimalPlacesToRange(report.Range, report.DecimalPlaces, report.SignificantFigures);
                report.CVExtended = DoubleUtil.ApplyDecimalPlacesToCv(report.CV, report.DecimalPlaces, report.SignificantFigures);

                report.NominalExtended = DoubleUtil.ApplyDecimalPlacesToNominal(report.Nominal, report.DecimalPlaces);
                report.ExpectedValueExtended = DoubleUtil.ApplyDecimalPlacesToExpectedValue(report.ExpectedValue, report.DecimalPlaces);

                // The row is hidden when none of the ten slots holds a reading that counts: each
                // slot must be blank or lie beyond the Readings count. For example, with Readings
                // = 2, Value1 and Value2 blank and Value3 = "5.0", slot 3 is ignored because 2 <
                // 3, so IsHidden is true.
                report.IsHidden = (string.IsNullOrWhiteSpace(report.Value1) || report.Readings < 1) &&
                                  (string.IsNullOrWhiteSpace(report.Value2) || report.Readings < 2) &&
                                  (string.IsNullOrWhiteSpace(report.Value3) || report.Readings < 3) &&
                                  (string.IsNullOrWhiteSpace(report.Value4) || report.Readings < 4) &&
                                  (string.IsNullOrWhiteSpace(report.Value5) || report.Readings < 5) &&
                                  (string.IsNullOrWhiteSpace(report.Value6) || report.Readings < 6) &&
                                  (string.IsNullOrWhiteSpace(report.Value7) || report.Readings < 7) &&
                                  (string.IsNullOrWhiteSpace(report.Value8) || report.Readings < 8) &&
                                  (string.IsNullOrWhiteSpace(report.Value9) || report.Readings < 9) &&
                                  (string.IsNullOrWhiteSpace(report.Value10) || report.Readings < 10);
            }

            // Environment calculation must run after regular report data calculations to prevent overwritting data
            foreach (var report in measurementReports)
            {
                // Turns the bitmask into a list of set flags. Only the first six are used, because
                // UpdateEnvironment has only six text slots. Each flag goes to the slot matching
                // its position in the list FlagsToList returns.
                var environmentFlags = FlagsHelper.FlagsToList<EnvironmentMask>(report.EnvironmentMask);
                var selectedFlagNumber = 1;
                environmentFlags.Take(6).ToList().ForEach(envMask =>
                {
                    switch (envMask)
                    {
                        case EnvironmentMask.AmbientTemperature:
                            UpdateEnvironment(Resources.Common_Temperature, report.AmbientTemperature, report.AmbientTemperatureUom, selectedFlagNumber, report);
                            break;
                        case EnvironmentMask.AirHumidity:
                            // Humidity, pressure, evaporation rate and Z-factor fall back to a
                            // default unit when the factor has no unit. GetFactorUom turns blank
                            // units into null so that these fallbacks apply.
                            UpdateEnvironment(Resources.Common_Humidity, report.AirHumidity, report.AirHumidityUom ?? "%", selectedFlagNumber, report);
                            break;
                        case EnvironmentMask.BarometricPressure:
                            UpdateEnvironment(Resources.Common_Pressure, report.BarometricPressure, report.BarometricPressureUom ?? "mbar", selectedFlagNumber, report);
                            break;
                        case EnvironmentMask.EvaporationRate:
                            UpdateEnvironment(Resources.Common_EvaporationRate, report.EvaporationRate, report.EvaporationRateUom ?? "g/s", selectedFlagNumber, report);
                            break;
                        case EnvironmentMask.AirBuoyancy:
                            UpdateEnvironment(Resources.Common_AirBuoyancy, report.AirBuoyancy, report.AirBuoyancyUom, selectedFlagNumber, report);
                            break;
                        case EnvironmentMask.ZFactor:
                            UpdateEnvironment(Resources.Common_ZFactor, report.ZFactor, report.ZFactorUom ?? "ml/g", selectedFlagNumber, report);
                            break;
                        case EnvironmentMask.Altitude:
                            UpdateEnvironment(Resources.Common_Altitude, report.Altitude, report.AltitudeUom, selectedFlagNumber, report);
                            break;
                        case EnvironmentMask.WindSpeed:
                            UpdateEnvironment(Resources.Common_WindSpeed, report.WindSpeed, report.WindSpeedUom, selectedFlagNumber, report);
                            break;
                        case EnvironmentMask.SolarRadiation:
                            UpdateEnvironment(Resources.Common_SolarRadiation, report.SolarRadiation, report.SolarRadiationUom, selectedFlagNumber, report);
                            break;
                        case EnvironmentMask.LightIntensity:
                            UpdateEnvironment(Resources.Common_LightIntensity, report.LightIntensity, report.LightIntensityUom, selectedFlagNumber, report);
                            break;
                        case EnvironmentMask.NoiseLevel:
                            UpdateEnvironment(Resources.Common_NoiseLevel, report.NoiseLevel, report.NoiseLevelUom, selectedFlagNumber, report);
                            break;
                        case EnvironmentMask.PhLevel:
                            UpdateEnvironment(Resources.Common_PhLevel, report.PhLevel, report.PhLevelUom, selectedFlagNumber, report);
                            break;
                        case EnvironmentMask.WaterConductivity:
                            UpdateEnvironment(Resources.Common_WaterConductivity, report.WaterConductivity, report.WaterConductivityUom, selectedFlagNumber, report);
                            break;
                        case EnvironmentMask.WaterTemperature:
                            UpdateEnvironment(Resources.Common_WaterTemperature, report.WaterTemperature, report.WaterTemperatureUom, selectedFlagNumber, report);
                            break;
                        default:
                            // A set flag with no case here stops the whole update with an
                            // exception, leaving reports processed so far already changed.
                            throw new InvalidEnumArgumentException(envMask.ToString());
                    }
                    // Incremented even when the factor value is null, so the slot is cleared and
                    // the later flags keep their positions.
                    selectedFlagNumber++;
                });
            }
            // Numbering runs after the channel rows were removed, so the numbers count only the
            // rows left in the report.
            CalculateSequenceNumberPerGroups(measurementReports);
        }

        /// <summary>
        /// Returns the value of the first factor with this id, or null when the list has none.
        /// </summary>
        private static decimal? GetFactorValue(IEnumerable<MeasurementConditionFactorReport> measurementFactors, EnvironmentFactors factorId)
        {
            return measurementFactors.Where(item => item.FactorId == factorId).Select(item => item.Value).FirstOrDefault();
        }

        /// <summary>
        /// Blank or whitespace units come back as null, so callers can supply a default with ??.
        /// </summary>
        private static string GetFactorUom(IEnumerable<MeasurementConditionFactorReport> measurementFactors, EnvironmentFactors factorId)
        {
            var uom = measurementFactors.Where(item => item.FactorId == factorId).Select(item => item.UnitOfMeasure).FirstOrDefault();
            return !string.IsNullOrWhiteSpace(uom)
                ? uom
                : null;
        }

        /// <summary>
        /// Writes one formatted environment line into the slot chosen by number (1 to 6). A null
        /// value writes null, clearing that slot.
        /// </summary>
        private static void UpdateEnvironment(string factor, decimal? value, string uom, int number, MeasurementReport measurement)
        {
            // The custom format "####.##" rounds to at most two decimals and drops trailing zeros
            // and the leading zero. For example, 1013.256 with uom mbar gives "label: 1013.26
            // mbar", and 0.5 gives ".5".
            var text = value == null
                ? null
                : $"{factor}: {value:####.##} {uom}";

            switch (number)
            {
                case 1:
                    measurement.EnvironmentText1 = text;
                    break;
                case 2:
                    measurement.EnvironmentText2 = text;
                    break;
                case 3:
                    measurement.EnvironmentText3 = text;
                    break;
                case 4:
                    measurement.EnvironmentText4 = text;
                    break;
                case 5:
                    measurement.EnvironmentText5 = text;
                    break;
                case 6:
                    measurement.EnvironmentText6 = text;
                    break;
                // The caller takes at most six flags, so numbers above 6 reach this only through
                // another caller.
                default: throw new ArgumentOutOfRangeException($"Environment #{number} not implemented in report");
            }
        }

        /// <summary>
        /// Numbers rows 1, 2, 3 and so on within each group of equal parameter, nominal, order
        /// item, channel and measurement-set name. GroupBy keeps source order inside a group, so
        /// three matching rows in collection order get 1, 2 and 3. These numbers are the last part
        /// of the join key in GetMeasurementAllReportData.
        /// </summary>
        internal static void CalculateSequenceNumberPerGroups(ICollection<MeasurementReport> measurements)
        {
            foreach (var group in measurements.GroupBy(item =>
                new
                {
                    item.ParameterId, 
                    item.Nominal, 
                    item.ServiceOrderItemId,
                    item.Channel, 
                    item.MeasurementSetName
                }))
            {
                var seqNumber = 1;
                foreach (var item in group)
                {
                    item.SequenceNumberInGroup = seqNumber++;
                }
            }
        }

        /// <summary>
        /// Both inputs must already carry SequenceNumberInGroup. The n-th as-left row of a group is
        /// paired with the n-th as-found row of the same group.
        /// </summary>
        public static List<MeasurementAllReport> GetMeasurementAllReportData(
            ICollection<MeasurementReport> asFounds,
            ICollection<MeasurementReport> asLefts)
        {
            // Left outer join from the as-left rows: DefaultIfEmpty gives an as-left row with no
            // match a null AsFound. DistinctBy then keeps the first pairing per as-left key, so
            // several as-found rows with the same key do not multiply an as-left row.
            var aLeftJoined = asLefts.GroupJoin(asFounds,
                    asLeft => new
                    {
                        asLeft.ParameterId,
                        asLeft.Nominal,
                        asLeft.ServiceOrderItemId,
                        asLeft.Channel,
                        asLeft.MeasurementSetName,
                        asLeft.SequenceNumberInGroup
                    },
                    asFound => new
                    {
                        asFound.ParameterId,
                        asFound.Nominal,
                        asFound.ServiceOrderItemId,
                        asFound.Channel,
                        asFound.MeasurementSetName,
                        asFound.SequenceNumberInGroup
                    },
                    (asLeft, joinData) => new { asLeft, joinData })
                .SelectMany(@as => @as.joinData.DefaultIfEmpty(), (@as, asFound) => new { AsFound = asFound, AsLeft = @as.asLeft })
                .DistinctBy(item => new { item.AsLeft.MeasurementId, item.AsLeft.ParameterId, item.AsLeft.Nominal, item.AsLeft.ServiceOrderItemId, item.AsLeft.SequenceNumberInGroup })
                .ToList();

            // The mirror join from the as-found side keeps as-found rows with no as-left match,
            // giving them a null AsLeft.
            var aFoundJoined = asFounds.GroupJoin(asLefts,
                    asFound => new
                    {
                        asFound.ParameterId,
                        asFound.Nominal,
                        asFound.ServiceOrderItemId,
                        asFound.Channel,
                        asFound.MeasurementSetName,
                        asFound.SequenceNumberInGroup
                    },
                    asLeft => new
                    {
                        asLeft.ParameterId,
                        asLeft.Nominal,
                        asLeft.ServiceOrderItemId,
                        asLeft.Channel,
                        asLeft.MeasurementSetName,
                        asLeft.SequenceNumberInGroup
                    },
                    (asFound, joinData) => new { asFound, joinData })
                .SelectMany(@as => @as.joinData.DefaultIfEmpty(), (@as, asLeft) => new { AsFound = @as.asFound, AsLeft = asLeft })
                .DistinctBy(item => new { item.AsFound.MeasurementId, item.AsFound.ParameterId, item.AsFound.Nominal, item.AsFound.ServiceOrderItemId, item.AsFound.SequenceNumberInGroup })
                .ToList();

            // Anonymous objects compare by their AsFound and AsLeft values, so a matched pair
            // produced by both joins is kept once. The result holds matched pairs, as-left-only
            // rows and as-found-only rows, each wrapped in a MeasurementAllReport.
            return aLeftJoined.Union(aFoundJoined)
                .Distinct()
                .Select(join => new MeasurementAllReport(join.AsFound, join.AsLeft)).ToList();
        }

        /// <summary>
        /// Views are processed in order, and only rows that pass both the mean and SD checks become
        /// models. serviceOrderItemIdOverride, when given, replaces the service order item id of
        /// every model.
        /// </summary>
        public static List<MeasurementChartModel> ToMeasurementChartModels(this List<MeasurementChartView> views, PointType pointType, int? serviceOrderItemIdOverride = null)
        {
            var measurementChartModels = new List<MeasurementChartModel>();
            foreach (var chartItem in views)
            {
                // The limits come from the same expected-value and MinMax calls as the report
                // rows, so a chart point is valid under the same limits the report shows.
                var expectedValue = MeasurementMath.GetExpectedValue(chartItem.Nominal, chartItem.ExpectedValue, chartItem.UseExpectedValue);
                var (minimum, maximum) =
                    MeasurementMath.MeasurementMinMaxOld(expectedValue, chartItem.ToleranceMin, chartItem.ToleranceMax, chartItem.ToleranceType, chartItem.ToleranceMode, chartItem.ToleranceUnit, chartItem.ResolutionCount, chartItem.Resolution);

               
                // The non-short-circuit & evaluates the SD check, including deserializing the
                // readings, even when the mean is already out of range. The SD check is given the
                // count of actual entries within Readings, not the Readings value itself.
                var isValid = MeasurementMath.IsValidMean(chartItem.Mean, minimum, maximum) & MeasurementMath.IsValidSd(
                                  ReadingEntryLogicFactory.Create(chartItem.ReadingEntryLogic, chartItem.ReadingEntryMath,
                                          chartItem.DoubleSubstitutionSequence)
                                      .Deserialize(chartItem.Values, chartItem.Readings)
                                      .GetActualEntries(chartItem.Readings).Count,
                                  chartItem.SD,
                                  expectedValue, chartItem.Precision, chartItem.PrecisionType);

                if (isValid)
                {
                    var measurementChartModel = MeasurementChartModel.CreateChartModel(pointType,
                        serviceOrderItemIdOverride ?? chartItem.ServiceOrderItemId, chartItem.MeasurementSetId, chartItem.ParameterId, chartItem.Mean, chartItem.SD, chartItem.Nominal, chartItem.UnitOfMeasure, chartItem.AbbreviatedUOM);
                    // CreateChartModel can return null for a valid row. Such rows are skipped, so
                    // the result can be shorter than the number of valid views.
                    if (measurementChartModel != null)
                        measurementChartModels.Add(measurementChartModel);
                }

            }

            return measurementChartModels;
        }
    }
}

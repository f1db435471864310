/*
 * Gives the measurement screen a set of calls that each resolve a service or repository from the
 * dependency resolver and delegate to it, plus local formatting of reading text. A calculation
 * result feeds UpdateMeasurementSetDecimalPlaces, which can fix the decimal places of a
 * measurement set from a measured reading. ExtendDecimalPlaces then pads readings to that count,
 * splitting on ';' for dual entries. The two lookup queries run through Entity Framework Core and
 * yield null when no measurement has the given id.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Sydabex.Core.DependencyInjection;
using Sydabex.Core.Lib.Models.Measurements;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Measurements.ReadingEntryLogics;
using Sydabex.Core.Lib.Utils;
using MeasurementCommon.Service.Services.Measurements.Interfaces;
using MeasurementCommon.Storage.Repositories.Measurements.Interfaces;


namespace Sydabex.Mobile.Mvvm.Models.Measurements
{
    public class MeasurementModel : BaseModel
    {
        public async Task<MeasurementCalculateResult> CalculateMeasurementAsync(int measurementId, string[] readings, int readingOrdinalNumber) =>
            await DependencyResolver.Resolve<IMeasurementCommandService>().CalculateAsync(measurementId, readings, readingOrdinalNumber);

        /// <summary>
        /// Returns null unless the logic is Measured and the result has no decimal places yet.
        /// Otherwise it counts the places of the parsed reading, stores them on the result first,
        /// then persists them for the result's batch and set, and returns the count.
        /// </summary>
        public async Task<int?> UpdateMeasurementSetDecimalPlaces(string readingValue, ReadingEntryLogic readingEntryLogic, MeasurementCalculateResult measurementCalculateResult)
        {
            if (readingEntryLogic != ReadingEntryLogic.Measured || measurementCalculateResult.DecimalPlaces != null)
                return null;

            var parsedReadingValue = MeasurementValueUtil.GetValue(readingValue, false);
            var decimalPlaces = DoubleUtil.GetDecimalPointPlacesCount(parsedReadingValue);

            measurementCalculateResult.UpdateDecimalPlaces(decimalPlaces);
            await DependencyResolver.Resolve<IMeasurementSetService>()
                .UpdateDecimalPlacesAsync(measurementCalculateResult.MeasurementBatchId, measurementCalculateResult.MeasurementSetId, decimalPlaces);
            return decimalPlaces;
        }

        public async Task<Sydabex.Core.Lib.Models.Measurements.MeasurementModel> GetMeasurementCalculatedViewAsync(int measurementId) =>
            await DependencyResolver.Resolve<IMeasurementRepository>().GetMeasurementModelAsync(measurementId);

        public async Task<int?> GetUncertaintyBudgetIdByMeasurementAsync(int measurementId) =>
            await DependencyResolver.Resolve<IMeasurementService>().GetMeasurementSource()
                .Where(item => item.Id == measurementId)
                .Select(item => item.UncertaintyBudgetId).FirstOrDefaultAsync();

        /// <summary>
        /// Returns the reading unchanged when no place count is given, when the reading is blank,
        /// or when it contains an exponent marker as in "1e-3". isNeedToParse selects the
        /// ';'-separated form.
        /// </summary>
        public string ExtendDecimalPlaces(string readingValue, int? decimalPlaces, bool isNeedToParse = false)
        {
            if(decimalPlaces == null)
                return readingValue;

            if (string.IsNullOrWhiteSpace(readingValue))
                return readingValue;

            if (readingValue.IndexOf("e", StringComparison.InvariantCultureIgnoreCase) >= 0)
                return readingValue;

            return isNeedToParse ?
                ComposeValueForDualEntryLogic(readingValue, decimalPlaces) :
                ComposeValueForMeasuredEntryLogic(readingValue, decimalPlaces);
        }

        /// <summary>
        /// Unparseable text becomes an empty string, and a reading that already has at least the
        /// requested places is kept as typed. Otherwise "F" falls back to NumberDecimalDigits, so
        /// "1.5" with 3 places becomes "1.500", written with the current UI culture's decimal
        /// separator.
        /// </summary>
        private string ComposeValueForMeasuredEntryLogic(string readingValue, int? decimalPlaces)
        {
            if (!double.TryParse(readingValue, out var convertedValue))
                return string.Empty;

            var currentReadingDecimalPlaces = DoubleUtil.GetDecimalPointPlacesCount(readingValue);

            if (decimalPlaces <= currentReadingDecimalPlaces)
                return readingValue;

            var numberFormatMeasurementSetDecimalPlaces = new NumberFormatInfo
            {
                NumberDecimalDigits = (int)decimalPlaces,
                CurrencyDecimalSeparator = CultureInfo.CurrentUICulture.NumberFormat.CurrencyDecimalSeparator,
                NumberDecimalSeparator = CultureInfo.CurrentUICulture.NumberFormat.NumberDecimalSeparator,
                CurrencyGroupSeparator = string.Empty
            };
            return convertedValue.ToString("F", numberFormatMeasurementSetDecimalPlaces);
        }

        private string ComposeValueForDualEntryLogic(string readingValue, int? decimalPlaces)
        {
            var result = string.Empty;
            // Each segment is padded on its own and the results are rejoined with ';'. For
            // example, "1.5;2" with 2 places gives "1.50;2.00", and an unparseable segment comes
            // back empty.
            var splittedDecimals = readingValue.Split(';');
            foreach (var item in splittedDecimals)
            {
                result += ComposeValueForMeasuredEntryLogic(item, decimalPlaces) + ";";
            }

            // Drops the ';' appended after the last segment.
            return result != string.Empty ? result.Remove(result.LastIndexOf(';')) : readingValue;
        }

        public async Task<string> GetDisplayUncertaintyAsync(int measurementId)
        {
            return await DependencyResolver.Resolve<IMeasurementService>().GetMeasurementSource()
                .Where(item => item.Id == measurementId)
                .Select(item => item.DisplayUncertainty).FirstOrDefaultAsync();
        }
    }
}

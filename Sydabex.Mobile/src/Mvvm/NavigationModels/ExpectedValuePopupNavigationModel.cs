/*
 * Payload for the expected value popup that fills in missing strings: TestValue falls back to the
 * expected value's text, and BaseValue falls back to zero formatted with the invariant culture.
 */
using System.Globalization;
using Sydabex.Mobile.Mvvm.NavigationModels.Base;

namespace Sydabex.Mobile.Mvvm.NavigationModels
{
    class ExpectedValuePopupNavigationModel : BaseNavigationData
    {
        public string TestValue { get; }

        public string BaseValue { get; }

        public bool UseBaseValue { get; set; }

        public string Uom { get; }

        public int MeasurementPointId { get; }

        public ExpectedValuePopupNavigationModel(string testValue, string baseValue, decimal? expectedValue, string uom, int measurementPointId, bool useBaseValue)
        {
            // The fallback text uses the current culture, and a null expectedValue produces an
            // empty string.
            TestValue = testValue ?? expectedValue.ToString();
            BaseValue = baseValue ?? decimal.Zero.ToString(CultureInfo.InvariantCulture);

            Uom = uom;
            MeasurementPointId = measurementPointId;
            UseBaseValue = useBaseValue;
        }
    }
}

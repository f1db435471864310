/*
 * Holds the values edited in the expected value popup. The point id, whether a base value is used
 * and the unit stay fixed after construction, while TestValue and BaseValue change with the user's
 * input. ExpectedValuePopupModel.UpdateExpectedValueAsync takes the same point id, test value and
 * base value.
 */
using Sydabex.Mobile.DataModels;

namespace Sydabex.Mobile.Mvvm.DataModels.Measurements
{
    /// <summary>
    /// The test and base value of one measurement point as edited in the expected value popup.
    /// </summary>
    public class ExpectedValuePopupDataModel : BaseDataModel
    {
        private string _testValue;
        private string _baseValue;

        public int MeasurementPointId { get; }

        public bool UseBaseValue { get; }

        public string Uom { get; }

        public string TestValue
        {
            get => _testValue;
            set
            {
                if (value == _testValue) return;
                _testValue = value;
                OnPropertyChanged(nameof(TestValue));
            }
        }

        public string BaseValue
        {
            get => _baseValue;
            set
            {
                if (value == _baseValue) return;
                _baseValue = value;
                OnPropertyChanged(nameof(BaseValue));
            }
        }

        /// <summary>
        /// Leaves the id at 0, UseBaseValue false and every string null.
        /// </summary>
        public ExpectedValuePopupDataModel()
        {
        }

        public ExpectedValuePopupDataModel(int measurementPointId, string testValue, string baseValue, bool useBaseValue, string uom)
        {
            MeasurementPointId = measurementPointId;
            // Assigned through the setters, so the notifying properties start with the given
            // texts.
            TestValue = testValue;
            BaseValue = baseValue;
            UseBaseValue = useBaseValue;
            Uom = uom;
        }
    }
}

/*
 * Holds the bindable state for one reading entry: the raw readings and an overlay set of readings,
 * each a string array, plus display text, visibility flags, automation ids and references to
 * logic, sequence and math helpers. Array positions 0, 1 and 2 are exposed as separate properties,
 * read straight from the arrays or, for the overlay's first two positions, copied into backing
 * fields. Most setters compare with the stored value and return early, so OnPropertyChanged from
 * BaseDataModel fires only on a real change. IsCorrectedOverlayValueVisible is derived from two
 * other flags and recomputed whenever either flag or DisplayCorrectedValue changes.
 */
using System.Linq;
using Sydabex.Core.Lib.Enums;
using Sydabex.Mobile.DataModels;

namespace Sydabex.Mobile.Mvvm.DataModels.Measurements
{
    public class ReadingEntryDataModel : BaseDataModel
    {
        private string _displayCorrectedValue;
        private bool _isCorrectedValueVisible;
        private bool _readingsWidthIsCompact;
        private string _tabIndex;
        /// <summary>
        /// Backing field for OldReadingValues.
        /// </summary>
        private string[] _oldReadingValue;
        private ReadingEntryLogic _readingEntryLogic;
        private DoubleSubstitutionSequence _doubleSubstitutionSequence;
        private ReadingEntryMath _readingEntryMath;
        private string[] _values;
        private string _measurementPointName;
        private string _correctedValueAutomationId;
        private string _readingAutomationId;
        private string _readingSubtitle;
        /// <summary>
        /// Overlay array whose positions 0 and 1 are copied into _firstOverlayValue and
        /// _secondOverlayValue whenever OverlayReadingValues is replaced.
        /// </summary>
        private string[] _overlayReadingValues;
        private bool _isOverlayDataVsible;
        private string _displayOverlayCorrectedValue;
        private decimal? _nominal;
        private int _readingId;
        private bool _isCorrectedOverlayValueVisible;
        private string _firstOverlayValue;
        private string _secondOverlayValue;

        ~ReadingEntryDataModel()
        {
        }

        public bool IsCorrectedOverlayValueVisible
        {
            get => _isCorrectedOverlayValueVisible;
            set
            {
                if (value == _isCorrectedOverlayValueVisible) return;
                _isCorrectedOverlayValueVisible = value;
                OnPropertyChanged(nameof(IsCorrectedOverlayValueVisible));
            }
        }

        public decimal? Nominal
        {
            get => _nominal;
            set
            {
                // Nullable decimal equality is lifted, so assigning null when the value is already
                // null returns without a notification.
                if (value == _nominal) return;
                _nominal = value;
                OnPropertyChanged(nameof(Nominal));
            }
        }

        public string CorrectedValueAutomationId
        {
            get => _correctedValueAutomationId;
            set
            {
                if (value == _correctedValueAutomationId) return;
                _correctedValueAutomationId = value;
                OnPropertyChanged(nameof(CorrectedValueAutomationId));
            }
        }

        public string ReadingAutomationId
        {
            get => _readingAutomationId;
            set
            {
                if (value == _readingAutomationId) return;
                _readingAutomationId = value;
                OnPropertyChanged(nameof(ReadingAutomationId));
            }
        }

        public string[] OverlayReadingValues
        {
            get => _overlayReadingValues;
            set
            {
                // Array comparison is by reference, so assigning the same array after changing its
                // contents returns here and raises nothing, including no refresh of the overlay
                // copies.
                if (value == _overlayReadingValues) return;
                _overlayReadingValues = value;
                OnPropertyChanged(nameof(OverlayReadingValues));
                // The overlay copies are refreshed after the array is stored, because both update
                // methods read OverlayReadingValues.
                UpdateFirstOverlayValue();
                UpdateSecondOverlayValue();
            }
        }

        public string FirstValue
        {
            // A null array gives string.Empty, but an empty array gives null from FirstOrDefault;
            // for example, Values = new string[0] yields null here.
            get => Values == null ? string.Empty : Values.FirstOrDefault();
            set
            {
                // Writes into the existing array in place, so Values itself raises nothing; on a
                // null or empty array the write is dropped but FirstValue is still notified.
                if (Values?.Length > 0) Values[0] = value;
                OnPropertyChanged(nameof(FirstValue));
            }
        }
        public string SecondValue
        {
            // Needs at least two elements; an array of length 1 reads as string.Empty.
            get => Values?.Length > 1 ? Values[1] : string.Empty;
            set
            {
                if (Values?.Length > 1) Values[1] = value;
                OnPropertyChanged(nameof(SecondValue));
            }
        }

        public string FirstOverlayValue
        {
            get => _firstOverlayValue;
            set
            {
                if (value == _firstOverlayValue) return;
                _firstOverlayValue = value;
                OnPropertyChanged(nameof(FirstOverlayValue));
            }
        }

        /// <summary>
        /// Same rule as FirstValue: a null overlay array gives string.Empty, while an empty one
        /// gives null.
        /// </summary>
        private void UpdateFirstOverlayValue()
        {
            FirstOverlayValue = OverlayReadingValues != null ? OverlayReadingValues.FirstOrDefault() : string.Empty;
        }

        public string SecondOverlayValue
        {
            get => _secondOverlayValue;
            set
            {
                if (value == _secondOverlayValue) return;
                _secondOverlayValue = value;
                OnPropertyChanged(nameof(SecondOverlayValue));
            }
        }
        
        private void UpdateSecondOverlayValue()
        {
            // With OverlayReadingValues = {"4.1"} the length is 1, so SecondOverlayValue becomes
            // string.Empty.
            SecondOverlayValue = OverlayReadingValues?.Length > 1 ? OverlayReadingValues[1] : string.Empty;
        }

        public string ResultValue
        {
            // Position 2 holds the result; with Values = {"1.2", "1.4", "1.3"} this returns "1.3",
            // and with only two elements it returns string.Empty.
            get => Values?.Length > 2 ? Values[2] : string.Empty;
            set
            {
                if (Values?.Length > 2) Values[2] = value;
                OnPropertyChanged(nameof(ResultValue));
            }
        }

        public string ResultOverlayValue
        {
            // Read live from the overlay array, unlike the first two overlay positions, which come
            // from stored copies.
            get => OverlayReadingValues?.Length > 2 ? OverlayReadingValues[2] : string.Empty;
            set
            {
                // Changes only element 2 in place; FirstOverlayValue and SecondOverlayValue keep
                // their copies.
                if (OverlayReadingValues?.Length > 2) OverlayReadingValues[2] = value;
                OnPropertyChanged(nameof(ResultOverlayValue));
            }
        }

        public int ReadingId
        {
            get => _readingId;
            set
            {
                if (value == _readingId) return;
                _readingId = value;
                OnPropertyChanged(nameof(ReadingId));
            }
        }

        /// <summary>
        /// The three positional properties read from this array, so replacing it is the only change
        /// that refreshes all of them together.
        /// </summary>
        public string[] Values
        {
            get => _values;
            set
            {
                if (value == _values) return;
                _values = value;
                OnPropertyChanged(nameof(Values));
                // FirstValue, SecondValue and ResultValue have no fields of their own, so they are
                // notified here for bindings to re-read the new array.
                OnPropertyChanged(nameof(FirstValue));
                OnPropertyChanged(nameof(SecondValue));
                OnPropertyChanged(nameof(ResultValue));
            }
        }
        public string[] OldReadingValues
        {
            get => _oldReadingValue;
            set
            {
                // Reference comparison as with Values; writes into the same array raise nothing.
                if (value == _oldReadingValue) return;
                _oldReadingValue = value;
                OnPropertyChanged(nameof(OldReadingValues));
            }
        }
        public string DisplayCorrectedValue
        {
            get => _displayCorrectedValue;
            set
            {
                if (value == _displayCorrectedValue) return;
                _displayCorrectedValue = value;
                OnPropertyChanged(nameof(DisplayCorrectedValue));
                // Recomputes the combined overlay flag after each text change, though the result
                // depends only on the two visibility flags.
                UpdateIsCorrectedOverlayValueVisible();
            }
        }

        public string DisplayOverlayCorrectedValue
        {
            get => _displayOverlayCorrectedValue;
            set
            {
                if (value == _displayOverlayCorrectedValue) return;
                _displayOverlayCorrectedValue = value;
                OnPropertyChanged(nameof(DisplayOverlayCorrectedValue));
            }
        }

        public bool IsCorrectedValueVisible
        {
            get => _isCorrectedValueVisible;
            set
            {
                if (value == _isCorrectedValueVisible) return;
                _isCorrectedValueVisible = value;
                OnPropertyChanged(nameof(IsCorrectedValueVisible));
                // The flag is stored before the recompute, which reads it back through the getter.
                UpdateIsCorrectedOverlayValueVisible();
            }
        }

        public bool IsOverlayDataVsible
        {
            get => _isOverlayDataVsible;
            set
            {
                if (value == _isOverlayDataVsible) return;
                _isOverlayDataVsible = value;
                OnPropertyChanged(nameof(IsOverlayDataVsible));
                // Same order as IsCorrectedValueVisible: store, notify, then recompute the
                // combined flag.
                UpdateIsCorrectedOverlayValueVisible();
            }
        }

        public string ReadingSubtitle
        {
            get => _readingSubtitle;
            set
            {
                if (value == _readingSubtitle) return;
                _readingSubtitle = value;
                OnPropertyChanged(nameof(ReadingSubtitle));
            }
        }

        public bool ReadingsWidthIsCompact
        {
            get => _readingsWidthIsCompact;
            set
            {
                if (value == _readingsWidthIsCompact) return;
                _readingsWidthIsCompact = value;
                OnPropertyChanged(nameof(ReadingsWidthIsCompact));
            }
        }

        public string TabIndex
        {
            get => _tabIndex;
            set
            {
                if (value == _tabIndex) return;
                _tabIndex = value;
                OnPropertyChanged(nameof(TabIndex));
            }
        }

        public string MeasurementPointName
        {
            get => _measurementPointName;
            set
            {
                if (value == _measurementPointName) return;
                _measurementPointName = value;
                OnPropertyChanged(nameof(MeasurementPointName));
            }
        }

        /// <summary>
        /// Helper objects held for the entry; setting one raises a notification but triggers no
        /// other update in this class.
        /// </summary>
        public ReadingEntryLogic ReadingEntryLogic
        {
            get => _readingEntryLogic;
            set
            {
                if (value == _readingEntryLogic) return;
                _readingEntryLogic = value;
                OnPropertyChanged(nameof(ReadingEntryLogic));
            }
        }

        public DoubleSubstitutionSequence DoubleSubstitutionSequence
        {
            get => _doubleSubstitutionSequence;
            set
            {
                if (value == _doubleSubstitutionSequence) return;
                _doubleSubstitutionSequence = value;
                OnPropertyChanged(nameof(DoubleSubstitutionSequence));
            }
        }

        public ReadingEntryMath ReadingEntryMath
        {
            get => _readingEntryMath;
            set
            {
                if (value == _readingEntryMath) return;
                _readingEntryMath = value;
                OnPropertyChanged(nameof(ReadingEntryMath));
            }
        }

        /// <summary>
        /// Keeps IsCorrectedOverlayValueVisible in step with its two inputs; called from the
        /// setters of both flags and of DisplayCorrectedValue.
        /// </summary>
        private void UpdateIsCorrectedOverlayValueVisible()
        {
            // True only when both flags are true; for example, IsCorrectedValueVisible true and
            // IsOverlayDataVsible false gives false, and the setter skips the notification if it
            // was already false.
            IsCorrectedOverlayValueVisible = IsCorrectedValueVisible && IsOverlayDataVsible;
        }
    }
}

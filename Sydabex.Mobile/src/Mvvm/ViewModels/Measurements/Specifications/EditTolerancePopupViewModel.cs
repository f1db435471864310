/*
 * Backs a popup that edits the tolerance settings of one specification measurement point.
 * InitializeAsync copies the point view model's values into local bindable properties. The user
 * then changes them through bound properties and commands, and the tolerance type decides which
 * input rows are shown. ApplyCommand validates the local values and, only when they pass, writes
 * them back to the point view model, recomputes single-tolerance row limits and closes the popup.
 * CancelCommand closes it without writing anything back. The point view model is held from
 * initialization until Cleanup clears it.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Sydabex.Core.Lib.Calculation;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Localization.Properties;
using Sydabex.Mobile.Extensions;
using Sydabex.Mobile.Mvvm.Command;
using Sydabex.Mobile.Mvvm.DataModels;
using Sydabex.Mobile.Mvvm.NavigationModels;
using Sydabex.Mobile.Mvvm.ViewModels.Common;
using Sydabex.Mobile.Mvvm.ViewModels.Specifications;
using Sydabex.Mobile.NavigationServices;
using Xamarin.Forms.Internals;

namespace Sydabex.Mobile.Mvvm.ViewModels.Measurements.Specifications
{
    public class EditTolerancePopupViewModel : BaseViewModel
    {
        /// <summary>
        /// The point being edited. Its values are read in InitializeAsync, and its properties are
        /// written only by ApplyCommand after validation passes.
        /// </summary>
        private SpecificationMeasurementPointViewModel _specificationMeasurementPointViewModel;
        private ToleranceType _toleranceType;

        /// <summary>
        /// True when one reference value stands for both range ends instead of separate minimum and
        /// maximum. GetAndValidateResultValues and ApplyCommand use it to collapse the range to
        /// that single value.
        /// </summary>
        private bool _isReferenceValue;

        /// <summary>
        /// Filled by GetAndValidateResultValues just before it returns false, and shown by
        /// ApplyCommand in the alert. It is only ever assigned on a failure path, so it keeps the
        /// last failure text.
        /// </summary>
        private string _validationMessage;
        private string _specificationMeasurementName;

        /// <summary>
        /// Each command field is created on the first read of its property and reused by every
        /// later read.
        /// </summary>
        private SydabexCommand _switchReferenceValue;
        private SydabexCommand _switchOffsetMode;
        private SydabexCommand _cancelCommand;
        private Xamarin.Forms.Command<ToleranceType> _toleranceClick;
        private SydabexCommand _applyCommand;

        /// <summary>
        /// Runs the base cleanup first, then drops the references to the point view model and the
        /// tolerance rows so this popup no longer holds them.
        /// </summary>
        public override void Cleanup()
        {
            base.Cleanup();
            SpecificationMeasurementPointViewModel = null;
            MeasurementPointTolerances = null;
        }

        public ToleranceType ToleranceType
        {
            get { return _toleranceType; }
            set
            {
                // There is no equality guard, so assigning the same type again still raises the
                // change and recomputes the visibility flags. MhoStandard and Range switch to
                // reference-value mode, and the ppm and percentage types switch it off. Any other
                // type leaves IsReferenceValue as it was.
                _toleranceType = value;
                switch (_toleranceType)
                {
                    case ToleranceType.MhoStandard:
                    case ToleranceType.Range:
                        IsReferenceValue = true;
                        break;
                    case ToleranceType.Ppm:
                    case ToleranceType.PpmPlus:
                    case ToleranceType.PlusMinusPercentage:
                    case ToleranceType.PlusMinusPpm:
                        IsReferenceValue = false;
                        break;
                }
                OnPropertyChanged();
                // The type is stored before the switch, so a ToggleControls run triggered by the
                // IsReferenceValue setter already sees the new type. This call covers the case
                // where IsReferenceValue did not change.
                ToggleControls();
            }
        }
        private string _unitOfMeasure;
        public string UnitOfMeasure
        {
            get { return _unitOfMeasure; }
            set
            {
                if (value == _unitOfMeasure)
                    return;
                _unitOfMeasure = value;
                OnPropertyChanged();
            }
        }

        private decimal? _resolution;
        /// <summary>
        /// Nullable.Equals treats two nulls as equal, so assigning null over null raises no change;
        /// the other nullable properties below use the same guard.
        /// </summary>
        public decimal? Resolution
        {
            get { return _resolution; }
            set
            {
                if (Nullable.Equals(value, _resolution))
                    return;
                _resolution = value;
                OnPropertyChanged();
            }
        }

        private string _resolutionFormula;

        public string ResolutionFormula
        {
            get { return _resolutionFormula; }
            set
            {
                if (value == _resolutionFormula)
                    return;
                _resolutionFormula = value;
                OnPropertyChanged();
            }
        }

        public string SpecificationMeasurementName
        {
            get { return _specificationMeasurementName; }
            set
            {
                if (value == _specificationMeasurementName)
                    return;
                _specificationMeasurementName = value;
                OnPropertyChanged();
            }
        }

        public bool IsReferenceValue
        {
            get { return _isReferenceValue; }
            set
            {
                if (value == _isReferenceValue)
                    return;
                _isReferenceValue = value;
                OnPropertyChanged();
                // ToggleControls reads only ToleranceType, so flipping this flag alone leaves
                // every visibility flag as it was.
                ToggleControls();
            }
        }

        private decimal? _referenceValue;

        public decimal? ReferenceValue
        {
            get { return _referenceValue; }
            set
            {
                if (Nullable.Equals(value, _referenceValue))
                    return;
                _referenceValue = value;
                OnPropertyChanged();
            }
        }

        private string _referenceValueString;

        public string ReferenceValueString
        {
            // Shows the text as typed when it has content. Otherwise it falls back to
            // ReferenceValue formatted in the current culture, so a value set only as a decimal
            // still appears.
            get => _referenceValueString.IsNotNullOrWhiteSpace() ? _referenceValueString : ReferenceValue?.ToString(CultureInfo.CurrentCulture);
            set
            {
                if (value == _referenceValueString)
                    return;
                _referenceValueString = value;
                // Text that parses in the current culture updates ReferenceValue, for example
                // "1,5" under a comma-decimal culture gives 1.5. Text that fails to parse keeps
                // the last valid number, while blank text clears it to null.
                if (value.IsNotNullOrWhiteSpace())
                {
                    if (decimal.TryParse(value, NumberStyles.Number, CultureInfo.CurrentCulture, out var result))
                    {
                        ReferenceValue = result;
                    }
                }
                else
                {
                    ReferenceValue = null;
                }
                OnPropertyChanged();
            }
        }

        private decimal? _rangeMin;

        public decimal? RangeMin
        {
            get { return _rangeMin; }
            set
            {
                if (Nullable.Equals(value, _rangeMin))
                    return;
                _rangeMin = value;
                OnPropertyChanged();
            }
        }

        private string _rangeMinString;

        public string RangeMinString
        {
            // Same fallback as ReferenceValueString: blank stored text shows RangeMin formatted in
            // the current culture.
            get => _rangeMinString.IsNotNullOrWhiteSpace() ? _rangeMinString : RangeMin?.ToString(CultureInfo.CurrentCulture);
            set
            {
                if (value == _rangeMinString)
                    return;
                _rangeMinString = value;
                // Unlike ReferenceValueString, blank or unparsable text leaves RangeMin unchanged,
                // so clearing the field keeps the previous number and the getter shows it again.
                if (decimal.TryParse(value, NumberStyles.Number, CultureInfo.CurrentCulture, out var result))
                {
                    RangeMin = result;
                }
                OnPropertyChanged();
            }
        }

        private decimal? _rangeMax;

        public decimal? RangeMax
        {
            get { return _rangeMax; }
            set
            {
                if (Nullable.Equals(value, _rangeMax))
                    return;
                _rangeMax = value;
                OnPropertyChanged();
            }
        }

        private string _rangeMaxString;

        public string RangeMaxString
        {
            get =>  _rangeMaxString.IsNotNullOrWhiteSpace() ?  _rangeMaxString : RangeMax?.ToString(CultureInfo.CurrentCulture);
            set
            {
                if (value == _rangeMaxString)
                    return;
                _rangeMaxString = value;
                // Same parsing as RangeMinString: only text that parses replaces RangeMax.
                if (decimal.TryParse(value, NumberStyles.Number, CultureInfo.CurrentCulture, out var result))
                {
                    RangeMax = result;
                }
                OnPropertyChanged();
            }
        }

        private decimal? _toleranceMinimum;

        public decimal? ToleranceMinimum
        {
            get { return _toleranceMinimum; }
            set
            {
                if (Nullable.Equals(value, _toleranceMinimum))
                    return;
                _toleranceMinimum = value;
                OnPropertyChanged();
            }
        }

        private decimal? _toleranceMaximum;

        public decimal? ToleranceMaximum
        {
            get { return _toleranceMaximum; }
            set
            {
                if (Nullable.Equals(value, _toleranceMaximum))
                    return;
                _toleranceMaximum = value;
                OnPropertyChanged();
            }
        }

        private decimal? _precision;

        public decimal? Precision
        {
            get { return _precision; }
            set
            {
                if (Nullable.Equals(value, _precision))
                    return;
                _precision = value;
                OnPropertyChanged();
            }
        }

        private decimal _resolutionCount;

        /// <summary>
        /// Not nullable, so an unset count is 0, which the validation rejects for the plus-minus
        /// types.
        /// </summary>
        public decimal ResolutionCount
        {
            get { return _resolutionCount; }
            set
            {
                if (value == _resolutionCount)
                    return;
                _resolutionCount = value;
                OnPropertyChanged();
            }
        }

        private ObservableCollection<MeasurementPointToleranceDataModel> _measurementPointTolerances;

        /// <summary>
        /// Per-row limits and resolution counts. ApplyCommand reads it in every case, and
        /// validation enumerates it when IsMultiTolerance is true.
        /// </summary>
        public ObservableCollection<MeasurementPointToleranceDataModel> MeasurementPointTolerances
        {
            get { return _measurementPointTolerances; }
            set
            {
                if (value == _measurementPointTolerances)
                    return;
                _measurementPointTolerances = value;
                OnPropertyChanged();
            }
        }

        private bool _isMultiTolerance;

        /// <summary>
        /// When true, limits and resolution counts are checked and edited per row in
        /// MeasurementPointTolerances instead of through the single ToleranceMinimum and
        /// ToleranceMaximum pair.
        /// </summary>
        public bool IsMultiTolerance
        {
            get { return _isMultiTolerance; }
            set
            {
                if (value == _isMultiTolerance)
                    return;
                _isMultiTolerance = value;
                OnPropertyChanged();
            }
        }

        private bool _isOffsetRangeVisible;

        /// <summary>
        /// False means symmetric mode, where the minimum mirrors the maximum and validation rejects
        /// negative limits. True allows a separate, possibly negative, minimum and maximum.
        /// </summary>
        public bool IsOffsetRangeVisible
        {
            get { return _isOffsetRangeVisible; }
            set
            {
                if (value == _isOffsetRangeVisible)
                    return;
                _isOffsetRangeVisible = value;
                OnPropertyChanged();
            }
        }

        #region Controls visibility section
        private bool _isToleranceRange;

        public bool IsToleranceRange
        {
            get => _isToleranceRange;
            set
            {
                if (value == _isToleranceRange)
                    return;
                _isToleranceRange = value;
                RaisePropertyChanged();
            }
        }

        private bool _isReferenceRow;

        public bool IsReferenceRow
        {
            get => _isReferenceRow;
            set
            {
                if (value == _isReferenceRow)
                    return;
                _isReferenceRow = value;
                RaisePropertyChanged();
            }
        }

        private bool _isReferenceLink;

        public bool IsReferenceLink
        {
            get => _isReferenceLink;
            set
            {
                if (value == _isReferenceLink)
                    return;
                _isReferenceLink = value;
                RaisePropertyChanged();
            }
        }

        private bool _isToleranceUom;

        public bool IsToleranceUom
        {
            get => _isToleranceUom;
            set
            {
                if (value == _isToleranceUom)
                    return;
                _isToleranceUom = value;
                RaisePropertyChanged();
            }
        }

        private bool _isTolerancePercentage;

        public bool IsTolerancePercentage
        {
            get => _isTolerancePercentage;
            set
            {
                if (value == _isTolerancePercentage)
                    return;
                _isTolerancePercentage = value;
                RaisePropertyChanged();
            }
        }

        private bool _isTolerancePpm;

        public bool IsTolerancePpm
        {
            get => _isTolerancePpm;
            set
            {
                if (value == _isTolerancePpm)
                    return;
                _isTolerancePpm = value;
                RaisePropertyChanged();
            }
        }

        private bool _isResolutionRow;

        public bool IsResolutionRow
        {
            get => _isResolutionRow;
            set
            {
                if (value == _isResolutionRow)
                    return;
                _isResolutionRow = value;
                RaisePropertyChanged();
            }
        }
        #endregion

        public SpecificationMeasurementPointViewModel SpecificationMeasurementPointViewModel
        {
            get { return _specificationMeasurementPointViewModel; }
            set
            {
                if (value == _specificationMeasurementPointViewModel)
                    return;
                _specificationMeasurementPointViewModel = value;
                OnPropertyChanged();
            }
        }

        public override Task InitializeAsync(INavigationData navigationData)
        {
            var pm = navigationData.GetDataOfType<EditTolerancePopupViewNavigationModel>();
            SpecificationMeasurementPointViewModel = pm.SpecificationMeasurementPointViewModel;
            // Set first because its setter picks IsReferenceValue from the type. The assignment
            // further down then overrides that choice from the range.
            ToleranceType = SpecificationMeasurementPointViewModel.ToleranceType;
            SpecificationMeasurementName = SpecificationMeasurementPointViewModel.SpecificationMeasurementName;

            RangeMin = SpecificationMeasurementPointViewModel.RangeMin;
            // Each string setter runs after its decimal and replaces it when the text parses, so
            // stored text wins over a differing number. Null text returns early and unparsable
            // text fails to parse; both keep the decimal just assigned.
            RangeMinString = SpecificationMeasurementPointViewModel.RangeMinString;
            RangeMax = SpecificationMeasurementPointViewModel.RangeMax;
            RangeMaxString = SpecificationMeasurementPointViewModel.RangeMaxString;

            ToleranceMinimum = SpecificationMeasurementPointViewModel.ToleranceMinimum;
            ToleranceMaximum = SpecificationMeasurementPointViewModel.ToleranceMaximum;
            ResolutionCount = SpecificationMeasurementPointViewModel.ResolutionCount;
            Resolution = SpecificationMeasurementPointViewModel.Resolution;
            UnitOfMeasure = SpecificationMeasurementPointViewModel.UnitOfMeasure;
            IsMultiTolerance = SpecificationMeasurementPointViewModel.IsMultiTolerance;
            Precision = SpecificationMeasurementPointViewModel.Precision;
            // The popup edits this collection, and ApplyCommand later hands a list of these rows
            // back to the point.
            MeasurementPointTolerances = SpecificationMeasurementPointViewModel.MeasurementPointTolerances.ToObservableCollection();
            ReferenceValue = SpecificationMeasurementPointViewModel.Nominal;
            // Assigned after ReferenceValue. A null NominalString returns early and keeps the
            // Nominal just set, but a whitespace-only string reaches the blank branch and clears
            // ReferenceValue to null.
            ReferenceValueString = SpecificationMeasurementPointViewModel.NominalString;
            // Reference mode is inferred from the range rather than the type: equal ends,
            // including both null, mean one reference value.
            IsReferenceValue = RangeMax == RangeMin;
            // Differing limits, such as 0.2 and 0.5, open the offset inputs. Equal ones, such as
            // 0.5 and 0.5 or both null, keep symmetric mode.
            IsOffsetRangeVisible = ToleranceMinimum != ToleranceMaximum;
            ToggleControls();
            return base.InitializeAsync(navigationData);
        }

        /// <summary>
        /// Derives every row-visibility flag from ToleranceType alone. For example, PpmPlus shows
        /// the reference row, the reference link and the unit-of-measure tolerance, and hides the
        /// range, percentage, ppm and resolution rows. PlusMinusPpm shows only the ppm tolerance
        /// and the resolution row.
        /// </summary>
        private void ToggleControls()
        {
            IsToleranceRange = ToleranceType == ToleranceType.Range;
            IsReferenceRow = ToleranceType == ToleranceType.Range ||
                             ToleranceType == ToleranceType.MhoStandard ||
                             ToleranceType == ToleranceType.PpmPlus ||
                             ToleranceType == ToleranceType.Ppm;
            IsReferenceLink = ToleranceType == ToleranceType.MhoStandard ||
                              ToleranceType == ToleranceType.PpmPlus ||
                              ToleranceType == ToleranceType.Ppm;
            IsToleranceUom =
                ToleranceType == ToleranceType.Range || ToleranceType == ToleranceType.PpmPlus;
            IsTolerancePercentage = ToleranceType == ToleranceType.MhoStandard ||
                                    ToleranceType == ToleranceType.PlusMinusPercentage;
            IsTolerancePpm = ToleranceType == ToleranceType.Ppm ||
                             ToleranceType == ToleranceType.PlusMinusPpm;
            IsResolutionRow = ToleranceType == ToleranceType.PlusMinusPercentage ||
                              ToleranceType == ToleranceType.PlusMinusPpm;
        }

        /// <summary>
        /// Flips reference mode. The visible rows stay the same because ToggleControls ignores this
        /// flag, but GetAndValidateResultValues and ApplyCommand read it.
        /// </summary>
        public SydabexCommand SwitchReferenceValue => _switchReferenceValue ?? (_switchReferenceValue = new SydabexCommand(
                                                         () => IsReferenceValue = !IsReferenceValue));

        /// <summary>
        /// Toggles offset mode. Opening it keeps the current limits. Closing it returns to
        /// symmetric mode by copying each maximum over its minimum, per row in multi-tolerance mode
        /// or on the single pair otherwise, so a row of -0.2 and 0.5 becomes 0.5 and 0.5.
        /// </summary>
        public SydabexCommand SwitchOffsetMode => _switchOffsetMode ?? (_switchOffsetMode = new SydabexCommand(
                                                     () =>
                                                     {
                                                         IsOffsetRangeVisible = !IsOffsetRangeVisible;
                                                         if (IsOffsetRangeVisible)
                                                         {
                                                             return;
                                                         }

                                                         if (IsMultiTolerance)
                                                         {
                                                             MeasurementPointTolerances
                                                                 .ForEach(item =>
                                                                 {
                                                                     item.Minimum = item.Maximum;
                                                                 });
                                                         }
                                                         else
                                                         {
                                                             ToleranceMinimum = ToleranceMaximum;
                                                         }
                                                     }));

        /// <summary>
        /// Normalizes the entered minimum. A cleared value stays null for Range but becomes 0 for
        /// the other types. A number is kept as it is for Range and made positive otherwise, so
        /// -0.3 becomes 0.3. Reassigning an equal value raises nothing because of the setter's
        /// guard.
        /// </summary>
        public SydabexCommand MinChangedCommand => _minChangedCommand ?? (_minChangedCommand = new SydabexCommand(
                () =>
                {
                    if (ToleranceMinimum == null)
                    {
                        if (ToleranceType == ToleranceType.Range)
                            return;
                        ToleranceMinimum = 0;
                    }
                    else
                    {
                        ToleranceMinimum = ToleranceType == ToleranceType.Range
                                               ? ToleranceMinimum
                                               : Math.Abs(ToleranceMinimum.GetValueOrDefault());
                    }
                }));

        /// <summary>
        /// Applies the same rules as MinChangedCommand to ToleranceMaximum.
        /// </summary>
        public SydabexCommand MaxChangedCommand => _maxChangedCommand ?? (_maxChangedCommand = new SydabexCommand(
                () =>
                {
                    if (ToleranceMaximum == null)
                    {
                        if (ToleranceType == ToleranceType.Range)
                            return;
                        ToleranceMaximum = 0;
                    }
                    else
                    {
                        ToleranceMaximum = ToleranceType == ToleranceType.Range
                                               ? ToleranceMaximum
                                               : Math.Abs(ToleranceMaximum.GetValueOrDefault());
                    }
                }));

        /// <summary>
        /// The command parameter is the chosen type. Assigning it through the property resets
        /// IsReferenceValue for that type and refreshes the visibility flags.
        /// </summary>
        public Xamarin.Forms.Command<ToleranceType> ToleranceClick => _toleranceClick ?? (_toleranceClick = new Xamarin.Forms.Command<ToleranceType>(
                parameter => ToleranceType = parameter));

        /// <summary>
        /// Prepares the range from the reference value where needed, then checks the values in
        /// order and stops at the first failure, setting _validationMessage and returning false; it
        /// returns true when all checks pass. RangeMin, RangeMax and their strings are changed even
        /// when a later check fails, but nothing on the point view model is touched.
        /// </summary>
        private bool GetAndValidateResultValues()
        {
            // The plus-minus types never use the reference value. Range always does, and the other
            // types do in reference mode. Both ends then take the reference, so 10 gives RangeMin
            // = RangeMax = 10.
            if (ToleranceType != ToleranceType.PlusMinusPercentage && ToleranceType != ToleranceType.PlusMinusPpm &&
                (ToleranceType == ToleranceType.Range || IsReferenceValue))
            {
                RangeMin = ReferenceValue;
                RangeMax = ReferenceValue;
                // The strings are set after the decimals. If the reference text does not parse,
                // the range setters keep the decimals just copied.
                RangeMaxString = ReferenceValueString;
                RangeMinString = ReferenceValueString;
            }

            // Every type except Range treats the tolerance pair as limits around the value; Range
            // goes to the order checks in the else branch.
            var isToleranceLimit = ToleranceType != ToleranceType.Range;

            // Compared only when both ends are present, so a missing end never fails this check.
            if (RangeMin != null & RangeMax != null && RangeMin > RangeMax)
            {
                _validationMessage = Resources.Measurement_WrongLimitsMinMax;
                return false;
            }

            // Lifted comparisons are false for null, so a missing end passes both bounds checks;
            // only values beyond 999999999 in either direction fail.
            if (RangeMin > 999999999 || RangeMin < -999999999)
            {
                _validationMessage = Resources.Measurement_LowLimitMustBeANumber;
                return false;
            }

            if (RangeMax > 999999999 || RangeMax < -999999999)
            {
                _validationMessage = Resources.Measurement_HighLimitMustBeANumber;
                return false;
            }

            if (isToleranceLimit)
            {
                if (IsMultiTolerance)
                {
                    foreach (var item in MeasurementPointTolerances)
                    {
                        // In symmetric mode each row needs both limits present, within bounds and
                        // not negative. In offset mode negative limits pass, but both must still
                        // be present and within bounds.
                        if (!IsOffsetRangeVisible)
                        {
                            if (item.Minimum == null || item.Minimum < -999999999 ||
                                item.Maximum == null || item.Maximum > 999999999 ||
                                item.Minimum < 0 || item.Maximum < 0)
                            {
                                _validationMessage = Resources.Measurement_WrongAccuracy;
                                return false;
                            }
                        }
                        else if (item.Minimum == null || item.Minimum < -999999999 ||
                            item.Maximum == null || item.Maximum > 999999999)
                        {
                            _validationMessage = Resources.Measurement_WrongAccuracy;
                            return false;
                        }
                    }
                }
                else
                {
                    // The single pair follows the same rules as one row in the loop above.
                    if (!IsOffsetRangeVisible)
                    {
                        if (ToleranceMinimum == null || ToleranceMinimum < -999999999 ||
                            ToleranceMaximum == null || ToleranceMaximum > 999999999 ||
                            ToleranceMaximum < 0 || ToleranceMinimum < 0)
                        {
                            _validationMessage = Resources.Measurement_WrongAccuracy;
                            return false;
                        }
                    }
                    else if (ToleranceMinimum == null || ToleranceMinimum < -999999999 ||
                        ToleranceMaximum == null || ToleranceMaximum > 999999999)
                    {
                        _validationMessage = Resources.Measurement_WrongAccuracy;
                        return false;
                    }
                }
            }
            else
            {
                // For Range, symmetric mode also requires each row's limits to be present, bounded
                // and non-negative. Every row, and otherwise the single pair, must then have a
                // minimum no greater than its maximum, which a null end never fails.
                if (IsMultiTolerance)
                {
                    foreach (var item in MeasurementPointTolerances)
                    {
                        if (!IsOffsetRangeVisible)
                        {
                            if (item.Minimum == null || item.Minimum < -999999999 ||
                                item.Maximum == null || item.Maximum > 999999999 ||
                                item.Minimum < 0 || item.Maximum < 0)
                            {
                                _validationMessage = Resources.Measurement_WrongAccuracy;
                                return false;
                            }
                        }

                        if (item.Minimum > item.Maximum)
                        {
                            _validationMessage = Resources.Measurement_WrongToleranceMinMax;
                            return false;
                        }
                    }
                }
                else if (ToleranceMinimum != null && ToleranceMaximum != null && ToleranceMinimum > ToleranceMaximum)
                {
                    _validationMessage = Resources.Measurement_WrongToleranceMinMax;
                    return false;
                }
            }

            // Only the plus-minus types need a resolution. In multi-tolerance mode only each row's
            // count is checked. The single form checks both Resolution and ResolutionCount, each
            // of which must be above 0 and at most 999999999.
            if (ToleranceType == ToleranceType.PlusMinusPpm || ToleranceType == ToleranceType.PlusMinusPercentage)
            {
                if (IsMultiTolerance)
                {
                    foreach (var item in MeasurementPointTolerances)
                    {
                        if (item.ResolutionCount <= 0 || item.ResolutionCount > 999999999)
                        {
                            _validationMessage = Resources.Measurement_WrongResolutionCount;
                            return false;
                        }
                    }
                }
                else
                {
                    // A null Resolution makes Resolution > 0 false, so the negation rejects null
                    // as well as 0 and negatives.
                    if (!(Resolution > 0) || Resolution > 999999999)
                    {
                        _validationMessage = Resources.Measurement_WrongResolution;
                        return false;
                    }
                    if (ResolutionCount <= 0 || ResolutionCount > 999999999)
                    {
                        _validationMessage = Resources.Measurement_WrongResolutionCount;
                        return false;
                    }
                }
            }

            return true;
        }


        /// <summary>
        /// On failure the alert shows the validation message and the popup stays open with the
        /// point unchanged. On success the values are written back and the popup closes.
        /// </summary>
        public SydabexCommand ApplyCommand => _applyCommand ?? (_applyCommand = new SydabexCommand(async () =>
            {
                if (!GetAndValidateResultValues())
                {
                    await NavigationService.AlertAsync(_validationMessage, "", "");
                    return;
                }

                SpecificationMeasurementPointViewModel.ToleranceType = ToleranceType;
                SpecificationMeasurementPointViewModel.ToleranceMinimum = ToleranceMinimum;
                SpecificationMeasurementPointViewModel.ToleranceMinimumRaw = ToleranceMinimum;
                SpecificationMeasurementPointViewModel.ToleranceMaximum = ToleranceMaximum;
                SpecificationMeasurementPointViewModel.ToleranceMaximumRaw = ToleranceMaximum;
                // The point's formulas would win over the limits entered here, so they are cleared.
                SpecificationMeasurementPointViewModel.ToleranceMinimumFormula = null;
                SpecificationMeasurementPointViewModel.ToleranceMaximumFormula = null;
                SpecificationMeasurementPointViewModel.Resolution = Resolution;
                SpecificationMeasurementPointViewModel.ResolutionCount = ResolutionCount;
                // In multi-tolerance mode the single limits just written are replaced by the
                // largest row values, and Precision is written back only here. Max over nullable
                // decimals skips nulls and gives null when every row is null.
                if (IsMultiTolerance)
                {
                    SpecificationMeasurementPointViewModel.ToleranceMaximum = MeasurementPointTolerances.Max(item => item.Maximum);
                    SpecificationMeasurementPointViewModel.ToleranceMinimum = MeasurementPointTolerances.Max(item => item.Minimum);
                    SpecificationMeasurementPointViewModel.Precision = Precision;
                }
                // ToList gives the point a new list holding the same row objects, so later
                // additions to or removals from this popup's collection do not reach it.
                SpecificationMeasurementPointViewModel.MeasurementPointTolerances = MeasurementPointTolerances.ToList();

                // The nominal prefers the upper end: RangeMax 10 and RangeMin 8 give 10, and a
                // null RangeMax falls back to RangeMin. In reference mode the lower end is written
                // as the upper end, so both sides store one value. The texts follow the same rule,
                // with blank RangeMaxString falling back to RangeMinString.
                SpecificationMeasurementPointViewModel.Nominal = RangeMax ?? RangeMin;
                SpecificationMeasurementPointViewModel.RangeMax = RangeMax;
                SpecificationMeasurementPointViewModel.RangeMin = IsReferenceValue ? RangeMax : RangeMin;
                SpecificationMeasurementPointViewModel.NominalString = RangeMaxString.IsNotNullOrWhiteSpace() ? RangeMaxString : RangeMinString;
                SpecificationMeasurementPointViewModel.RangeMaxString = RangeMaxString;
                SpecificationMeasurementPointViewModel.RangeMinString = IsReferenceValue ? RangeMaxString : RangeMinString;
                // A single tolerance's rows, whose limits grading reads, take the limits entered here
                // around the point's value.
                if (!IsMultiTolerance)
                {
                    // Reads the nominal written just above, so this must stay after the range
                    // write-back. The resulting pair sets every row's limits and raw limits alike.
                    var (minimum, maximum) = MeasurementMath.MeasurementMinMaxOld(SpecificationMeasurementPointViewModel.Nominal, ToleranceMinimum, ToleranceMaximum, ToleranceType,
                        SpecificationMeasurementPointViewModel.ToleranceMode, SpecificationMeasurementPointViewModel.ToleranceUnit, ResolutionCount, Resolution);
                    MeasurementPointTolerances.ForEach(item => (item.Minimum, item.MinimumRaw, item.Maximum, item.MaximumRaw) = (minimum, minimum, maximum, maximum));
                }

                // Runs after every value has been written back to the point.
                SpecificationMeasurementPointViewModel.UpdateToleranceText();

                await NavigationService.PopPopupAsync();
            }));

        /// <summary>
        /// Closes the popup without validating or writing anything to the point view model.
        /// </summary>
        public SydabexCommand CancelCommand => _cancelCommand ?? (_cancelCommand = new SydabexCommand(
                async () => await NavigationService.PopPopupAsync()));

        private SydabexCommand _accuracyPlusMinusChangedCommand;
        private SydabexCommand _maxChangedCommand;
        private SydabexCommand _minChangedCommand;

        /// <summary>
        /// Copies the maximum into the minimum, matching the rule SwitchOffsetMode applies to the
        /// single pair when it closes offset mode; the rows are not touched.
        /// </summary>
        public SydabexCommand AccuracyPlusMinusChangedCommand => _accuracyPlusMinusChangedCommand ?? (_accuracyPlusMinusChangedCommand = new SydabexCommand(
                () =>
                {
                    ToleranceMinimum = ToleranceMaximum;
                }));
    }
}

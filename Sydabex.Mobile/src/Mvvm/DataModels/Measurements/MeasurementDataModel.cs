/*
 * Holds one measurement's values as bindable properties: every setter stores a new value and
 * raises a change notification only when that value actually differs. The numeric results Mean,
 * TOL, TUR, TAR, SD and CV each have a companion display string. That string is rebuilt through a
 * MeasurementInterfaceUtil formatter whenever the value or its own decimal-places setting changes.
 * The formatters read conversion logic, rounding type and significant figures from the attached
 * set view model, and decimal places from the attached point view model. Result and AccuracyClass
 * together produce ResultAccuracyClassStr, and replacing ActualEntries refreshes
 * ActualEntriesCount.
 */
using System;
using System.Collections.ObjectModel;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Utils;
using Sydabex.Localization.Properties;
using Sydabex.Mobile.Mvvm.ViewModels.Measurements;

namespace Sydabex.Mobile.Mvvm.DataModels.Measurements
{
    /// <summary>
    /// Setting MeasurementSetModel or MeasurementPointModel does not reformat anything, so assign
    /// both before the numeric values and decimal places. A formatter that runs with either model
    /// unset receives null for every setting it would have read.
    /// </summary>
    public class MeasurementDataModel : Sydabex.Mobile.DataModels.BaseDataModel
    {
        #region Parameters

        /// <summary>
        /// Read only by UpdateResultAccuracyClassStr, and that runs only when Result changes. A new
        /// AccuracyClass set after Result therefore does not show in ResultAccuracyClassStr until
        /// Result changes again.
        /// </summary>
        private string _accuracyClass;

        private int _id;
        public int Id
        {
            get => _id;
            set
            {
                // Every setter in this class starts with this guard, so assigning the value it
                // already holds raises no PropertyChanged and, where there is a derived string,
                // does not reformat it.
                if (_id == value)
                {
                    return;
                }

                _id = value;
                OnPropertyChanged(nameof(Id));
            }
        }

        private int? _uncertaintyBudgetId;
        public int? UncertaintyBudgetId
        {
            get => _uncertaintyBudgetId;
            set
            {
                if (_uncertaintyBudgetId == value)
                {
                    return;
                }

                _uncertaintyBudgetId = value;
                OnPropertyChanged(nameof(UncertaintyBudgetId));
            }
        }

        private double? _mean;
        /// <summary>
        /// Raises its own notification first and then rebuilds MeanString. Because the MeanString
        /// setter has the same guard, listeners to MeanString are notified only when the formatted
        /// text actually changes, for example when 1.23456 and 1.23461 both round to "1.2346".
        /// </summary>
        public double? Mean
        {
            get => _mean;
            set
            {
                // Nullable Equals is used instead of == so that NaN counts as equal to NaN. With
                // ==, NaN != NaN, and setting NaN twice would notify and reformat each time. Two
                // nulls also compare equal here.
                if (_mean.Equals(value))
                {
                    return;
                }

                _mean = value;
                OnPropertyChanged(nameof(Mean));
                UpdateMeanStringValue();
            }
        }

        private string _meanString;
        /// <summary>
        /// Public so a view can bind to it, but any value written directly is replaced the next
        /// time Mean or MeanDecimalPlaces changes.
        /// </summary>
        public string MeanString
        {
            get => _meanString;
            set
            {
                if (_meanString == value)
                {
                    return;
                }

                _meanString = value;
                OnPropertyChanged(nameof(MeanString));
            }
        }

        /// <summary>
        /// Combines the set's mean conversion logic and rounding type, the stored Mean, this row's
        /// MeanDecimalPlaces, the point's DecimalPlaces and the set's significant figures. The
        /// null-conditional reads hand null to the formatter for any model that is not yet
        /// attached. A null Mean is passed through as it is, unlike TAR and CV, which substitute
        /// the NA text themselves.
        /// </summary>
        private void UpdateMeanStringValue()
        {
            MeanString = MeasurementInterfaceUtil.GetFormattedMeanString(
                MeasurementSetModel?.MeanConversionLogic,
                MeasurementSetModel?.MeanValueRoundingType,
                Mean,
                MeanDecimalPlaces,
                MeasurementPointModel?.DecimalPlaces,
                MeasurementSetModel?.SignificantFigures);
        }

        private double? _meanRaw;
        /// <summary>
        /// Stored and notified on its own; nothing in this class links it to Mean or formats it.
        /// </summary>
        public double? MeanRaw
        {
            get => _meanRaw;
            set
            {
                if (_meanRaw.Equals(value))
                {
                    return;
                }

                _meanRaw = value;
                OnPropertyChanged(nameof(MeanRaw));
            }
        }

        private double? _tol;
        /// <summary>
        /// Same flow as Mean: notify, then rebuild TOLString from the set's tolerance logic and
        /// rounding and from TOLDecimalPlaces.
        /// </summary>
        public double? TOL
        {
            get => _tol;
            set
            {
                if (_tol.Equals(value))
                {
                    return;
                }

                _tol = value;
                OnPropertyChanged(nameof(TOL));
                UpdateTOLStringValue();
            }
        }

        private string _tolString;
        public string TOLString
        {
            get => _tolString;
            set
            {
                if (_tolString == value)
                {
                    return;
                }

                _tolString = value;
                OnPropertyChanged(nameof(TOLString));
            }
        }

        private void UpdateTOLStringValue()
        {
            // This formatter takes decimal?, so TOL is converted explicitly. A null TOL stays
            // null, but NaN, an infinity, or a magnitude beyond the decimal range makes the
            // conversion throw OverflowException inside the setter, after TOL has already been
            // stored and notified.
            TOLString = MeasurementInterfaceUtil.GetFormattedPercentOfToleranceString(
                MeasurementSetModel?.TolConversionLogic,
                MeasurementSetModel?.TolRoundingType,
                (decimal?)TOL,
                TOLDecimalPlaces,
                MeasurementPointModel?.DecimalPlaces,
                MeasurementSetModel?.SignificantFigures);
        }

        private double? _tolRaw;
        public double? TOLRaw
        {
            get => _tolRaw;
            set
            {
                if (_tolRaw.Equals(value))
                {
                    return;
                }

                _tolRaw = value;
                OnPropertyChanged(nameof(TOLRaw));
            }
        }

        private double? _tur;
        /// <summary>
        /// Rebuilds TURString after notifying, using the set's TUR conversion logic and rounding
        /// type and TURDecimalPlaces.
        /// </summary>
        public double? TUR
        {
            get => _tur;
            set
            {
                if (_tur.Equals(value))
                {
                    return;
                }

                _tur = value;
                OnPropertyChanged(nameof(TUR));
                UpdateTURString();
            }
        }

        private string _turString;
        /// <summary>
        /// The backing field sits above the update method and the TURString property follows it;
        /// the order only affects layout.
        /// </summary>
        private void UpdateTURString()
        {
            TURString = MeasurementInterfaceUtil.GetFormattedTurString(
                MeasurementSetModel?.TurConversionLogic,
                MeasurementSetModel?.TurRoundingType,
                TUR,
                TURDecimalPlaces,
                MeasurementPointModel?.DecimalPlaces,
                MeasurementSetModel?.SignificantFigures);
        }

        public string TURString
        {
            get => _turString;
            set
            {
                if (_turString == value)
                {
                    return;
                }

                _turString = value;
                OnPropertyChanged(nameof(TURString));
            }
        }

        private double? _turRaw;
        public double? TURRaw
        {
            get => _turRaw;
            set
            {
                if (_turRaw.Equals(value))
                {
                    return;
                }

                _turRaw = value;
                OnPropertyChanged(nameof(TURRaw));
            }
        }

        public string AccuracyClass
        {
            get => _accuracyClass;
            set
            {
                if (_accuracyClass == value)
                {
                    return;
                }

                _accuracyClass = value;
                OnPropertyChanged(nameof(AccuracyClass));
            }
        }

        private double? _tar;
        /// <summary>
        /// Rebuilds TARString after notifying, and also whenever TarDecimalPlaces changes.
        /// </summary>
        public double? TAR
        {
            get => _tar;
            set
            {
                if (_tar.Equals(value))
                {
                    return;
                }

                _tar = value;
                OnPropertyChanged(nameof(TAR));
                UpdateTARString();
            }
        }

        private string _tarString;
        private void UpdateTARString()
        {
            // TAR is checked here, so a missing ratio is shown as the localized NA text without
            // calling the formatter, and a later non-null TAR replaces that text.
            TARString = TAR != null
                ? MeasurementInterfaceUtil.GetFormattedTarString(
                    MeasurementSetModel?.TarConversionLogic,
                    MeasurementSetModel?.TarRoundingType,
                    TAR,
                    TarDecimalPlaces,
                    MeasurementPointModel?.DecimalPlaces,
                    MeasurementSetModel?.SignificantFigures)
                : Resources.Common_NA;
        }

        public string TARString
        {
            get => _tarString;
            set
            {
                if (_tarString == value)
                {
                    return;
                }

                _tarString = value;
                OnPropertyChanged(nameof(TARString));
            }
        }

        private double? _tarRaw;
        public double? TARRaw
        {
            get => _tarRaw;
            set
            {
                if (_tarRaw.Equals(value))
                {
                    return;
                }

                _tarRaw = value;
                OnPropertyChanged(nameof(TARRaw));
            }
        }

        private double? _sd;
        /// <summary>
        /// Rebuilds SDString after notifying, using the set's SD conversion logic and rounding type
        /// and SdDecimalPlaces.
        /// </summary>
        public double? SD
        {
            get => _sd;
            set
            {
                if (_sd.Equals(value))
                {
                    return;
                }

                _sd = value;
                OnPropertyChanged(nameof(SD));
                UpdateSDStringValue();
            }
        }

        private void UpdateSDStringValue()
        {
            // A null SD is passed on to the formatter rather than being turned into NA here.
            SDString = MeasurementInterfaceUtil.GetFormattedSdString(
                MeasurementSetModel?.SdValueConversionLogic,
                MeasurementSetModel?.SdValueRoundingType,
                SD,
                SdDecimalPlaces,
                MeasurementPointModel?.DecimalPlaces,
                MeasurementSetModel?.SignificantFigures);
        }

        private string _sdstring;
        public string SDString
        {
            get => _sdstring;
            set
            {
                if (_sdstring == value)
                {
                    return;
                }

                _sdstring = value;
                OnPropertyChanged(nameof(SDString));
            }
        }

        private double? _sdRaw;
        public double? SDRaw
        {
            get => _sdRaw;
            set
            {
                if (_sdRaw.Equals(value))
                {
                    return;
                }

                _sdRaw = value;
                OnPropertyChanged(nameof(SDRaw));
            }
        }
        private double? _maxValue;
        /// <summary>
        /// MaxValue, MinValue, Error, CMC, CalculatedUncertainty, Range and Delta are plain stored
        /// values. None of them has a display string or decimal-places setting in this class.
        /// </summary>
        public double? MaxValue
        {
            get => _maxValue;
            set
            {
                if (_maxValue.Equals(value))
                {
                    return;
                }

                _maxValue = value;
                OnPropertyChanged(nameof(MaxValue));
            }
        }

        private double? _minValue;
        public double? MinValue
        {
            get => _minValue;
            set
            {
                if (_minValue.Equals(value))
                {
                    return;
                }

                _minValue = value;
                OnPropertyChanged(nameof(MinValue));
            }
        }

        private double? _error;
        public double? Error
        {
            get => _error;
            set
            {
                if (_error.Equals(value))
                {
                    return;
                }

                _error = value;
                OnPropertyChanged(nameof(Error));
            }
        }

        private double? _cv;
        /// <summary>
        /// Rebuilds CVString after notifying, and also whenever CVDecimalPlaces changes.
        /// </summary>
        public double? CV
        {
            get => _cv;
            set
            {
                if (_cv.Equals(value))
                {
                    return;
                }

                _cv = value;
                OnPropertyChanged(nameof(CV));
                UpdateCVStringValue();
            }
        }

        private void UpdateCVStringValue()
        {
            // Like TAR, a null CV yields the localized NA text without calling the formatter.
            CVString = CV != null
                ? MeasurementInterfaceUtil.GetFormattedCvString(
                    MeasurementSetModel?.CvValueConversionLogic,
                    MeasurementSetModel?.CvValueRoundingType,
                    CV,
                    CVDecimalPlaces,
                    MeasurementPointModel?.DecimalPlaces, 
                    MeasurementSetModel?.SignificantFigures)
                : Resources.Common_NA;
        }

        private string _cvstring;
        public string CVString
        {
            get => _cvstring;
            set
            {
                if (_cvstring == value)
                {
                    return;
                }

                _cvstring = value;
                OnPropertyChanged(nameof(CVString));
            }
        }

        private double? _cvRaw;
        public double? CVRaw
        {
            get => _cvRaw;
            set
            {
                if (_cvRaw.Equals(value))
                {
                    return;
                }

                _cvRaw = value;
                OnPropertyChanged(nameof(CVRaw));
            }
        }

        private double? _cmc;
        public double? CMC
        {
            get => _cmc;
            set
            {
                if (_cmc.Equals(value))
                {
                    return;
                }

                _cmc = value;
                OnPropertyChanged(nameof(CMC));
            }
        }

        private double? _calculatedUncertainty;
        public double? CalculatedUncertainty
        {
            get => _calculatedUncertainty;
            set
            {
                if (_calculatedUncertainty.Equals(value))
                {
                    return;
                }

                _calculatedUncertainty = value;
                OnPropertyChanged(nameof(CalculatedUncertainty));
            }
        }
        private double? _range;
        public double? Range
        {
            get => _range;
            set
            {
                if (_range.Equals(value))
                {
                    return;
                }

                _range = value;
                OnPropertyChanged(nameof(Range));
            }
        }

        private double? _delta;
        public double? Delta
        {
            get => _delta;
            set
            {
                if (_delta.Equals(value))
                {
                    return;
                }

                _delta = value;
                OnPropertyChanged(nameof(Delta));
            }
        }

        private string _displayUncertainty;
        /// <summary>
        /// DisplayUncertainty and DisplayCmc are independent text properties. Nothing here derives
        /// them from CalculatedUncertainty or CMC, so whoever sets the numbers must also set these
        /// strings.
        /// </summary>
        public string DisplayUncertainty
        {
            get => _displayUncertainty;
            set
            {
                if (_displayUncertainty == value)
                {
                    return;
                }

                _displayUncertainty = value;
                OnPropertyChanged(nameof(DisplayUncertainty));
            }
        }

        private string _displayCmc;
        public string DisplayCmc
        {
            get => _displayCmc;
            set
            {
                if (_displayCmc == value)
                {
                    return;
                }

                _displayCmc = value;
                OnPropertyChanged(nameof(DisplayCmc));
            }
        }

        private bool _displayDangerMuButton;
        /// <summary>
        /// This flag and DisplayCMCMUText are only stored and notified; no code in this class sets
        /// or reads them.
        /// </summary>
        public bool DisplayDangerMuButton
        {
            get => _displayDangerMuButton;
            set
            {
                if (_displayDangerMuButton == value)
                {
                    return;
                }

                _displayDangerMuButton = value;
                OnPropertyChanged(nameof(DisplayDangerMuButton));
            }
        }

        private bool _displayCMCMUText;
        public bool DisplayCMCMUText
        {
            get => _displayCMCMUText;
            set
            {
                if (_displayCMCMUText == value)
                {
                    return;
                }

                _displayCMCMUText = value;
                OnPropertyChanged(nameof(DisplayCMCMUText));
            }
        }

        private MeasurementResult _result;
        /// <summary>
        /// Changing Result rebuilds ResultAccuracyClassStr from the current AccuracyClass, which is
        /// why AccuracyClass should be assigned first.
        /// </summary>
        public MeasurementResult Result
        {
            get => _result;
            set
            {
                // Enum comparison: reassigning the same result returns here, so
                // ResultAccuracyClassStr is not rebuilt even if AccuracyClass changed in the
                // meantime.
                if (_result == value)
                {
                    return;
                }

                _result = value;
                OnPropertyChanged(nameof(Result));
                UpdateResultAccuracyClassStr();
            }
        }

        private int _measurementPointId;
        public int MeasurementPointId
        {
            get => _measurementPointId;
            set
            {
                if (_measurementPointId == value)
                {
                    return;
                }

                _measurementPointId = value;
                OnPropertyChanged(nameof(MeasurementPointId));
            }
        }

        private bool _isAcceptanceCriteriaConfigured;
        public bool IsAcceptanceCriteriaConfigured
        {
            get => _isAcceptanceCriteriaConfigured;
            set
            {
                if (_isAcceptanceCriteriaConfigured == value)
                {
                    return;
                }

                _isAcceptanceCriteriaConfigured = value;
                OnPropertyChanged(nameof(IsAcceptanceCriteriaConfigured));
            }
        }

        private int _measurementSetId;

        /// <summary>
        /// The identifier setters from here down to UpdatedOnUtc only store and notify, and none of
        /// them triggers other updates.
        /// </summary>
        public int MeasurementSetId
        {
            get => _measurementSetId;
            set
            {
                if (value == _measurementSetId)
                {
                    return;
                }
                _measurementSetId = value;
                OnPropertyChanged(nameof(MeasurementSetId));
            }
        }

        private int _measurementBatchId;
        public int MeasurementBatchId
        {
            get => _measurementBatchId;
            set
            {
                if (value == _measurementBatchId)
                {
                    return;
                }
                _measurementBatchId = value;
                OnPropertyChanged(nameof(MeasurementBatchId));
            }
        }

        private int _serviceOrderItemId;
        public int ServiceOrderItemId
        {
            get => _serviceOrderItemId;
            set
            {
                if (value == _serviceOrderItemId)
                {
                    return;
                }
                _serviceOrderItemId = value;
                OnPropertyChanged(nameof(ServiceOrderItemId));
            }
        }

        private string _updatedBy;
        public string UpdatedBy
        {
            get => _updatedBy;
            set
            {
                if (value == _updatedBy)
                {
                    return;
                }
                _updatedBy = value;
                OnPropertyChanged(nameof(UpdatedBy));
            }
        }
        
        private int? _updatedById;
        public int? UpdatedById
        {
            get => _updatedById;
            set
            {
                if (_updatedById == value)
                {
                    return;
                }
                _updatedById = value;
                OnPropertyChanged(nameof(UpdatedById));
            }
        }

        private DateTime? _updatedOn;
        public DateTime? UpdatedOn
        {
            get => _updatedOn;
            set
            {
                if (_updatedOn == value)
                {
                    return;
                }
                _updatedOn = value;
                OnPropertyChanged(nameof(UpdatedOn));
            }
        }

        private DateTime _updatedOnUtc;
        public DateTime UpdatedOnUtc
        {
            get => _updatedOnUtc;
            set
            {
                // DateTime.Equals compares ticks only and ignores Kind, so the same tick count
                // with a different Kind is treated as unchanged and not stored.
                if (value.Equals(_updatedOnUtc))
                {
                    return;
                }
                _updatedOnUtc = value;
                OnPropertyChanged(nameof(UpdatedOnUtc));
            }
        }

        #region NumberingDecimalPlaces

        private int? _valuesDecimalPlaces;
        /// <summary>
        /// Unlike the decimal-places properties below it, this one triggers no reformatting,
        /// because no display string in this class reads it.
        /// </summary>
        public int? ValuesDecimalPlaces
        {
            get => _valuesDecimalPlaces;
            set
            {
                if (_valuesDecimalPlaces == value)
                {
                    return;
                }

                _valuesDecimalPlaces = value;
                OnPropertyChanged(nameof(ValuesDecimalPlaces));
            }
        }

        private int? _meanDecimalPlaces;
        /// <summary>
        /// Each decimal-places setter below reformats only its own value's string. For example,
        /// changing MeanDecimalPlaces from 2 to 3 reruns UpdateMeanStringValue with the current
        /// Mean, and the other strings stay as they were.
        /// </summary>
        public int? MeanDecimalPlaces
        {
            get => _meanDecimalPlaces;
            set
            {
                if (_meanDecimalPlaces == value)
                {
                    return;
                }

                _meanDecimalPlaces = value;
                OnPropertyChanged(nameof(MeanDecimalPlaces));
                UpdateMeanStringValue();
            }
        }

        private int? _turDecimalPlaces;
        public int? TURDecimalPlaces
        {
            get => _turDecimalPlaces;
            set
            {
                if (_turDecimalPlaces == value)
                {
                    return;
                }

                _turDecimalPlaces = value;
                OnPropertyChanged(nameof(TURDecimalPlaces));
                UpdateTURString();
            }
        }

        private int? _tarDecimalPlaces;
        public int? TarDecimalPlaces
        {
            get => _tarDecimalPlaces;
            set
            {
                if (_tarDecimalPlaces == value)
                {
                    return;
                }

                _tarDecimalPlaces = value;
                OnPropertyChanged(nameof(TarDecimalPlaces));
                UpdateTARString();
            }
        }

        private int? _sdDecimalPlaces;
        public int? SdDecimalPlaces
        {
            get => _sdDecimalPlaces;
            set
            {
                if (_sdDecimalPlaces == value)
                {
                    return;
                }

                _sdDecimalPlaces = value;
                OnPropertyChanged(nameof(SdDecimalPlaces));
                UpdateSDStringValue();
            }
        }

        private int? _cvDecimalPlaces;
        public int? CVDecimalPlaces
        {
            get => _cvDecimalPlaces;
            set
            {
                if (_cvDecimalPlaces == value)
                {
                    return;
                }

                _cvDecimalPlaces = value;
                OnPropertyChanged(nameof(CVDecimalPlaces));
                UpdateCVStringValue();
            }
        }

        private int? _tolDecimalPlaces;
        public int? TOLDecimalPlaces
        {
            get => _tolDecimalPlaces;
            set
            {
                if (_tolDecimalPlaces == value)
                {
                    return;
                }

                _tolDecimalPlaces = value;
                OnPropertyChanged(nameof(TOLDecimalPlaces));
                UpdateTOLStringValue();
            }
        }

        private string _cmcComments;
        /// <summary>
        /// Plain stored text; it does not affect DisplayCmc or any formatting.
        /// </summary>
        public string CMCComments
        {
            get => _cmcComments;
            set
            {
                if (value == _cmcComments)
                {
                    return;
                }
                _cmcComments = value;
                OnPropertyChanged(nameof(CMCComments));
            }
        }
        #endregion

        #region Validation

        private string _values;
        /// <summary>
        /// The entered readings text and the error strings below are stored as given. No validation
        /// runs in this class, so the error texts change only when set from outside.
        /// </summary>
        public string Values
        {
            get => _values;
            set
            {
                if (value == _values)
                {
                    return;
                }
                _values = value;
                OnPropertyChanged(nameof(Values));
            }
        }

        private string _valuesErrors;
        public string ValuesErrors
        {
            get => _valuesErrors;
            set
            {
                if (_valuesErrors == value)
                {
                    return;
                }
                _valuesErrors = value;
                OnPropertyChanged(nameof(ValuesErrors));
            }
        }

        private string _meanErrors;
        public string MeanErrors
        {
            get => _meanErrors;
            set
            {
                if (_meanErrors == value)
                {
                    return;
                }

                _meanErrors = value;
                OnPropertyChanged(nameof(MeanErrors));
            }
        }

        private string _turErrors;
        public string TURErrors
        {
            get => _turErrors;
            set
            {
                if (_turErrors == value)
                {
                    return;
                }

                _turErrors = value;
                OnPropertyChanged(nameof(TURErrors));
            }
        }

        private string _tarErrors;
        public string TARErrors
        {
            get => _tarErrors;
            set
            {
                if (_tarErrors == value)
                {
                    return;
                }

                _tarErrors = value;
                OnPropertyChanged(nameof(TARErrors));
            }
        }

        private string _sdErrors;
        public string SDErrors
        {
            get => _sdErrors;
            set
            {
                if (_sdErrors == value)
                {
                    return;
                }
                _sdErrors = value;
                OnPropertyChanged(nameof(SDErrors));
            }
        }

        private string _cvErrors;
        public string CVErrors
        {
            get => _cvErrors;
            set
            {
                if (_cvErrors == value)
                {
                    return;
                }
                _cvErrors = value;
                OnPropertyChanged(nameof(CVErrors));
            }
        }

        private string _tolErrors;
        public string TOLErrors
        {
            get => _tolErrors;
            set
            {
                if (_tolErrors == value)
                {
                    return;
                }

                _tolErrors = value;
                OnPropertyChanged(nameof(TOLErrors));
            }
        }

        #endregion

        private string _resultAccuracyClassStr;
        /// <summary>
        /// Backing field for ActualEntriesCount, kept in step by UpdateActualEntriesCount when
        /// ActualEntries is replaced.
        /// </summary>
        private int _actualEntriesCount;

        /// <summary>
        /// Maps the outcome to its display text. For example, ACCEPT_STAR with AccuracyClass "B"
        /// gives "B *", while PASS, None and PASS_TIE all give "PASS".
        /// </summary>
        private void UpdateResultAccuracyClassStr()
        {
            switch (Result)
            {
                case MeasurementResult.Unsolicited:
                    // Enum names are upper-cased, so Unsolicited shows as "UNSOLICITED" and PASS
                    // stays "PASS".
                    ResultAccuracyClassStr = MeasurementResult.Unsolicited.ToString().ToUpper();
                    break;
                case MeasurementResult.ADJUST:
                    // For ADJUST the accuracy class is shown by itself, and a null AccuracyClass
                    // makes the string null.
                    ResultAccuracyClassStr = AccuracyClass;
                    break;
                case MeasurementResult.ACCEPT_PLUS:
                    // String concatenation treats a null AccuracyClass as empty, so the result
                    // here is " ?" and in the next case " *".
                    ResultAccuracyClassStr = AccuracyClass + " ?";
                    break;
                case MeasurementResult.ACCEPT_STAR:
                    ResultAccuracyClassStr = AccuracyClass + " *";
                    break;
                case MeasurementResult.PASS:
                // None falls through to PASS, so a measurement with no result set shows as "PASS".
                case MeasurementResult.None:
                case MeasurementResult.PASS_TIE:
                    ResultAccuracyClassStr = MeasurementResult.PASS.ToString().ToUpper();
                    break;
                default:
                    // Any other enum value clears the text rather than keeping the previous one.
                    ResultAccuracyClassStr = string.Empty;
                    break;
            }
        }
        public string ResultAccuracyClassStr
        {
            get => _resultAccuracyClassStr;
            set
            {
                if (_resultAccuracyClassStr == value)
                {
                    return;
                }
                _resultAccuracyClassStr = value;
                OnPropertyChanged(nameof(ResultAccuracyClassStr));
            }
        }

        private ObservableCollection<ReadingEntryDataModel> _actualEntries;
        /// <summary>
        /// Only assigning a different collection instance updates the count. Adding or removing
        /// items in the same collection leaves ActualEntriesCount unchanged, because no
        /// collection-change handler is attached here.
        /// </summary>
        public ObservableCollection<ReadingEntryDataModel> ActualEntries
        {
            get => _actualEntries;
            set
            {
                if (_actualEntries == value)
                {
                    return;
                }
                _actualEntries = value;
                OnPropertyChanged(nameof(ActualEntries));
                UpdateActualEntriesCount();
            }
        }

        /// <summary>
        /// Also publicly settable, so a value written here is kept until ActualEntries is next
        /// replaced.
        /// </summary>
        public int ActualEntriesCount
        {
            get => _actualEntriesCount;
            set
            {
                if (value == _actualEntriesCount) return;
                _actualEntriesCount = value;
                OnPropertyChanged(nameof(ActualEntriesCount));
            }
        }

        private void UpdateActualEntriesCount()
        {
            // A null collection counts as 0, so clearing ActualEntries resets the count instead of
            // throwing.
            ActualEntriesCount = ActualEntries?.Count??0;
        }


        private MeasurementSetViewModel _measurementSetModel;
        /// <summary>
        /// Assigning the set view model does not reformat any of the display strings already built.
        /// Strings formatted before it was attached keep the output produced with null settings
        /// until each value or its decimal places changes again.
        /// </summary>
        public MeasurementSetViewModel MeasurementSetModel
        {
            get => _measurementSetModel;
            set
            {
                if (_measurementSetModel == value)
                {
                    return;
                }
                _measurementSetModel = value;
                OnPropertyChanged(nameof(MeasurementSetModel));
            }
        }

        private MeasurementPointViewModel _measurementPointModel;
        /// <summary>
        /// Provides the DecimalPlaces argument to every formatter. Like the set model, attaching it
        /// later does not refresh existing strings.
        /// </summary>
        public MeasurementPointViewModel MeasurementPointModel
        {
            get => _measurementPointModel;
            set
            {
                if (_measurementPointModel == value)
                {
                    return;
                }
                _measurementPointModel = value;
                OnPropertyChanged(nameof(MeasurementPointModel));
            }
        }

        private int _readingsCount;
        /// <summary>
        /// Stored separately from ActualEntriesCount; this class keeps no relation between the two
        /// counts.
        /// </summary>
        public int ReadingsCount
        {
            get => _readingsCount;
            set
            {
                if (_readingsCount == value)
                {
                    return;
                }
                _readingsCount = value;
                OnPropertyChanged(nameof(ReadingsCount));
            }
        }

        private bool _meanVisible;
        public bool MeanVisible
        {
            get => _meanVisible;
            set
            {
                if (_meanVisible == value)
                {
                    return;
                }

                _meanVisible = value;
                OnPropertyChanged(nameof(MeanVisible));
            }
        }

        private string _guardBandString;
        /// <summary>
        /// The backing field is named _guardBandString, but it holds only the short form. The full
        /// form has its own field below.
        /// </summary>
        public string GuardBandShortErrorString
        {
            get => _guardBandString;
            set
            {
                if (_guardBandString == value)
                {
                    return;
                }

                _guardBandString = value;
                OnPropertyChanged(nameof(GuardBandShortErrorString));
            }
        }

        private string _guardBandFullErrorString;
        public string GuardBandFullErrorString
        {
            get => _guardBandFullErrorString;
            set
            {
                if (value == _guardBandFullErrorString)
                {
                    return;
                }
                _guardBandFullErrorString = value;
                OnPropertyChanged(nameof(GuardBandFullErrorString));
            }
        }

        private bool _compactEntryForm;
        /// <summary>
        /// A layout flag that is only stored and notified, with no effect on any value or string in
        /// this class.
        /// </summary>
        public bool CompactEntryForm
        {
            get => _compactEntryForm;
            set
            {
                if (_compactEntryForm == value)
                {
                    return;
                }

                _compactEntryForm = value;
                OnPropertyChanged(nameof(CompactEntryForm));
            }
        }
        #endregion

    }
}

/*
 * Builds the bindable state for one measurement set inside a batch and keeps it in step while the
 * user works. InitializeAsync takes the batch and set models from the navigation data and copies
 * the set's display, rounding and acceptance settings into properties. It then creates and
 * initializes the custom-field and point child view models concurrently, works out the set's
 * overall result from the point results, and loads acclimation status for the whole batch. Message
 * subscriptions later update the decimal places and recompute the set result when a point result
 * changes. Commands cycle the custom-field pass/fail through the measurement command service, show
 * acclimation requirements and expand or collapse the point list, and Cleanup tears the child view
 * models down.
 */
using Sydabex.Core.DependencyInjection;
using Sydabex.Core.Lib.Calculation;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Exceptions;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Measurements.ReadingEntryLogics;
using Sydabex.Core.Lib.Models.Measurements;
using Sydabex.Core.Shared.Extensions;
using Rg.Plugins.Popup.Services;
using MeasurementCommon.Service.Services.Measurements.Interfaces;
using Sydabex.Localization.Properties;
using Sydabex.Mobile.DataModels;
using Sydabex.Mobile.Enums;
using Sydabex.Mobile.Extensions;
using Sydabex.Mobile.Helpers;
using Sydabex.Mobile.Mvvm.Command;
using Sydabex.Mobile.Mvvm.DataModels.Measurements;
using Sydabex.Mobile.Mvvm.NavigationModels;
using Sydabex.Mobile.Mvvm.ViewModels.Common;
using Sydabex.Mobile.NavigationServices;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Sydabex.Mobile.Mvvm.ViewModels.Measurements
{
    /// <summary>
    /// Each property setter returns early when the new value equals the stored one, so bindings are
    /// notified only on a real change. The point view models are given this instance through their
    /// navigation model, so they can reach its settings after initialization.
    /// </summary>
    public sealed class MeasurementSetViewModel : BaseViewModel
    {
        #region Fields

        /// <summary>
        /// The three command fields start null and are created on first read of their properties
        /// through ??=, so each property returns the same command instance from then on.
        /// </summary>
        private SydabexCommand _toggleCustomFieldResultCommand;
        private Xamarin.Forms.Command _showAcclimationAlertCommand;
        private SydabexCommand _showHideMeasurementPointsCommand;
        private CustomFieldResult _customFieldResult;
        private ObservableCollection<MeasurementFieldViewModel> _aboveMeasurementFields;
        private ObservableCollection<MeasurementFieldViewModel> _belowMeasurementFields;
        private MeasurementBatchDataModel _measurementBatchModel;
        private MeasurementBatchResult _measurementSetResult;
        /// <summary>
        /// Set from the set model during initialization and overwritten afterwards whenever a
        /// MeasurementDecimalPlacesChanged message arrives; see Subscribe.
        /// </summary>
        private int? _decimalPlaces;
        private bool _displayCustomFieldsForm;
        private int? _significantFigures;
        private string _color;
        private bool _allowManualPassFail;
        private bool _useExpectedValue;
        private bool _useBaseValue;
        private GuardBandLogic? _guardBandLogic;
        private bool _isPrimaryToolEnabled;
        private bool _isSecondaryToolEnabled;
        private bool _isReagentEnabled;
        private bool _isManualEntryProhibited;
        private bool _anyAuxiliaryMeasurementToolSuitable;
        private bool _displayMeasurementError;
        private bool _displayAmbiguousPassFail;
        private bool _displayMean;
        private bool _displayResolution;
        private bool _displayMin;
        private bool _displayMax;
        private bool _displayCv;
        private bool _displaySd;
        private bool _displayTar;
        private bool _displayTur;
        private bool _displayMu;
        private bool _displayCmc;
        private bool _displayTol;
        private bool _isAccredited;
        private bool _isAdjustmentRequired;
        private decimal? _acceptableError;
        private decimal? _acceptableCv;
        private decimal? _significantOot;
        private decimal? _acceptableTur;
        private decimal? _acceptableTar;
        private decimal? _acceptableMin;
        private decimal? _acceptableMax;
        private string _measurementName;
        private string _customFieldsDescription;
        private bool _allowCustomFieldPassFail;
        private bool _requireAdjustment;
        private decimal? _adjustmentThreshold;
        private EnvironmentMask _environmentMask;
        private bool _displayCmcMu;
        private ReadingEntryLogic _readingEntryLogic;
        private DoubleSubstitutionSequence _doubleSubstitutionSequence;
        private ReadingEntryMath _readingEntryMath;
        private ObservableCollection<MeasurementPointViewModel> _measurementPoints;
        private bool _displayRange;
        private bool _displayDelta;
        private bool _measurementPointsExist;
        private int? _acclimationTime;
        private bool _isAcclimated;
        /// <summary>
        /// Backs PointIterator, which InitializeAsync resets to 1 just before the point view models
        /// are created and initialized.
        /// </summary>
        private int _mPointIterator;
        /// <summary>
        /// Holds the acclimation reports for every set in the batch, not only this set, because
        /// they are fetched by the batch id.
        /// </summary>
        private List<MeasurementSetAcclimationView> _measurementSetAcclimationView;
        private bool _displaySelectedSpecification;
        private DecimalPlacesLogic _decimalPlacesLogic;
        private RoundingType? _readingRoundingType;
        private bool _isExpanded;
        private bool _repeatMeasurementAndCalculateHysteresis;
        private int _id;
        private int _toolTypeId;
        private int? _techniqueId;
        private string _measuredValueTitle;
        private string _channelTitle;
        private string _subtitlesToReadings;
        private bool _isAcceptanceCriteriaConfigured;
        private bool _isAcceptanceCriteriaConfiguredAdjustment;
        private bool _isAcceptanceCriteriaConfiguredRange;
        private bool _isAcceptanceCriteriaConfiguredDelta;
        private bool _isAcceptanceCriteriaConfiguredSd;
        private bool _isAcceptanceCriteriaConfiguredTur;
        private bool _isAcceptanceCriteriaConfiguredTar;
        private bool _isAcceptanceCriteriaConfiguredError;
        private bool _isAcceptanceCriteriaConfiguredCv;
        private bool _isAcceptanceCriteriaConfiguredMax;
        private bool _isAcceptanceCriteriaConfiguredMin;
        private bool _isAcceptanceCriteriaConfiguredMean;
        private DisplayAssetPriorityDataModel _displayAssetPriorityModel;
        private ConversionLogic? _nominalConversionLogic;
        private RoundingType? _nominalRoundingType;
        private ConversionLogic? _specificationConversionLogic;
        private RoundingType? _specificationRoundingType;
        private ConversionLogic? _meanConversionLogic;
        private RoundingType? _meanValueRoundingType;
        private ConversionLogic? _sdValueConversionLogic;
        private RoundingType? _sdValueRoundingType;
        private ConversionLogic? _cvValueConversionLogic;
        private RoundingType? _cvValueRoundingType;
        private ConversionLogic? _tolConversionLogic;
        private RoundingType? _tolRoundingType;
        private ConversionLogic? _tarConversionLogic;
        private RoundingType? _tarRoundingType;
        private ConversionLogic? _turConversionLogic;
        private RoundingType? _turRoundingType;
        private string _customChannelNumber;

        #endregion Fields

        #region EventHandlers

        /// <summary>
        /// Tears down children before the base class: each point view model is cleaned up, the
        /// point collection is cleared and dropped, then each custom-field view model in both lists
        /// is cleaned up and the lists are dropped.
        /// </summary>
        public override void Cleanup()
        {
            if (MeasurementPoints != null)
            {
                foreach (MeasurementPointViewModel measurementPointViewModel in MeasurementPoints)
                {
                    measurementPointViewModel.Cleanup();
                }

                // After this the point collection is null, so GetMeasurementSetResult cannot run
                // again until MeasurementPoints is reassigned.
                MeasurementPoints?.Clear();
                MeasurementPoints = null;
            }

            if (BelowMeasurementFields != null)
            {
                foreach (MeasurementFieldViewModel measurementFieldViewModel in BelowMeasurementFields)
                {
                    measurementFieldViewModel.Cleanup();
                }

                // The field lists are only set to null, not cleared. Because the above list holds
                // fields whose visibility is Above and the below list holds every other field,
                // each field view model sits in exactly one list and gets one Cleanup call.
                BelowMeasurementFields = null;
            }

            if (AboveMeasurementFields != null)
            {
                foreach (MeasurementFieldViewModel measurementFieldViewModel in AboveMeasurementFields)
                {
                    measurementFieldViewModel.Cleanup();
                }

                AboveMeasurementFields = null;
            }

            // Runs last, after every child view model has been cleaned up and its collection
            // released.
            base.Cleanup();
        }

        #endregion EventHandlers


        #region Properties

        /// <summary>
        /// The set id that ToggleCustomFieldResult and ShowAcclimationAlertCommand pass to the
        /// measurement command service; it is copied from the set model during InitializeAsync.
        /// </summary>
        public int Id
        {
            get => _id;
            set
            {
                // With an equal value the setter returns before RaisePropertyChanged, so
                // reassigning the same id raises no notification.
                if (value == _id) return;
                _id = value;
                RaisePropertyChanged();
            }
        }

        public int ToolTypeId
        {
            get => _toolTypeId;
            set
            {
                if (value == _toolTypeId) return;
                _toolTypeId = value;
                RaisePropertyChanged();
            }
        }

        public int? TechniqueId
        {
            get => _techniqueId;
            set
            {
                if (value == _techniqueId) return;
                _techniqueId = value;
                RaisePropertyChanged();
            }
        }

        public string MeasuredValueTitle
        {
            get => _measuredValueTitle;
            set
            {
                if (value == _measuredValueTitle) return;
                _measuredValueTitle = value;
                RaisePropertyChanged();
            }
        }

        public string ChannelTitle
        {
            get => _channelTitle;
            set
            {
                if (value == _channelTitle) return;
                _channelTitle = value;
                RaisePropertyChanged();
                // Runs only when the title actually changes, because equal values return early
                // above; CustomChannelNumber is therefore rebuilt from the new title every time
                // the title changes.
                UpdateCustomChannelNumber();
            }
        }
        
        public string CustomChannelNumber
        {
            get => _customChannelNumber;
            set
            {
                if (value == _customChannelNumber) return;
                _customChannelNumber = value;
                RaisePropertyChanged();
            }
        }
        
        /// <summary>
        /// Derives CustomChannelNumber from ChannelTitle by adding a composite-format placeholder,
        /// so a later string.Format call can put a channel number into it.
        /// </summary>
        private void UpdateCustomChannelNumber()
        {
            // For a title of "Channel" the result is "Channel {0}". A null title gives " {0}",
            // because string concatenation treats null as empty.
            CustomChannelNumber = ChannelTitle + " {0}";
        }

        public string SubtitlesToReadings
        {
            get => _subtitlesToReadings;
            set
            {
                if (value == _subtitlesToReadings) return;
                _subtitlesToReadings = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// This flag and the per-criterion flags below are set once in InitializeAsync from checks
        /// on the set model, and nothing in this class changes them afterwards.
        /// </summary>
        public bool IsAcceptanceCriteriaConfigured
        {
            get => _isAcceptanceCriteriaConfigured;
            set
            {
                if (value == _isAcceptanceCriteriaConfigured) return;
                _isAcceptanceCriteriaConfigured = value;
                RaisePropertyChanged();
            }
        }

        public bool IsAcceptanceCriteriaConfiguredAdjustment
        {
            get => _isAcceptanceCriteriaConfiguredAdjustment;
            set
            {
                if (value == _isAcceptanceCriteriaConfiguredAdjustment) return;
                _isAcceptanceCriteriaConfiguredAdjustment = value;
                RaisePropertyChanged();
            }
        }

        public bool IsAcceptanceCriteriaConfiguredRange
        {
            get => _isAcceptanceCriteriaConfiguredRange;
            set
            {
                if (value == _isAcceptanceCriteriaConfiguredRange) return;
                _isAcceptanceCriteriaConfiguredRange = value;
                RaisePropertyChanged();
            }
        }

        public bool IsAcceptanceCriteriaConfiguredDelta
        {
            get => _isAcceptanceCriteriaConfiguredDelta;
            set
            {
                if (value == _isAcceptanceCriteriaConfiguredDelta) return;
                _isAcceptanceCriteriaConfiguredDelta = value;
                RaisePropertyChanged();
            }
        }

        public bool IsAcceptanceCriteriaConfiguredSd
        {
            get => _isAcceptanceCriteriaConfiguredSd;
            set
            {
                if (value == _isAcceptanceCriteriaConfiguredSd) return;
                _isAcceptanceCriteriaConfiguredSd = value;
                RaisePropertyChanged();
            }
        }

        public bool IsAcceptanceCriteriaConfiguredTur
        {
            get => _isAcceptanceCriteriaConfiguredTur;
            set
            {
                if (value == _isAcceptanceCriteriaConfiguredTur) return;
                _isAcceptanceCriteriaConfiguredTur = value;
                RaisePropertyChanged();
            }
        }

        public bool IsAcceptanceCriteriaConfiguredTar
        {
            get => _isAcceptanceCriteriaConfiguredTar;
            set
            {
                if (value == _isAcceptanceCriteriaConfiguredTar) return;
                _isAcceptanceCriteriaConfiguredTar = value;
                RaisePropertyChanged();
            }
        }

        public bool IsAcceptanceCriteriaConfiguredError
        {
            get => _isAcceptanceCriteriaConfiguredError;
            set
            {
                if (value == _isAcceptanceCriteriaConfiguredError) return;
                _isAcceptanceCriteriaConfiguredError = value;
                RaisePropertyChanged();
            }
        }

        public bool IsAcceptanceCriteriaConfiguredCv
        {
            get => _isAcceptanceCriteriaConfiguredCv;
            set
            {
                if (value == _isAcceptanceCriteriaConfiguredCv) return;
                _isAcceptanceCriteriaConfiguredCv = value;
                RaisePropertyChanged();
            }
        }
        
        public bool IsAcceptanceCriteriaConfiguredMax
        {
            get => _isAcceptanceCriteriaConfiguredMax;
            set
            {
                if (value == _isAcceptanceCriteriaConfiguredMax) return;
                _isAcceptanceCriteriaConfiguredMax = value;
                RaisePropertyChanged();
            }
        }

        public bool IsAcceptanceCriteriaConfiguredMin
        {
            get => _isAcceptanceCriteriaConfiguredMin;
            set
            {
                if (value == _isAcceptanceCriteriaConfiguredMin) return;
                _isAcceptanceCriteriaConfiguredMin = value;
                RaisePropertyChanged();
            }
        }

        public bool IsAcceptanceCriteriaConfiguredMean
        {
            get => _isAcceptanceCriteriaConfiguredMean;
            set
            {
                if (value == _isAcceptanceCriteriaConfiguredMean) return;
                _isAcceptanceCriteriaConfiguredMean = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Passed on unchanged to every point view model through its navigation model during
        /// InitializeAsync.
        /// </summary>
        public DisplayAssetPriorityDataModel DisplayAssetPriorityModel
        {
            get { return _displayAssetPriorityModel; }
            set
            {
                // Uses the static object.Equals rather than ==, so when the model type overrides
                // Equals, that override decides whether the setter skips the change.
                if (Equals(value, _displayAssetPriorityModel)) return;
                _displayAssetPriorityModel = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// The conversion-logic and rounding-type properties come in pairs for nominal,
        /// specification, mean, SD, CV, TOL, TAR and TUR values. InitializeAsync copies each pair
        /// straight from the set model, and nothing else in this class writes them.
        /// </summary>
        public ConversionLogic? NominalConversionLogic
        {
            get => _nominalConversionLogic;
            set
            {
                if (value == _nominalConversionLogic) return;
                _nominalConversionLogic = value;
                RaisePropertyChanged();
            }
        }

        public RoundingType? NominalRoundingType
        {
            get => _nominalRoundingType;
            set
            {
                if (value == _nominalRoundingType) return;
                _nominalRoundingType = value;
                RaisePropertyChanged();
            }
        }

        public ConversionLogic? SpecificationConversionLogic
        {
            get => _specificationConversionLogic;
            set
            {
                if (value == _specificationConversionLogic) return;
                _specificationConversionLogic = value;
                RaisePropertyChanged();
            }
        }

        public RoundingType? SpecificationRoundingType
        {
            get => _specificationRoundingType;
            set
            {
                if (value == _specificationRoundingType) return;
                _specificationRoundingType = value;
                RaisePropertyChanged();
            }
        }

        public ConversionLogic? MeanConversionLogic
        {
            get => _meanConversionLogic;
            set
            {
                if (value == _meanConversionLogic) return;
                _meanConversionLogic = value;
                RaisePropertyChanged();
            }
        }

        public RoundingType? MeanValueRoundingType
        {
            get => _meanValueRoundingType;
            set
            {
                if (value == _meanValueRoundingType) return;
                _meanValueRoundingType = value;
                RaisePropertyChanged();
            }
        }

        public ConversionLogic? SdValueConversionLogic
        {
            get => _sdValueConversionLogic;
            set
            {
                if (value == _sdValueConversionLogic) return;
                _sdValueConversionLogic = value;
                RaisePropertyChanged();
            }
        }

        public RoundingType? SdValueRoundingType
        {
            get => _sdValueRoundingType;
            set
            {
                if (value == _sdValueRoundingType) return;
                _sdValueRoundingType = value;
                RaisePropertyChanged();
            }
        }

        public ConversionLogic? CvValueConversionLogic
        {
            get => _cvValueConversionLogic;
            set
            {
                if (value == _cvValueConversionLogic) return;
                _cvValueConversionLogic = value;
                RaisePropertyChanged();
            }
        }

        public RoundingType? CvValueRoundingType
        {
            get => _cvValueRoundingType;
            set
            {
                if (value == _cvValueRoundingType) return;
                _cvValueRoundingType = value;
                RaisePropertyChanged();
            }
        }

        public ConversionLogic? TolConversionLogic
        {
            get => _tolConversionLogic;
            set
            {
                if (value == _tolConversionLogic) return;
                _tolConversionLogic = value;
                RaisePropertyChanged();
            }
        }

        public RoundingType? TolRoundingType
        {
            get => _tolRoundingType;
            set
            {
                if (value == _tolRoundingType) return;
                _tolRoundingType = value;
                RaisePropertyChanged();
            }
        }

        public ConversionLogic? TarConversionLogic
        {
            get => _tarConversionLogic;
            set
            {
                if (value == _tarConversionLogic) return;
                _tarConversionLogic = value;
                RaisePropertyChanged();
            }
        }

        public RoundingType? TarRoundingType
        {
            get => _tarRoundingType;
            set
            {
                if (value == _tarRoundingType) return;
                _tarRoundingType = value;
                RaisePropertyChanged();
            }
        }

        public ConversionLogic? TurConversionLogic
        {
            get => _turConversionLogic;
            set
            {
                if (value == _turConversionLogic) return;
                _turConversionLogic = value;
                RaisePropertyChanged();
            }
        }

        public RoundingType? TurRoundingType
        {
            get => _turRoundingType;
            set
            {
                if (value == _turRoundingType) return;
                _turRoundingType = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// InitializeAsync sets this to true, so a set starts expanded; after that only
        /// ShowHideMeasurementPointsCommand flips it.
        /// </summary>
        public bool IsExpanded
        {
            get => _isExpanded;
            set
            {
                if (value == _isExpanded) return;
                _isExpanded = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// True when the set has at least one point.
        /// </summary>
        public bool MeasurementPointsExist
        {
            get => _measurementPointsExist;
            set
            {
                if (value == _measurementPointsExist) return;
                _measurementPointsExist = value;
                OnPropertyChanged();
            }
        }

        public string Color
        {
            get => _color;
            set
            {
                if (value == _color) return;
                _color = value;
                OnPropertyChanged();
            }
        }

        public bool AllowManualPassFail
        {
            get => _allowManualPassFail;
            set
            {
                if (value == _allowManualPassFail) return;
                _allowManualPassFail = value;
                OnPropertyChanged();
            }
        }

        public bool UseExpectedValue
        {
            get => _useExpectedValue;
            set
            {
                if (value == _useExpectedValue) return;
                _useExpectedValue = value;
                OnPropertyChanged();
            }
        }

        public bool RepeatMeasurementAndCalculateHysteresis
        {
            get => _repeatMeasurementAndCalculateHysteresis;
            set
            {
                if (value == _repeatMeasurementAndCalculateHysteresis) return;
                _repeatMeasurementAndCalculateHysteresis = value;
                OnPropertyChanged();
            }
        }

        public bool UseBaseValue
        {
            get => _useBaseValue;
            set
            {
                if (value == _useBaseValue) return;
                _useBaseValue = value;
                OnPropertyChanged();
            }
        }

        public GuardBandLogic? GuardBandLogic
        {
            get => _guardBandLogic;
            set
            {
                if (value == _guardBandLogic) return;
                _guardBandLogic = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Together with ReadingEntryMath and DoubleSubstitutionSequence, this selects the
        /// reading-entry implementation that EntryLogic builds.
        /// </summary>
        public ReadingEntryLogic ReadingEntryLogic
        {
            get => _readingEntryLogic;
            set
            {
                if (value == _readingEntryLogic) return;
                _readingEntryLogic = value;
                OnPropertyChanged();
            }
        }

        public DoubleSubstitutionSequence DoubleSubstitutionSequence
        {
            get => _doubleSubstitutionSequence;
            set
            {
                if (value == _doubleSubstitutionSequence) return;
                _doubleSubstitutionSequence = value;
                OnPropertyChanged();
            }
        }

        public ReadingEntryMath ReadingEntryMath
        {
            get => _readingEntryMath;
            set
            {
                if (value == _readingEntryMath) return;
                _readingEntryMath = value;
                OnPropertyChanged();
            }
        }

        public RoundingType? ReadingRoundingType
        {
            get => _readingRoundingType;
            set
            {
                if (value == _readingRoundingType) return;
                _readingRoundingType = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The tool, reagent and manual-entry flags are copied from the set model once during
        /// initialization, and this class does not read them itself.
        /// </summary>
        public bool IsPrimaryToolEnabled
        {
            get => _isPrimaryToolEnabled;
            set
            {
                if (value == _isPrimaryToolEnabled) return;
                _isPrimaryToolEnabled = value;
                OnPropertyChanged();
            }
        }

        public bool IsSecondaryToolEnabled
        {
            get => _isSecondaryToolEnabled;
            set
            {
                if (value == _isSecondaryToolEnabled) return;
                _isSecondaryToolEnabled = value;
                OnPropertyChanged();
            }
        }

        public bool IsReagentEnabled
        {
            get => _isReagentEnabled;
            set
            {
                if (value == _isReagentEnabled) return;
                _isReagentEnabled = value;
                OnPropertyChanged();
            }
        }

        public bool IsManualEntryProhibited
        {
            get => _isManualEntryProhibited;
            set
            {
                if (value == _isManualEntryProhibited) return;
                _isManualEntryProhibited = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// True only when the batch lists auxiliary tool type ids and one of them equals the set's
        /// ToolTypeId; see InitializeAsync.
        /// </summary>
        public bool AnyAuxiliaryMeasurementToolSuitable
        {
            get => _anyAuxiliaryMeasurementToolSuitable;
            set
            {
                if (value == _anyAuxiliaryMeasurementToolSuitable) return;
                _anyAuxiliaryMeasurementToolSuitable = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Like the other Display* column flags, this is written by SetColumnsVisibility only when
        /// the set model has at least one point, so for a set without points it keeps whatever
        /// value it already had.
        /// </summary>
        public bool DisplayMeasurementError
        {
            get => _displayMeasurementError;
            set
            {
                if (value == _displayMeasurementError) return;
                _displayMeasurementError = value;
                OnPropertyChanged();
            }
        }

        public bool DisplaySelectedSpecification
        {
            get => _displaySelectedSpecification;
            set
            {
                if (value == _displaySelectedSpecification) return;
                _displaySelectedSpecification = value;
                OnPropertyChanged();
            }
        }

        public bool DisplayAmbiguousPassFail
        {
            get => _displayAmbiguousPassFail;
            set
            {
                if (value == _displayAmbiguousPassFail) return;
                _displayAmbiguousPassFail = value;
                OnPropertyChanged();
            }
        }

        public bool DisplayMean
        {
            get => _displayMean;
            set
            {
                if (value == _displayMean) return;
                _displayMean = value;
                OnPropertyChanged();
            }
        }
        public bool DisplayResolution
        {
            get => _displayResolution;
            set
            {
                if (value == _displayResolution) return;
                _displayResolution = value;
                OnPropertyChanged();
            }
        }

        public bool DisplayMin
        {
            get => _displayMin;
            set
            {
                if (value == _displayMin) return;
                _displayMin = value;
                OnPropertyChanged();
            }
        }

        public bool DisplayMax
        {
            get => _displayMax;
            set
            {
                if (value == _displayMax) return;
                _displayMax = value;
                OnPropertyChanged();
            }
        }

        public bool DisplayCv
        {
            get => _displayCv;
            set
            {
                if (value == _displayCv) return;
                _displayCv = value;
                OnPropertyChanged();
            }
        }

        public bool DisplaySd
        {
            get => _displaySd;
            set
            {
                if (value == _displaySd) return;
                _displaySd = value;
                OnPropertyChanged();
            }
        }

        public bool DisplayTar
        {
            get => _displayTar;
            set
            {
                if (value == _displayTar) return;
                _displayTar = value;
                OnPropertyChanged();
            }
        }

        public bool DisplayTur
        {
            get => _displayTur;
            set
            {
                if (value == _displayTur) return;
                _displayTur = value;
                OnPropertyChanged();
            }
        }

        public bool DisplayMu
        {
            get => _displayMu;
            set
            {
                if (value == _displayMu) return;
                _displayMu = value;
                OnPropertyChanged();
            }
        }

        public bool DisplayCmc
        {
            get => _displayCmc;
            set
            {
                if (value == _displayCmc) return;
                _displayCmc = value;
                OnPropertyChanged();
            }
        }

        public bool DisplayTol
        {
            get => _displayTol;
            set
            {
                if (value == _displayTol) return;
                _displayTol = value;
                OnPropertyChanged();
            }
        }

        public bool IsAdjustmentRequired
        {
            get => _isAdjustmentRequired;
            set
            {
                if (value == _isAdjustmentRequired) return;
                _isAdjustmentRequired = value;
                OnPropertyChanged();
            }
        }

        public bool IsAccredited
        {
            get => _isAccredited;
            set
            {
                if (value == _isAccredited) return;
                _isAccredited = value;
                OnPropertyChanged();
            }
        }

        public decimal? AcceptableError
        {
            get => _acceptableError;
            set
            {
                if (value == _acceptableError) return;
                _acceptableError = value;
                OnPropertyChanged();
            }
        }

        public decimal? AcceptableCv
        {
            get => _acceptableCv;
            set
            {
                if (value == _acceptableCv) return;
                _acceptableCv = value;
                OnPropertyChanged();
            }
        }

        public decimal? SignificantOot
        {
            get => _significantOot;
            set
            {
                if (value == _significantOot) return;
                _significantOot = value;
                OnPropertyChanged();
            }
        }

        public decimal? AcceptableTur
        {
            get => _acceptableTur;
            set
            {
                if (value == _acceptableTur) return;
                _acceptableTur = value;
                OnPropertyChanged();
            }
        }

        public decimal? AcceptableTar
        {
            get => _acceptableTar;
            set
            {
                if (value == _acceptableTar) return;
                _acceptableTar = value;
                OnPropertyChanged();
            }
        }

        public decimal? AcceptableMin
        {
            get => _acceptableMin;
            set
            {
                if (value == _acceptableMin) return;
                _acceptableMin = value;
                OnPropertyChanged();
            }
        }

        public decimal? AcceptableMax
        {
            get => _acceptableMax;
            set
            {
                if (value == _acceptableMax) return;
                _acceptableMax = value;
                OnPropertyChanged();
            }
        }

        public string MeasurementName
        {
            get => _measurementName;
            set
            {
                if (value == _measurementName) return;
                _measurementName = value;
                OnPropertyChanged();
            }
        }
        public string CustomFieldsDescription
        {
            get => _customFieldsDescription;
            set
            {
                if (value == _customFieldsDescription) return;
                _customFieldsDescription = value;
                OnPropertyChanged();
            }
        }

        public bool AllowCustomFieldPassFail
        {
            get => _allowCustomFieldPassFail;
            set
            {
                if (value == _allowCustomFieldPassFail) return;
                _allowCustomFieldPassFail = value;
                OnPropertyChanged();
            }
        }

        public bool RequireAdjustment
        {
            get => _requireAdjustment;
            set
            {
                if (value == _requireAdjustment) return;
                _requireAdjustment = value;
                OnPropertyChanged();
            }
        }

        public decimal? AdjustmentThreshold
        {
            get => _adjustmentThreshold;
            set
            {
                if (value == _adjustmentThreshold) return;
                _adjustmentThreshold = value;
                OnPropertyChanged();
            }
        }

        public EnvironmentMask EnvironmentMask
        {
            get => _environmentMask;
            set
            {
                if (value == _environmentMask) return;
                _environmentMask = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// True when either DisplayMu or DisplayCmc is true. InitializeAsync computes it twice, and
        /// the second computation, after SetColumnsVisibility, is the value that stays.
        /// </summary>
        public bool DisplayCmcMu
        {
            get => _displayCmcMu;
            set
            {
                if (value == _displayCmcMu) return;
                _displayCmcMu = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Cycled through None, Fail and Pass by ToggleCustomFieldResultCommand, and only after the
        /// service call for that change has returned.
        /// </summary>
        public CustomFieldResult CustomFieldResult
        {
            get => _customFieldResult;
            set
            {
                if (value == _customFieldResult) return;
                _customFieldResult = value;
                OnPropertyChanged();
            }
        }

        public DecimalPlacesLogic DecimalPlacesLogic
        {
            get => _decimalPlacesLogic;
            set
            {
                if (value == _decimalPlacesLogic) return;
                _decimalPlacesLogic = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Besides the initial copy from the set model, any BaseViewModel can change this by
        /// sending a MeasurementDecimalPlacesChanged message with an int argument.
        /// </summary>
        public int? DecimalPlaces
        {
            get => _decimalPlaces;
            set
            {
                if (value == _decimalPlaces) return;
                _decimalPlaces = value;
                OnPropertyChanged();
            }
        }

        public int? SignificantFigures
        {
            get => _significantFigures;
            set
            {
                if (value == _significantFigures) return;
                _significantFigures = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Assigned only after every point view model has finished initializing, so bindings never
        /// see a half-built list. GetMeasurementSetResult walks this collection and needs it to be
        /// non-null.
        /// </summary>
        public ObservableCollection<MeasurementPointViewModel> MeasurementPoints
        {
            get => _measurementPoints;
            set
            {
                // For a collection, == compares references, so assigning a new collection with the
                // same items still raises a notification.
                if (value == _measurementPoints) return;
                _measurementPoints = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The expression body calls ReadingEntryLogicFactory.Create on every read, with no
        /// caching. Each read therefore returns an object built from the current ReadingEntryLogic,
        /// ReadingEntryMath and DoubleSubstitutionSequence values.
        /// </summary>
        public IReadingEntryLogic EntryLogic => ReadingEntryLogicFactory.Create(ReadingEntryLogic, ReadingEntryMath, DoubleSubstitutionSequence);

        public bool DisplayCustomFieldsForm
        {
            get => _displayCustomFieldsForm;
            set
            {
                if (value == _displayCustomFieldsForm) return;
                _displayCustomFieldsForm = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The batch model comes from the navigation data and is shared with the rest of the batch.
        /// This class replaces its BatchResult after a custom-field toggle and increments its
        /// SetIterator once per InitializeAsync.
        /// </summary>
        public MeasurementBatchDataModel MeasurementBatchModel
        {
            get { return _measurementBatchModel; }
            set
            {
                if (value == _measurementBatchModel) return;
                _measurementBatchModel = value;
                OnPropertyChanged();
            }
        }

        public int? AcclimationTime
        {
            get => _acclimationTime;
            set
            {
                if (value == _acclimationTime) return;
                _acclimationTime = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Starts as the combined result of the batch-wide acclimation reports in InitializeAsync;
        /// after that, ShowAcclimationAlertCommand can set it to true, and nothing in this class
        /// sets it back to false.
        /// </summary>
        public bool IsAcclimated
        {
            get => _isAcclimated;
            set
            {
                if (value == _isAcclimated) return;
                _isAcclimated = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Reset to 1 in InitializeAsync before the point view models, which receive this instance,
        /// are initialized.
        /// </summary>
        public int PointIterator
        {
            get => _mPointIterator;
            set
            {
                if (value == _mPointIterator) return;
                _mPointIterator = value;
                OnPropertyChanged();
            }
        }

        public List<MeasurementSetAcclimationView> MeasurementSetAcclimationView
        {
            get => _measurementSetAcclimationView;
            set
            {
                if (value == _measurementSetAcclimationView) return;
                _measurementSetAcclimationView = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Computed by GetMeasurementSetResult at the end of point initialization, and again each
        /// time a MeasurementPointResultChanged message arrives.
        /// </summary>
        public MeasurementBatchResult MeasurementSetResult
        {
            get => _measurementSetResult;
            set
            {
                if (value == _measurementSetResult) return;
                _measurementSetResult = value;
                OnPropertyChanged();
            }
        }
        
        /// <summary>
        /// Turns the multi-line SubtitlesToReadings text into one subtitle per non-blank line,
        /// keeping the order of the lines.
        /// </summary>
        public string[] GetSubtitlesForReadings()
        {
            // A null, empty or whitespace-only setting returns an empty array instead of
            // splitting.
            if (SubtitlesToReadings.IsNullOrWhiteSpace())
            {
                return new string[0];
            }
            
            // "\r\n" comes first among the separators, so a Windows line break counts as one
            // break. Empty pieces are dropped by RemoveEmptyEntries and whitespace-only pieces by
            // the Where filter, but the remaining items are not trimmed. For example,
            // "A\r\n\r\nB\n  \nC" yields A, B and C.
            return SubtitlesToReadings.Split(new string[] { "\r\n", "\r", "\n" }, StringSplitOptions.RemoveEmptyEntries)
                .Where(item => !string.IsNullOrWhiteSpace(item)).ToArray();
        }

        #endregion


        #region Commands

        /// <summary>
        /// Runs the toggle through ExecuteAsync from the base view model, so any service failure is
        /// handled there and never reaches the command itself.
        /// </summary>
        public SydabexCommand ToggleCustomFieldResultCommand => _toggleCustomFieldResultCommand ??= new SydabexCommand(async () =>
            await ExecuteAsync(async () => { await ToggleCustomFieldResult(); }
            ));

        /// <summary>
        /// Moves the custom-field result to the next state, stores it through the measurement
        /// command service, then updates local state from the service's reply.
        /// </summary>
        private async Task ToggleCustomFieldResult()
        {
            // When manual custom-field pass/fail is not allowed, the command does nothing: it
            // makes no service call and changes no state.
            if (!AllowCustomFieldPassFail)
            {
                return;
            }

            CustomFieldResult nextCustomFieldResult;
            // The cycle is None to Fail to Pass and back to None. For example, three taps starting
            // from None give Fail, then Pass, then None.
            switch (CustomFieldResult)
            {
                case CustomFieldResult.None:
                    {
                        nextCustomFieldResult = CustomFieldResult.Fail;
                        break;
                    }
                case CustomFieldResult.Fail:
                    {
                        nextCustomFieldResult = CustomFieldResult.Pass;
                        break;
                    }
                case CustomFieldResult.Pass:
                    {
                        nextCustomFieldResult = CustomFieldResult.None;
                        break;
                    }
                // Any value outside the three handled states resets the cycle to None.
                default:
                    {
                        nextCustomFieldResult = CustomFieldResult.None;
                        break;
                    }
            }

            // The new value is sent before any local state changes. If the call throws,
            // CustomFieldResult and the batch result keep their old values.
            var batchResult = await DependencyResolver.Resolve<IMeasurementCommandService>()
                .UpdateCustomFieldResultAsync(Id, nextCustomFieldResult);

            // Assigned only after the service has accepted the change, so the displayed value
            // matches what the service stored.
            CustomFieldResult = nextCustomFieldResult;
            // The batch-level result comes from the service's reply rather than being worked out
            // locally, and it needs MeasurementBatchModel to be set, which InitializeAsync does.
            MeasurementBatchModel.BatchResult = batchResult;
        }

        /// <summary>
        /// Checks whether this set still has acclimation time left. If it does, the first
        /// requirement message is shown as an alert; if not, the set is marked acclimated.
        /// </summary>
        public Xamarin.Forms.Command ShowAcclimationAlertCommand => _showAcclimationAlertCommand ??= new Xamarin.Forms.Command(async () =>
            await ExecuteAsync(async () =>
            {
                // Requirements are fetched fresh on every tap, by set id, so the remaining time
                // reflects the service's current state.
                var acclimationRequirementsView = await DependencyResolver.Resolve<IMeasurementCommandService>().GetAcclimationRequirementsViewAsync(Id);
                
                // A null remaining time means no wait is left, and that is the only way this
                // command changes IsAcclimated.
                if (acclimationRequirementsView.RemainingTime == null)
                {
                    IsAcclimated = true;
                }
                else
                {
                    var alertMessage = AcclimationRequirementsHelper.CreateAcclimationRequirementMessage(acclimationRequirementsView);
                    // Only the first message from the helper is shown, and FirstOrDefault passes
                    // null when the helper returns no messages.
                    await NavigationService.AlertAsync(alertMessage.FirstOrDefault(), "", "");
                }
            }));

        /// <summary>
        /// Flips IsExpanded each time it runs; since InitializeAsync starts it at true, the first
        /// tap collapses the set.
        /// </summary>
        public SydabexCommand ShowHideMeasurementPointsCommand => _showHideMeasurementPointsCommand ??= new SydabexCommand(async () =>
            await ExecuteAsync(async () =>
            {
                IsExpanded = !IsExpanded;
            }));

        #endregion


        #region State

        /// <summary>
        /// Order matters here. Settings are copied first, column visibility is applied, custom
        /// fields and points are initialized, the set result is computed from the points,
        /// acclimation is loaded, and the batch's SetIterator is incremented before the base
        /// initialization runs.
        /// </summary>
        public override async Task InitializeAsync(INavigationData navigationData)
        {
            // The navigation data must carry a MeasurementSetViewNavigationModel, which supplies
            // the batch model, the set model and the display-priority model that is passed on to
            // each point.
            var navigationModel = navigationData.GetDataOfType<MeasurementSetViewNavigationModel>();
            MeasurementBatchModel = navigationModel.MeasurementBatchModel;
            MeasurementSetModel mSetModel = navigationModel.MeasurementSetModel;
            IsExpanded = true;

            Id = mSetModel.Id;
            Color = mSetModel.Color;
            AllowManualPassFail = mSetModel.AllowManualPassFail;
            UseExpectedValue = mSetModel.UseExpectedValue;
            UseBaseValue = mSetModel.UseBaseValue;
            GuardBandLogic = mSetModel.GuardBandLogic;
            ReadingEntryLogic = mSetModel.ReadingEntryLogic;
            DoubleSubstitutionSequence = mSetModel.DoubleSubstitutionSequence;
            ReadingEntryMath = mSetModel.ReadingEntryMath;
            ReadingRoundingType = mSetModel.ReadingRoundingType;
            IsPrimaryToolEnabled = mSetModel.IsPrimaryToolEnabled;
            IsSecondaryToolEnabled = mSetModel.IsSecondaryToolEnabled;
            IsReagentEnabled = mSetModel.IsReagentEnabled;
            IsManualEntryProhibited = mSetModel.IsManualEntryProhibited;
            DisplayAmbiguousPassFail = mSetModel.IsAmbiguousPassFailEnabled;
            AllowCustomFieldPassFail = mSetModel.AllowCustomFieldPassFail;
            CustomFieldResult = mSetModel.CustomFieldResult;
            // The custom-field form is shown only when the set model has at least one measurement
            // field; a null list counts as none.
            DisplayCustomFieldsForm = mSetModel.MeasurementFields != null && mSetModel.MeasurementFields.Any();
            DisplayAssetPriorityModel = navigationModel.DisplayAssetPriorityModel;
            // A null list of auxiliary tool type ids gives false through ?? false. For example,
            // ids {3, 7} with a set tool type of 7 gives true, and with 5 gives false.
            AnyAuxiliaryMeasurementToolSuitable = MeasurementBatchModel.AuxiliaryMeasurementToolTypeIds?.Any(item => item == mSetModel.ToolTypeId) ?? false;
            DecimalPlacesLogic = mSetModel.DecimalPlacesLogic;

            // This first value of DisplayMu can be overwritten by SetColumnsVisibility further
            // down, but only when the set has points.
            DisplayMu = mSetModel.DisplayMu;
            IsAccredited = mSetModel.IsAccredited;
            AcceptableError = mSetModel.AcceptableError;
            AcceptableCv = mSetModel.AcceptableCv;
            SignificantOot = mSetModel.SignificantOot;
            AcceptableTur = mSetModel.AcceptableTur;
            AcceptableTar = mSetModel.AcceptableTar;
            AcceptableMin = mSetModel.AcceptableMin;
            AcceptableMax = mSetModel.AcceptableMax;
            ToolTypeId = mSetModel.ToolTypeId;
            MeasurementName = mSetModel.MeasurementName;
            CustomFieldsDescription = mSetModel.CustomFieldsDescription;
            CustomFieldResult = mSetModel.CustomFieldResult;
            AllowCustomFieldPassFail = mSetModel.AllowCustomFieldPassFail;
            DecimalPlaces = mSetModel.DecimalPlaces;
            SignificantFigures = mSetModel.SignificantFigures;
            EnvironmentMask = mSetModel.EnvironmentMask;
            RequireAdjustment = mSetModel.RequireAdjustment;
            AdjustmentThreshold = mSetModel.AdjustmentThreshold;
            TechniqueId = mSetModel.TechniqueId;
            MeasuredValueTitle = mSetModel.MeasuredValueTitle.Coalesce(Resources.Sydabex_Measurement_MeasuredValue);
            ChannelTitle = mSetModel.ChannelTitle;
            SubtitlesToReadings = mSetModel.SubtitlesToReadings;
            DisplayResolution = mSetModel.DisplayResolution;
            // This reads DisplayMu and DisplayCmc as they stand at this point.
            // SetColumnsVisibility runs later and can change both, so it is recomputed after that.
            DisplayCmcMu = DisplayMu || DisplayCmc;
            AcclimationTime = mSetModel.AcclimationTime;

            IsAcceptanceCriteriaConfigured = mSetModel.IsAcceptanceCriteriaConfigured();
            IsAcceptanceCriteriaConfiguredMean = mSetModel.IsAcceptanceCriteriaOfAcceptableMean();
            IsAcceptanceCriteriaConfiguredMin = mSetModel.IsAcceptanceCriteriaOfAcceptableMin();
            IsAcceptanceCriteriaConfiguredMax = mSetModel.IsAcceptanceCriteriaOfAcceptableMax();
            // The CV criterion also counts as configured when the set model's CvInSpec flag is
            // true, even if the acceptable-CV check on the model is false.
            IsAcceptanceCriteriaConfiguredCv = mSetModel.IsAcceptanceCriteriaOfAcceptableCv() || mSetModel.CvInSpec;
            IsAcceptanceCriteriaConfiguredError = mSetModel.IsAcceptanceCriteriaOfAcceptableError();
            IsAcceptanceCriteriaConfiguredTar = mSetModel.IsAcceptanceCriteriaOfAcceptableTar();
            IsAcceptanceCriteriaConfiguredTur = mSetModel.IsAcceptanceCriteriaOfAcceptableTur();
            IsAcceptanceCriteriaConfiguredSd = mSetModel.IsAcceptanceCriteriaOfAcceptableSd();
            IsAcceptanceCriteriaConfiguredRange = mSetModel.IsAcceptanceCriteriaOfAcceptableRange();
            IsAcceptanceCriteriaConfiguredDelta = mSetModel.IsAcceptanceCriteriaOfAcceptableDelta();
            IsAcceptanceCriteriaConfiguredAdjustment = mSetModel.IsAcceptanceCriteriaOfAcceptableAdjustment();

            SpecificationConversionLogic = mSetModel.SpecificationConversionLogic;
            SpecificationRoundingType = mSetModel.SpecificationRoundingType;
            NominalConversionLogic = mSetModel.NominalConversionLogic;
            NominalRoundingType = mSetModel.NominalRoundingType;
            MeanConversionLogic = mSetModel.MeanConversionLogic;
            MeanValueRoundingType = mSetModel.MeanValueRoundingType;
            SdValueConversionLogic = mSetModel.SdValueConversionLogic;
            SdValueRoundingType = mSetModel.SdValueRoundingType;
            CvValueConversionLogic = mSetModel.CvValueConversionLogic;
            CvValueRoundingType = mSetModel.CvValueRoundingType;
            TarConversionLogic = mSetModel.TarConversionLogic;
            TarRoundingType = mSetModel.TarRoundingType;
            TurConversionLogic = mSetModel.TurConversionLogic;
            TurRoundingType = mSetModel.TurRoundingType;
            TolConversionLogic = mSetModel.TolConversionLogic;
            TolRoundingType = mSetModel.TolRoundingType;
            RepeatMeasurementAndCalculateHysteresis = mSetModel.RepeatMeasurementAndCalculateHysteresis;
            
            // Display columns visibility
            SetColumnsVisibility(mSetModel);
            // Recomputed here because SetColumnsVisibility may just have changed DisplayMu and
            // DisplayCmc. For example, a set model with DisplayCmc true and points present makes
            // this true, even though the earlier computation gave false.
            DisplayCmcMu = DisplayMu || DisplayCmc;

            // Init custom fields
            var customFieldsCollection = new List<MeasurementFieldViewModel>();
            var customFieldsTasks = new List<Task>();
            // Each field view model is added to the list before its InitializeAsync starts, so the
            // list keeps the model's field order even though the initializations run concurrently.
            foreach (var mField in mSetModel.MeasurementFields)
            {
                var viewNavModel = new MeasurementFieldViewNavigationModel()
                {
                    MeasurementFieldModel = mField,
                };

                var measurementFieldModel = new MeasurementFieldViewModel();
                customFieldsCollection.Add(measurementFieldModel);
                // The task is started but not awaited here, which lets all field initializations
                // run at the same time.
                customFieldsTasks.Add(measurementFieldModel.InitializeAsync(viewNavModel));
            }
            // Waits for every field initialization; if any of them faults, the exception leaves
            // InitializeAsync here and nothing after this line runs.
            await Task.WhenAll(customFieldsTasks);

            if (customFieldsCollection.IsAny())
            {
                // The two calls split one list of field view models into disjoint above and below
                // groups. When there are no fields, both properties stay as they were, which is
                // null on a fresh instance.
                AboveMeasurementFields = InitMeasurementFieldViewModels(customFieldsCollection, true);
                BelowMeasurementFields = InitMeasurementFieldViewModels(customFieldsCollection, false);
            }
            
            // Reset before any point view model is created, because each point is handed this
            // instance and initialized in the loop below.
            PointIterator = 1;
            
            // Init Measurement Points
            var pointsCollection = new List<MeasurementPointViewModel>();
            var pointTasks = new List<Task>();
            // Each point receives this set view model, its own point model, the whole set model
            // and the shared display-priority model.
            foreach (var mPoint in mSetModel.MeasurementPoints)
            {
                var pointViewNavModel = new MeasurementPointViewNavigationModel()
                {
                    MeasurementSetViewModel = this,
                    MeasurementPointModel = mPoint,
                    MeasurementSetModel = mSetModel,
                    DisplayAssetPriorityModel = DisplayAssetPriorityModel
                };

                var mPointViewModel = new MeasurementPointViewModel();
                pointsCollection.Add(mPointViewModel);
                // As with the fields, the points initialize concurrently, and the list order
                // follows the set model's point order.
                pointTasks.Add(mPointViewModel.InitializeAsync(pointViewNavModel));
            }
            await Task.WhenAll(pointTasks);
            
            // Assigned only after every point has finished initializing. The next two lines read
            // this collection, so this assignment has to come first.
            MeasurementPoints = pointsCollection.ToObservableCollection();
            MeasurementPointsExist = MeasurementPoints.Any();
            // Needs MeasurementPoints to be assigned above; see GetMeasurementSetResult for how
            // the first adjusted or failing point decides the value.
            MeasurementSetResult = GetMeasurementSetResult();
            
            var measurementCommandService = DependencyResolver.Resolve<IMeasurementCommandService>();
            
            // Fetched by the batch id, so the list covers every set in the batch, and IsAcclimated
            // below reflects the whole batch.
            MeasurementSetAcclimationView = await measurementCommandService
                .GetMeasurementSetAcclimationViewsAsync(MeasurementBatchModel.Id);

            // Starts true and turns false if any report is not acclimated. For example, reports of
            // true, false and true end as false, and an empty list leaves it true.
            IsAcclimated = true;
            foreach (var acclimationReport in MeasurementSetAcclimationView)
            {
                if (!acclimationReport.IsAcclimated)
                {
                    IsAcclimated = acclimationReport.IsAcclimated;
                }
            }
            
            // Increments the shared batch model's counter once for each set view model that
            // finishes initializing.
            MeasurementBatchModel.SetIterator++;
            
            // The base initialization runs last, after all of this set's state and children are
            // ready.
            await base.InitializeAsync(navigationData);
        }

        /// <summary>
        /// DisplayDelta and DisplayRange are written only by SetColumnsVisibility, so both stay
        /// false when the set has no points.
        /// </summary>
        public bool DisplayDelta
        {
            get => _displayDelta;
            set
            {
                if (value == _displayDelta) return;
                _displayDelta = value;
                OnPropertyChanged();
            }
        }

        public bool DisplayRange
        {
            get => _displayRange;
            set
            {
                if (value == _displayRange) return;
                _displayRange = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Holds the custom-field view models whose visibility is Above; BelowMeasurementFields
        /// holds all the rest.
        /// </summary>
        public ObservableCollection<MeasurementFieldViewModel> AboveMeasurementFields
        {
            get => _aboveMeasurementFields;
            set
            {
                if (value == _aboveMeasurementFields) return;
                _aboveMeasurementFields = value;
                OnPropertyChanged();
            }
        }

        public ObservableCollection<MeasurementFieldViewModel> BelowMeasurementFields
        {
            get => _belowMeasurementFields;
            set
            {
                if (value == _belowMeasurementFields) return;
                _belowMeasurementFields = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Registers two message handlers keyed by enum names. ToString("G") produces the plain
        /// name, and UnSubscribe must use exactly the same keys and type arguments to remove these
        /// handlers.
        /// </summary>
        public override void Subscribe()
        {
            // Accepts the message from any BaseViewModel sender and copies its int argument
            // straight into DecimalPlaces, with no range check.
            MessagingCenter.Subscribe<BaseViewModel, int>(this, MessagingEnum.MeasurementDecimalPlacesChanged.ToString("G"), (sender, argument) =>
            {
                DecimalPlaces = argument;
            });

            // Recomputes the set result from the current point collection; GetMeasurementSetResult
            // throws if MeasurementPoints is null.
            MessagingCenter.Subscribe<BaseViewModel>(this, MessagingEnum.MeasurementPointResultChanged.ToString("G"), (sender) =>
            {
                MeasurementSetResult = GetMeasurementSetResult();
            });

            base.Subscribe();
        }

        /// <summary>
        /// Removes both handlers registered in Subscribe, with matching sender and argument type
        /// parameters, then lets the base class unsubscribe its own.
        /// </summary>
        public override void UnSubscribe()
        {
            MessagingCenter.Unsubscribe<BaseViewModel, int>(this, MessagingEnum.MeasurementDecimalPlacesChanged.ToString("G"));
            MessagingCenter.Unsubscribe<BaseViewModel>(this, MessagingEnum.MeasurementPointResultChanged.ToString("G"));
            base.UnSubscribe();
        }

        #endregion


        #region Private methods

        /// <summary>
        /// Copies the column display flags and works out whether adjustment is required, but only
        /// for a set with at least one point. For a set without points, none of these properties is
        /// changed.
        /// </summary>
        private void SetColumnsVisibility(MeasurementSetModel mSet)
        {
            if (mSet.MeasurementPoints != null && mSet.MeasurementPoints.Any())
            {
                DisplayMeasurementError = mSet.DisplayMeasurementError;
                DisplaySelectedSpecification = mSet.DisplaySelectedSpecification;
                DisplayMean = mSet.DisplayMean;
                DisplayMin = mSet.DisplayMin;
                DisplayMax = mSet.DisplayMax;
                DisplayCv = mSet.DisplayCv;
                DisplaySd = mSet.DisplaySd;
                DisplayTar = mSet.DisplayTar;
                DisplayTur = mSet.DisplayTur;
                DisplayMu = mSet.DisplayMu;
                DisplayCmc = mSet.DisplayCmc;
                DisplayRange = mSet.DisplayRange;
                DisplayDelta = mSet.DisplayDelta;
                // Whether adjustment is required comes from the set's adjustment threshold and
                // require-adjustment flag, through MeasurementMath.
                IsAdjustmentRequired = MeasurementMath.IsAdjustmentRequired(mSet.AdjustmentThreshold, mSet.RequireAdjustment);
                // The tolerance column is forced on whenever adjustment is required, whatever the
                // model's own DisplayTol says.
                DisplayTol = IsAdjustmentRequired || mSet.DisplayTol;
            }
        }

        /// <summary>
        /// Filters the already-initialized field view models by their model's visibility. isAbove
        /// true keeps only Above fields, and false keeps every other visibility value.
        /// </summary>
        private ObservableCollection<MeasurementFieldViewModel> InitMeasurementFieldViewModels(List<MeasurementFieldViewModel> mFieldsViewModels, bool isAbove)
        {
            if (isAbove)
            {
                return mFieldsViewModels
                    .Where(item => item.Model.Visibility == ServiceMeasurementFieldVisibility.Above)
                    .ToObservableCollection();
            }

            // Any visibility other than Above ends up here, so every field appears in exactly one
            // of the two lists. For example, fields marked Above, Below and Above give two above
            // and one below, in their original order.
            return mFieldsViewModels
                .Where(item => item.Model.Visibility != ServiceMeasurementFieldVisibility.Above)
                .ToObservableCollection();
        }

        /// <summary>
        /// Works out the set's overall result from the point results for display. With no points,
        /// or when MeasurementPoints is empty, the loop does not run and the result is Pass. The
        /// first point that reports an adjusted or failing result has that same value returned, and
        /// any other point result is skipped. MeasurementPoints must be assigned before this runs,
        /// because a null collection throws.
        /// </summary>
        private MeasurementBatchResult GetMeasurementSetResult()
        {
            // Points with any other result are skipped, so the value comes from the first point
            // that is adjusted or failing.
            foreach (var mPoint in MeasurementPoints)
            {
                // For example, point results of Pass, FailAndAdjusted and Fail give
                // FailAndAdjusted, because the second point is the first one to match a listed
                // case and the loop returns there.
                switch (mPoint.MeasurementPointResult)
                {
                    case MeasurementBatchResult.Adjusted:
                    case MeasurementBatchResult.FailAndAdjusted:
                    case MeasurementBatchResult.FailAndInTolerance:
                    {
                        return mPoint.MeasurementPointResult;
                    }
                    case MeasurementBatchResult.Fail:
                    case MeasurementBatchResult.FailAndOutOfTolerance:
                    case MeasurementBatchResult.FailAndSignificantOOTFailure:
                    {
                        return mPoint.MeasurementPointResult;
                    }
                    default:
                    {
                        continue;
                    }
                }
            }

            // Also reached when points exist but none of them matches the six listed results, for
            // example when every point is Pass.
            return MeasurementBatchResult.Pass;
        }
        #endregion
    }
}

/*
 * Backs one measurement point on a measurement form. InitializeAsync stores the shared set view
 * model and set model, then PopulateModel copies a point model into bindable properties. It
 * derives limits, boundaries, the result and display strings, and builds one MeasurementViewModel
 * per displayed stored measurement plus a fresh environment view model. UpdateAsync reloads the
 * point through IMeasurementInitService and repopulates it the same way. MessagingCenter handlers,
 * filtered by point Id or batch type, trigger reloads and visibility updates, while commands open
 * pages and popups or call IMeasurementCommandService. Several setters format through the set view
 * model, so it must be assigned first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using MeasurementCommon.Service.Services.Measurements.Interfaces;
using Sydabex.Core.DependencyInjection;
using Sydabex.Core.Helpers;
using Sydabex.Core.Lib.Calculation;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Models;
using Sydabex.Core.Lib.Models.Measurements;
using Sydabex.Core.Lib.Utils;
using Sydabex.Core.Shared.Extensions;
using Sydabex.Data.Repositories.Interfaces.Measurements;
using Sydabex.Mobile.DataModels;
using Sydabex.Mobile.Enums;
using Sydabex.Mobile.Extensions;
using Sydabex.Mobile.Mvvm.Command;
using Sydabex.Mobile.Mvvm.NavigationModels;
using Sydabex.Mobile.Mvvm.ViewModels.Common;
using Sydabex.Mobile.Mvvm.ViewModels.Alerts;
using Sydabex.Mobile.Mvvm.ViewModels.Measurements.Conditions;
using Sydabex.Mobile.Mvvm.ViewModels.Measurements.PartialViews;
using Sydabex.Mobile.Mvvm.ViewModels.Measurements.Tools;
using Sydabex.Mobile.Mvvm.ViewModels.Measurements.Tools.ToolRanges;
using Sydabex.Mobile.NavigationServices;
using Sydabex.Services.Services.Measurements.Interfaces;
using Xamarin.Forms;
using Sydabex.Localization.Properties;
using IMeasurementInitService = Sydabex.Services.Services.Measurements.Interfaces.IMeasurementInitService;

namespace Sydabex.Mobile.Mvvm.ViewModels.Measurements
{
    /// <summary>
    /// The lifecycle in this class runs through InitializeAsync, Subscribe, UnSubscribe and
    /// Cleanup. The set view model it holds is shared, and InitializeAsync counts each point on it
    /// through PointIterator.
    /// </summary>
    public sealed class MeasurementPointViewModel : BaseViewModel
    {
        /// <summary>
        /// Backing fields for the commands below. Each command property builds its command on first
        /// access through the ?? pattern, so bindings get the same instance on every later read.
        /// </summary>
        private SydabexCommand _selectToolCommand;
        private SydabexCommand _selectAdditionalToolCommand;
        private SydabexCommand _displayPointPopupMenuCommand;
        private SydabexCommand _updateExpectedValueCommand;
        private SydabexCommand _toggleMeasurementPointResultCommand;
        private SydabexCommand _toolRangeSelectedCommand;
        private SydabexCommand _loadSandboxEnvironmentConditionsCommand;
        private SydabexCommand _measurementNotTakenCommand;
        /// <summary>
        /// Backing field for Measurements. PopulateModel replaces the whole collection instead of
        /// editing it in place.
        /// </summary>
        private ObservableCollection<MeasurementViewModel> _measurements;

        private List<MeasurementOverlayModel> _measurementOverlayModels;
        /// <summary>
        /// Holds whichever result was last assigned by PopulateModel,
        /// UpdateMeasurementPointResultAsync or the toggle command. It changes only through the
        /// MeasurementPointResult setter, which also refreshes the accuracy class text.
        /// </summary>
        private MeasurementBatchResult _measurementPointResult;
        private SydabexCommand _discardAllReadingsCommand;
        private SydabexCommand _discardLineReadingsCommand;
        /// <summary>
        /// Unlike the SydabexCommand fields, this command and the error-message command are typed
        /// Command instances, because they take a parameter from the binding.
        /// </summary>
        private Command<MeasurementToolType> _selectToolRangeCommand;
        private SydabexCommand _showMeasurementToolNextServiceDateExpiredMessageCommand;
        private SydabexCommand _showAdditionalToolNextServiceDateExpiredMessageCommand;
        private SydabexCommand _discardLastReadingsCommand;
        private Command<string> _showErrorMessageCommand;
        private SydabexCommand _loadReferenceStandardViewCommand;

        private MeasurementSetViewModel _measurementSetModel;
        /// <summary>
        /// Almost every visibility update, formatter and command reads this shared set view model
        /// and its MeasurementBatchModel without a null check. It must therefore be set before
        /// Nominal, ExpectedValue or the boundaries are assigned. Cleanup sets it back to null.
        /// </summary>
        public MeasurementSetViewModel MeasurementSetModel
        {
            get => _measurementSetModel;
            set
            {
                // The check compares references, so assigning the same set object again raises no
                // notification.
                if (value == _measurementSetModel) return;
                _measurementSetModel = value;
                OnPropertyChanged(nameof(MeasurementSetModel));
            }
        }

        /// <summary>
        /// Plain auto-property without change notification. PopulateModel copies it from the point
        /// model, and IsMetConnectImported reads it.
        /// </summary>
        public bool IsForeign { get; set; }

        /// <summary>
        /// Used by CalculatePointParameters to choose the decimal places of the limits text. When
        /// it is null, the point's DecimalPlaces is used instead. Assigning it raises no
        /// notification and reformats nothing.
        /// </summary>
        public int? ToleranceDecimalPlaces { get; set; }

        /// <summary>
        /// Passed to the nominal and expected value formatters. The setter does not reformat those
        /// strings, which is why PopulateModel calls both formatters again at its end, after this
        /// value is assigned.
        /// </summary>
        public int? ExpectedValueDecimalPlaces { get; set; }

        /// <summary>
        /// Taken from the navigation data and forwarded unchanged to the reference standard page
        /// and the environment view model.
        /// </summary>
        public DisplayAssetPriorityDataModel DisplayAssetPriorityModel { get; set; }

        /// <summary>
        /// The set model that arrives with the navigation data, kept next to the set view model.
        /// UpdateAsync needs both of them to repopulate, and PopulateModel reads the acceptance
        /// criteria from this one.
        /// </summary>
        private MeasurementSetModel MeasurementSetInfoContainer { get; set; }

        private decimal _min;
        /// <summary>
        /// Rounded lower limit written by CalculatePointParameters. It is a non-nullable decimal,
        /// so it reads 0 until the first population.
        /// </summary>
        public decimal Min
        {
            get => _min;
            set
            {
                if (value == _min) return;
                _min = value;
                OnPropertyChanged(nameof(Min));
            }
        }

        /// <summary>
        /// Rounded upper limit from CalculatePointParameters. Like Min, it stays 0 until the point
        /// is first populated.
        /// </summary>
        private decimal _max;
        public decimal Max
        {
            get => _max;
            set
            {
                if (value == _max) return;
                _max = value;
                OnPropertyChanged(nameof(Max));
            }
        }

        /// <summary>
        /// Backing field for ToolRangeSelected, whose setter raises no change notification of its
        /// own.
        /// </summary>
        private bool _toolRangeSelected;

        /// <summary>
        /// Backing field for ToolsRowIsVisible. It is written by InitializeAsync and by the
        /// CompactEntryForm message handler.
        /// </summary>
        private bool _toolsRowIsVisible;
        /// <summary>
        /// Can be RoundedMax or AcceptableMax determine by measurement set property
        /// </summary>
        private decimal? _maxBoundary;
        /// <summary>
        /// Assigning a different value raises the notification and then rebuilds MaxBoundaryString.
        /// Assigning the same value does neither.
        /// </summary>
        public decimal? MaxBoundary
        {
            get => _maxBoundary;
            set
            {
                if (_maxBoundary == value) return;
                _maxBoundary = value;
                OnPropertyChanged(nameof(MaxBoundary));

                UpdateMaxBoundaryString();
            }
        }

        /// <summary>
        /// Can be RoundedMin or AcceptableMin determine by measurement set property
        /// </summary>
        private decimal? _minBoundary;
        /// <summary>
        /// Unlike MaxBoundary, this setter has no equality check. Every assignment, including an
        /// unchanged value, raises PropertyChanged and rebuilds MinBoundaryString.
        /// </summary>
        public decimal? MinBoundary
        {
            get => _minBoundary;
            set
            {
                _minBoundary = value;
                OnPropertyChanged(nameof(MinBoundary));

                UpdateMinBoundaryString();
            }
        }

        private decimal? _calculatedAdjustmentThreshold;
        /// <summary>
        /// Written only by CalculatePointParameters. It is null whenever the set does not require
        /// adjustment.
        /// </summary>
        public decimal? CalculatedAdjustmentThreshold
        {
            get => _calculatedAdjustmentThreshold;
            set
            {
                if (_calculatedAdjustmentThreshold == value) return;
                _calculatedAdjustmentThreshold = value;
                OnPropertyChanged(nameof(CalculatedAdjustmentThreshold));
            }
        }

        /// <summary>
        /// Backing fields. The first measurement view model and raw model are replaced on every
        /// PopulateModel run.
        /// </summary>
        private EnvironmentValuesViewModel _environmentValuesViewModel;
        private bool _isZeroReadings;
        private MeasurementViewModel _firstMeasurement;
        /// <summary>
        /// ViewModel with the first Measurement VM info
        /// </summary>
        public MeasurementViewModel FirstMeasurement
        {
            get => _firstMeasurement;
            set
            {
                if (_firstMeasurement == value) return;
                _firstMeasurement = value;
                OnPropertyChanged(nameof(FirstMeasurement));
            }
        }

        /// <summary>
        /// Model with the first Measurement info
        /// </summary>
        private MeasurementModel _firstMeasurementRaw;
        /// <summary>
        /// CalculatePointParameters reads TUR and Mean from this model. PopulateModel sets it to
        /// the first entry of the displayed collection, so it is null when the point has no stored
        /// measurements.
        /// </summary>
        public MeasurementModel FirstMeasurementRaw
        {
            get => _firstMeasurementRaw;
            set
            {
                if (_firstMeasurementRaw == value) return;
                _firstMeasurementRaw = value;
                OnPropertyChanged(nameof(FirstMeasurementRaw));
            }
        }

        private bool _measurementNotTakenVisible;

        /// <summary>
        /// PopulateModel sets this to true whenever the point carries a not-taken result.
        /// </summary>
        public bool MeasurementNotTakenVisible
        {
            get => _measurementNotTakenVisible;
            set
            {
                if (value == _measurementNotTakenVisible) return;
                _measurementNotTakenVisible = value;
                OnPropertyChanged(nameof(MeasurementNotTakenVisible));
            }
        }

        private MeasurementNotTakenResult? _measurementPointNotTakenResult;
        /// <summary>
        /// A null value means the point is not marked as not taken. Every MeasurementInterfaceUtil
        /// visibility rule in this class takes it as its last argument.
        /// </summary>
        public MeasurementNotTakenResult? MeasurementPointNotTakenResult
        {
            get => _measurementPointNotTakenResult;
            set
            {
                if (_measurementPointNotTakenResult == value) return;
                _measurementPointNotTakenResult = value;
                OnPropertyChanged(nameof(MeasurementPointNotTakenResult));
            }
        }

        /// <summary>
        /// Computed on read. Changing MeasurementCondition raises a notification only for
        /// MeasurementCondition itself, not for this flag.
        /// </summary>
        public bool MeasurementConditionExist => MeasurementCondition != null;

        private MeasurementConditionModel _measurementCondition;
        /// <summary>
        /// Set by PopulateModel from the point model and reloaded by UpdateEnvironmentValuesAsync.
        /// It is passed to the environment view model when that model is built.
        /// </summary>
        public MeasurementConditionModel MeasurementCondition
        {
            get => _measurementCondition;
            set
            {
                if (value == _measurementCondition) return;
                _measurementCondition = value;
                OnPropertyChanged(nameof(MeasurementCondition));
            }
        }

        private MeasurementToolModel _measurementTool;
        /// <summary>
        /// PopulateModel takes the first entry of MeasurementTools, so it is null when that list is
        /// empty. Most visibility rules and the expiry command read it.
        /// </summary>
        public MeasurementToolModel MeasurementTool
        {
            get => _measurementTool;
            set
            {
                if (value == _measurementTool) return;
                _measurementTool = value;
                OnPropertyChanged(nameof(MeasurementTool));
            }
        }

        /// <summary>
        /// Computed on read, without change notification. Bindings see a new value only when some
        /// other notification makes them read it again.
        /// </summary>
        public bool MeasurementToolSelected => MeasurementTool != null;

        private MeasurementToolModel _measurementAdditionalTool;
        /// <summary>
        /// Secondary tool slot. PopulateModel fills it from the first entry of
        /// MeasurementAdditionalTools, or null when that list is empty.
        /// </summary>
        public MeasurementToolModel MeasurementAdditionalTool
        {
            get => _measurementAdditionalTool;
            set
            {
                if (value == _measurementAdditionalTool) return;
                _measurementAdditionalTool = value;
                OnPropertyChanged(nameof(MeasurementAdditionalTool));
            }
        }

        public bool MeasurementAdditionalToolSelected => MeasurementAdditionalTool != null;

        public bool IsZeroReadings
        {
            get => _isZeroReadings;
            set
            {
                if (value == _isZeroReadings) return;
                _isZeroReadings = value;
                OnPropertyChanged(nameof(IsZeroReadings));
            }
        }

        private bool _isMultiTolerance;
        /// <summary>
        /// Switches how AccuracyClass is derived. PopulateModel and
        /// UpdateMeasurementPointResultAsync both branch on it.
        /// </summary>
        public bool IsMultiTolerance
        {
            get => _isMultiTolerance;
            set
            {
                if (value == _isMultiTolerance) return;
                _isMultiTolerance = value;
                OnPropertyChanged(nameof(IsMultiTolerance));
            }
        }

        private List<MeasurementPointToleranceModel> _measurementPointTolerances;
        /// <summary>
        /// Tolerances copied from the point model. This class only stores them.
        /// </summary>
        public List<MeasurementPointToleranceModel> MeasurementPointTolerances
        {
            get => _measurementPointTolerances;
            set
            {
                if (value == _measurementPointTolerances) return;
                _measurementPointTolerances = value;
                OnPropertyChanged(nameof(MeasurementPointTolerances));
            }
        }

        private string _accuracyClass;

        /// <summary>
        /// Set only for multi-tolerance points, from the highest accuracy class for the current
        /// result. ResultAccuracyClassStr is rebuilt only by the MeasurementPointResult setter, not
        /// when this value changes.
        /// </summary>
        public string AccuracyClass
        {
            get => _accuracyClass;
            set
            {
                if (_accuracyClass == value) return;
                _accuracyClass = value;
                OnPropertyChanged(nameof(AccuracyClass));
            }
        }

        /// <summary>
        /// Replaced with a new instance on every PopulateModel run. Cleanup calls its Cleanup
        /// before dropping it.
        /// </summary>
        public EnvironmentValuesViewModel EnvironmentValuesViewModel
        {
            get => _environmentValuesViewModel;
            set
            {
                if (value == _environmentValuesViewModel) return;
                _environmentValuesViewModel = value;
                OnPropertyChanged(nameof(EnvironmentValuesViewModel));
            }
        }

        private string _resultAccuracyClassStr;

        /// <summary>
        /// Display text for the point result, written only by UpdateResultAccuracyClassStr.
        /// </summary>
        public string ResultAccuracyClassStr
        {
            get => _resultAccuracyClassStr;
            set
            {
                if (value == _resultAccuracyClassStr) return;
                _resultAccuracyClassStr = value;
                OnPropertyChanged(nameof(ResultAccuracyClassStr));
            }
        }

        /// <summary>
        /// Adjusted states show the accuracy class, with "?" for an unknown certificate and "*" for
        /// a past-due reference standard. For example, class "B" becomes "B ?". Any unlisted state
        /// clears the text.
        /// </summary>
        private void UpdateResultAccuracyClassStr()
        {
            switch (MeasurementPointResult)
            {
                case MeasurementBatchResult.NaN:
                    // The label is the enum member name in upper case, not a localized resource.
                    ResultAccuracyClassStr = MeasurementResult.NaN.ToString().ToUpper();
                    return;
                case MeasurementBatchResult.Adjusted:
                    ResultAccuracyClassStr = AccuracyClass;
                    return;
                case MeasurementBatchResult.AdjustedWithUnknownCertificate:
                    ResultAccuracyClassStr = $"{AccuracyClass} ?";
                    return;
                case MeasurementBatchResult.AdjustedWithRefStandardPastDue:
                    ResultAccuracyClassStr = $"{AccuracyClass} *";
                    return;
                // All three passed variants show the upper-cased name of MeasurementResult.Passed,
                // so a manual pass looks the same as a computed one.
                case MeasurementBatchResult.Passed:
                case MeasurementBatchResult.ManualPassed:
                case MeasurementBatchResult.ManualPassing:
                    ResultAccuracyClassStr = MeasurementResult.Passed.ToString().ToUpper();
                    return;
                default:
                    ResultAccuracyClassStr = string.Empty;
                    return;
            }
        }

        /// <summary>
        /// Returns Expected Value if is not null or nominal for Specification min max calculation
        /// </summary>
        public decimal? ExpectedValueInternal
        {
            // With UseExpectedValue off or unset, the nominal is used for the limits and derived
            // statistics.
            get => MeasurementMath.GetExpectedValue(Nominal, ExpectedValue, MeasurementSetModel?.UseExpectedValue ?? false);
        }

        private bool _displayMeasurementsBlock;
        /// <summary>
        /// Bound flag for the reading rows, recalculated only by UpdateDisplayMeasurementsBlock.
        /// </summary>
        public bool DisplayMeasurementsBlock
        {
            get => _displayMeasurementsBlock;
            set
            {
                if (value == _displayMeasurementsBlock) return;
                _displayMeasurementsBlock = value;
                OnPropertyChanged(nameof(DisplayMeasurementsBlock));

            }
        }

        /// <summary>
        /// Combines the commenced state of the batch, primary tool enablement, tool selection,
        /// suitability of any auxiliary tool and the not-taken state. The rule itself lives in
        /// MeasurementInterfaceUtil. PopulateModel, the CommenceWork handler and the not-taken
        /// handler call it.
        /// </summary>
        private void UpdateDisplayMeasurementsBlock()
        {
            DisplayMeasurementsBlock = MeasurementInterfaceUtil.ReadingsVisible(MeasurementSetModel.MeasurementBatchModel.IsCommenced,
                                                                                MeasurementSetModel.IsPrimaryToolEnabled,
                                                                                MeasurementToolSelected,
                                                                                MeasurementSetModel.AnyAuxiliaryMeasurementToolSuitable,
                                                                                MeasurementPointNotTakenResult);
        }

        private bool _displaySelectToolRangeButton;
        public bool DisplaySelectToolRangeButton
        {
            get => _displaySelectToolRangeButton;
            set
            {
                if (value == _displaySelectToolRangeButton) return;
                _displaySelectToolRangeButton = value;
                OnPropertyChanged(nameof(DisplaySelectToolRangeButton));

            }
        }

        /// <summary>
        /// Also runs from the ToolRangeSelected setter. During PopulateModel that happens before
        /// IsToolRangesAvailable is reassigned, so the call at the end of PopulateModel is the one
        /// that sees the final state.
        /// </summary>
        private void UpdateDisplaySelectToolRangeButton()
        {
            // The range button also requires a configured specification, on top of the batch, tool
            // and range rules.
            DisplaySelectToolRangeButton = MeasurementInterfaceUtil.SelectToolRangeButtonVisible(
                                                                            MeasurementSetModel.MeasurementBatchModel.IsCommenced,
                                                                            MeasurementTool != null,
                                                                            ToolRangeSelected,
                                                                            IsToolRangesAvailable,
                                                                            MeasurementPointNotTakenResult) 
                                                                            && SpecificationConfigured;
        }

        private bool _selectToolButtonVisible;
        public bool SelectToolButtonVisible
        {
            get => _selectToolButtonVisible;
            set
            {
                if (value == _selectToolButtonVisible) return;
                _selectToolButtonVisible = value;
                OnPropertyChanged(nameof(SelectToolButtonVisible));

            }
        }

        /// <summary>
        /// Uses the same five inputs as UpdateDisplayMeasurementsBlock, but passes them to the
        /// select-tool button rule.
        /// </summary>
        private void UpdateSelectToolButtonVisible()
        {
            SelectToolButtonVisible = MeasurementInterfaceUtil.SelectToolButtonVisible(
                                                                    MeasurementSetModel.MeasurementBatchModel.IsCommenced,
                                                                    MeasurementSetModel.IsPrimaryToolEnabled,
                                                                    MeasurementToolSelected,
                                                                    MeasurementSetModel.AnyAuxiliaryMeasurementToolSuitable,
                                                                    MeasurementPointNotTakenResult);
        }

        private bool _multipleToolsLinkVisible;
        public bool MultipleToolsLinkVisible
        {
            get => _multipleToolsLinkVisible;
            set
            {
                if (value == _multipleToolsLinkVisible) return;
                _multipleToolsLinkVisible = value;
                OnPropertyChanged(nameof(MultipleToolsLinkVisible));

            }
        }

        /// <summary>
        /// Unlike the select-tool rule, this one does not depend on whether a tool is already
        /// selected.
        /// </summary>
        private void UpdateMultipleToolsLinkVisible()
        {
            MultipleToolsLinkVisible = MeasurementInterfaceUtil.MultipleToolsLinkVisible(
                                                                    MeasurementSetModel.MeasurementBatchModel.IsCommenced,
                                                                    MeasurementSetModel.IsPrimaryToolEnabled,
                                                                    MeasurementSetModel.AnyAuxiliaryMeasurementToolSuitable,
                                                                    MeasurementPointNotTakenResult);
        }

        private bool _allowPrimaryToolSelect;
        public bool AllowPrimaryToolSelect
        {
            get => _allowPrimaryToolSelect;
            set
            {
                if (value == _allowPrimaryToolSelect) return;
                _allowPrimaryToolSelect = value;
                OnPropertyChanged(nameof(AllowPrimaryToolSelect));

            }
        }

        /// <summary>
        /// Only the commenced state, primary tool enablement and the not-taken state decide whether
        /// the primary tool can be changed.
        /// </summary>
        private void UpdateAllowPrimaryToolSelect()
        {
            AllowPrimaryToolSelect = MeasurementInterfaceUtil.UpdatePrimaryToolButtonVisible(
                                                                    MeasurementSetModel.MeasurementBatchModel.IsCommenced,
                                                                    MeasurementSetModel.IsPrimaryToolEnabled,
                                                                    MeasurementPointNotTakenResult);
        }

        private bool _allowAdditionalToolSelect;
        public bool AllowAdditionalToolSelect
        {
            get => _allowAdditionalToolSelect;
            set
            {
                if (value == _allowAdditionalToolSelect) return;
                _allowAdditionalToolSelect = value;
                OnPropertyChanged(nameof(AllowAdditionalToolSelect));

            }
        }

        /// <summary>
        /// The secondary tool rule also depends on whether a primary tool is selected and whether
        /// the set enables a secondary tool.
        /// </summary>
        private void UpdateAllowAdditionalToolSelect()
        {
            AllowAdditionalToolSelect = MeasurementInterfaceUtil.UpdateSecondaryToolButtonVisible(
                                                                    MeasurementSetModel.MeasurementBatchModel.IsCommenced,
                                                                    MeasurementSetModel.IsPrimaryToolEnabled,
                                                                    MeasurementToolSelected,
                                                                    MeasurementSetModel.IsSecondaryToolEnabled,
                                                                    MeasurementPointNotTakenResult);
        }

        /// <summary>
        /// Computed on read from set flags and the current tool. PopulateModel reads it to derive
        /// the four tool display flags.
        /// </summary>
        public bool UpdatePrimaryToolBlockVisible => MeasurementInterfaceUtil.UpdatePrimaryToolBlockVisible(MeasurementSetModel.IsPrimaryToolEnabled, MeasurementToolSelected);

        /// <summary>
        /// The secondary block depends on the primary tool state as well as its own tool and set
        /// flag.
        /// </summary>
        public bool UpdateSecondaryToolBlockVisible => MeasurementInterfaceUtil.UpdateSecondaryToolBlockVisible(MeasurementSetModel.IsPrimaryToolEnabled, MeasurementToolSelected, MeasurementSetModel.IsSecondaryToolEnabled, MeasurementAdditionalToolSelected);

        private bool _updateConditionButtonVisible;
        /// <summary>
        /// PopulateModel always sets this to true. It is false only before the first population.
        /// </summary>
        public bool UpdateConditionButtonVisible
        {
            get => _updateConditionButtonVisible;
            set
            {
                if (value == _updateConditionButtonVisible) return;
                _updateConditionButtonVisible = value;
                OnPropertyChanged(nameof(UpdateConditionButtonVisible));

            }
        }

        private bool _toolNotSelectedLabelVisible;
        /// <summary>
        /// Bound flag, recalculated by UpdateToolNotSelectedLabelVisible.
        /// </summary>
        public bool ToolNotSelectedLabelVisible
        {
            get => _toolNotSelectedLabelVisible;
            set
            {
                if (value == _toolNotSelectedLabelVisible) return;
                _toolNotSelectedLabelVisible = value;
                OnPropertyChanged(nameof(ToolNotSelectedLabelVisible));

            }
        }

        private void UpdateToolNotSelectedLabelVisible()
        {
            // Whether the set's tool type is one of the batch's auxiliary tool types is checked on
            // every call.
            ToolNotSelectedLabelVisible = MeasurementInterfaceUtil.ToolNotSelectedLabelVisible(
                MeasurementSetModel.IsPrimaryToolEnabled,
                MeasurementTool != null,
                MeasurementSetModel.MeasurementBatchModel.AuxiliaryMeasurementToolTypeIds.Any(item => item == MeasurementSetModel.ToolTypeId),
                MeasurementPointNotTakenResult);
        }

        private bool _specificationConfigured;
        /// <summary>
        /// Written in PopulateModel before the range button rule runs, which ANDs this flag into
        /// the button visibility.
        /// </summary>
        public bool SpecificationConfigured
        {
            get => _specificationConfigured;
            set
            {
                if (value == _specificationConfigured) return;
                _specificationConfigured = value;
                OnPropertyChanged(nameof(SpecificationConfigured));

            }
        }

        /// <summary>
        /// Registers five handlers keyed by MessagingEnum names, each accepting any BaseViewModel
        /// sender. UnSubscribe removes each of them with the same generic types.
        /// </summary>
        public override void Subscribe()
        {
            MessagingCenter.Subscribe<BaseViewModel, int>(this, nameof(MessagingEnum.ToolRangeSelected), async (sender, mPointId) =>
              {
                  // The message is broadcast to every point on the form, so each instance reacts
                  // only to its own Id.
                  if (Id != mPointId) return;

                  await UpdateAsync();
                  // These recalculations run after the reload, so they see the range selection and
                  // availability the reload just assigned.
                  UpdateDisplaySelectToolRangeButton();
                  UpdateSelectToolButtonVisible();
                  UpdateMultipleToolsLinkVisible();
                  UpdateAllowPrimaryToolSelect();
                  UpdateAllowAdditionalToolSelect();
                  UpdateToolNotSelectedLabelVisible();
              });

            MessagingCenter.Subscribe<BaseViewModel, MeasurementBatchType>(this, nameof(MessagingEnum.CommenceWork), (sender, argument) =>
            {
                // CommenceWork is sent per batch type. Points belonging to a batch of another type
                // ignore it.
                if (MeasurementSetModel.MeasurementBatchModel.BatchType != argument) return;

                // Only the flags that depend on the commenced state are refreshed. IsCommenced is
                // read from the shared batch model at the moment the message arrives.
                UpdateDisplayMeasurementsBlock();
                UpdateSelectToolButtonVisible();
                UpdateToolNotSelectedLabelVisible();
            });

            MessagingCenter.Subscribe<BaseViewModel, int>(this, nameof(MessagingEnum.ExpectedValueUpdated), async (sender, measurementPointId) =>
            {
                if (Id != measurementPointId) return;

                // The reload goes through ExecuteAsync. Visibility flags are recalculated at the
                // end of PopulateModel, so this handler needs no separate updates.
                await ExecuteAsync(UpdateAsync);
            });

            MessagingCenter.Subscribe<BaseViewModel, (int measurementPointId,MeasurementNotTakenResult method)>(this, nameof(MessagingEnum.MeasurementNotTakenUpdated), async (sender, notTaken) =>
            {
                if (Id != notTaken.measurementPointId) return;

                // Reloads the point first, then recalculates the batch result, then announces it.
                // The batch result depends on the just-saved not-taken state.
                await ExecuteAsync(async () =>
                {
                    await UpdateAsync();
                    await MeasurementSetModel.MeasurementBatchModel.UpdateMeasurementBatchResultAsync();
                    MessagingCenter.Send<BaseViewModel, int>(this, nameof(MessagingEnum.MeasurementBatchResultUpdated), MeasurementSetModel.MeasurementBatchModel.Id);
                });

                // The visibility flags are refreshed after the reload, because the not-taken
                // result they read comes from it.
                UpdateDisplayMeasurementsBlock();
                UpdateDisplaySelectToolRangeButton();
                UpdateSelectToolButtonVisible();
                UpdateMultipleToolsLinkVisible();
                UpdateAllowPrimaryToolSelect();
                UpdateAllowAdditionalToolSelect();
                UpdateToolNotSelectedLabelVisible();
            });

            MessagingCenter.Subscribe<BaseViewModel, bool>(this, nameof(MessagingEnum.CompactEntryForm), (sender, argument) =>
            {
                // The message argument takes the place of Settings.CompactEntryForm here. A value
                // of true hides the row for every point type.
                ToolsRowIsVisible = MeasurementPointType != MeasurementPointType.NoMeasurement && MeasurementPointType != MeasurementPointType.Adjustment && !argument;
            });

        }

        /// <summary>
        /// Each unsubscribe must repeat the sender and argument types used in Subscribe. Otherwise
        /// the handler stays registered.
        /// </summary>
        public override void UnSubscribe()
        {
            MessagingCenter.Unsubscribe<BaseViewModel, int>(this, nameof(MessagingEnum.ToolRangeSelected));

            MessagingCenter.Unsubscribe<BaseViewModel, int>(this, nameof(MessagingEnum.ExpectedValueUpdated));

            MessagingCenter.Unsubscribe<BaseViewModel, (int measurementPointId, MeasurementNotTakenResult method)>(this, nameof(MessagingEnum.MeasurementNotTakenUpdated));

            MessagingCenter.Unsubscribe<BaseViewModel, MeasurementBatchType>(this, nameof(MessagingEnum.CommenceWork));

            MessagingCenter.Unsubscribe<BaseViewModel, bool>(this, nameof(MessagingEnum.CompactEntryForm));
        }

        /// <summary>
        /// The child row and environment view models are cleaned up before the references are
        /// dropped. The set reference is cleared first, so any later UpdateAsync call would fail or
        /// return early.
        /// </summary>
        public override void Cleanup()
        {
            MeasurementSetModel = null;

            if (Measurements != null)
            {
                foreach (var measurement in Measurements)
                {
                    // Each row view model is cleaned up before the collection reference is
                    // dropped.
                    measurement.Cleanup();
                }

                Measurements = null;
                FirstMeasurement = null;
            }

            if (EnvironmentValuesViewModel != null)
            {
                EnvironmentValuesViewModel?.Cleanup();
                EnvironmentValuesViewModel = null;
            }
            // The base cleanup runs last, after every child reference has been released.
            base.Cleanup();
        }

        /// <summary>
        /// Opens the tools page for the primary slot. Any failure is handled inside ExecuteAsync.
        /// </summary>
        public SydabexCommand SelectToolCommand =>
            _selectToolCommand ?? (_selectToolCommand = new SydabexCommand(async () =>
                                                                   await ExecuteAsync(async () =>
                                                                       await SelectToolCommandAsync(MeasurementToolType.Primary))));

        /// <summary>
        /// Opens the sandbox condition page for this point's batch.
        /// </summary>
        public SydabexCommand LoadSandboxEnvironmentConditionsCommand =>
            _loadSandboxEnvironmentConditionsCommand ?? (_loadSandboxEnvironmentConditionsCommand = new SydabexCommand(async () =>
                                                                            await ExecuteAsync(LoadSandboxEnvironmentConditionsCommandAsync)));

        private async Task LoadSandboxEnvironmentConditionsCommandAsync()
        {
            // Without a sandbox condition on the batch, the command does nothing and does not
            // navigate.
            if (MeasurementSetModel.MeasurementBatchModel.SandboxCondition == null) return;

            // The navigation identifies the batch by service order item, batch type and batch Id,
            // and marks the page as sandbox.
            SandboxConditionNavigationModel navigationModel = new SandboxConditionNavigationModel
            {
                ServiceOrderItemId = MeasurementSetModel.MeasurementBatchModel.ServiceOrderItemId,
                IsSandbox = true,
                BatchType = MeasurementSetModel.MeasurementBatchModel.BatchType,
                MeasurementBatchId = MeasurementSetModel.MeasurementBatchModel.Id
            };

            await NavigationService.NavigateToAsync<ConditionViewModel>(navigationModel);
        }

        /// <summary>
        /// Opens the reference standard page for this point's batch.
        /// </summary>
        public SydabexCommand LoadReferenceStandardViewCommand =>
            _loadReferenceStandardViewCommand ?? (_loadReferenceStandardViewCommand = new SydabexCommand(async () =>
                                                                      await ExecuteAsync(
                                                                          async () => await LoadReferenceStandardViewCommandAsync())));

        /// <summary>
        /// The parameter is a property name. Only "NominalErrors" and "ToleranceErrors" select a
        /// message. Any other value shows the heading with an empty detail. For example, passing
        /// nameof(ToleranceErrors) shows the current ToleranceErrors text.
        /// </summary>
        public Command<string> ShowErrorMessageCommand => _showErrorMessageCommand ?? (_showErrorMessageCommand = new Command<string>(
            async errorField =>
            {
                string fieldErrorMsg;
                switch (errorField)
                {
                    case nameof(NominalErrors):
                        fieldErrorMsg = NominalErrors;
                        break;
                    case nameof(ToleranceErrors):
                        fieldErrorMsg = ToleranceErrors;
                        break;
                    default:
                        fieldErrorMsg = string.Empty;
                        break;
                }

                // The alert reads as the heading resource, a space, a line break, then a space and
                // the field's error text.
                await NavigationService.AlertAsync($"{Resources.Measurement_ConversionFormula_Errors} " +
                                                        $"{Environment.NewLine}" +
                                                        $" {fieldErrorMsg}");
            }));

        /// <summary>
        /// The second delegate given to SydabexCommand is the can-execute check. It requires a
        /// selected primary tool for which IsExpired returns true.
        /// </summary>
        public SydabexCommand ShowMeasurementToolNextServiceDateExpiredMessageCommand =>
            _showMeasurementToolNextServiceDateExpiredMessageCommand ?? (_showMeasurementToolNextServiceDateExpiredMessageCommand = new SydabexCommand(async () =>
            {
                // The "d" format gives the short date pattern of the current culture. A missing
                // date shows the N/A text.
                var message = string.Format(Resources.Tools_NextServiceDate_Clarification, MeasurementTool.NextServiceDate?.ToString("d") ?? Resources.Common_NA);
                await NavigationService.AlertAsync(message);
            }, () => MeasurementToolSelected && MeasurementTool.IsExpired()));

        /// <summary>
        /// The same message as the primary tool expiry command, but it reads the additional tool
        /// and its can-execute check.
        /// </summary>
        public SydabexCommand ShowAdditionalToolNextServiceDateExpiredMessageCommand =>
            _showAdditionalToolNextServiceDateExpiredMessageCommand ?? (_showAdditionalToolNextServiceDateExpiredMessageCommand = new SydabexCommand(async () =>
            {
                var message = string.Format(Resources.Tools_NextServiceDate_Clarification, MeasurementAdditionalTool.NextServiceDate?.ToString("d") ?? Resources.Common_NA);
                await NavigationService.AlertAsync(message);
            }, () => MeasurementAdditionalToolSelected && MeasurementAdditionalTool.IsExpired()));


        /// <summary>
        /// Adjustment batches open the reference standard view on the adjustment page, and every
        /// other batch type opens it on the measurement page.
        /// </summary>
        private async Task LoadReferenceStandardViewCommandAsync()
        {
            ReferenceStandardNavigationModel navigationModel = new ReferenceStandardNavigationModel
            {
                ServiceOrderItemId = MeasurementSetModel.MeasurementBatchModel.ServiceOrderItemId,
                MeasurementViewPage = MeasurementSetModel.MeasurementBatchModel.BatchType == MeasurementBatchType.Adjustment ? MeasurementViewPage.AdjustmentPage : MeasurementViewPage.MeasurementPage,
                DisplayAssetPriorityModel = DisplayAssetPriorityModel,
                SelectedBatchId = MeasurementSetModel.MeasurementBatchModel.Id
            };

            await NavigationService.NavigateToAsync<ReferenceStandardViewModel>(navigationModel);
        }

        /// <summary>
        /// The parameter selects which tool slot's range is chosen. PointIdsToAssign is null and
        /// CalledFromToolManager is false, so the popup is opened for this single point. The
        /// ToolRangeSelected handler in Subscribe reloads the point when a message with its Id
        /// arrives.
        /// </summary>
        public Command<MeasurementToolType> SelectToolRangeCommand => _selectToolRangeCommand ?? (_selectToolRangeCommand = new Command<MeasurementToolType>(async (measurementToolType) =>

            await ExecuteAsync(async () =>
            {
                ToolRangeSelectorViewNavigationModel navModel = new ToolRangeSelectorViewNavigationModel
                {
                    MeasurementPointId = Id,
                    PointIdsToAssign = null,
                    CalledFromToolManager = false,
                    MeasurementToolType = measurementToolType
                };

                await NavigationService.PushPopupAsync<ToolRangeSelectorViewModel>(navModel);
            })));

        /// <summary>
        /// Reloads the point through ExecuteAsync. PopulateModel then recalculates the visibility
        /// flags.
        /// </summary>
        public SydabexCommand ToolRangeSelectedCommand => _toolRangeSelectedCommand ?? (_toolRangeSelectedCommand = new SydabexCommand(
            async () => await ExecuteAsync(async () => await UpdateAsync())));

        /// <summary>
        /// The confirmation popup carries the discard as its AcceptDelegate, so nothing is deleted
        /// unless the user accepts.
        /// </summary>
        public SydabexCommand DiscardAllReadingsCommand => _discardAllReadingsCommand ?? (_discardAllReadingsCommand = new SydabexCommand(
            async () => await ExecuteAsync(async () =>
            {
                var alertModel = new AlertViewNavigationModel()
                {
                    Message = Resources.Sydabex_Measurement_DiscardAllReadingsConfirmMsg,
                    IsConfirmationAlert = true,
                    AcceptDelegate = async () =>
                    {
                        // Discarding all readings affects the whole batch. Other views are
                        // notified by a message instead of this point reloading only itself.
                        await DependencyResolver.Resolve<IMeasurementCommandService>()
                            .DiscardAllReadingsAsync(MeasurementSetModel.MeasurementBatchModel.Id);
                        MessagingCenter.Send<BaseViewModel>(this, nameof(MessagingEnum.AllReadingsDiscarded));
                    }
                };

                await NavigationService.PushPopupAsync<AlertViewModel>(alertModel);
            })));

        /// <summary>
        /// Discards the readings of this point by Id after confirmation. The following reload
        /// recomputes the point result from the stored measurements, and no batch result message is
        /// sent here.
        /// </summary>
        public SydabexCommand DiscardLineReadingsCommand => _discardLineReadingsCommand ?? (_discardLineReadingsCommand = new SydabexCommand(
           async () => await ExecuteAsync(async () =>
           {
               var alertModel = new AlertViewNavigationModel()
               {
                   Message = Resources.Sydabex_Measurement_DiscardLineReadingsConfirmMsg,
                   IsConfirmationAlert = true,
                   AcceptDelegate = async () =>
                   {
                       // Line and last-reading discards affect only this point, so it reloads
                       // itself afterwards.
                       await DependencyResolver.Resolve<IMeasurementCommandService>()
                           .DiscardMeasurementPointReadingsAsync(Id);
                       await UpdateAsync();
                   }
               };

               await NavigationService.PushPopupAsync<AlertViewModel>(alertModel);
           })));

        /// <summary>
        /// Calls the last-readings discard for this point instead of the whole-line discard.
        /// Confirmation and reload work as in the line command.
        /// </summary>
        public SydabexCommand DiscardLastReadingsCommand => _discardLastReadingsCommand ?? (_discardLastReadingsCommand = new SydabexCommand(
         async () => await ExecuteAsync(async () =>
         {
             var alertModel = new AlertViewNavigationModel()
             {
                 Message = Resources.Sydabex_Measurement_DiscardLastReadingsConfirmMsg,
                 IsConfirmationAlert = true,
                 AcceptDelegate = async () =>
                 {
                     await DependencyResolver.Resolve<IMeasurementCommandService>()
                         .DiscardMeasurementLastReadingsAsync(Id);
                     await UpdateAsync();
                 }
             };

             await NavigationService.PushPopupAsync<AlertViewModel>(alertModel);
         })));

        /// <summary>
        /// Uses the same tools page navigation as SelectToolCommand, but for the secondary slot.
        /// </summary>
        public SydabexCommand SelectAdditionalToolCommand => _selectAdditionalToolCommand ?? (_selectAdditionalToolCommand = new SydabexCommand(async () =>
             await ExecuteAsync(async () =>
                 await SelectToolCommandAsync(MeasurementToolType.Secondary))));

        /// <summary>
        /// Shows the Measurement Not Taken reason popup already selected
        /// </summary>
        public SydabexCommand MeasurementNotTakenCommand => _measurementNotTakenCommand ?? (_measurementNotTakenCommand = new SydabexCommand(async () =>
         await ExecuteAsync(async () =>
        {
            // Any open popup, including the point menu this is launched from, is closed before the
            // not-taken popup is pushed.
            await NavigationService.PopAllPopupsAsync(true);

            // Only the point Id is passed. The MeasurementNotTakenUpdated handler in Subscribe
            // reacts to messages that carry this Id.
            MeasurementNotTakenPopupViewNavigationModel navigationModel = new MeasurementNotTakenPopupViewNavigationModel()
            {
                MeasurementPointId = Id
            };

            await NavigationService.PushPopupAsync<MeasurementNotTakenPopupViewModel>(navigationModel);
        })));

        /// <summary>
        /// Opens the point menu popup with this view model instance itself, not an Id.
        /// </summary>
        public SydabexCommand DisplayPointPopupMenuCommand => _displayPointPopupMenuCommand ?? (_displayPointPopupMenuCommand = new SydabexCommand(async () =>
            await ExecuteAsync(async () =>
        {
            MeasurementPointMenuViewNavigationModel navigationModel = new MeasurementPointMenuViewNavigationModel
            {
                MeasurementPointViewModel = this
            };

            await NavigationService.PushPopupAsync<MeasurementPointMenuViewModel>(navigationModel);
        })));

        /// <summary>
        /// Reloads the point by its Id and its batch Id, then runs PopulateModel with the stored
        /// set view model and set model. The message handlers, the range command and the line and
        /// last-reading discards use it.
        /// </summary>
        private async Task UpdateAsync()
        {
            MeasurementPointModel measurementPointModel = await DependencyResolver.Resolve<IMeasurementInitService>()
                .GetMeasurementPointModelAsync(Id, MeasurementSetModel.MeasurementBatchModel.Id);

            // If the point cannot be loaded, or the set references have been cleared, the current
            // state is left unchanged instead of being repopulated.
            if (measurementPointModel == null || MeasurementSetModel == null || MeasurementSetInfoContainer == null) return;

            await PopulateModel(measurementPointModel, MeasurementSetModel, MeasurementSetInfoContainer);
        }

        public SydabexCommand UpdateExpectedValueCommand => _updateExpectedValueCommand ?? (_updateExpectedValueCommand = new SydabexCommand(async () =>
             await ExecuteAsync(async () =>
              {
                  // The value offered for editing falls back in order: test value, then the raw
                  // expected text if it parses as a decimal, then the stored expected value, then
                  // 0. For example, with no test value, raw text "12.50" and ExpectedValue 12, it
                  // uses 12.50.
                  decimal dbExpectedValue = TestValue ?? (ExpectedValueRaw.TryParseNullableDecimal() ?? ExpectedValue) ?? default(decimal);
                  (string expectedValue, string notUpdatedValue) = MeasurementInterfaceUtil.GetExpectedValuePartsAsString(dbExpectedValue,
                      BaseValue,
                      ExpectedValue,
                      ExpectedValueRaw,
                      MeasurementSetModel.DecimalPlaces,
                      MeasurementSetModel.SignificantFigures);

                  // The popup receives the formatted parts, the stored ExpectedValue, the unit,
                  // this point's Id and the set's UseBaseValue flag. The ExpectedValueUpdated
                  // handler reloads the point when a message with this Id arrives.
                  ExpectedValuePopupNavigationModel expectedValuePopupNavigationModel = new ExpectedValuePopupNavigationModel(
                      expectedValue,
                      notUpdatedValue,
                      ExpectedValue,
                      UnitOfMeasure,
                      Id,
                      MeasurementSetModel.UseBaseValue
                      );

                  await NavigationService.PushPopupAsync<ExpectedValuePopupViewModel>(expectedValuePopupNavigationModel);
              })));

        public SydabexCommand ToggleMeasurementPointResultCommand => _toggleMeasurementPointResultCommand ?? (_toggleMeasurementPointResultCommand = new SydabexCommand(
            async () => await ExecuteAsync(async () =>
                             {
                                 // Manual pass/fail is a set-level option. Without it, the toggle
                                 // does nothing and no service call is made.
                                 if (!MeasurementSetModel.AllowManualPassFail)
                                 {
                                     return;
                                 }

                                 MeasurementResult mResult;
                                 MeasurementBatchResult nextMeasurementBatchResult;

                                 // Manual toggle cycle: Failed becomes Adjusted, any Adjusted
                                 // variant becomes Passed, and any Passed variant becomes Failed.
                                 // Any other state, including NaN, goes to Failed. Each point
                                 // result is paired with the matching per-measurement result that
                                 // is sent to the service.
                                 switch (MeasurementPointResult)
                                 {
                                     case MeasurementBatchResult.Failed:
                                         mResult = MeasurementResult.Adjusted;
                                         nextMeasurementBatchResult = MeasurementBatchResult.Adjusted;
                                         break;
                                     case MeasurementBatchResult.Adjusted:
                                     case MeasurementBatchResult.AdjustedWithUnknownCertificate:
                                     case MeasurementBatchResult.AdjustedWithRefStandardPastDue:
                                         mResult = MeasurementResult.Passed;
                                         nextMeasurementBatchResult = MeasurementBatchResult.Passed;
                                         break;
                                     case MeasurementBatchResult.Passed:
                                     case MeasurementBatchResult.ManualPassing:
                                     case MeasurementBatchResult.ManualPassed:
                                         mResult = MeasurementResult.Failed;
                                         nextMeasurementBatchResult = MeasurementBatchResult.Failed;
                                         break;
                                     default:
                                         mResult = MeasurementResult.Failed;
                                         nextMeasurementBatchResult = MeasurementBatchResult.Failed;
                                         break;
                                 }

                                 // The service writes the new result to every measurement of this
                                 // point and returns the recalculated batch result. That value is
                                 // stored on the batch model before the point result changes, so
                                 // listeners of the messages below read a batch result that is
                                 // already current.
                                 var currentBatchResult = await DependencyResolver.Resolve<IMeasurementCommandService>()
                                     .UpdateMeasurementsResultAsync(Id, mResult);

                                 MeasurementSetModel.MeasurementBatchModel.BatchResult = currentBatchResult;

                                 MeasurementPointResult = nextMeasurementBatchResult;

                                 MessagingCenter.Send<BaseViewModel>(this, nameof(MessagingEnum.MeasurementPointResultChanged));
                                 MessagingCenter.Send<BaseViewModel, int>(this, nameof(MessagingEnum.MeasurementBatchResultUpdated), MeasurementSetModel.MeasurementBatchModel.Id);

                                 // Raised so that bindings re-query the command after the result
                                 // changed.
                                 OnPropertyChanged(nameof(ToggleMeasurementPointResultCommand));

                             })));

        /// <summary>
        /// Both tool slots share this navigation, and only MeasurementToolType differs.
        /// MeasurementToolId is null, ToolTypeId comes from the set, and the page receives this
        /// instance and is told to return to the measurement form.
        /// </summary>
        private async Task SelectToolCommandAsync(MeasurementToolType measurementToolType)
        {
            ToolsViewNavigationModel navigationModel = new ToolsViewNavigationModel
            {
                ServiceOrderItemId = MeasurementSetModel.MeasurementBatchModel.ServiceOrderItemId,
                ToolTypeId = MeasurementSetModel.ToolTypeId,
                BatchType = MeasurementSetModel.MeasurementBatchModel.BatchType,
                MeasurementPointViewModel = this,
                MeasurementToolId = null,
                MeasurementToolType = measurementToolType,
                RetuntToMeasurementForm = true,
                SelectedBatchId = MeasurementSetModel.MeasurementBatchModel.Id
            };

            await NavigationService.NavigateToAsync<ToolsViewModel>(navigationModel);
        }

        public override async Task InitializeAsync(INavigationData navigationData)
        {
            MeasurementPointViewNavigationModel data = navigationData.GetDataOfType<MeasurementPointViewNavigationModel>();

            // Both set references must be assigned before PopulateModel. The Nominal and
            // ExpectedValue setters format through the set view model, and UpdateAsync needs both
            // references later.
            MeasurementSetModel = data.MeasurementSetViewModel;
            MeasurementSetInfoContainer = data.MeasurementSetModel;
            DisplayAssetPriorityModel = data.DisplayAssetPriorityModel;

            // Populates from the navigation data directly, without a service reload. UpdateAsync
            // reloads through the service instead.
            await ExecuteAsync(async () => { await PopulateModel(data.MeasurementPointModel, data.MeasurementSetViewModel, data.MeasurementSetModel); });

            // The tools row is hidden for NoMeasurement and Adjustment points, and whenever the
            // compact entry form setting is on. The CompactEntryForm message handler reapplies the
            // same rule with the new setting.
            ToolsRowIsVisible = MeasurementPointType != MeasurementPointType.NoMeasurement
                && MeasurementPointType != MeasurementPointType.Adjustment
                && !Settings.CompactEntryForm;

            // Counts one more initialized point on the shared set view model. This runs only after
            // populating finishes.
            MeasurementSetModel.PointIterator += 1;

            // The base initialization runs last, after the point is populated and counted.
            await base.InitializeAsync(navigationData);
        }

        /// <summary>
        /// Refreshes only the nominal, expected value and tolerance fields from the errors view,
        /// without running PopulateModel. Min, Max, the boundaries, MinMaxString and the
        /// allowed-limit labels are not recomputed here.
        /// </summary>
        public async Task UpdateMeasurementPointErrorsAsync()
        {
            var measurementPointErrors = await DependencyResolver.Resolve<IMeasurementInitService>()
                .GetMeasurementPointErrorsViewAsync(Id);

            // The Nominal and ExpectedValue setters reformat their strings as they are assigned.
            // The decimal-place and tolerance assignments that follow trigger no reformat.
            Nominal = measurementPointErrors.Nominal;
            NominalErrors = measurementPointErrors.NominalErrors;
            ExpectedValue = measurementPointErrors.ExpectedValue;
            ExpectedValueRaw = measurementPointErrors.ExpectedValueRaw;
            ExpectedValueDecimalPlaces = measurementPointErrors.ExpectedValueDecimalPlaces;
            BaseValue = measurementPointErrors.BaseValue;
            TestValue = measurementPointErrors.TestValue;
            ToleranceMinimum = measurementPointErrors.ToleranceMinimum;
            ToleranceMaximum = measurementPointErrors.ToleranceMaximum;
            ToleranceDecimalPlaces = measurementPointErrors.ToleranceDecimalPlaces;
            ToleranceErrors = measurementPointErrors.ToleranceErrors;
            UnitOfMeasure = measurementPointErrors.UnitOfMeasure;
            // Nominal and expected value are never shown together. Both are hidden when there are
            // nominal errors.
            NominalVisible = !_measurementSetModel.UseExpectedValue && string.IsNullOrWhiteSpace(NominalErrors);
            ExpectedValueVisible = _measurementSetModel.UseExpectedValue && string.IsNullOrWhiteSpace(NominalErrors);
        }

        /// <summary>
        /// Copies the point model into properties in a fixed order: identity and tools,
        /// specification, values, ranges and settings, then the result, the row view models,
        /// derived labels, environment and visibility. Later steps read properties assigned by
        /// earlier ones, so reordering can change the results.
        /// </summary>
        private async Task PopulateModel(MeasurementPointModel model, MeasurementSetViewModel mSetViewModel, MeasurementSetModel measurementSetModel)
        {
            // On first population this replaces the default Id of 0. The message handlers in
            // Subscribe compare against it.
            Id = model.Id;
            MeasurementCondition = model.MeasurementCondition;
            IsForeign = model.IsForeign;
            MeasurementTools = model.MeasurementTools;
            // The tool lists are dereferenced here, so the model must supply them. An empty list
            // leaves the tool null.
            MeasurementTool = model.MeasurementTools.FirstOrDefault();
            MeasurementSetId = mSetViewModel.Id;
            MeasurementAdditionalTools = model.MeasurementAdditionalTools;
            MeasurementAdditionalTool = model.MeasurementAdditionalTools.FirstOrDefault();
            MeasurementPointName = model.SpecificationName;
            // The point counts as configured unless the precision and tolerance limits together
            // mark the specification as not configured. This flag also gates the tool-range
            // button.
            SpecificationConfigured = !MeasurementUtil.IsSpecificationNotConfigured(model.Precision, model.ToleranceMinimum, model.ToleranceMaximum);

            // The "no specification" label appears only when the set has acceptance criteria
            // configured and this point's specification is not configured. Otherwise the batch
            // standard group is shown, or the set's measurement name when there is no group.
            SpecificationName = !measurementSetModel.IsAcceptanceCriteriaConfigured() || !MeasurementUtil.IsSpecificationNotConfigured(model.Precision, model.ToleranceMinimum, model.ToleranceMaximum) 
                ? mSetViewModel.MeasurementBatchModel.StandardGroup ?? mSetViewModel.MeasurementName 
                : Resources.Measurement_NoSpecification;

            // The Nominal setter below formats NominalString at once, using the decimal places
            // held at that moment.
            UnitOfMeasure = model.UnitOfMeasure;
            Precision = model.Precision;
            Nominal = model.Nominal;
            NominalErrors = model.NominalErrors;
            ToleranceErrors = model.ToleranceErrors;
            NominalVisible = !_measurementSetModel.UseExpectedValue && string.IsNullOrWhiteSpace(NominalErrors);
            BaseValue = model.BaseValue;
            TestValue = model.TestValue;
            ExpectedValue = model.ExpectedValue;
            ExpectedValueVisible = _measurementSetModel.UseExpectedValue && string.IsNullOrWhiteSpace(NominalErrors);

            // Set-level decimal places re-round the expected value after it is assigned above. The
            // setter then reformats ExpectedValueString a second time with the rounded value.
            if (MeasurementSetModel.DecimalPlaces != null)
            {
                // The rounding helper returns text, which is parsed back to a nullable decimal. If
                // the text cannot be parsed, ExpectedValue becomes null.
                ExpectedValue = DoubleUtil.ApplyDecimalPlacesToNominal(ExpectedValue, MeasurementSetModel.DecimalPlaces).TryParseNullableDecimal();
            }

            ExpectedValueRaw = model.ExpectedValueRaw;
            ToleranceMinimum = model.ToleranceMinimum;
            ToleranceMaximum = model.ToleranceMaximum;
            Resolution = model.Resolution;
            ResolutionCount = model.ResolutionCount;
            NotTakenResult = model.NotTakenResult;
            // The not-taken result is held twice. NotTakenResult feeds the environment "readings
            // taken" flag, while MeasurementPointNotTakenResult drives every visibility rule, so
            // both must be set together.
            MeasurementPointNotTakenResult = model.NotTakenResult;
            MeasurementNotTakenVisible = MeasurementPointNotTakenResult != null;
            MeasurementNotTakenReason = model.NotTakenReason;
            ToleranceType = model.ToleranceType;
            ToleranceMode = model.ToleranceMode;
            ToleranceUnit = model.ToleranceUnit;
            PrecisionType = model.PrecisionType;
            Readings = model.Readings;
            ChannelsType = model.ChannelsType;
            ChannelCount = model.ChannelCount;
            // Derived from the set's environment mask, not from the point model.
            EnvironmentLess = EnvironmentUtils.IsEnvironmentLess(mSetViewModel.EnvironmentMask);
            // The setter reruns the range button rule at once, with the IsToolRangesAvailable
            // value from before the next line.
            ToolRangeSelected = model.ToolRangeSelected;
            IsToolRangesAvailable = model.IsToolRangesAvailable;
            IsSecondaryToolRangesAvailable = model.IsSecondaryToolRangesAvailable;
            ToolSecondaryRangeSelected = model.ToolSecondaryRangeSelected;
            // Always shown after population, whatever the point state.
            UpdateConditionButtonVisible = true;

            // Runs after the availability and selected flags are assigned, because the range
            // titles are derived from them.
            await LoadMeasurementPointToolRangesAsync(model.Id);
            // These assignments follow the range loading. Nothing above reads them.
            ParameterId = model.ParameterId;
            IsMultiTolerance = model.IsMultiTolerance;
            MeasurementPointTolerances = model.MeasurementPointTolerances;
            ExpectedValueDecimalPlaces = model.ExpectedValueDecimalPlaces;

            // When the set uses SetForPopulationMeasurements, the point's own decimal places
            // always apply. Otherwise the set value wins, and the point value is used only when
            // the set has none.
            DecimalPlaces = MeasurementSetModel.DecimalPlacesLogic != DecimalPlacesLogic.SetForPopulationMeasurements
                ? MeasurementSetModel.DecimalPlaces ?? model.DecimalPlaces
                : model.DecimalPlaces;

            // CalculatePointParameters prefers this value and falls back to DecimalPlaces. With
            // tolerance places null and DecimalPlaces 2, the limits print with 2 places.
            ToleranceDecimalPlaces = model.ToleranceDecimalPlaces;

            // InitializeAsync reads this right after population to decide the tools row, and
            // IsMetConnectImported reads it as well.
            MeasurementPointType = model.MeasurementPointType;

            // The list is created on the passed model itself. With no measurements, the point
            // result is computed from an empty array, FirstMeasurementRaw is null and Measurements
            // becomes an empty collection.
            if (model.Measurements == null)
            {
                model.Measurements = new List<MeasurementModel>();
            }

            // The point result is derived from every stored measurement with this point's readings
            // and channel settings, before any view models exist. It therefore does not depend on
            // which rows are displayed.
            var measurementResults = model.Measurements.Select(item => new MeasurementBatchResultView
            {
                MeasurementBatchId = item.MeasurementBatchId,
                Channel = item.Channel,
                Readings = model.Readings,
                ChannelCount = model.ChannelCount,
                Result = item.Result,
                MeasurementPointId = model.Id,
                MultipleChannelLogic = model.ChannelsType,
                MeasurementSetId = mSetViewModel.Id,
                CustomFieldResult = mSetViewModel.CustomFieldResult,
                AllowCustomFieldPassFail = mSetViewModel.AllowCustomFieldPassFail
            }).ToArray();

            // Point-level aggregation. UpdateMeasurementPointResultAsync uses
            // GetTotalMeasurementResult instead for points without multiple tolerances.
            MeasurementPointResult = MeasurementUtil.GetPointMeasurementResult(measurementResults);

            if (IsMultiTolerance)
            {
                // Only multi-tolerance points derive an accuracy class here. Other points keep
                // whatever AccuracyClass already held.
                AccuracyClass = model.GetHighestAccuracyClassFromMeasurements(MeasurementPointResult);
            }

            // For a point with more than one channel combined with And or Or logic, only the first
            // stored measurement gets a view model, so the form shows one reading row. Every other
            // case shows one row for each stored measurement. The point result above is still
            // built from all stored measurements, not just the rows shown.
            IList<MeasurementModel> firstMeasurementCollection = ChannelCount > 1 &&
                                                                 (ChannelsType == MultipleChannelLogic.And || ChannelsType == MultipleChannelLogic.Or)
                ? model.Measurements.Take(1).ToList()
                : model.Measurements;

            // This is the first row that will be displayed, not necessarily the only stored one.
            FirstMeasurementRaw = firstMeasurementCollection.FirstOrDefault();

            // Needs FirstMeasurementRaw, which is set just above. Its TUR and mean feed the
            // adjustment threshold and the boundaries.
            CalculatePointParameters();

            // The row view models and their initialization tasks are collected in parallel lists.
            var viewModels = new List<MeasurementViewModel>();
            var tasks = new List<Task>();

            // Reset before the row view models are created.
            ChannelNumber = 1;

            foreach (MeasurementModel measurement in firstMeasurementCollection)
            {
                // Each row receives its stored measurement and this point view model.
                var navigationModel = new MeasurementViewNavigationModel
                {
                    MeasurementModel = measurement,
                    MeasurementPointModel = this,
                };

                var vm = new MeasurementViewModel();
                viewModels.Add(vm);
                // All rows initialize at the same time. The list keeps creation order, so
                // Measurements and FirstMeasurement follow the order of the stored measurements,
                // not the order in which initialization finishes.
                tasks.Add(vm.InitializeAsync(navigationModel));
            }

            // If any row's initialization throws, this await throws too, and Measurements and
            // FirstMeasurement keep their previous values.
            await Task.WhenAll(tasks);

            // The whole collection is replaced, which raises a single Measurements notification.
            Measurements = viewModels.ToObservableCollection();

            FirstMeasurement = viewModels.FirstOrDefault();

            // The environment form is told that readings exist when any row has a non-empty
            // reading value, or when the point is marked as not taken.
            EnvironmentValuesViewNavigationModel environmentValuesNavigationModel = new EnvironmentValuesViewNavigationModel(MeasurementSetModel.MeasurementBatchModel.SandboxConditionsExpired,
                MeasurementSetModel.EnvironmentMask,
                MeasurementSetModel.MeasurementBatchModel.BatchType,
                MeasurementCondition,
                MeasurementSetModel.MeasurementBatchModel.SandboxCondition,
                Measurements.Any(item => item.DataModel.ActualEntries.Any(reading => reading.Values != null && reading.Values.AnyNotEmpty())) ||
                NotTakenResult != null,
                MeasurementSetModel.MeasurementBatchModel.ServiceOrderItemId,
                MeasurementSetModel.MeasurementBatchModel.Id,
                MeasurementTool != null,
                DisplayAssetPriorityModel
            );


            // A fresh environment view model replaces any previous one on every repopulate. It is
            // initialized only near the end, after the display strings are computed.
            EnvironmentValuesViewModel = new EnvironmentValuesViewModel();

            // The SD, range and delta limits are based on ExpectedValueInternal, while
            // AcceptableCV derives its fallback from Nominal.
            MaxAllowedSd = DoubleUtil.ApplyDecimalPlacesToMaxAllowedSd(MeasurementMath.GetMaxAllowedSd(ExpectedValueInternal, Precision, PrecisionType));

            UpdateSpecificationErrorString();

            // The CV limit prints with up to four decimals, so 1.23456 becomes "< 1.2346 %". A
            // null limit leaves the label empty.
            MaxAllowedCv = AcceptableCV.HasValue ? $"< {AcceptableCV:0.####} %" : string.Empty;

            // A TAR or TUR of 0 is treated the same as unset and yields an empty label. Otherwise
            // the value is shown with up to two decimals, so 4 becomes "< 4 %".
            AcceptableTar = MeasurementSetModel.AcceptableTar != null && MeasurementSetModel.AcceptableTar != 0 ? $"< {MeasurementSetModel.AcceptableTar:0.##} %" : string.Empty;

            AcceptableTur = MeasurementSetModel.AcceptableTur != null && MeasurementSetModel.AcceptableTur != 0 ? $"< {MeasurementSetModel.AcceptableTur:0.##} %" : string.Empty;
            // The ?? "" turns a null formatted range, and on the next line a null delta, into an
            // empty label.
            MaxAllowedRange = DoubleUtil.ApplyDecimalPlacesToMaxAllowedRange(MeasurementMath.GetMaxAllowedRange(ExpectedValueInternal, Precision, PrecisionType)) ?? "";

            MaxAllowedDelta = DoubleUtil.ApplyDecimalPlacesToMaxAllowedDelta(MeasurementMath.GetMaxAllowedDelta(ExpectedValueInternal, Precision, PrecisionType)) ?? "";
            
            // The reagent and non-reagent variants of each tool block are mutually exclusive. Both
            // are false when the block itself is hidden.
            DisplayMeasurementToolAsReagent = (UpdatePrimaryToolBlockVisible) && IsMeasurementToolReagent;
            DisplayAdditionalMeasurementToolAsReagent = (UpdateSecondaryToolBlockVisible) && IsAdditionalMeasurementToolReagent;

            DisplayMeasurementTool = (UpdatePrimaryToolBlockVisible) && !IsMeasurementToolReagent;
            DisplayAdditionalMeasurementTool = (UpdateSecondaryToolBlockVisible) && !IsAdditionalMeasurementToolReagent;

            // The environment view model is initialized only after all labels are set, with the
            // navigation model built earlier in this method.
            await EnvironmentValuesViewModel.InitializeAsync(environmentValuesNavigationModel);

            // The visibility flags are recalculated last, because they read the tool, range and
            // not-taken state assigned above.
            UpdateDisplaySelectToolRangeButton();
            UpdateSelectToolButtonVisible();
            UpdateMultipleToolsLinkVisible();
            UpdateAllowPrimaryToolSelect();
            UpdateAllowAdditionalToolSelect();
            UpdateToolNotSelectedLabelVisible();
            UpdateDisplayMeasurementsBlock();
            // The display strings are reformatted here with the final ExpectedValueDecimalPlaces
            // and DecimalPlaces, which were assigned after Nominal and ExpectedValue.
            UpdateExpectedValueString();
            UpdateNominalString();
        }

        /// <summary>
        /// Loads the tool ranges type from the measurement point.
        /// </summary>
        /// <param name="measurementPointId">The measurement point identifier.</param>
        private async Task LoadMeasurementPointToolRangesAsync(int measurementPointId)
        {
            // Ranges come straight from the repository by point Id and replace the previous list.
            MeasurementPointToolRangeModels = await DependencyResolver
                                            .Resolve<IMeasurementPointToolRangeRepository>()
                                            .GetMeasurementPointToolRangeRelatedModelsAsync(measurementPointId);

            // Titles are built only when ranges are available. Otherwise the previous title text
            // is kept.
            if (IsToolRangesAvailable)
            {
                // Titles are comma-joined without spaces, so ranges "A" and "B" give "A,B".
                List<string> primaryToolRangesTitles = MeasurementPointToolRangeModels.Where(item => item.MeasurementToolType == MeasurementToolType.Primary)
                                                                                 .Select(item => item.ToolRangeTitle)
                                                                                 .ToList();

                // string.Join yields an empty string for an empty list, so an available and
                // selected range with no primary rows shows an empty title rather than "?".
                PrimaryToolRangesTitles = string.Join(",", primaryToolRangesTitles) ?? "?";
            }

            // Secondary and auxiliary titles are both gated by secondary availability.
            if (IsSecondaryToolRangesAvailable)
            {
                List<string> secondaryToolRangesTitles = MeasurementPointToolRangeModels.Where(item => item.MeasurementToolType == MeasurementToolType.Secondary)
                                                                                       .Select(item => item.ToolRangeTitle)
                                                                                       .ToList();

                SecondaryToolRangesTitles = string.Join(",", secondaryToolRangesTitles) ?? "?";

                // Auxiliary titles are refreshed only when secondary ranges are available.
                // Otherwise they keep their previous value.
                List<string> auxiliaryToolRangesTitles = MeasurementPointToolRangeModels.Where(item => item.MeasurementToolType == MeasurementToolType.Auxiliary)
                                                                                       .Select(item => item.ToolRangeTitle)
                                                                                       .ToList();

                AuxiliaryToolRangesTitles = string.Join(",", auxiliaryToolRangesTitles) ?? "?";
            }

            // An available but unselected range always shows "?", overriding the joined titles
            // from above. For the secondary tool, the auxiliary titles are blanked the same way.
            if (IsToolRangesAvailable && !ToolRangeSelected)
            {
                PrimaryToolRangesTitles = "?";
            }

            if (IsSecondaryToolRangesAvailable && !ToolSecondaryRangeSelected)
            {
                SecondaryToolRangesTitles = "?";
                AuxiliaryToolRangesTitles = "?";
            }
        }

        /// <summary>
        /// The condition is reloaded by id, then the environment factors are refreshed from it.
        /// This requires EnvironmentValuesViewModel to already exist.
        /// </summary>
        public async Task UpdateEnvironmentValuesAsync(bool isWorkStarted, int measurementConditionId)
        {
            MeasurementCondition = await DependencyResolver.Resolve<IMeasurementInitService>()
                .GetMeasurementConditionModelsAsync(measurementConditionId);
            EnvironmentValuesViewModel.LoadMeasurementConditionFactors(MeasurementCondition, isWorkStarted);
        }

        private string _measurementPointName;
        /// <summary>
        /// Copied from the model's specification name. It is distinct from SpecificationName, which
        /// shows the standard group, the measurement name or the no-specification label.
        /// </summary>
        public string MeasurementPointName
        {
            get => _measurementPointName;
            set
            {
                if (_measurementPointName == value) return;
                _measurementPointName = value;
                OnPropertyChanged(nameof(MeasurementPointName));
            }
        }

        private string _measurementNotTakenReason;
        /// <summary>
        /// Text reason for the not-taken state, copied from the point model.
        /// </summary>
        public string MeasurementNotTakenReason
        {
            get => _measurementNotTakenReason;
            set
            {
                if (_measurementNotTakenReason == value) return;
                _measurementNotTakenReason = value;
                OnPropertyChanged(nameof(MeasurementNotTakenReason));
            }
        }

        /// <summary>
        /// Recomputes the threshold, Min, Max, both boundaries, MinMaxString and ResolutionString.
        /// It reads FirstMeasurementRaw, the tolerance fields and the set view model, so
        /// PopulateModel calls it only after those are assigned.
        /// </summary>
        public void CalculatePointParameters()
        {
            // TUR is null when there is no first measurement, and it is passed on as null.
            var tur = FirstMeasurementRaw?.TUR;
            decimal roundedMin, roundedMax;
            // The threshold exists only when the set requires adjustment. Otherwise it is null.
            CalculatedAdjustmentThreshold = MeasurementSetModel.IsAdjustmentRequired ? MeasurementMath.GetAdjustmentThreshold(MeasurementSetModel.AdjustmentThreshold, tur) : null;

            (roundedMin, roundedMax) = MeasurementMath.MeasurementMinMaxOld(ExpectedValueInternal, ToleranceMinimum, ToleranceMaximum, ToleranceType, ToleranceMode, ToleranceUnit, ResolutionCount, Resolution);
            // The Min and Max setters raise notifications only when the rounded value changes.
            Min = roundedMin;
            Max = roundedMax;

            // The boundaries take the rounded limits, the set's acceptable limits, the expected
            // value and the first measurement's mean. With no first measurement, the mean is
            // passed as null.
            MinBoundary =
                MeasurementMath.MinBoundary(roundedMin,
                    MeasurementSetModel.AcceptableMin,
                    ExpectedValue,
                    FirstMeasurementRaw?.Mean);

            // Assigning MaxBoundary rebuilds MaxBoundaryString with the set's decimal places.
            MaxBoundary =
                MeasurementMath.MaxBoundary(roundedMax,
                    MeasurementSetModel.AcceptableMax,
                    ExpectedValue,
                    FirstMeasurementRaw?.Mean);

            // Decimal places for the limits text: none applied when conversion and rounding are
            // not applied uses the set's places; significant figures use tolerance places; other
            // rounding uses tolerance places or the point's places; no rounding uses no places.
            var isWithoutConversionAndRounding = MeasurementInterfaceUtil.ConversionAndRoundingNotApplied(MeasurementSetModel.SpecificationConversionLogic, MeasurementSetModel.SpecificationRoundingType);
            // When neither conversion nor rounding is applied, the set's DecimalPlaces formats the
            // limits. For example, with set places 3, a range 9.5 to 10.5 is formatted with 3
            // places.
            if (isWithoutConversionAndRounding)
            {
                MinMaxString = MeasurementMath.GetMinMaxString(Min, Max, MeasurementSetModel.DecimalPlaces);
            }
            else if (MeasurementSetModel.SpecificationRoundingType == RoundingType.SignificantFigures && ToleranceDecimalPlaces.HasValue)
            {
                // Show Significant figures only when the measurement point uses the tolerance decimal places. 
                MinMaxString = MeasurementMath.GetMinMaxStringSignificant(Min, Max, ToleranceDecimalPlaces ?? DecimalPlaces);
            }
            else if (MeasurementSetModel.SpecificationRoundingType != RoundingType.NoRounding)
            {
                // Tolerance places win over the point's places. With ToleranceDecimalPlaces null,
                // DecimalPlaces is used.
                MinMaxString = MeasurementMath.GetMinMaxString(Min, Max, ToleranceDecimalPlaces ?? DecimalPlaces);
            }
            else
            {
                MinMaxString = MeasurementMath.GetMinMaxString(Min, Max, null);
            }

            // Resolution always uses the point's DecimalPlaces, whichever branch formatted the
            // limits.
            ResolutionString = DoubleUtil.ApplyDecimalPlacesToResolution(Resolution, DecimalPlaces);
        }

        private string _maxBoundaryString;
        public string MaxBoundaryString
        {
            get => _maxBoundaryString;
            set
            {
                if (_maxBoundaryString == value) return;
                _maxBoundaryString = value;
                OnPropertyChanged(nameof(MaxBoundaryString));
            }
        }

        /// <summary>
        /// Runs from the MaxBoundary setter and formats with the set's DecimalPlaces, so the set
        /// view model must already be assigned.
        /// </summary>
        private void UpdateMaxBoundaryString()
        {
            // A null boundary gives an empty string, without calling the formatter.
            MaxBoundaryString = !MaxBoundary.HasValue ? string.Empty : MeasurementInterfaceUtil.GetMaxBoundaryString(_maxBoundary, MeasurementSetModel.DecimalPlaces);
        }

        private string _minBoundaryString;
        public string MinBoundaryString
        {
            get => _minBoundaryString;
            set
            {
                if (_minBoundaryString == value) return;
                _minBoundaryString = value;
                OnPropertyChanged(nameof(MinBoundaryString));
            }
        }

        /// <summary>
        /// Runs from the MinBoundary setter on every assignment. A null boundary yields an empty
        /// string.
        /// </summary>
        private void UpdateMinBoundaryString()
        {
            MinBoundaryString = !MinBoundary.HasValue ? string.Empty : MeasurementInterfaceUtil.GetMinBoundaryString(_minBoundary, MeasurementSetModel.DecimalPlaces);
        }

        private int _parameterId;
        /// <summary>
        /// Copied from the point model. This class only stores it.
        /// </summary>
        public int ParameterId
        {
            get => _parameterId;
            set
            {
                if (_parameterId == value) return;
                _parameterId = value;
                OnPropertyChanged(nameof(ParameterId));
            }
        }

        /// <summary>
        /// Public entry that recalculates the result from the rows currently shown, then notifies
        /// listeners and updates the batch result.
        /// </summary>
        public async Task UpdateMeasurementPointResultAsync()
        {
            // Built from the current row view models, so only the displayed rows take part in this
            // recalculation.
            var measurementResults = Measurements.Select(item => new MeasurementBatchResultView
            {
                MeasurementBatchId = item.DataModel.MeasurementBatchId,
                Channel = item.ChannelNumber,
                Result = item.DataModel.Result,
                MeasurementPointId = item.DataModel.MeasurementPointId,
                ChannelCount = ChannelCount,
                MultipleChannelLogic = ChannelsType,
                MeasurementSetId = item.DataModel.MeasurementSetModel.Id,
                Readings = item.DataModel.ReadingsCount,
                CustomFieldResult = item.DataModel.MeasurementSetModel.CustomFieldResult,
                AllowCustomFieldPassFail = item.DataModel.MeasurementSetModel.AllowCustomFieldPassFail
            }).ToList();

            // Multi-tolerance points reload the stored model to pick the highest accuracy class
            // for the new result. Other points use the total result across channels.
            if (IsMultiTolerance)
            {
                // A multi-tolerance point reloads its stored model only to pick the accuracy class
                // that matches the new result.
                var measurementPointModel = await DependencyResolver.Resolve<IMeasurementInitService>().GetMeasurementPointModelAsync(Id, MeasurementSetModel.MeasurementBatchModel.Id);
                var pointResult = MeasurementUtil.GetPointMeasurementResult(measurementResults);
                AccuracyClass = measurementPointModel.GetHighestAccuracyClassFromMeasurements(pointResult);
                MeasurementPointResult = pointResult;
            }
            else
            {
                // The total-result aggregation is used here, not the point-level one used in
                // PopulateModel.
                MeasurementPointResult = MeasurementUtil.GetTotalMeasurementResult(measurementResults);
            }

            // Order matters: the point result is announced first, then the batch result is
            // recalculated, then the batch update is sent, so listeners of the second message read
            // the new batch result.
            MessagingCenter.Send<BaseViewModel>(this, nameof(MessagingEnum.MeasurementPointResultChanged));
            await MeasurementSetModel.MeasurementBatchModel.UpdateMeasurementBatchResultAsync();
            MessagingCenter.Send<BaseViewModel, int>(this, nameof(MessagingEnum.MeasurementBatchResultUpdated), MeasurementSetModel.MeasurementBatchModel.Id);
        }

        /// <summary>
        /// Backing fields for the tool lists and for the environment and display flags defined
        /// below.
        /// </summary>
        private List<MeasurementToolModel> _measurementTools;
        private List<MeasurementToolModel> _measurementAdditionalTools;

        private bool _environmentLess;

        private bool _displayMeasurementToolAsReagent;
        private bool _displayAdditionalMeasurementToolAsReagent;

        /// <summary>
        /// A tool is treated as a reagent only if its type name is exactly "Reagent", matched
        /// case-sensitively.
        /// </summary>
        public bool IsMeasurementToolReagent => MeasurementToolSelected && MeasurementTool.ToolTypeName == "Reagent";
        /// <summary>
        /// Same exact, case-sensitive "Reagent" test as the primary tool, applied to the additional
        /// tool.
        /// </summary>
        public bool IsAdditionalMeasurementToolReagent => MeasurementAdditionalToolSelected && MeasurementAdditionalTool.ToolTypeName == "Reagent";

        /// <summary>
        /// Written only in PopulateModel, from block visibility and the reagent test.
        /// </summary>
        public bool DisplayMeasurementToolAsReagent
        {
            get => _displayMeasurementToolAsReagent;
            set
            {
                if (value == _displayMeasurementToolAsReagent) return;
                _displayMeasurementToolAsReagent = value;
                OnPropertyChanged(nameof(DisplayMeasurementToolAsReagent));
            }
        }

        /// <summary>
        /// Written only in PopulateModel, for the secondary slot.
        /// </summary>
        public bool DisplayAdditionalMeasurementToolAsReagent
        {
            get => _displayAdditionalMeasurementToolAsReagent;
            set
            {
                if (value == _displayAdditionalMeasurementToolAsReagent) return;
                _displayAdditionalMeasurementToolAsReagent = value;
                OnPropertyChanged(nameof(DisplayAdditionalMeasurementToolAsReagent));
            }
        }

        private bool _displayMeasurementTool;
        private bool _displayAdditionalMeasurementTool;

        /// <summary>
        /// False for a reagent tool, so exactly one of the two primary variants can be true.
        /// </summary>
        public bool DisplayMeasurementTool
        {
            get => _displayMeasurementTool;
            set
            {
                if (value == _displayMeasurementTool) return;
                _displayMeasurementTool = value;
                OnPropertyChanged(nameof(DisplayMeasurementTool));
            }
        }

        /// <summary>
        /// The secondary counterpart, false when the additional tool is a reagent.
        /// </summary>
        public bool DisplayAdditionalMeasurementTool
        {
            get => _displayAdditionalMeasurementTool;
            set
            {
                if (value == _displayAdditionalMeasurementTool) return;
                _displayAdditionalMeasurementTool = value;
                OnPropertyChanged(nameof(DisplayAdditionalMeasurementTool));
            }
        }

        #region UI Properties
        /// <summary>
        /// Plain auto-property set by PopulateModel. Message filters and every service call in this
        /// class use it.
        /// </summary>
        public int Id { get; set; }

        private int _measurementSetId;

        private bool _isToolRangesAvailable;

        private bool _isSecondaryToolRangesAvailable;

        private List<MeasurementPointToolRangeModel> _measurementPointToolRangeModels;

        private bool _toolSecondaryRangeSelected;

        private ToleranceType _toleranceType;

        private ToleranceMode _toleranceMode;

        private ToleranceUnit _toleranceUnit;

        private PrecisionType _precisionType;

        private int _readings;

        private MultipleChannelLogic _channelsType;

        private int _channelCount;

        private MeasurementPointType _measurementPointType;

        /// <summary>
        /// Decides the tools row rule in InitializeAsync and the CompactEntryForm handler.
        /// </summary>
        public MeasurementPointType MeasurementPointType
        {
            get
            {
                return _measurementPointType;
            }
            set
            {
                if (value == _measurementPointType) return;
                _measurementPointType = value;
                OnPropertyChanged(nameof(MeasurementPointType));
            }
        }

        /// <summary>
        /// Copied from the set view model's Id during population.
        /// </summary>
        public int MeasurementSetId
        {
            get => _measurementSetId;
            set
            {
                if (value == _measurementSetId) return;
                _measurementSetId = value;
                OnPropertyChanged(nameof(MeasurementSetId));
            }
        }

        /// <summary>
        /// Gates the primary range titles and feeds the range button rule.
        /// </summary>
        public bool IsToolRangesAvailable
        {
            get => _isToolRangesAvailable;
            set
            {
                if (value == _isToolRangesAvailable) return;
                _isToolRangesAvailable = value;
                OnPropertyChanged(nameof(IsToolRangesAvailable));
            }
        }

        /// <summary>
        /// Gates the secondary and auxiliary range titles.
        /// </summary>
        public bool IsSecondaryToolRangesAvailable
        {
            get => _isSecondaryToolRangesAvailable;
            set
            {
                if (value == _isSecondaryToolRangesAvailable) return;
                _isSecondaryToolRangesAvailable = value;
                OnPropertyChanged(nameof(IsSecondaryToolRangesAvailable));
            }
        }

        /// <summary>
        /// When secondary ranges are available but this is false, both the secondary and auxiliary
        /// titles show "?".
        /// </summary>
        public bool ToolSecondaryRangeSelected
        {
            get => _toolSecondaryRangeSelected;
            set
            {
                if (value == _toolSecondaryRangeSelected) return;
                _toolSecondaryRangeSelected = value;
                OnPropertyChanged(nameof(ToolSecondaryRangeSelected));
            }
        }

        /// <summary>
        /// Assigned by PopulateModel, UpdateMeasurementPointResultAsync and the toggle command. The
        /// toggle command reads it to choose the next state.
        /// </summary>
        public MeasurementBatchResult MeasurementPointResult
        {
            get => _measurementPointResult;
            set
            {
                if (value == _measurementPointResult) return;
                _measurementPointResult = value;
                OnPropertyChanged(nameof(MeasurementPointResult));
                // The display text follows every point result change, because it is recalculated
                // inside this setter.
                UpdateResultAccuracyClassStr();

            }
        }

        /// <summary>
        /// Tolerance type, mode and unit all feed MeasurementMinMaxOld, together with resolution
        /// and resolution count.
        /// </summary>
        public ToleranceType ToleranceType
        {
            get => _toleranceType;
            set
            {
                if (value == _toleranceType) return;
                _toleranceType = value;
                OnPropertyChanged(nameof(ToleranceType));
            }
        }

        public ToleranceMode ToleranceMode
        {
            get => _toleranceMode;
            set
            {
                if (value == _toleranceMode) return;
                _toleranceMode = value;
                OnPropertyChanged(nameof(ToleranceMode));
            }
        }

        public ToleranceUnit ToleranceUnit
        {
            get => _toleranceUnit;
            set
            {
                if (value == _toleranceUnit) return;
                _toleranceUnit = value;
                OnPropertyChanged(nameof(ToleranceUnit));
            }
        }

        /// <summary>
        /// Used with Precision for the SD, range, delta and CV limits.
        /// </summary>
        public PrecisionType PrecisionType
        {
            get => _precisionType;
            set
            {
                if (value == _precisionType) return;
                _precisionType = value;
                OnPropertyChanged(nameof(PrecisionType));
            }
        }

        /// <summary>
        /// The point's readings count, put into every result view that PopulateModel builds.
        /// </summary>
        public int Readings
        {
            get => _readings;
            set
            {
                if (value == _readings) return;
                _readings = value;
                OnPropertyChanged(nameof(Readings));
            }
        }

        /// <summary>
        /// With more than one channel and And or Or logic, PopulateModel shows only the first
        /// stored measurement.
        /// </summary>
        public MultipleChannelLogic ChannelsType
        {
            get => _channelsType;
            set
            {
                if (value == _channelsType) return;
                _channelsType = value;
                OnPropertyChanged(nameof(ChannelsType));
            }
        }

        /// <summary>
        /// Together with ChannelsType, decides whether only one row is displayed.
        /// </summary>
        public int ChannelCount
        {
            get => _channelCount;
            set
            {
                if (value == _channelCount) return;
                _channelCount = value;
                OnPropertyChanged(nameof(ChannelCount));
            }
        }

        private int? _decimalPlaces;
        /// <summary>
        /// Changing it does not reformat any string. PopulateModel calls the formatters again after
        /// assigning it.
        /// </summary>
        public int? DecimalPlaces
        {
            get => _decimalPlaces;
            set
            {
                if (value == _decimalPlaces) return;
                _decimalPlaces = value;
                OnPropertyChanged(nameof(DecimalPlaces));
            }
        }

        private decimal? _testValue;
        /// <summary>
        /// The first choice when UpdateExpectedValueCommand picks the value to edit.
        /// </summary>
        public decimal? TestValue
        {
            get => _testValue;
            set
            {
                if (value == _testValue) return;
                _testValue = value;
                OnPropertyChanged(nameof(TestValue));
            }
        }

        private decimal? _baseValue;
        /// <summary>
        /// Passed to the expected value parts helper and the popup logic.
        /// </summary>
        public decimal? BaseValue
        {
            get => _baseValue;
            set
            {
                if (value == _baseValue) return;
                _baseValue = value;
                OnPropertyChanged(nameof(BaseValue));
            }
        }

        private string _specificationName;

        /// <summary>
        /// Shows the standard group, the set's measurement name, or the no-specification label.
        /// </summary>
        public string SpecificationName
        {
            get => _specificationName;
            set
            {
                if (value == _specificationName) return;
                _specificationName = value;
                OnPropertyChanged(nameof(SpecificationName));
            }
        }

        private string _unitOfMeasure;

        public string UnitOfMeasure
        {
            get => _unitOfMeasure;
            set
            {
                if (value == _unitOfMeasure) return;
                _unitOfMeasure = value;
                OnPropertyChanged(nameof(UnitOfMeasure));
            }
        }

        private decimal? _precision;

        /// <summary>
        /// Feeds the SD, range, delta and derived CV limits.
        /// </summary>
        public decimal? Precision
        {
            get => _precision;
            set
            {
                if (value == _precision) return;
                _precision = value;
                OnPropertyChanged(nameof(Precision));
            }
        }

        private decimal? _nominal;

        /// <summary>
        /// Also the base of the derived CV limit in AcceptableCV.
        /// </summary>
        public decimal? Nominal
        {
            get => _nominal;
            set
            {
                if (value == _nominal) return;
                _nominal = value;
                OnPropertyChanged(nameof(Nominal));
                // Reformatting reads the set view model. Nominal must therefore be assigned after
                // MeasurementSetModel is set.
                UpdateNominalString();
            }
        }

        
        #region Nominal Errors

        private bool _nominalVisible;
        /// <summary>
        /// Hidden when the set uses an expected value or when nominal errors exist.
        /// </summary>
        public bool NominalVisible
        {
            get => _nominalVisible;
            set
            {
                if (value == _nominalVisible) return;
                _nominalVisible = value;
                OnPropertyChanged(nameof(NominalVisible));
            }   
        }

        private string _nominalString;
        /// <summary>
        /// Bindable property that contains the nominal string that will be presented to the user
        /// If the nominal validates a <see cref="ConversionLogic"/> or a <see cref="RoundingType"/> it will be modified accordly
        /// </summary>
        public string NominalString
        {
            get => _nominalString;
            set
            {
                if (value == _nominalString) return;
                _nominalString = value;
                OnPropertyChanged(nameof(NominalString));
            }
        }

        private void UpdateNominalString()
        {
            // The nominal is formatted as a double, so the decimal value is converted before the
            // set's conversion and rounding rules are applied.
            NominalString = MeasurementInterfaceUtil.GetFormattedNominalString(
                    _measurementSetModel.NominalConversionLogic,
                    _measurementSetModel.NominalRoundingType,
                    (double?)Nominal,
                    ExpectedValueDecimalPlaces,
                    DecimalPlaces,
                    _measurementSetModel.SignificantFigures);
        }

        private string _nominalErrors;
        /// <summary>
        /// Non-empty text hides both the nominal and the expected value. ShowErrorMessageCommand
        /// displays it.
        /// </summary>
        public string NominalErrors
        {
            get => _nominalErrors;
            set
            {
                if (value == _nominalErrors) return;
                _nominalErrors = value;
                OnPropertyChanged(nameof(NominalErrors));
            }
        }

        private string _toleranceErrors;
        /// <summary>
        /// Shown by ShowErrorMessageCommand. Unlike NominalErrors, it does not affect any
        /// visibility flag.
        /// </summary>
        public string ToleranceErrors
        {
            get => _toleranceErrors;
            set
            {
                if (value == _toleranceErrors) return;
                _toleranceErrors = value;
                OnPropertyChanged(nameof(ToleranceErrors));
            }
        }

        #endregion
        #region ExpectedValue

        private decimal? _expectedValue;
        /// <summary>
        /// The setter reformats ExpectedValueString through the set view model, so the set must be
        /// assigned first.
        /// </summary>
        public decimal? ExpectedValue
        {
            get => _expectedValue;
            set
            {
                if (value == _expectedValue) return;
                _expectedValue = value;
                OnPropertyChanged(nameof(ExpectedValue));
                UpdateExpectedValueString();
            }
        }

        private bool _expectedValueVisible;
        public bool ExpectedValueVisible
        {
            get => _expectedValueVisible;
            set
            {
                if (value == _expectedValueVisible) return;
                _expectedValueVisible = value;
                OnPropertyChanged(nameof(ExpectedValueVisible));
            }
        }

        /// <summary>
        /// Uses the same formatter and set rules as the nominal, applied to the expected value.
        /// </summary>
        private void UpdateExpectedValueString()
        {
            ExpectedValueString = MeasurementInterfaceUtil.GetFormattedNominalString(
                _measurementSetModel.NominalConversionLogic,
                _measurementSetModel.NominalRoundingType,
                (double?)ExpectedValue,
                ExpectedValueDecimalPlaces,
                DecimalPlaces,
                _measurementSetModel.SignificantFigures);
        }

        private string _expectedValueString;
        /// <summary>
        /// Bindable property that contains the expected value string that will be presented to the user
        /// If the nominal validates a <see cref="ConversionLogic"/> or a <see cref="RoundingType"/> it will be modified accordly
        /// </summary>
        public string ExpectedValueString
        {
            get => _expectedValueString;
            set
            {
                if (value == _expectedValueString) return;
                _expectedValueString = value;
                OnPropertyChanged(nameof(ExpectedValueString));
            }
        }

        private string _expectedValueRaw;
        /// <summary>
        /// Raw text form. UpdateExpectedValueCommand parses it as a fallback, and assigning it
        /// reformats nothing.
        /// </summary>
        public string ExpectedValueRaw
        {
            get => _expectedValueRaw;
            set
            {
                if (value == _expectedValueRaw) return;
                _expectedValueRaw = value;
                OnPropertyChanged(nameof(ExpectedValueRaw));
            }
        }

        #endregion Expected Value

        private MeasurementNotTakenResult? _notTakenResult;
        /// <summary>
        /// Copy of the not-taken state that feeds the environment "readings taken" flag.
        /// </summary>
        public MeasurementNotTakenResult? NotTakenResult
        {
            get => _notTakenResult;
            set
            {
                if (value == _notTakenResult) return;
                _notTakenResult = value;
                OnPropertyChanged(nameof(NotTakenResult));
            }
        }

        private int _channelNumber;
        /// <summary>
        /// PopulateModel sets it to 1 just before the row view models are created, and each row
        /// receives this instance.
        /// </summary>
        public int ChannelNumber
        {
            get => _channelNumber;
            set
            {
                if (value == _channelNumber) return;
                _channelNumber = value;
                OnPropertyChanged(nameof(ChannelNumber));
            }
        }

        private decimal? _toleranceMinimum;
        /// <summary>
        /// Tolerance limits from the point model, used for Min and Max and the specification error
        /// text.
        /// </summary>
        public decimal? ToleranceMinimum
        {
            get => _toleranceMinimum;
            set
            {
                if (value == _toleranceMinimum) return;
                _toleranceMinimum = value;
                OnPropertyChanged(nameof(ToleranceMinimum));
            }
        }

        private decimal? _toleranceMaximum;
        public decimal? ToleranceMaximum
        {
            get => _toleranceMaximum;
            set
            {
                if (value == _toleranceMaximum) return;
                _toleranceMaximum = value;
                OnPropertyChanged(nameof(ToleranceMaximum));
            }
        }

        private string _minMaxString;
        /// <summary>
        /// Written only by CalculatePointParameters.
        /// </summary>
        public string MinMaxString
        {
            get => _minMaxString;
            set
            {
                if (value == _minMaxString) return;
                _minMaxString = value;
                OnPropertyChanged(nameof(MinMaxString));
            }
        }

        private string _resolutionString;
        /// <summary>
        /// Written only by CalculatePointParameters, with the point's DecimalPlaces.
        /// </summary>
        public string ResolutionString
        {
            get => _resolutionString;
            set
            {
                if (value == _resolutionString) return;
                _resolutionString = value;
                OnPropertyChanged(nameof(ResolutionString));
            }
        }

        private decimal? _resolution;
        /// <summary>
        /// Passed to MeasurementMinMaxOld and formatted into ResolutionString.
        /// </summary>
        public decimal? Resolution
        {
            get => _resolution;
            set
            {
                if (value == _resolution) return;
                _resolution = value;
                OnPropertyChanged(nameof(Resolution));
            }
        }

        private decimal _resolutionCount;
        /// <summary>
        /// Non-nullable count passed to MeasurementMinMaxOld.
        /// </summary>
        public decimal ResolutionCount
        {
            get => _resolutionCount;
            set
            {
                if (value == _resolutionCount) return;
                _resolutionCount = value;
                OnPropertyChanged(nameof(ResolutionCount));
            }
        }

        private string _primaryToolRangesTitles;
        /// <summary>
        /// Comma-joined titles, or "?" when ranges are available but none is selected.
        /// </summary>
        public string PrimaryToolRangesTitles
        {
            get => _primaryToolRangesTitles;
            set
            {
                if (value == _primaryToolRangesTitles) return;
                _primaryToolRangesTitles = value;
                OnPropertyChanged(nameof(PrimaryToolRangesTitles));
            }
        }

        private string _secondaryToolRangesTitles;
        /// <summary>
        /// Shows "?" when secondary ranges are available but unselected.
        /// </summary>
        public string SecondaryToolRangesTitles
        {
            get => _secondaryToolRangesTitles;
            set
            {
                if (value == _secondaryToolRangesTitles) return;
                _secondaryToolRangesTitles = value;
                OnPropertyChanged(nameof(SecondaryToolRangesTitles));
            }
        }

        private string _auxiliaryToolRangesTitles;
        /// <summary>
        /// Refreshed only when secondary ranges are available, and blanked to "?" with the
        /// secondary title.
        /// </summary>
        public string AuxiliaryToolRangesTitles
        {
            get => _auxiliaryToolRangesTitles;
            set
            {
                if (value == _auxiliaryToolRangesTitles) return;
                _auxiliaryToolRangesTitles = value;
                OnPropertyChanged(nameof(AuxiliaryToolRangesTitles));
            }
        }

        private string _maxAllowedSd;

        /// <summary>
        /// Formatted SD limit, computed only in PopulateModel.
        /// </summary>
        public string MaxAllowedSd
        {
            get
            {
                return _maxAllowedSd;
            }
            set
            {
                if (value == _maxAllowedSd) return;
                _maxAllowedSd = value;
                OnPropertyChanged(nameof(MaxAllowedSd));
            }
        }

        private string _specificationErrorString;
        /// <summary>
        /// Written only by UpdateSpecificationErrorString.
        /// </summary>
        public string SpecificationErrorString
        {
            get => _specificationErrorString;
            set
            {
                if (value == _specificationErrorString) return;
                _specificationErrorString = value;
                OnPropertyChanged(nameof(SpecificationErrorString));
            }
        }

        /// <summary>
        /// The limits are recomputed here rather than reading Min and Max, so this string stays
        /// correct even if called before CalculatePointParameters.
        /// </summary>
        private void UpdateSpecificationErrorString()
        {
            (decimal roundedMin, decimal roundedMax) = MeasurementMath.MeasurementMinMaxOld(ExpectedValueInternal,
                                ToleranceMinimum,
                                ToleranceMaximum,
                                ToleranceType,
                                ToleranceMode,
                                ToleranceUnit,
                                ResolutionCount,
                                Resolution);

            SpecificationErrorString = MeasurementInterfaceUtil.GetSpecificationErrorString(roundedMin, roundedMax, ExpectedValueInternal, MeasurementSetModel.AcceptableError);
        }

        private string _maxAllowedCv;

        public decimal? AcceptableCV
        {
            get
            {
                // A set-level CV limit takes precedence. Only without one is the limit derived
                // from nominal, precision and precision type.
                return MeasurementSetModel.AcceptableCv ??
                    MeasurementMath.GetMaxAllowedCv(Nominal, Precision, PrecisionType);
            }
        }

        /// <summary>
        /// Computed only in PopulateModel. Later changes to Nominal do not refresh it.
        /// </summary>
        public string MaxAllowedCv
        {
            get => _maxAllowedCv;
            set
            {
                if (value == _maxAllowedCv) return;
                _maxAllowedCv = value;
                OnPropertyChanged(nameof(MaxAllowedCv));
            }
        }

        private string _acceptableTar;
        /// <summary>
        /// Empty when the set's TAR is null or 0.
        /// </summary>
        public string AcceptableTar
        {
            get => _acceptableTar;
            set
            {
                if (value == _acceptableTar) return;
                _acceptableTar = value;
                OnPropertyChanged(nameof(AcceptableTar));
            }
        }

        private string _acceptableTur;
        /// <summary>
        /// Empty when the set's TUR is null or 0.
        /// </summary>
        public string AcceptableTur
        {
            get => _acceptableTur;
            set
            {
                if (value == _acceptableTur) return;
                _acceptableTur = value;
                OnPropertyChanged(nameof(AcceptableTur));
            }
        }

        private string _maxAllowedRange;

        /// <summary>
        /// Formatted range limit, or an empty string when the helper returns null.
        /// </summary>
        public string MaxAllowedRange
        {
            get => _maxAllowedRange;
            set
            {
                if (value == _maxAllowedRange) return;
                _maxAllowedRange = value;
                OnPropertyChanged(nameof(MaxAllowedRange));
            }
        }

        private string _maxAllowedDelta;

        /// <summary>
        /// Formatted delta limit, or an empty string when the helper returns null.
        /// </summary>
        public string MaxAllowedDelta
        {
            get => _maxAllowedDelta;
            set
            {
                if (value == _maxAllowedDelta) return;
                _maxAllowedDelta = value;
                OnPropertyChanged(nameof(MaxAllowedDelta));
            }
        }

        /// <summary>
        /// Changing this flag only recalculates the tool-range button visibility. No change
        /// notification is raised for the flag itself.
        /// </summary>
        public bool ToolRangeSelected
        {
            get => _toolRangeSelected;
            set
            {
                if (value == _toolRangeSelected) return;
                _toolRangeSelected = value;
                UpdateDisplaySelectToolRangeButton();
            }
        }

        #endregion



        public List<MeasurementOverlayModel> MeasurementOverlayModels
        {
            get => _measurementOverlayModels;
            set
            {
                if (_measurementOverlayModels == value) return;
                _measurementOverlayModels = value;
                OnPropertyChanged(nameof(MeasurementOverlayModels));
            }
        }

        /// <summary>
        /// Replaced as a whole by PopulateModel. UpdateMeasurementPointResultAsync iterates it, and
        /// Cleanup calls Cleanup on each row.
        /// </summary>
        public ObservableCollection<MeasurementViewModel> Measurements
        {
            get => _measurements;
            set
            {
                if (value == _measurements) return;
                _measurements = value;
                OnPropertyChanged(nameof(Measurements));
            }
        }

        /// <summary>
        /// MeasurementTool is the first entry of this list after population.
        /// </summary>
        public List<MeasurementToolModel> MeasurementTools
        {
            get => _measurementTools;
            set
            {
                if (value == _measurementTools) return;
                _measurementTools = value;
                OnPropertyChanged(nameof(MeasurementTools));
            }
        }

        /// <summary>
        /// MeasurementAdditionalTool is the first entry of this list after population.
        /// </summary>
        public List<MeasurementToolModel> MeasurementAdditionalTools
        {
            get => _measurementAdditionalTools;
            set
            {
                if (value == _measurementAdditionalTools) return;
                _measurementAdditionalTools = value;
                OnPropertyChanged(nameof(MeasurementAdditionalTools));
            }
        }

        /// <summary>
        /// Set from the set's environment mask during population.
        /// </summary>
        public bool EnvironmentLess
        {
            get => _environmentLess;
            set
            {
                if (value == _environmentLess) return;
                _environmentLess = value;
                OnPropertyChanged(nameof(EnvironmentLess));
            }
        }

        /// <summary>
        /// Loaded by LoadMeasurementPointToolRangesAsync and filtered by tool type to build the
        /// three title strings.
        /// </summary>
        public List<MeasurementPointToolRangeModel> MeasurementPointToolRangeModels
        {
            get => _measurementPointToolRangeModels;
            set
            {
                if (value == _measurementPointToolRangeModels) return;
                _measurementPointToolRangeModels = value;
                OnPropertyChanged(nameof(MeasurementPointToolRangeModels));
            }
        }
        /// <summary>
        /// Hidden for NoMeasurement and Adjustment points, and when the compact entry form is on.
        /// </summary>
        public bool ToolsRowIsVisible
        {
            get => _toolsRowIsVisible;
            set
            {
                if (value == _toolsRowIsVisible) return;
                _toolsRowIsVisible = value;
                OnPropertyChanged(nameof(ToolsRowIsVisible));
            }
        }

        /// <summary>
        /// True only for foreign points of the MetConnect type.
        /// </summary>
        public bool IsMetConnectImported => IsForeign && MeasurementPointType == MeasurementPointType.MetConnect;
    }
}

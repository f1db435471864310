/*
 * Drives one measurement channel of a measurement point: it turns stored readings into per-reading
 * entry models, recalculates and stores results when a reading is edited, and copies the
 * calculated statistics into its data model for display. InitializeAsync must run before anything
 * else, because it attaches the point and set models that nearly every other member reads. A
 * reading edit flows through ReadingChangedCommandAsync: validate, build one string per reading,
 * calculate on a background task, store precision and decimal places, reload the calculated view,
 * refresh the display, then recalculate and store the point-level results. Subscribe reacts to
 * compact-form, overlay and MU-updated messages, UnSubscribe removes those same three handlers,
 * and Cleanup drops the point, set and entry references.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Microsoft.AppCenter.Crashes;
using Sydabex.Core;
using Sydabex.Core.DependencyInjection;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Measurements.DecimalPlaces.DecimalPlaceLogics;
using Sydabex.Core.Lib.Measurements.ReadingEntryLogics;
using Sydabex.Core.Lib.Models.Measurements;
using Sydabex.Core.Lib.Utils;
using Sydabex.Core.Shared.Extensions;
using Sydabex.Core.Helpers;
using Sydabex.Localization.Properties;
using Sydabex.Mobile.Enums;
using Sydabex.Mobile.Extensions;
using Sydabex.Mobile.Mvvm.Command;
using Sydabex.Mobile.Mvvm.DataModels.Measurements;
using Sydabex.Mobile.Mvvm.NavigationModels;
using Sydabex.Mobile.Mvvm.ViewModels.Common;
using Sydabex.Mobile.Mvvm.ViewModels.Measurements.PartialViews;
using Sydabex.Mobile.NavigationServices;
using MeasurementCommon.Service.Services.Measurements.Interfaces;
using Xamarin.Forms;
using MeasurementCalculationModel = Sydabex.Mobile.Mvvm.Models.Measurements.MeasurementModel;


namespace Sydabex.Mobile.Mvvm.ViewModels.Measurements
{
    public sealed class MeasurementViewModel : BaseViewModel
    {
        /// <summary>
        /// Backing fields for the commands below; each command is created on first access of its
        /// property and reused after that.
        /// </summary>
        private SydabexCommand _changedMuCommand;
        private Command<ReadingEntryDataModel> _readingChangedCommand;
        private Command<ReadingEntryDataModel> _readingFocusedCommand;
        private Command<Grid> _hideCorrectionLabelCommand;
        private Command<Entry> _correctionLabelTappedCommand;

        /// <summary>
        /// The calculation model is created once in the constructor and used for calculating, for
        /// reading back the calculated view and for padding values to a number of decimal places.
        /// </summary>
        private readonly MeasurementCalculationModel _measurementModel;
        private MeasurementDataModel _dataModel;
        private MeasurementOverlayDataModel _measurementOverlayModel;
        private SydabexCommand _showGuardBandFailInfoCommand;

        /// <summary>
        /// Set by ReadingFocusedCommand and read by ChangedMUCommand, so an edit still held in the
        /// focused entry is recalculated before the MU popup opens; it is null until some reading
        /// has received focus.
        /// </summary>
        private ReadingEntryDataModel _lastFocusedEntryDataModel;
        private Command<string> _showErrorMessageCommand;
        private string _channelNumberText;

        /// <summary>
        /// Releases the set, point and entry references held by the data model after the base
        /// cleanup; with no data model there is nothing to release, so it returns early.
        /// </summary>
        public override void Cleanup()
        {
            base.Cleanup();

            if (DataModel == null)
            {
                return;
            }

            DataModel.MeasurementSetModel = null;
            DataModel.MeasurementPointModel = null;
            DataModel.ActualEntries = null;
        }

        /// <summary>
        /// Filled in by InitializeActualEntries; the change notification is raised only when the
        /// text really differs.
        /// </summary>
        public string ChannelNumberText
        {
            get => _channelNumberText;
            set
            {
                if (value == _channelNumberText)
                {
                    return;
                }

                _channelNumberText = value;
                RaisePropertyChanged(nameof(ChannelNumberText));
            }
        }

        /// <summary>
        /// One-based position of this view model in its point's Measurements list, so the third
        /// item (index 2) gives 3; if this instance is not in the list, IndexOf returns -1 and the
        /// result is 0. InitializeOverlayModel matches overlay measurements on this value, and it
        /// needs MeasurementPointModel to be set.
        /// </summary>
        public int ChannelNumber => DataModel.MeasurementPointModel.Measurements.IndexOf(this) + 1;

        public MeasurementDataModel DataModel
        {
            get => _dataModel;
            set
            {
                // Reference comparison: assigning the same instance again raises no notification.
                if (value == _dataModel)
                {
                    return;
                }

                _dataModel = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Runs the recalculation inside ExecuteAsync without the shadow animation, so typing in a
        /// reading does not dim the screen.
        /// </summary>
        public Command<ReadingEntryDataModel> ReadingChangedCommand =>
            _readingChangedCommand ??= new Command<ReadingEntryDataModel>(async entry =>
            {
                await ExecuteAsync(async () =>
                {
                    await ReadingChangedCommandAsync(entry);
                }, showShadowAnimation: false);
            });

        /// <summary>
        /// The grid passed in is hidden directly on the view; afterwards a change is raised for the
        /// command property itself.
        /// </summary>
        public Command<Grid> HideCorrectionLabelCommand =>
            _hideCorrectionLabelCommand ??= new Command<Grid>(label =>
            {
                label.IsVisible = false;

                OnPropertyChanged(nameof(HideCorrectionLabelCommand));
            });

        /// <summary>
        /// Only remembers the focused entry; nothing is recalculated until the reading changes or
        /// the MU button is used.
        /// </summary>
        public Command<ReadingEntryDataModel> ReadingFocusedCommand =>
            _readingFocusedCommand ??= new Command<ReadingEntryDataModel>(readingEntryDataModel =>
            {
                _lastFocusedEntryDataModel = readingEntryDataModel;
            });

        /// <summary>
        /// Tapping the correction label moves focus to the entry passed as the parameter.
        /// </summary>
        public Command<Entry> CorrectionLabelTappedCommand =>
            _correctionLabelTappedCommand ??= new Command<Entry>(reading =>
            {
                reading.Focus();
            });

        public SydabexCommand ChangedMUCommand => _changedMuCommand ??= new SydabexCommand(async () =>
        {
            await ExecuteAsync(async () =>
            {
                // A reading that was focused last is recalculated before the popup opens, so the
                // MU popup works on current values; this happens on every tap, even when that
                // reading has not changed.
                if (_lastFocusedEntryDataModel != null)
                {
                    await ReadingChangedCommandAsync(_lastFocusedEntryDataModel);
                }

                var measurementService = DependencyResolver.Resolve<IMeasurementService>();
                // Looks up the last service batch for the same asset and batch type, starting from
                // this measurement's batch; the id is passed to the popup together with the whole
                // data model.
                var lastServiceMeasurementBatchId = await measurementService.GetLastServiceMeasurementBatchIdAsync(
                    DataModel.MeasurementBatchId,
                    DataModel.MeasurementSetModel.MeasurementBatchModel.AssetId,
                    DataModel.MeasurementSetModel.MeasurementBatchModel.BatchType);

                var navigationData = new MuChangePopupViewNavigationModel
                {
                    MeasurementModel = DataModel,
                    LastServiceMeasurementBatchId = lastServiceMeasurementBatchId
                };

                await NavigationService.PushPopupAsync<MuChangePopupViewModel>(navigationData);
            }, showShadowAnimation: false);
        });

        public MeasurementOverlayDataModel MeasurementOverlayModel
        {
            get => _measurementOverlayModel;
            set
            {
                if (value == _measurementOverlayModel)
                {
                    return;
                }

                _measurementOverlayModel = value;
                OnPropertyChanged();
            }
        }

        public Command<string> ShowErrorMessageCommand =>
            _showErrorMessageCommand ??= new Command<string>(async errorField =>
            {
                // Maps the name of an error property to its text; any other name gives an empty
                // message, and the alert is still shown with the header only.
                var message = errorField switch
                {
                    nameof(DataModel.ValuesErrors) => DataModel.ValuesErrors,
                    nameof(DataModel.MeanErrors) => DataModel.MeanErrors,
                    nameof(DataModel.CVErrors) => DataModel.CVErrors,
                    nameof(DataModel.TARErrors) => DataModel.TARErrors,
                    nameof(DataModel.TURErrors) => DataModel.TURErrors,
                    nameof(DataModel.SDErrors) => DataModel.SDErrors,
                    nameof(DataModel.TOLErrors) => DataModel.TOLErrors,
                    _ => string.Empty
                };

                // The alert text is the localized header, a line break and then the selected error
                // text.
                await NavigationService.AlertAsync(Resources.Measurement_ConversionFormula_Errors + " " + Environment.NewLine + " " + message);
            });

        public SydabexCommand ShowGuardBandFailInfoCommand => _showGuardBandFailInfoCommand ??= new SydabexCommand(async () =>
        {
                await ExecuteAsync(async () =>
                {
                    // GuardBandFullErrorString is empty unless CalculateGuardBand saw an explicit
                    // false guard-band result, so in any other case the alert has no text.
                    await NavigationService.AlertAsync(DataModel.GuardBandFullErrorString);
                }, showShadowAnimation: false);
            });

        private async Task ReadingChangedCommandAsync(ReadingEntryDataModel model)
        {
            // The logic object is built from the entry's reading logic, math and substitution
            // sequence, and it is used both to validate and to compute the substitution value
            // below.
            var entryLogic = ReadingEntryLogicFactory.Create(model.ReadingEntryLogic, model.ReadingEntryMath, model.DoubleSubstitutionSequence);
            var validateMessages = entryLogic.Validate(model.Values);

            // Validation messages are shown joined by line breaks, but the alert does not stop the
            // method; the calculation below still runs.
            if (validateMessages.Any())
            {
                await NavigationService.AlertAsync(string.Join(Environment.NewLine, validateMessages));
            }

            // One string per reading, where the index is the reading id; this array is what the
            // calculation model and the decimal-place logic receive.
            string[] newValues = new string[DataModel.ActualEntriesCount];
            // Measured-value entries hold a single value, so only the first value of each entry is
            // sent.
            if (model.ReadingEntryLogic.IsMeasuredValue())
            {
                for (var i = 0; i < DataModel.ActualEntries.Count; i++)
                {
                    newValues[i] = DataModel.ActualEntries[i].FirstValue;
                }
            }
            else
            {
                // For the substitution method, once the first two values of the edited reading
                // both parse as doubles, the third slot is overwritten with the value the entry
                // logic computes from them. This relies on that entry having at least three
                // values, which InitEmptyReading gives to this logic.
                if (model.ReadingEntryLogic == ReadingEntryLogic.SubstituionMethod && DataModel.ActualEntries[model.ReadingId].Values[0].IsNotNullOrWhiteSpace() && DataModel.ActualEntries[model.ReadingId].Values[1].IsNotNullOrWhiteSpace()
                    && double.TryParse(DataModel.ActualEntries[model.ReadingId].Values[0], out var first) && double.TryParse(DataModel.ActualEntries[model.ReadingId].Values[1], out var second))
                {
                    DataModel.ActualEntries[model.ReadingId].Values[2] = entryLogic.CalculateValue(first, second).ToString();
                }

                // Multi-value entries are joined with ';', so ["1.2","1.3","0.1"] becomes
                // "1.2;1.3;0.1"; string.Join writes null elements as empty text, so an empty
                // reading becomes ";;".
                for (var i = 0; i < DataModel.ActualEntries.Count; i++)
                {
                    newValues[i] = string.Join(";", DataModel.ActualEntries[i].Values);
                }
            }

            // The calculation runs on a thread-pool task, and the reading number is passed
            // one-based: ReadingId 0 is sent as 1.
            var measurementResult = await Task.Run(() => _measurementModel.CalculateMeasurementAsync(DataModel.Id, newValues, model.ReadingId + 1));
            var measurementPointService = DependencyResolver.Resolve<IMeasurementPointService>();

            await measurementPointService.UpdatePrecisionAsync(DataModel.Id, measurementResult.Precision);

            // Decimal places are derived from the readings only for the setup and customized
            // logics; any other logic keeps whatever the result already carries.
            if (measurementResult.DecimalPlacesLogic == DecimalPlacesLogic.SetupDecimal
             || measurementResult.DecimalPlacesLogic == DecimalPlacesLogic.CustomizedDecimal)
            {
                int decimalPlaces = FirstReadingLogicFactory
                    .Create(model.ReadingEntryLogic, newValues)
                    .GetDecimalPlaces();
                
                // With setup decimals, the count is stored once for the whole set, only while the
                // result has none yet, and the in-memory result is updated too so RefreshReading
                // pads with it straight away. Example: with no stored count, a first reading with
                // 3 decimals fixes 3 for the set.
                if (measurementResult.DecimalPlacesLogic == DecimalPlacesLogic.SetupDecimal && !measurementResult.DecimalPlaces.HasValue)
                {
                    var measurementSetService = DependencyResolver.Resolve<IMeasurementSetService>();
                    await measurementSetService.UpdateDecimalPlacesAsync(measurementResult.MeasurementBatchId, measurementResult.MeasurementSetId, decimalPlaces);
                    measurementResult.UpdateDecimalPlaces(decimalPlaces);
                }

                // Customized decimals are stored for this measurement on every edit, replacing the
                // previous count.
                if (measurementResult.DecimalPlacesLogic == DecimalPlacesLogic.CustomizedDecimal)
                {
                    await measurementPointService.UpdateDecimalPlacesAsync(DataModel.Id, decimalPlaces);
                }
            }

            // The calculated view is read back after all the updates above, so the display shows
            // the stored state and not only the in-memory result.
            var measurementModel = await _measurementModel.GetMeasurementCalculatedViewAsync(DataModel.Id);

            RefreshMeasurement(measurementModel);
            CalculateGuardBand(measurementModel);
            // Only the edited reading is padded and refreshed; the other entries keep their
            // current values.
            RefreshReading(DataModel.ActualEntries[model.ReadingId].Values, measurementResult.CorrectedValue, measurementResult.DecimalPlaces, model.ReadingId);

            // Point-level parameters are recalculated only after this channel's data model is
            // current, and then the point result and errors are stored in that order.
            DataModel.MeasurementPointModel.CalculatePointParameters();
            await DataModel.MeasurementPointModel.UpdateMeasurementPointResultAsync();
            await DataModel.MeasurementPointModel.UpdateMeasurementPointErrorsAsync();

            // Environment values are updated only when the measurement has a condition id; the
            // flag tells whether any entry holds a non-empty value.
            if (!measurementResult.MeasurementConditionId.HasValue)
            {
                return;
            }

            await DataModel.MeasurementPointModel.UpdateEnvironmentValuesAsync(DataModel.ActualEntries.IsAny(item => item.Values.AnyNotEmpty()), measurementResult.MeasurementConditionId.GetValueOrDefault());
        }

        /// <summary>
        /// Copies every calculated figure, its raw value, its decimal places and its errors into
        /// the data model, and then works out how MU and CMC are shown.
        /// </summary>
        public void RefreshMeasurement(MeasurementModel measurementModel)
        {
            DataModel.CompactEntryForm = Settings.CompactEntryForm;
            DataModel.ValuesDecimalPlaces = measurementModel.ValuesDecimalPlaces;
            DataModel.ValuesErrors = measurementModel.ValuesErrors;
            DataModel.MeanDecimalPlaces = measurementModel.MeanDecimalPlaces;
            DataModel.Mean = measurementModel.Mean;
            DataModel.MeanRaw = measurementModel.MeanRaw;
            DataModel.MeanErrors = measurementModel.MeanErrors;
            DataModel.SD = measurementModel.SD;
            DataModel.SDRaw = measurementModel.SDRaw;
            DataModel.SdDecimalPlaces = measurementModel.SDDecimalPlaces;
            DataModel.SDErrors = measurementModel.SDErrors;
            DataModel.CVDecimalPlaces = measurementModel.CVDecimalPlaces;
            DataModel.CV = measurementModel.CV;
            DataModel.CVRaw = measurementModel.CVRaw;
            DataModel.CVErrors = measurementModel.CVErrors;
            DataModel.TarDecimalPlaces = measurementModel.TARDecimalPlaces;
            DataModel.TAR = measurementModel.TAR;
            DataModel.TARRaw = measurementModel.TARRaw;
            DataModel.TARErrors = measurementModel.TARErrors;
            DataModel.TURDecimalPlaces = measurementModel.TURDecimalPlaces;
            DataModel.TUR = measurementModel.TUR;
            DataModel.TURRaw = measurementModel.TURRaw;
            DataModel.TURErrors = measurementModel.TURErrors;
            DataModel.TOLDecimalPlaces = measurementModel.TOLDecimalPlaces;
            DataModel.TOL = measurementModel.TOL;
            DataModel.TOLRaw = measurementModel.TOLRaw;
            DataModel.TOLErrors = measurementModel.TOLErrors;
            DataModel.AccuracyClass = measurementModel.AccuracyClass;
            DataModel.Result = measurementModel.Result;
            DataModel.Range = measurementModel.Range;
            DataModel.Delta = measurementModel.Delta;
            DataModel.MaxValue = measurementModel.MaxValue;
            DataModel.MinValue = measurementModel.MinValue;
            DataModel.Error = measurementModel.Error;
            DataModel.CMC = measurementModel.CMC;
            DataModel.CMCComments = measurementModel.CMCComments;
            DataModel.CalculatedUncertainty = measurementModel.CalculatedUncertainty;
            DataModel.UncertaintyBudgetId = measurementModel.UncertaintyBudgetId;
            // The MU button turns to its danger style based on whether the calculated uncertainty
            // is undefined, together with the budget id.
            var muUndefined = measurementModel.CalculatedUncertainty.IsMuUndefined();
            DataModel.DisplayDangerMuButton = muUndefined.IsMuButtonDanger(measurementModel.UncertaintyBudgetId);
            // True when a CMC exists and equals the display uncertainty within 1e-9; a missing or
            // unparsable display uncertainty counts as 0. Example: CMC 0.05 and display "0.05"
            // give true.
            DataModel.DisplayCMCMUText = measurementModel.CMC.HasValue
                && Math.Abs(measurementModel.CMC.Value - measurementModel.DisplayUncertainty.ToNullableDouble().GetValueOrDefault()) <= 1e-9;
            // A count of 4 gives the mask "N4". A null count leaves the mask null, so the fallback
            // "0.##########" prints up to ten decimals without trailing zeros. "N" formats also
            // add the culture's group separators.
            var decimalPlaceCount = DoubleUtil.GetNullableDecimalPlacesCount(measurementModel.DisplayUncertainty);
            var mask = decimalPlaceCount != null
                ? $"N{decimalPlaceCount}"
                : null;

            // When CMC and MU match, the MU string is parsed and reformatted; otherwise it is
            // shown exactly as returned.
            var currentMU = !DataModel.DisplayCMCMUText
                ? measurementModel.DisplayUncertainty
                : measurementModel.DisplayUncertainty.ToNullableDouble()?.ToString(mask ?? "0.##########");
            // No CMC gives empty text. A CMC that differs from MU is formatted on its own, and a
            // matching CMC reuses the MU text, so both fields show the same string.
            var currentCmc = measurementModel.CMC != null
                ? !DataModel.DisplayCMCMUText
                    ? measurementModel.CMC?.ToString(mask ?? "0.##########")
                    : currentMU
                : string.Empty;

            DataModel.DisplayUncertainty = currentMU;
            DataModel.DisplayCmc = currentCmc;
            DataModel.UpdatedBy = measurementModel.UpdatedBy;
            DataModel.UpdatedById = measurementModel.UpdatedById;
            DataModel.UpdatedOn = measurementModel.UpdatedOn;

            // Update information is copied to the point's first measurement as well, so its data
            // model shows the latest change.
            if (DataModel.MeasurementPointModel.FirstMeasurement != null)
            {
                DataModel.MeasurementPointModel.FirstMeasurement.DataModel.UpdatedBy = DataModel.UpdatedBy;
                DataModel.MeasurementPointModel.FirstMeasurement.DataModel.UpdatedById = DataModel.UpdatedById;
                DataModel.MeasurementPointModel.FirstMeasurement.DataModel.UpdatedOn = DataModel.UpdatedOn;
            }
        }

        private void CalculateGuardBand(MeasurementModel measurementModel)
        {
            // The mean stays visible unless the guard-band result is explicitly false.
            DataModel.MeanVisible = measurementModel.GuardBandResult != false; // result is TRUE or NULL

            // A minimum above the maximum shows the short fail text instead of the guard-band
            // string; this is checked separately from the result flag.
            DataModel.GuardBandShortErrorString = measurementModel.GuardBandMin > measurementModel.GuardBandMax ?
                Resources.Measurement_GuardBandFailShort : measurementModel.GuardBandString;

            DataModel.GuardBandFullErrorString = measurementModel.GuardBandResult == false ? // result is FALSE
                Resources.Measurement_GuardBandFailDescription : string.Empty;
        }

        private void RefreshReading(string[] originalValues, string correctedValue, int? decimalPlaces, int iReading)
        {
            // A corrected value exists only for measured-value entries. Digits are dropped (null)
            // when the set uses IIILogicRemarkS with a rounding type other than None; otherwise
            // the passed decimal places are used.
            if (DataModel.ActualEntries[iReading].ReadingEntryLogic.IsMeasuredValue())
            {
                var digits = DataModel.MeasurementSetModel.ReadingEntryLogic != ReadingEntryLogic.IIILogicRemarkS
                            || DataModel.MeasurementSetModel.ReadingRoundingType == RoundingType.None
                                ? decimalPlaces
                                : null;

                DataModel.ActualEntries[iReading].DisplayCorrectedValue = MeasurementInterfaceUtil.DisplayCorrectedValue(originalValues.FirstOrDefault(), correctedValue, digits);
            }

            // Each value is padded to the result's decimal places, and the same array instance is
            // stored as both current and old values, so the two start out equal.
            var extendedValues = originalValues
                .Select(item => _measurementModel.ExtendDecimalPlaces(item, decimalPlaces))
                .ToArray();

            DataModel.ActualEntries[iReading].Values = extendedValues;
            DataModel.ActualEntries[iReading].OldReadingValues = extendedValues;
            // Visibility is decided from the entry's logic and the raw corrected value returned by
            // the calculation.
            DataModel.ActualEntries[iReading].IsCorrectedValueVisible = MeasurementInterfaceUtil
               .CorrectedValueVisible(DataModel.ActualEntries[iReading].ReadingEntryLogic, correctedValue);
        }

        public override void Subscribe()
        {
            // The compact-form flag is copied to the data model and to every entry, so an already
            // built list switches width without being rebuilt.
            MessagingCenter.Subscribe<BaseViewModel, bool>(this, MessagingEnum.CompactEntryForm.ToString(), (sender, argument) =>
            {
                DataModel.CompactEntryForm = argument;
                foreach (var item in DataModel.ActualEntries)
                {
                    item.ReadingsWidthIsCompact = argument;
                }
            });

            // The overlay model is rebuilt only when the overlay is selected; the visibility flag
            // on all entries is set both when it is selected and when it is cleared.
            MessagingCenter.Subscribe<BaseViewModel, bool>(this, MessagingEnum.DataOverlaySelected.ToString(), (sender, isSelected) =>
            {
                if (isSelected)
                {
                    InitializeOverlayModel();
                }

                foreach (var item in DataModel.ActualEntries)
                {
                    item.IsOverlayDataVsible = isSelected;
                }
            });

            MessagingCenter.Subscribe<BaseViewModel, (int measurementId, int? budgetId)>(this, MessagingEnum.MuUpdated.ToString(), async (sender, argument) =>
            {
                await ExecuteAsync(async () =>
                {
                    // MU updates for other measurements are ignored, which matters because every
                    // channel view model receives the same message.
                    if (argument.measurementId != DataModel.Id)
                    {
                        return;
                    }

                    // After the id check above, the second half of this condition is true, so the
                    // block runs for every message that reaches it.
                    if (!DataModel.UncertaintyBudgetId.HasValue || DataModel.Id == argument.measurementId)
                    {
                        DataModel.UncertaintyBudgetId = argument.budgetId;

                        // The budget id from the message is applied first, so
                        // RefreshDisplayUncertaintyAsync replaces it only when it is 0; the
                        // calculated view is then reloaded to refresh all figures.
                        await RefreshDisplayUncertaintyAsync();

                        var measurementModel = await _measurementModel.GetMeasurementCalculatedViewAsync(argument.measurementId);

                        RefreshMeasurement(measurementModel);
                    }

                    // Point parameters and the point result are recalculated even when the block
                    // above is skipped.
                    DataModel.MeasurementPointModel.CalculatePointParameters();
                    await DataModel.MeasurementPointModel.UpdateMeasurementPointResultAsync();
                }, false, false);
            });
        }

        public override void UnSubscribe()
        {
            // Each call uses the same sender type, argument type and message key as the matching
            // Subscribe; MessagingCenter removes a handler only when all three match.
            MessagingCenter.Unsubscribe<BaseViewModel, bool>(this, MessagingEnum.CompactEntryForm.ToString());
            MessagingCenter.Unsubscribe<BaseViewModel, bool>(this, MessagingEnum.DataOverlaySelected.ToString());
            MessagingCenter.Unsubscribe<BaseViewModel, (int measurementId, int? budgetId)>(this, MessagingEnum.MuUpdated.ToString());
        }

        public async Task RefreshDisplayUncertaintyAsync()
        {
            // Both values are read for this measurement id before anything is assigned.
            var displayUncertainty = await _measurementModel.GetDisplayUncertaintyAsync(DataModel.Id);
            
            var budgetId = await _measurementModel.GetUncertaintyBudgetIdByMeasurementAsync(DataModel.Id);

            // The looked-up budget id replaces the current one only when it is exactly 0; a null
            // id is not 0 and stays null.
            if (DataModel.UncertaintyBudgetId == 0)
            {
                DataModel.UncertaintyBudgetId = budgetId;
            }

            DataModel.DisplayUncertainty = displayUncertainty;
        }

        public override async Task InitializeAsync(INavigationData navigationData)
        {
            // The order matters: the point and set models are attached before RefreshMeasurement,
            // which reads the point's first measurement, and before InitializeActualEntries, which
            // reads set and point settings.
            var navigationModel = navigationData.GetDataOfType<MeasurementViewNavigationModel>();

            DataModel.CompactEntryForm = Settings.CompactEntryForm;
            DataModel.MeasurementPointModel = navigationModel.MeasurementPointModel;
            DataModel.MeasurementSetModel = navigationModel.MeasurementPointModel.MeasurementSetModel;

            var measurementModel = navigationModel.MeasurementModel;
            DataModel.Id = measurementModel.Id;
            DataModel.MeasurementPointId = measurementModel.MeasurementPointId;
            DataModel.MeasurementSetId = DataModel.MeasurementPointModel.MeasurementSetId;
            DataModel.MeasurementBatchId = measurementModel.MeasurementBatchId;
            DataModel.ServiceOrderItemId = measurementModel.ServiceOrderItemId;
            DataModel.IsAcceptanceCriteriaConfigured = navigationModel.MeasurementPointModel.MeasurementSetModel.IsAcceptanceCriteriaConfigured;
            DataModel.Result = measurementModel.Result;
            DataModel.UpdatedOnUtc = measurementModel.UpdatedOnUtc;
            // ServiceOrderItemId and IsAcceptanceCriteriaConfigured are assigned a second time
            // here with the same values as above.
            DataModel.ServiceOrderItemId = measurementModel.ServiceOrderItemId;
            DataModel.IsAcceptanceCriteriaConfigured = navigationModel.MeasurementPointModel.MeasurementSetModel.IsAcceptanceCriteriaConfigured;
            DataModel.AccuracyClass = measurementModel.AccuracyClass;
            DataModel.ReadingsCount = navigationModel.MeasurementPointModel.Readings;

            RefreshMeasurement(measurementModel);
            CalculateGuardBand(measurementModel);
            // This recomputes the danger state with the budget id that RefreshMeasurement has just
            // set.
            InitMuButtonDisplay(measurementModel.CalculatedUncertainty);
            InitializeActualEntries(measurementModel.Values);

            // The base initialization runs last, after the data model and the entries are
            // complete.
            await base.InitializeAsync(navigationData);
        }

        private void InitializeOverlayModel()
        {
            // Without overlay views on the batch there is nothing to match, and the overlay model
            // keeps its previous value.
            if (DataModel?.MeasurementSetModel?.MeasurementBatchModel?.MeasurementSetOverlayViews == null)
            {
                return;
            }

            // The match narrows level by level: first a set with the same name and tool type, then
            // a point with the same nominal and unit, then a measurement on this channel, taking
            // the first match at each level. When nothing matches, null goes to the mapper.
            MeasurementOverlayModel =
                SydabexMapper.Map<MeasurementOverlayDataModel>(
                    DataModel.MeasurementSetModel.MeasurementBatchModel.MeasurementSetOverlayViews
                        .Where(set => set.MeasurementName == DataModel.MeasurementSetModel.MeasurementName &&
                                      set.ToolTypeId == DataModel.MeasurementSetModel.ToolTypeId)
                        .Select(set => set.MeasurementPoints.Where(point =>
                                point.Nominal == DataModel.MeasurementPointModel.Nominal &&
                                point.UnitOfMeasure == DataModel.MeasurementPointModel.UnitOfMeasure)
                            .Select(point => point.Measurements.Where(measurement => measurement.Channel == ChannelNumber)
                                .Select(measurement => measurement).FirstOrDefault()).FirstOrDefault())
                        .FirstOrDefault());

            if (MeasurementOverlayModel != null)
            {
                var values = DataModel.MeasurementSetModel.EntryLogic.DeserializeToStringArray(MeasurementOverlayModel.Values, DataModel.MeasurementPointModel.Readings);
                // When the overlay's reading count differs from the number of entries, the overlay
                // values on the entries are left as they were.
                if (values.Count() != DataModel.ActualEntries.Count)
                {
                    return;
                }

                for (var i = 0; i < DataModel.ActualEntries.Count; i++)
                {
                    var originalValue = MeasurementValueUtil.GetValue(values[i], false);
                    // The third argument is true for non-measured logics, the same call
                    // InitializeActualEntries uses for stored readings.
                    var value = _measurementModel.ExtendDecimalPlaces(originalValue, DataModel.MeasurementSetModel.DecimalPlaces, !DataModel.MeasurementSetModel.ReadingEntryLogic.IsMeasuredValue());
                    if (DataModel.ActualEntries[i].ReadingEntryLogic.IsMeasuredValue())
                    {
                        DataModel.ActualEntries[i].OverlayReadingValues = new[] { value };
                        var correctedValue = MeasurementValueUtil.GetValue(values[i], true);
                        // Here digits fall back to the set's decimal places when the data model
                        // has no value decimal places, unlike RefreshReading, which uses the
                        // calculation result.
                        int? digits = DataModel.MeasurementSetModel.ReadingEntryLogic != ReadingEntryLogic.IIILogicRemarkS
                                  || DataModel.MeasurementSetModel.ReadingRoundingType == RoundingType.None
                                            ? DataModel.ValuesDecimalPlaces ?? DataModel.MeasurementSetModel.DecimalPlaces
                                            : null;
                        // The overlay reading is paired with the overlay's corrected value here.
                        DataModel.ActualEntries[i].DisplayOverlayCorrectedValue = MeasurementInterfaceUtil.DisplayCorrectedValue(DataModel.ActualEntries[i].OverlayReadingValues.FirstOrDefault(), correctedValue, digits);
                    }
                    else
                    {
                        // Multi-value overlay readings are split on ';', and an empty value gets
                        // blank slots sized for the entry's logic.
                        DataModel.ActualEntries[i].OverlayReadingValues =
                            value.IsNullOrWhiteSpace() ? InitEmptyReading(DataModel.ActualEntries[i].ReadingEntryLogic) : value.Split(';');
                    }
                }
            }
        }

        private void InitMuButtonDisplay(double? calculatedUncertainty)
        {
            var muUndefined = calculatedUncertainty.IsMuUndefined();
            DataModel.DisplayDangerMuButton = muUndefined.IsMuButtonDanger(DataModel.UncertaintyBudgetId);
        }

        private void InitializeActualEntries(string readings)
        {
            var readingSubtitles = DataModel.MeasurementSetModel.GetSubtitlesForReadings();
            var measurementEntryDataModel = new List<ReadingEntryDataModel>();

            // One entry model is created per configured reading; the reading id is the zero-based
            // loop index.
            for (var i = 0; i < DataModel.MeasurementPointModel.Readings; i++)
            {
                var setIterator = DataModel.MeasurementSetModel.MeasurementBatchModel.SetIterator;
                var pointIterator = DataModel.MeasurementSetModel.PointIterator;
                var channelNumber = DataModel.MeasurementPointModel.ChannelNumber;
                // A set with a channel title uses its custom channel format; otherwise the
                // localized format is used. Both are filled with the point's current channel
                // number, and the same text is recomputed on each pass.
                ChannelNumberText = DataModel.MeasurementPointModel.MeasurementSetModel.ChannelTitle != null
                    ? string.Format(DataModel.MeasurementPointModel.MeasurementSetModel.CustomChannelNumber, channelNumber)
                    : string.Format(Resources.Sydabex_Measurement_ChannelNumber_Format, DataModel.MeasurementPointModel.ChannelNumber);
                var channelCount = DataModel.MeasurementPointModel.ChannelCount;

                measurementEntryDataModel.Add(
                    new ReadingEntryDataModel
                    {
                        ReadingId = i,
                        ReadingsWidthIsCompact = Settings.CompactEntryForm,
                        ReadingSubtitle = readingSubtitles.GetValueOrDefault<string>(i),
                        TabIndex = MeasurementUtil.GetTabIndex(DataModel.MeasurementPointModel.ChannelsType, DataModel.MeasurementSetModel.RepeatMeasurementAndCalculateHysteresis,
                            setIterator, pointIterator, channelNumber, channelCount, i, DataModel.MeasurementPointModel.Readings),
                        ReadingEntryMath = DataModel.MeasurementSetModel.ReadingEntryMath,
                        ReadingEntryLogic = DataModel.MeasurementSetModel.ReadingEntryLogic,
                        DoubleSubstitutionSequence = DataModel.MeasurementSetModel.DoubleSubstitutionSequence,
                        MeasurementPointName = DataModel.MeasurementPointModel.MeasurementPointName,
                        CorrectedValueAutomationId = $"{DataModel.MeasurementPointModel.MeasurementPointName}|{i + 1}",
                        Nominal = DataModel.MeasurementPointModel.Nominal,
                        ReadingAutomationId = $"{i + 1}|{DataModel.MeasurementPointModel.MeasurementPointName}"
                    });
            }

            // The channel number lives on the shared point model and is read above before this
            // increment, so the next view model initialized for the same point picks up the next
            // number.
            DataModel.MeasurementPointModel.ChannelNumber++;

            if (!string.IsNullOrWhiteSpace(readings))
            {
                // The loop stops at whichever is smaller, the number of deserialized values or the
                // reading count; entries beyond that are not filled here.
                var measurementValues = DataModel.MeasurementSetModel.EntryLogic.DeserializeToStringArray(readings, DataModel.MeasurementPointModel.Readings);

                for (var i = 0; i < measurementValues.Length && i < DataModel.MeasurementPointModel.Readings; i++)
                {
                    // The same stored element is read twice: with false for the value shown in the
                    // entry, and with true further down for the corrected value.
                    var originalValue = MeasurementValueUtil.GetValue(measurementValues[i], false);
                    var value = _measurementModel.ExtendDecimalPlaces(originalValue, DataModel.MeasurementSetModel.DecimalPlaces, !DataModel.MeasurementSetModel.ReadingEntryLogic.IsMeasuredValue());

                    if (measurementEntryDataModel[i].ReadingEntryLogic.IsMeasuredValue())
                    {
                        measurementEntryDataModel[i].Values = new[] { value };
                        var correctedValue = MeasurementValueUtil.GetValue(measurementValues[i], true);
                        int? digits = DataModel.MeasurementSetModel.ReadingEntryLogic != ReadingEntryLogic.IIILogicRemarkS
                                  || DataModel.MeasurementSetModel.ReadingRoundingType == RoundingType.None
                                            ? DataModel.ValuesDecimalPlaces ?? DataModel.MeasurementSetModel.DecimalPlaces
                                            : null;

                        measurementEntryDataModel[i].DisplayCorrectedValue =
                            MeasurementInterfaceUtil.DisplayCorrectedValue(measurementEntryDataModel[i].Values.FirstOrDefault(), correctedValue, digits);
                        // Here visibility is decided from the formatted display value, not from
                        // the raw corrected value.
                        measurementEntryDataModel[i].IsCorrectedValueVisible = MeasurementInterfaceUtil.CorrectedValueVisible(measurementEntryDataModel[i].ReadingEntryLogic, measurementEntryDataModel[i].DisplayCorrectedValue);
                        measurementEntryDataModel[i].OldReadingValues = new[] { value };
                    }
                    else
                    {
                        // Multi-value readings are split on ';', the same separator
                        // ReadingChangedCommandAsync joins with, and an empty reading gets blank
                        // slots sized for the logic.
                        measurementEntryDataModel[i].Values = value.IsNullOrWhiteSpace() ? InitEmptyReading(measurementEntryDataModel[i].ReadingEntryLogic) : value.Split(';');
                    }
                }
            }
            else
            {
                // With no stored readings at all, every entry gets blank slots sized for its
                // logic.
                measurementEntryDataModel.ForEach(item => { item.Values = InitEmptyReading(item.ReadingEntryLogic); });
            }

            // The list is built completely before being assigned, so the collection is replaced in
            // one step.
            DataModel.ActualEntries = measurementEntryDataModel.ToObservableCollection();
        }

        public MeasurementViewModel()
        {
            _measurementModel = new MeasurementCalculationModel();
            // The data model is created here so InitializeAsync can assign to it; its point and
            // set stay null until then.
            DataModel = new MeasurementDataModel();
        }

        /// <summary>
        /// Slot count per logic: one for measured values, two for the difference method, and three
        /// otherwise, the third being where the substitution method writes its computed value; all
        /// slots start as null.
        /// </summary>
        private string[] InitEmptyReading(ReadingEntryLogic readingEntryLogic)
        {
            if (readingEntryLogic.IsMeasuredValue())
            {
                return new string[1];
            }

            if (readingEntryLogic == ReadingEntryLogic.DifferenceMethod)
            {
                return new string[2];
            }

            return new string[3];
        }
    }
}

/*
 * Backs a popup where the user picks or types the measurement uncertainty for one measurement.
 * Init copies values from a measurement data model. LoadDataAsync then builds the list of budget
 * choices from the tool budget, the technique budgets and the budget used in the last service,
 * picks the selected entry and decides whether manual entry is allowed. Choosing a budget goes
 * through UpdateUncertaintyAsync, which loads the calculator parameters and recomputes
 * DisplayUncertainty, and MuUpdateAsync sends the budget, value and parameters to the command
 * service. In the list, id 0 stands for manual entry and id -1 for taking the value from the last
 * service; Init must run before LoadDataAsync, which reads DataModel and the collections Init
 * creates.
 */
using Sydabex.Core;
using Sydabex.Core.DependencyInjection;
using Sydabex.Core.Interfaces;
using Sydabex.Core.Lib.Calculation;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Measurements.Uncertainty;
using Sydabex.Core.Lib.Models.Uncertainties;

using Sydabex.Core.Lib.Utils;
using Sydabex.Core.Shared.Measurements.MeasurementForm.BaseCalculation.Models;
using Sydabex.Core.Shared.Measurements.MeasurementForm.UncertaintyCalculation.Models;
using Sydabex.Entities.Measurements;
using Sydabex.Mobile.Extensions;
using Sydabex.Mobile.Mvvm.Models.Measurements.UncertaintyBudgets;
using Sydabex.Services.Services.Globalization.Interfaces;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using Sydabex.Mobile.Mvvm.DataModels.Measurements;


using Sydabex.Localization.Properties;
using MeasurementCommon.Service.Services.Measurements.Interfaces;
using MeasurementCommon.Service.Services.Measurements.Descriptors;
using MeasurementCommon.Storage.Repositories.Uncertainties.Views;

namespace Sydabex.Mobile.Mvvm.Models.Measurements
{
    /// <summary>
    /// View model for the uncertainty popup; all state sits in bindable properties whose setters
    /// raise a change notification only when the new value differs from the stored one.
    /// </summary>
    public class MuChangePopupModel : BaseModel
    {
        /// <summary>
        /// Supplies the company id and the client local time used by the budget queries in
        /// LoadDataAsync.
        /// </summary>
        private readonly ISydabexContext _sydabexContext;
        private ObservableCollection<UncertaintyBudgetModel> _uncertainties;
        private ObservableCollection<UncertaintyCalculatorParameterModel> _parameters;
        private MeasurementDataModel _dataModel;
        private string _displayUncertainty;
        /// <summary>
        /// Budget id stored on the measurement, null when none is assigned;
        /// SelectedUncertaintyBudgetId differs from it in also holding the list sentinels 0 and -1.
        /// </summary>
        private int? _uncertaintyBudgetId;
        private string _warningMessage;
        private bool _isMeasurementUncertaintyEditable;
        private string _uncertaintyBudgetDescription;
        private bool _isMeasuredMeanValueAvailable;
        private int _selectedUncertaintyBudgetId;
        private string _displayCmc;
        private bool _isDisplayCmc;
        private double? _cmc;
        private string _mean;
        private string _unitOfMeasure;
        private string _cmcComments;
        /// <summary>
        /// Batch of the previous service; when null, LoadDataAsync skips the last-service lookup
        /// entirely.
        /// </summary>
        private int? _lastServiceMeasurementBatchId;
        private int _measurementId;

        

        /// <summary>
        /// Runs the base disposal first, then drops the two collections and the data model
        /// reference through their setters, so bound views get change notifications with null.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            Uncertainties = null;
            Parameters = null;
            DataModel = null;
        }

        /// <summary>
        /// Only stores the context; nothing is loaded until Init and LoadDataAsync are called.
        /// </summary>
        public MuChangePopupModel(ISydabexContext sydabexContext)
        {
            _sydabexContext = sydabexContext;
        }

        public string UnitOfMeasure
        {
            get
            {
                return _unitOfMeasure;
            }
            set
            {
                // Same pattern in every setter below: an unchanged value returns early, so
                // rebinding the same value raises no notification and causes no UI refresh.
                if (value == _unitOfMeasure)
                {
                    return;
                }

                _unitOfMeasure = value;
                OnPropertyChanged(nameof(UnitOfMeasure));
            }
        }

        public MeasurementDataModel DataModel
        {
            get
            {
                return _dataModel;
            }
            set
            {
                if (value == _dataModel)
                {
                    return;
                }

                _dataModel = value;
                OnPropertyChanged(nameof(DataModel));
            }
        }

        public string Mean
        {
            get
            {
                return _mean;
            }
            set
            {
                if (value == _mean)
                {
                    return;
                }

                _mean = value;
                OnPropertyChanged(nameof(Mean));
            }
        }

        public int MeasurementId
        {
            get
            {
                return _measurementId;
            }
            set
            {
                if (value == _measurementId)
                {
                    return;
                }

                _measurementId = value;
                // Notifies with a string literal instead of nameof, so renaming the property also
                // requires editing this string.
                RaisePropertyChanged("MeasurementId");
            }
        }

        public string DisplayUncertainty
        {
            get
            {
                return _displayUncertainty;
            }
            set
            {
                if (value == _displayUncertainty)
                {
                    return;
                }

                _displayUncertainty = value;
                OnPropertyChanged(nameof(DisplayUncertainty));
            }
        }


        public string CMCComments
        {
            get
            {
                return _cmcComments;
            }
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


        public int? LastServiceMeasurementBatchId
        {
            get
            {
                return _lastServiceMeasurementBatchId;
            }
            set
            {
                if (value == _lastServiceMeasurementBatchId)
                {
                    return;
                }

                _lastServiceMeasurementBatchId = value;
                OnPropertyChanged(nameof(LastServiceMeasurementBatchId));
            }
        }

        /// <summary>
        /// Null means no budget is assigned; LoadDataAsync, UncertaintyCalculateAsync and the
        /// display-settings methods all branch on this value.
        /// </summary>
        public int? UncertaintyBudgetId
        {
            get
            {
                return _uncertaintyBudgetId;
            }
            set
            {
                if (value == _uncertaintyBudgetId)
                {
                    return;
                }

                _uncertaintyBudgetId = value;
                OnPropertyChanged(nameof(UncertaintyBudgetId));
            }
        }

        /// <summary>
        /// Non-nullable id of the highlighted list entry, where 0 is the manual-entry row and -1
        /// the last-service value row.
        /// </summary>
        public int SelectedUncertaintyBudgetId
        {
            get
            {
                return _selectedUncertaintyBudgetId;
            }
            set
            {
                if (value == _selectedUncertaintyBudgetId)
                {
                    return;
                }

                _selectedUncertaintyBudgetId = value;
                OnPropertyChanged(nameof(SelectedUncertaintyBudgetId));
            }
        }


        public string DisplayCmc
        {
            get
            {
                return _displayCmc;
            }
            set
            {
                if (value == _displayCmc)
                {
                    return;
                }

                _displayCmc = value;
                OnPropertyChanged(nameof(DisplayCmc));
            }
        }

        public bool IsDisplayCmc
        {
            get
            {
                return _isDisplayCmc;
            }
            set
            {
                if (value == _isDisplayCmc)
                {
                    return;
                }

                _isDisplayCmc = value;
                OnPropertyChanged(nameof(IsDisplayCmc));
            }
        }

        public double? Cmc
        {
            get
            {
                return _cmc;
            }
            set
            {
                if (value == _cmc)
                {
                    return;
                }

                _cmc = value;
                OnPropertyChanged(nameof(Cmc));
            }
        }

        /// <summary>
        /// The budget choices shown in the picker; LoadDataAsync replaces the whole collection,
        /// while LoadUnavailableBudgetAsync appends to it.
        /// </summary>
        public ObservableCollection<UncertaintyBudgetModel> Uncertainties
        {
            get
            {
                return _uncertainties;
            }
            set
            {
                if (value == _uncertainties)
                {
                    return;
                }

                _uncertainties = value;
                OnPropertyChanged(nameof(Uncertainties));
            }
        }

        /// <summary>
        /// Calculator parameters grouped by parameter type, filled by
        /// LoadUncertaintyParametersAsync and flattened again before calculating or saving.
        /// </summary>
        public ObservableCollection<UncertaintyCalculatorParameterModel> Parameters
        {
            get
            {
                return _parameters;
            }
            set
            {
                if (value == _parameters)
                {
                    return;
                }

                _parameters = value;
                OnPropertyChanged(nameof(Parameters));
            }
        }

        /// <summary>
        /// Starts both collections empty so later calls can enumerate them, then copies the
        /// measurement values into bindable properties.
        /// </summary>
        public void Init(MeasurementDataModel measurementModel, int? lastServiceMeasurementBatchId)
        {
            Uncertainties = new ObservableCollection<UncertaintyBudgetModel>();
            Parameters = new ObservableCollection<UncertaintyCalculatorParameterModel>();
            DataModel = measurementModel;
            MeasurementId = DataModel.Id;
            // A missing mean is turned into 0 by GetValueOrDefault before formatting, using the
            // decimal places of the measurement set.
            Mean = DoubleUtil.ApplyDecimalPlacesToNominal((Decimal)DataModel.Mean.GetValueOrDefault(), DataModel.MeasurementPointModel.MeasurementSetModel.DecimalPlaces);
            Cmc = DataModel.CMC;
            DisplayCmc = measurementModel.DisplayCmc;
            // The CMC row is shown only when the measurement has a CMC value.
            IsDisplayCmc = Cmc != null;
            UnitOfMeasure = DataModel.MeasurementPointModel.UnitOfMeasure;
            UncertaintyBudgetId = DataModel.UncertaintyBudgetId;
            CMCComments = DataModel.CMCComments;
            // Kept for LoadDataAsync, which uses it to look up the budget or value used in the
            // previous service.
            LastServiceMeasurementBatchId = lastServiceMeasurementBatchId;
        }

        /// <summary>
        /// Returns the value stored on the data model, not the popup's current DisplayUncertainty;
        /// both display-settings methods use it as their fallback.
        /// </summary>
        public string GetDisplayUncertainty()
        {
            return DataModel.DisplayUncertainty;
        }

        /// <summary>
        /// Builds the choices in a local list and assigns Uncertainties once near the end, so the
        /// picker receives a single collection change.
        /// </summary>
        public async Task LoadDataAsync()
        {
            var uncertaintiesList = new List<UncertaintyBudgetModel>();

            // A tool budget is looked up only when the point has a measurement tool; a null tool
            // id is passed as 0.
            if (DataModel.MeasurementPointModel.MeasurementTool != null)
            {
                var toolId = DataModel.MeasurementPointModel.MeasurementTool.ToolId;
                var deviceUncertainty = await DependencyResolver.Resolve<IMeasurementUncertaintyService>().GetMeasurementUncertaintyByToolAsync(MeasurementId, toolId.GetValueOrDefault());

                if (deviceUncertainty != null)
                {
                    // Selected marks the entry whose id matches the budget stored on the
                    // measurement.
                    uncertaintiesList.Add(new UncertaintyBudgetModel
                    {
                        Id = deviceUncertainty.Id,
                        Name = deviceUncertainty.BudgetName,
                        Description = deviceUncertainty.Comments,
                        BudgetType = UncertaintyBudgetType.Tool,
                        Selected = deviceUncertainty.Id == UncertaintyBudgetId
                    });
                }
            }

            // Read once so the technique query and the last-service lookup use the same client
            // time.
            var clientDate = _sydabexContext.ClientLocalTime;

            // Technique budgets are queried only when the measurement set has a technique.
            if (DataModel.MeasurementPointModel.MeasurementSetModel.TechniqueId != null)
            {
                var applicableUncertaintiesDescriptor = GetApplicableUncertaintiesDescriptor.Create(
                    _sydabexContext.CompanyId,
                    MeasurementId,
                    DataModel.MeasurementPointModel.MeasurementSetModel.TechniqueId.Value,
                    DataModel.MeasurementSetModel.ToolTypeId,
                    DataModel.MeasurementPointModel.ParameterId,
                    DataModel.ServiceOrderItemId,
                    clientDate);

                var techniqueUncertainties = await DependencyResolver.Resolve<IMeasurementUncertaintyService>().GetApplicableUncertaintiesAsync(applicableUncertaintiesDescriptor);
                foreach (var item in techniqueUncertainties)
                {
                    // Skips ids already in the list, so a budget returned both for the tool and
                    // for the technique appears once, typed as Tool.
                    if (uncertaintiesList.Any(item2 => item2.Id == item.Id))
                        continue;

                    uncertaintiesList.Add(new UncertaintyBudgetModel
                    {
                        Id = item.Id,
                        Name = item.BudgetName,
                        Description = item.Comments,
                        BudgetType = UncertaintyBudgetType.Technique,
                        Selected = item.Id == UncertaintyBudgetId
                    });
                }
            }

            // Cleared before classification so a warning from an earlier load does not linger.
            WarningMessage = String.Empty;

            MeasurementUncertaintyType availableBudgetsType;

            // Classification: an empty list gives None; no tool budget, exactly one technique
            // budget and the PreviousOrder check passing gives TechniqueBudgetsOnly; anything else
            // gives Any. Example: one tool and two technique budgets give Any; zero tool and one
            // technique budget give TechniqueBudgetsOnly.
            if (!uncertaintiesList.Empty())
            {
                var hasToolUnc = uncertaintiesList.Any(item => item.BudgetType == UncertaintyBudgetType.Tool);
                var techniqueUncCount = uncertaintiesList.Count(item => item.BudgetType == UncertaintyBudgetType.Technique);
                // Checks the Uncertainties collection from Init or an earlier load, not the local
                // list; after Init it is empty, so All returns true.
                var hasOnlySpecialBudgets = Uncertainties.All(item => item.BudgetType != UncertaintyBudgetType.PreviousOrder);

                if (!hasToolUnc && techniqueUncCount == 1 && hasOnlySpecialBudgets)
                {
                    availableBudgetsType = MeasurementUncertaintyType.TechniqueBudgetsOnly;
                }
                else
                {
                    availableBudgetsType = MeasurementUncertaintyType.Any;
                }
            }
            else
            {
                availableBudgetsType = MeasurementUncertaintyType.None;
            }

            switch (availableBudgetsType)
            {
                // No budget found: show a warning, put the manual-entry row with id 0 at the top
                // and let the user type the value.
                case MeasurementUncertaintyType.None:
                    WarningMessage = Resources.Sydabex_Measurement_NoSuitableUncertaintyBudgetFound;
                    uncertaintiesList.Insert(0, new UncertaintyBudgetModel
                    {
                        Id = 0,
                        Name = Resources.Sydabex_Measurement_EnterMeasurementUncertaintyManually,
                    });

                    IsMeasurementUncertaintyEditable = true;
                    break;
                // Rebuilds the list as the manual-entry row followed by the single technique
                // budget.
                case MeasurementUncertaintyType.TechniqueBudgetsOnly:
                    var specialBudget = uncertaintiesList.FirstOrDefault();
                    uncertaintiesList.Clear();
                    uncertaintiesList.Add(new UncertaintyBudgetModel
                    {
                        Id = 0,
                        Name = Resources.Sydabex_Measurement_EnterMeasurementUncertaintyManually,
                        Selected = specialBudget == null
                    });

                    specialBudget.Selected = specialBudget != null && specialBudget.Selected;
                    uncertaintiesList.Add(specialBudget);

                    // Treated as manual when no budget is stored but the popup already holds a CMC
                    // or uncertainty text.
                    var isManualUncertainty = !UncertaintyBudgetId.HasValue && (DisplayCmc.IsNotNullOrWhiteSpace() || DisplayUncertainty.IsNotNullOrWhiteSpace());
                    if (isManualUncertainty)
                    {
                        SelectedUncertaintyBudgetId = 0;
                    }
                    else
                    {
                        // Otherwise the single budget is selected and its description shown, with
                        // a blank description turned into an empty string.
                        SelectedUncertaintyBudgetId = specialBudget.Id.Value;
                        UncertaintyBudgetDescription = string.IsNullOrWhiteSpace(specialBudget.Description) ? (string.Empty) : (specialBudget.Description);
                    }

                    IsMeasurementUncertaintyEditable = isManualUncertainty;
                    break;
                case MeasurementUncertaintyType.Any:
                    // Several budgets are possible, so a warning asks the user to choose one when
                    // none is stored yet.
                    if (!UncertaintyBudgetId.HasValue)
                    {
                        WarningMessage = Resources.Sydabex_Measurement_SelectCorrectUncertantyBudget;
                    }


                    // Selects the stored id when it is in the list, else 0. Example: stored 12 and
                    // the list holds 12 gives 12; stored 7 and the list lacks it gives 0.
                    SelectedUncertaintyBudgetId = uncertaintiesList.Any(item => item.Id == UncertaintyBudgetId) ? (UncertaintyBudgetId.Value) : (0);
                    // Runs before the manual row is inserted, so a selection of 0 finds no entry
                    // and the description becomes null.
                    UncertaintyBudgetDescription = uncertaintiesList.Where(item => item.Id == SelectedUncertaintyBudgetId).Select(item => item.Description).FirstOrDefault();
                    uncertaintiesList.Insert(0, new UncertaintyBudgetModel
                    {
                        Id = 0,
                        Name = Resources.Sydabex_Measurement_EnterMeasurementUncertaintyManually,
                    });

                    // Manual typing is enabled only when the manual-entry row is selected.
                    IsMeasurementUncertaintyEditable = SelectedUncertaintyBudgetId == 0;
                    break;
            }


            // Kept outside the lookup so its value can be handed to
            // SetPreviousUncertaintyDisplaySettings at the end.
            UncertaintyBudgetModel previousUncertaintyBudgetModel = null;

            // The last service is consulted only when a previous batch id was supplied to Init.
            if (LastServiceMeasurementBatchId != null)
            {
                var lastMeasurementUncertaintyBudgetView = await DependencyResolver.Resolve<IMeasurementService>().GetLastMeasurementUncertaintyBudgetViewAsync(MeasurementId, LastServiceMeasurementBatchId, clientDate);
                if (lastMeasurementUncertaintyBudgetView != null)
                {
                    // A view with an id means the last service used a budget: the matching entry
                    // is labelled as used last time, or added as a PreviousOrder entry when it is
                    // not in the list.
                    if (lastMeasurementUncertaintyBudgetView.Id != null)
                    {
                        var lastUsedBudget = uncertaintiesList.Where(item => item.Id == lastMeasurementUncertaintyBudgetView.Id).FirstOrDefault();
                        if (lastUsedBudget != null)
                        {
                            lastUsedBudget.Name = lastUsedBudget.Name + " (" + Resources.Sydabex_Measurement_UncertantyBudget_UsedInLastService + ")";
                        }
                        else
                        {
                            uncertaintiesList.Add(new UncertaintyBudgetModel
                            {
                                Id = lastMeasurementUncertaintyBudgetView.Id,
                                Name = lastMeasurementUncertaintyBudgetView.BudgetName + " (" + Resources.Sydabex_Measurement_UncertantyBudget_UsedInLastService + ")",
                                Description = lastMeasurementUncertaintyBudgetView.Comments,
                                BudgetType = UncertaintyBudgetType.PreviousOrder,
                                Selected = lastMeasurementUncertaintyBudgetView.Id == UncertaintyBudgetId
                            });
                        }

                        // With no budget stored on this measurement, the budget from the last
                        // service becomes the preselected one.
                        if (UncertaintyBudgetId == null)
                        {
                            SelectedUncertaintyBudgetId = lastMeasurementUncertaintyBudgetView.Id.Value;
                        }
                    }
                    else
                    {
                        // A view without an id means the last service used a typed value; when
                        // nothing is stored now, every entry is deselected and the -1 row becomes
                        // the selection.
                        if (UncertaintyBudgetId == null && DataModel.DisplayUncertainty.IsNullOrWhiteSpace())
                        {
                            uncertaintiesList.ForEach(item => item.Selected = false);
                            SelectedUncertaintyBudgetId = -1;
                        }

                        // The last value is formatted with the decimal places of the stored
                        // display uncertainty. Example: a count of 3 gives "N3", so a Mu of 0.1
                        // shows as 0.100 in a culture using a dot as decimal separator; without a
                        // count, "0.##########" keeps up to ten decimals and shows 0.1.
                        var cmcDecimalPlacesCount = DoubleUtil.GetNullableDecimalPlacesCount(DataModel.DisplayUncertainty);
                        var formatString = cmcDecimalPlacesCount != null ? $"N{cmcDecimalPlacesCount}" : null;

                        // A null Mu leaves the text null, so the entry name shows the NA text and
                        // its Value stays null.
                        var lasUncertainty = lastMeasurementUncertaintyBudgetView.Mu?.ToString(formatString ?? "0.##########");
                        // Its id -1 matches the sentinel that the final branch of LoadDataAsync
                        // and SetPreviousUncertaintyDisplaySettings use.
                        previousUncertaintyBudgetModel = new UncertaintyBudgetModel
                        {
                            Id = -1,
                            Name = Resources.Sydabex_Measurement_UncertantyBudget_PickFromLastService + " (" + lasUncertainty.Coalesce(Resources.Common_NA) + ")",
                            Description = lastMeasurementUncertaintyBudgetView.Comments,
                            BudgetType = UncertaintyBudgetType.PreviousOrder,
                            Selected = lastMeasurementUncertaintyBudgetView.Id == UncertaintyBudgetId,
                            Value = lasUncertainty
                        };

                        uncertaintiesList.Add(previousUncertaintyBudgetModel);
                    }
                }
            }

            // Publishes the finished list in one assignment.
            Uncertainties = uncertaintiesList.ToObservableCollection();

            // Offering the measured mean only applies when no budget is stored.
            IsMeasuredMeanValueAvailable = UncertaintyBudgetId == null && Mean != null;

            // A stored budget that none of the queries returned is loaded by id and appended as no
            // longer available.
            if (UncertaintyBudgetId != null && Uncertainties.All(item => item.Id != UncertaintyBudgetId))
            {
                await LoadUnavailableBudgetAsync();
            }

            // A stored budget with an empty display value is recalculated; this is skipped when
            // LoadUnavailableBudgetAsync has already set DisplayUncertainty.
            if (DisplayUncertainty.IsNullOrWhiteSpace() && UncertaintyBudgetId != null)
            {
                await UpdateUncertaintyAsync(SelectedUncertaintyBudgetId, UncertaintyBudgetDescription);
            }

            // The -1 selection takes the last service's value, falling back to the stored display
            // uncertainty.
            if (SelectedUncertaintyBudgetId == -1)
            {
                SetPreviousUncertaintyDisplaySettings(previousUncertaintyBudgetModel?.Value);
            }
            else if (SelectedUncertaintyBudgetId == 0 && UncertaintyBudgetId == null || UncertaintyBudgetId == 0)
            {
                SetDefaultUncertaintyDisplaySettings();
            }
        }

        public bool IsMeasuredMeanValueAvailable
        {
            get
            {
                return _isMeasuredMeanValueAvailable;
            }
            set
            {
                if (value == _isMeasuredMeanValueAvailable)
                {
                    return;
                }

                _isMeasuredMeanValueAvailable = value;
                OnPropertyChanged(nameof(IsMeasuredMeanValueAvailable));
            }
        }

        public string UncertaintyBudgetDescription
        {
            get
            {
                return _uncertaintyBudgetDescription;
            }
            set
            {
                if (value == _uncertaintyBudgetDescription)
                {
                    return;
                }

                _uncertaintyBudgetDescription = value;
                OnPropertyChanged(nameof(UncertaintyBudgetDescription));
            }
        }

        public bool IsMeasurementUncertaintyEditable
        {
            get
            {
                return _isMeasurementUncertaintyEditable;
            }
            set
            {
                if (value == _isMeasurementUncertaintyEditable)
                {
                    return;
                }

                _isMeasurementUncertaintyEditable = value;
                OnPropertyChanged(nameof(IsMeasurementUncertaintyEditable));
            }
        }

        public string WarningMessage
        {
            get
            {
                return _warningMessage;
            }
            set
            {
                if (value == _warningMessage)
                {
                    return;
                }

                _warningMessage = value;
                OnPropertyChanged(nameof(WarningMessage));
            }
        }

        /// <summary>
        /// Writes the budget id back to the data model, then sends the flattened parameter list
        /// with duplicates removed by Distinct.
        /// </summary>
        public async Task MuUpdateAsync()
        {
            DataModel.UncertaintyBudgetId = UncertaintyBudgetId;

            var parameters = Parameters.SelectMany(item => item.CalculatorParameterView).Distinct().ToList();

            await DependencyResolver.Resolve<IMeasurementCommandService>().UpdateUncertaintiesAsync(
                true,
                MeasurementId,
                UncertaintyBudgetId,
                !DisplayUncertainty.IsNotNullOrWhiteSpace() ? (DisplayUncertainty.ToNullableDouble()?.ToString("0.##########")) : (DisplayUncertainty),
                parameters);
        }

        /// <summary>
        /// Groups the parameters by type in ascending key order; each group's label comes from a
        /// resource key built from the type, such as Sydabex_UncertaintyCalculator_Time for Time.
        /// </summary>
        public async Task LoadUncertaintyParametersAsync(int uncertaintyBudgetId)
        {
            var translateService = DependencyResolver.Resolve<IGlobalizationService>();
            var result = (await DependencyResolver.Resolve<IMeasurementUncertaintyService>().GetCalculatorParametersAsync(MeasurementId, uncertaintyBudgetId))
                            .GroupBy(item => item.ParameterType)
                            .OrderBy(item => item.Key)
                            .Select(grouppedParam => new UncertaintyCalculatorParameterModel
                            {
                                CalculatorParameterTypeName = translateService.GetString($"Sydabex_UncertaintyCalculator_{grouppedParam.Key}"),
                                CalculatorParameterView = grouppedParam.ToList(),
                                IsVisible = grouppedParam.Key != CalculatorParameterType.Time && grouppedParam.Any(item => item.Value == null)
                            }).ToList();

            Parameters = result.ToObservableCollection();
        }

        /// <summary>
        /// Without a stored budget, or with the -1 sentinel, there is no budget to calculate from,
        /// so the method returns without changing DisplayUncertainty.
        /// </summary>
        public async Task UncertaintyCalculateAsync()
        {
            if (UncertaintyBudgetId == null || UncertaintyBudgetId == -1)
            {
                return;
            }

            // The expected value from the nominal, expected value and the set's flag is written
            // into the flattened parameters before the service calculates.
            var expectedValue = MeasurementMath.GetExpectedValue(DataModel.MeasurementPointModel.Nominal, DataModel.MeasurementPointModel.ExpectedValue, DataModel.MeasurementSetModel.UseExpectedValue);
            var parameters = Parameters.SelectMany(item => item.CalculatorParameterView).Distinct().ToList();

            parameters.SetParameterValueToTestMeasurementParameterType((double?)expectedValue);

            var result = await DependencyResolver.Resolve<IMeasurementUncertaintyService>().CalculateUncertaintyAsync(UncertaintyBudgetId.Value, parameters);

            // The rounded expanded uncertainty from the service replaces whatever value was
            // displayed.
            DisplayUncertainty = result.RoundedExpandedUncertainty;
        }

        /// <summary>
        /// Clears the old collection first, so anything still holding that instance sees it empty,
        /// then assigns a new one to notify bindings.
        /// </summary>
        public void ClearParametersList()
        {
            Parameters.Clear();
            Parameters = new ObservableCollection<UncertaintyCalculatorParameterModel>();
        }

        /// <summary>
        /// Switches to the last-service value: no budget, selection -1, manual typing, mean offered
        /// and no parameters; the value falls back to the data model's stored uncertainty when none
        /// is given.
        /// </summary>
        public void SetPreviousUncertaintyDisplaySettings(string value = null)
        {
            UncertaintyBudgetId = null;
            SelectedUncertaintyBudgetId = -1;
            IsMeasurementUncertaintyEditable = true;
            IsMeasuredMeanValueAvailable = true;
            ClearParametersList();
            DisplayUncertainty = value.Coalesce(GetDisplayUncertainty());
        }

        /// <summary>
        /// Switches to manual entry the same way but selects 0 and also clears the budget
        /// description.
        /// </summary>
        public void SetDefaultUncertaintyDisplaySettings(string value = null)
        {
            UncertaintyBudgetId = null;
            SelectedUncertaintyBudgetId = 0;
            IsMeasurementUncertaintyEditable = true;
            IsMeasuredMeanValueAvailable = true;
            ClearParametersList();
            UncertaintyBudgetDescription = null;
            DisplayUncertainty = value.Coalesce(GetDisplayUncertainty());
        }

        /// <summary>
        /// Order matters: the budget id must be set before the parameters load and the calculation
        /// runs, because UncertaintyCalculateAsync reads UncertaintyBudgetId and Parameters.
        /// </summary>
        public async Task UpdateUncertaintyAsync(int uncertaintyBudgetId, string description)
        {
            UncertaintyBudgetId = uncertaintyBudgetId;
            UncertaintyBudgetDescription = description;
            IsMeasurementUncertaintyEditable = false;
            IsMeasuredMeanValueAvailable = false;
            await LoadUncertaintyParametersAsync(uncertaintyBudgetId);
            await UncertaintyCalculateAsync();
        }

        /// <summary>
        /// Needs Uncertainties to exist, so it runs after LoadDataAsync has assigned the list; it
        /// appends the stored budget marked CurrentlyNotAvailable, selects it and recalculates
        /// through UpdateUncertaintyAsync.
        /// </summary>
        public async Task LoadUnavailableBudgetAsync()
        {
            var budget = await DependencyResolver.Resolve<IMeasurementUncertaintyService>().GetMeasurementUncertaintyBudgetViewAsync(UncertaintyBudgetId.GetValueOrDefault());

            Uncertainties.Add(new UncertaintyBudgetModel
            {
                Name = budget.BudgetName + " (" + Resources.Sydabex_Measurement_UncertaintyBudgetNoLongerAvailable + ")",
                Selected = true,
                Description = budget.Comments,
                BudgetType = UncertaintyBudgetType.CurrentlyNotAvailable,
                Id = UncertaintyBudgetId.GetValueOrDefault()
            });

            SelectedUncertaintyBudgetId = UncertaintyBudgetId.GetValueOrDefault();
            await UpdateUncertaintyAsync(SelectedUncertaintyBudgetId, budget.Comments);
        }
    }
}

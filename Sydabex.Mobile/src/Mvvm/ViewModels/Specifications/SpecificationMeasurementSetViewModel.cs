/*
 * Manages one measurement set on a specification form: its data model, bulk and precision
 * commands, and the adding and removing of measurement points. Instances are meant to come from
 * CreateAsync. It fills the data model, links the parent form, initializes one point view model
 * per stored point at the same time, and keeps a template point for new points. The template is a
 * copy of the last point, or a default point when there are none. Deleting asks for confirmation
 * in an alert popup and, on accept, asks the parent form to remove this set. Cleanup disposes the
 * data model and releases the form and template references.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Measurements.MeasurementForm;
using Sydabex.Data.Views.Tools;
using Sydabex.Localization.Properties;
using Sydabex.Mobile.Mvvm.Command;
using Sydabex.Mobile.Mvvm.DataModels.Measurements;
using Sydabex.Mobile.Mvvm.NavigationModels;
using Sydabex.Mobile.Mvvm.ViewModels.Alerts;
using Sydabex.Mobile.Mvvm.ViewModels.Common;
using Sydabex.Mobile.Mvvm.ViewModels.Measurements.Specifications;

namespace Sydabex.Mobile.Mvvm.ViewModels.Specifications
{
    public class SpecificationMeasurementSetViewModel : BaseViewModel
    {
        private SydabexCommand _bulkSwithcToleranceTypeCommand;
        private SydabexCommand _bulkSwithcPrecisionTypeCommand;
        private SydabexCommand _displayPointPopupMenuCommand;
        private SydabexCommand _decimalPlacesIncreaseCommand;
        private SydabexCommand _decimalPlacesDecreaseCommand;
        private SydabexCommand _significantFiguresIncreaseCommand;
        private SydabexCommand _significantFiguresDecreaseCommand;
        private SydabexCommand _createMeasurementPointCommand;
        private SydabexCommand _deleteMeasurementSetCommand;
        private SpecificationMeasurementSetViewDataModel _dataModel;
        private int _measurementSetId;

        /// <summary>
        /// Assigned only in CreateAsync. The delete confirmation calls through it, and Cleanup sets
        /// it to null.
        /// </summary>
        private SpecificationFormViewModel SpecificationsForm { get; set; }
        /// <summary>
        /// Prototype that CreateMeasurementPointCommand copies for every new point. It stays null
        /// until CreateAsync sets it.
        /// </summary>
        private SpecificationMeasurementPointViewModel MeasurementPointTemplate { get; set; }

        public int MeasurementSetId
        {
            get => _measurementSetId;
            set
            {
                // Assigning the same id raises no notification.
                if (value == _measurementSetId)
                {
                    return;
                }

                _measurementSetId = value;
                RaisePropertyChanged(nameof(MeasurementSetId));
            }
        }

        /// <summary>
        /// DataModel is disposed but not cleared, so the property still returns the disposed
        /// instance afterwards.
        /// </summary>
        public override void Cleanup()
        {
            base.Cleanup();
            DataModel?.Dispose();
            SpecificationsForm = null;
            MeasurementPointTemplate?.Cleanup();
            MeasurementPointTemplate = null;
        }

        public SpecificationMeasurementSetViewDataModel DataModel
        {
            get => _dataModel;
            set
            {
                // The check is by reference, so assigning a different but equal data model still
                // notifies.
                if (ReferenceEquals(value, _dataModel))
                {
                    return;
                }

                _dataModel = value;
                OnPropertyChanged(nameof(DataModel));
            }
        }

        /// <summary>
        /// The data model must exist before CreateAsync runs. Its nested object initializer sets
        /// properties on this existing instance instead of creating a new one, and would throw on
        /// null.
        /// </summary>
        public SpecificationMeasurementSetViewModel()
        {
            DataModel = new SpecificationMeasurementSetViewDataModel();
        }

        /// <summary>
        /// Runs each point's own switch command, passing the point itself, once per point in the
        /// current collection order.
        /// </summary>
        public SydabexCommand BulkSwithcToleranceTypeCommand => _bulkSwithcToleranceTypeCommand ?? (_bulkSwithcToleranceTypeCommand = new SydabexCommand(() =>
         {
             foreach (var mpoint in DataModel.MeasurementPoints)
             {
                 mpoint.SwitchToleranceTypeCommand.Execute(mpoint);
             }
         }));

        public SydabexCommand BulkSwithcPrecisionTypeCommand => _bulkSwithcPrecisionTypeCommand ?? (_bulkSwithcPrecisionTypeCommand = new SydabexCommand(() =>
        {
            foreach (var mpoint in DataModel.MeasurementPoints)
            {
                mpoint.SwithcPrecisionTypeCommand.Execute(mpoint);
            }
        }));

        /// <summary>
        /// Passes this set to the popup so the popup can work on this set's points.
        /// </summary>
        public SydabexCommand DisplayPointPopupMenuCommand => _displayPointPopupMenuCommand ?? (_displayPointPopupMenuCommand = new SydabexCommand(async () =>
        {

            var navigationModel = new EditMeasurementPointsUomPopupViewNavigationModel()
            {
                SpecificationMeasurementPointsViewModel = this
            };

            await NavigationService.PushPopupAsync<EditMeasurementPointsUomPopupViewModel>(navigationModel);
        }));

        /// <summary>
        /// The method-group delegate binds to the DataModel instance present on first access. A
        /// data model assigned later is not seen by this command or the three precision commands
        /// below.
        /// </summary>
        public SydabexCommand DecimalPlacesIncreaseCommand => _decimalPlacesIncreaseCommand ??
                                                        (_decimalPlacesIncreaseCommand = new SydabexCommand(
                                                            DataModel.IncreaseDecimalPlaces));

        public SydabexCommand DecimalPlacesDecreaseCommand => _decimalPlacesDecreaseCommand ??
                                                            (_decimalPlacesDecreaseCommand = new SydabexCommand(
                                                                DataModel.DecreaseDecimalPlaces));

        public SydabexCommand SignificantFiguresIncreaseCommand => _significantFiguresIncreaseCommand ??
                                                        (_significantFiguresIncreaseCommand = new SydabexCommand(
                                                            DataModel.IncreaseSignificantFigures));

        public SydabexCommand SignificantFiguresDecreaseCommand => _significantFiguresDecreaseCommand ??
                                                            (_significantFiguresDecreaseCommand = new SydabexCommand(
                                                                DataModel.DecreaseSignificantFigures));

        public SydabexCommand DeleteMeasurementSetCommand => _deleteMeasurementSetCommand ?? (_deleteMeasurementSetCommand = new SydabexCommand(
               async () =>
               {
                   await ExecuteAsync(DeleteMeasurementSetAsync);
               }));

        /// <summary>
        /// Each new point is a copy of the template, so it starts with the template's settings. If
        /// used before CreateAsync has set the template, this throws on null.
        /// </summary>
        public SydabexCommand CreateMeasurementPointCommand =>
            _createMeasurementPointCommand ?? (_createMeasurementPointCommand = new SydabexCommand(
                () =>
               {
                   DataModel.AddMeasurementPoint(MeasurementPointTemplate.CreateCopy());
               }));

        /// <summary>
        /// Steps run in this order: the initializer fills name, decimal places, color, significant
        /// figures and logic. Then parameters, parent form and id are set, decimal-place enablement
        /// is recomputed, and points are built and loaded. For example, with three stored points
        /// the template copies the third; with none it is a default built from the tool type,
        /// defaultParameterId and the group color.
        /// </summary>
        public static async Task<SpecificationMeasurementSetViewModel> CreateAsync(ICollection<ParameterView> availableParameters,
            IEnumerable<MeasurementPointView> measurementPointViews, SpecificationFormViewModel parentSpecificationForm, string measurementSetName, string measurementsGroupColor, int measurementSetId, int toolTypeId, DecimalPlacesLogic decimalPlacesLogic, int? decimalPlacesCount, int? defaultParameterId, int? significantFigures)
        {
            var mSet = new SpecificationMeasurementSetViewModel()
            {
                DataModel =
                {
                    MeasurementName = measurementSetName,
                    MeasurementDecimalPlaces = decimalPlacesCount,
                    MeasurementColor = measurementsGroupColor,
                    SignificantFigures = significantFigures,
                    DecimalPlacesLogic = decimalPlacesLogic
                }
            };


            mSet.DataModel.UpdateParametersCollection(availableParameters);
            mSet.SpecificationsForm = parentSpecificationForm;
            mSet.MeasurementSetId = measurementSetId;
            mSet.DataModel.UpdateDecimalPlacesEnabled();

            var mSetPointViewModels = await ComposeMeasurementPointsAsync(mSet, measurementPointViews, availableParameters, toolTypeId);

            mSet.DataModel.UpdateMeasurementPointCollection(mSetPointViewModels);

            if (mSetPointViewModels.Any())
            {
                // LastOrDefault cannot return null here, because Any() has just confirmed the list
                // is non-empty.
                mSet.MeasurementPointTemplate = mSetPointViewModels.LastOrDefault().CreateCopy();
            }
            else
            {
                mSet.MeasurementPointTemplate = SpecificationMeasurementPointViewModel.CreateDefault(mSet, availableParameters, toolTypeId, defaultParameterId, measurementsGroupColor);
            }

            return mSet;
        }

        public void RemoveMeasurementPoint(SpecificationMeasurementPointViewModel mPoint)
        {
            DataModel.RemoveMeasurementPoint(mPoint);
        }

        private static async Task<List<SpecificationMeasurementPointViewModel>> ComposeMeasurementPointsAsync(SpecificationMeasurementSetViewModel mSet, IEnumerable<MeasurementPointView> measurementPointViews, ICollection<ParameterView> availableParameters, int toolTypeId)
        {
            // Each point is linked to its set before initialization starts.
            var measurementPointsViewModels = new List<SpecificationMeasurementPointViewModel>();
            var tasks = new List<Task>();

            foreach (var mPointView in measurementPointViews)
            {
                var mPointVm = new SpecificationMeasurementPointViewModel()
                {
                    MeasurementSet = mSet
                };

                var navModel = new SpecificationMeasurementPointViewNavigationModel
                {
                    MeasurementPoint = mPointView,
                    ParametersModel = availableParameters,
                    ToolTypeId = toolTypeId
                };

                measurementPointsViewModels.Add(mPointVm);

                // Every InitializeAsync call starts before any is awaited, so the points
                // initialize at the same time. The list keeps input order whatever order they
                // finish in.
                tasks.Add(mPointVm.InitializeAsync(navModel));
            }
            // If any initialization fails, WhenAll rethrows and CreateAsync fails with it. An
            // empty input gives an empty list.
            await Task.WhenAll(tasks);

            return measurementPointsViewModels;
        }

        /// <summary>
        /// The set is removed only when the user accepts the alert. Declining leaves the form
        /// unchanged.
        /// </summary>
        private async Task DeleteMeasurementSetAsync()
        {
            var navModel = new AlertViewNavigationModel
            {
                Message = Resources.Measurement_SpecificationForm_DeleteMeasurementSetConfirm,
                IsConfirmationAlert = true,
                AcceptDelegate = async () =>
                {
                    SpecificationsForm.RemoveMeasurementSet(this);
                }
            };

            await NavigationService.PushPopupAsync<AlertViewModel>(navModel);
        }
    }
}

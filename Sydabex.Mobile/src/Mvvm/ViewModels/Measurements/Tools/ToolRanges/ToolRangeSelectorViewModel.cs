/*
 * Drives a popup that picks a tool range for one measurement point, or for a set of points, and
 * applies it. On initialization it copies the navigation data into a model, loads the available
 * ranges and range groups, and wraps them in view models. When there is exactly one choice it is
 * applied at once; otherwise a flag shows either the single-range list or the group list,
 * depending on the tool application mode. Applying stores the range ids through the model and
 * compares the range's decimal places with those of the affected measurement sets, possibly asking
 * the user to change them. It then broadcasts ToolRangeSelected and closes the popup.
 */
using MeasurementCommon.Service.Services.Measurements.Interfaces;
using MeasurementCommon.Storage.Repositories.Measurements.Views;
using Sydabex.Core.DependencyInjection;
using Sydabex.Core.Lib.Enums;
using Sydabex.Data.Views.Measurements;
using Sydabex.Localization.Properties;
using Sydabex.Mobile.Enums;
using Sydabex.Mobile.Mvvm.Command;
using Sydabex.Mobile.Mvvm.Models.Measurements;
using Sydabex.Mobile.Mvvm.NavigationModels;
using Sydabex.Mobile.Mvvm.ViewModels.Alerts;
using Sydabex.Mobile.Mvvm.ViewModels.Common;
using Sydabex.Mobile.NavigationServices;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Sydabex.Mobile.Mvvm.ViewModels.Measurements.Tools.ToolRanges
{
    public sealed class ToolRangeSelectorViewModel : BaseViewModel
    {
        #region Privates
        private ToolRangeSelectionView _toolRangeSelectorView;
        private Command<ToolRangeViewModel> _selectToolRangeCommand;
        private Command<ToolRangeSelectorGroupViewModel> _selectCombineToolRangeCommand;
        private SydabexCommand _loadToolRangeSelectorViewsCommand;
        private SydabexCommand _applyCombineToolRangeCommand;
        private SydabexCommand _closePopupCommand;
        private ToolRangeSelectorGroupViewModel _selectedGroupViewModel;
        private bool _showToolRangeRecords;
        private bool _showCombinedToolRangeRecords;
        #endregion

        /// <summary>
        /// Clears the loaded view, the group selection and the model. Model is null afterwards, and
        /// InitializeAsync and both apply paths read it, so none of them should run on this
        /// instance after Cleanup.
        /// </summary>
        public override void Cleanup()
        {
            base.Cleanup();

            ToolRangeSelectorView = null;

            _selectedGroupViewModel = null;
            Model = null;
        }

        #region Properties
        private bool CalledFromToolManager { get; set; }
        /// <summary>
        /// Holds the point ids and tool type that loading and applying read. It is created in the
        /// constructor so that InitializeAsync can fill it before anything else uses it.
        /// </summary>
        private ToolRangeSelectorModel Model { get; set; }
        #endregion

        #region Constructor

        public ToolRangeSelectorViewModel() 
        {
            Model = new ToolRangeSelectorModel();
        }

        public override async Task InitializeAsync(INavigationData navigationData)
        {
            ToolRangeSelectorViewNavigationModel model =
                    navigationData.GetDataOfType<ToolRangeSelectorViewNavigationModel>();

            // These must be set before the load below, because loading and any automatic apply
            // read them. PointIdsToAssign may be null; in that case the decimal-place lookup uses
            // only MeasurementPointId.
            Model.MeasurementPointId = model.MeasurementPointId;
            Model.PointIdsToAssign = model.PointIdsToAssign;
            Model.MeasurementToolType = model.MeasurementToolType;
            CalledFromToolManager = model.CalledFromToolManager;

            // Loading can apply a range, and so push an alert or close the popup, before
            // base.InitializeAsync runs, because the automatic apply happens inside
            // GetToolRangeSelectorViewsAsync.
            await ExecuteAsync(
                async () =>
                {
                    await GetToolRangeSelectorViewsAsync();
                }, false, true);

            await base.InitializeAsync(navigationData);
        }
        #endregion

        #region Public Properties

        public bool ShowToolRangeRecords
        {
            get => _showToolRangeRecords;
            set
            {
                if (value == _showToolRangeRecords) return;

                _showToolRangeRecords = value;
                OnPropertyChanged("ShowToolRangeRecords");
            }
        }

        public bool ShowCombinedToolRangeRecords
        {
            get => _showCombinedToolRangeRecords;
            set
            {
                if (value == _showCombinedToolRangeRecords) return;

                _showCombinedToolRangeRecords = value;
                OnPropertyChanged("ShowCombinedToolRangeRecords");
            }
        }

        /// <summary>
        /// Replacing this object swaps both the range list and the group list at once, and raises a
        /// single change notification for the whole view.
        /// </summary>
        public ToolRangeSelectionView ToolRangeSelectorView
        {
            get => _toolRangeSelectorView;
            set
            {
                if (value == _toolRangeSelectorView) return;

                _toolRangeSelectorView = value;
                OnPropertyChanged("ToolRangeSelectorView");
            }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Runs only for a non-null item. The single range is wrapped in a list so that the single
        /// and combined paths share ApplyToolRangeToMeasurementPointAsync.
        /// </summary>
        public Command<ToolRangeViewModel> SelectToolRangeCommand
        {
            get
            {
                return _selectToolRangeCommand ??
                    (_selectToolRangeCommand = new Command<ToolRangeViewModel>(async (view) =>
                    {
                        await ExecuteAsync(
                            async () =>
                            {
                                await ApplyToolRangeToMeasurementPointAsync(new System.Collections.Generic.List<ToolRangeViewModel> { view });
                            }, false, true);
                    }, (view) => view != null));
            }
        }

        /// <summary>
        /// Choosing a group does not apply it. It only records the choice and re-evaluates whether
        /// the apply command can run. The null-conditional covers the case where
        /// ApplyCombineToolRangeCommand has not been read yet, so its command does not exist.
        /// </summary>
        public Command<ToolRangeSelectorGroupViewModel> SelectCombineToolRangeCommand
        {
            get
            {
                return _selectCombineToolRangeCommand ??
                    (_selectCombineToolRangeCommand = new Command<ToolRangeSelectorGroupViewModel>((view) =>
                    {
                        _selectedGroupViewModel = view;
                        _applyCombineToolRangeCommand?.ChangeCanExecute();
                    }));
            }
        }

        /// <summary>
        /// Enabled only once a group has been chosen. It applies every range in that group
        /// together.
        /// </summary>
        public SydabexCommand ApplyCombineToolRangeCommand
        {
            get
            {
                return _applyCombineToolRangeCommand ??
                    (_applyCombineToolRangeCommand = new SydabexCommand(async () =>
                    {
                        await ExecuteAsync(
                            async () =>
                            {
                                await ApplyToolRangeToMeasurementPointAsync(_selectedGroupViewModel.ToolRangeSelectorViews);
                            }, false, true);
                    }, () => _selectedGroupViewModel != null));
            }
        }

        public SydabexCommand ClosePopupCommand
        {
            get
            {
                return _closePopupCommand ??
                    (_closePopupCommand = new SydabexCommand(async () =>
                    {
                        await ExecuteAsync(CloseToolRangeSelectorAsync, false, false);
                    }));
            }
        }

        /// <summary>
        /// Repeats the initialization load. The two Show flags are only ever set to true in this
        /// class, so a flag raised by an earlier load stays raised.
        /// </summary>
        public SydabexCommand LoadToolRangeSelectorViewsCommand
        {
            get
            {
                return _loadToolRangeSelectorViewsCommand ??
                    (_loadToolRangeSelectorViewsCommand = new SydabexCommand(async () =>
                    {
                        await ExecuteAsync(
                            async () =>
                            {
                                await GetToolRangeSelectorViewsAsync();
                            }, false, true);
                    }));
            }
        }

        #endregion

        #region Other Methods

        /// <summary>
        /// Converts the model's selection data into view-model objects, copying each range field by
        /// field. AddRange is called on the new view's two lists, so the ToolRangeSelectionView
        /// constructor must create them.
        /// </summary>
        private async Task<ToolRangeSelectionView> ComposeToolRangeSelectionViewModelAsync()
        {
            var toolRangeSelectionView = await Model.GetToolRangeSelectorViewsAsync();

            var modelView = new ToolRangeSelectionView()
            {
                ToolApplicationMode = toolRangeSelectionView.ToolApplicationMode
            };

            modelView.ToolRangeSelectorViews.AddRange(toolRangeSelectionView.ToolRangeSelectorViews.Select(range =>
            {
                return new ToolRangeViewModel(
                    range.MeasurementPointId, range.ToolRangeId,
                    range.RangeTitle, range.RangeMode, range.RangeMax,
                    range.RangeMin, range.UnitOfMeasure, range.Resolution);
            }));

            // Each group gets its own freshly converted list of ranges, separate from the flat
            // range list above.
            modelView.ToolRangeSelectorGroupViews.AddRange(toolRangeSelectionView.ToolRangeSelectorGroupViews.Select(item =>
            {
                return new ToolRangeSelectorGroupViewModel
                {
                    MeasurementPointId = item.MeasurementPointId,
                    ToolRangeSelectorViews = item.ToolRangeSelectorViews.Select(range =>
                    {
                        return new ToolRangeViewModel(
                                range.MeasurementPointId,
                                range.ToolRangeId,
                                range.RangeTitle,
                                range.RangeMode,
                                range.RangeMax,
                                range.RangeMin,
                                range.UnitOfMeasure,
                                range.Resolution);
                    }).ToList()
                };
            }));

            return modelView;
        }

        /// <summary>
        /// Decision by mode and count. Outside ToolRangeCombo mode, one range is applied at once
        /// and more than one shows the range list. In ToolRangeCombo mode, one group is applied at
        /// once and more than one shows the group list. For example, combo mode with 3 groups sets
        /// ShowCombinedToolRangeRecords. With zero ranges or groups, nothing is applied and no flag
        /// is set.
        /// </summary>
        private async Task GetToolRangeSelectorViewsAsync()
        {
            ToolRangeSelectorView = await ComposeToolRangeSelectionViewModelAsync();

            if (ToolRangeSelectorView.ToolApplicationMode != ToolApplicationMode.ToolRangeCombo &&
                ToolRangeSelectorView.ToolRangeSelectorViews.Count == 1)
                await ApplyToolRangeToMeasurementPointAsync(ToolRangeSelectorView.ToolRangeSelectorViews);

            if (ToolRangeSelectorView.ToolApplicationMode != ToolApplicationMode.ToolRangeCombo &&
                ToolRangeSelectorView.ToolRangeSelectorViews.Count > 1)
                ShowToolRangeRecords = true;

            if (ToolRangeSelectorView.ToolApplicationMode == ToolApplicationMode.ToolRangeCombo &&
                ToolRangeSelectorView.ToolRangeSelectorGroupViews.Count == 1)
                await ApplyToolRangeToMeasurementPointAsync(ToolRangeSelectorView.ToolRangeSelectorGroupViews.FirstOrDefault().ToolRangeSelectorViews);

            if (ToolRangeSelectorView.ToolApplicationMode == ToolApplicationMode.ToolRangeCombo &&
                ToolRangeSelectorView.ToolRangeSelectorGroupViews.Count > 1)
                ShowCombinedToolRangeRecords = true;
        }

        /// <summary>
        /// If any affected set has fewer decimal places than the range needs, a confirmation alert
        /// is pushed. Accepting writes the range's count to every listed set, including those
        /// already above it. For example, sets at 2 and 4 with a range needing 3 trigger the alert,
        /// and accepting sets both to 3. Accepting and cancelling both end in the broadcast and
        /// close.
        /// </summary>
        private async Task CheckAndUpdateSetDecimalPlaces(System.Collections.Generic.List<DecimalPlacesView> decimalPlacesViews, int toolRangeDesimalPlaces)
        {
            if (decimalPlacesViews.Any(item => item.DecimalPlaces < toolRangeDesimalPlaces))
            {
                var alertModel = new AlertViewNavigationModel()
                {
                    Message = string.Format(Resources.CompanyManager_ApplyToolRangeResolution_Confirmation, toolRangeDesimalPlaces),
                    IsConfirmationAlert = true,
                    AcceptDelegate = async () =>
                    {
                        await Model.UpdateSetDecimalPlacesAsync(
                            decimalPlacesViews.Select(item => new MeasurementSetDescriptor
                            {
                                DecimalPlaces = toolRangeDesimalPlaces,
                                MeasurementSetId = item.MeasurementSetId
                            }).ToList());

                        await CloseAndUpdateMeasurementsAsync();
                    },
                    CancelDelegate = async () =>
                    {
                        await CloseAndUpdateMeasurementsAsync();
                    }
                };
                // Returns right after pushing the alert. The selector popup stays open until one
                // of the alert's delegates closes it.
                await NavigationService.PushPopupAsync<AlertViewModel>(alertModel, true, false);
                return;
            }
            else
            {
                await CloseAndUpdateMeasurementsAsync();
            }
        }

        /// <summary>
        /// All ids are applied in one call. The decimal-place count comes from the first range's
        /// resolution only. The affected sets are found for PointIdsToAssign when it is set,
        /// otherwise for the single MeasurementPointId.
        /// </summary>
        private async Task ApplyToolRangeToMeasurementPointAsync(System.Collections.Generic.List<ToolRangeViewModel> views)
        {
            var ids = views.Select(item => item.ToolRangeId).ToArray();
            await Model.ApplyToolRangeAsync(ids);
            var toolRangeDecimalPlaces = Model.GetDecimalPointPlacesCount(views.FirstOrDefault().Resolution);
            var decimalPlacesViews = await DependencyResolver.Resolve<IMeasurementSetService>().GetDecimalPlacesViewsByPointsAsync(Model.PointIdsToAssign ?? new int[] { Model.MeasurementPointId });
            await CheckAndUpdateSetDecimalPlaces(decimalPlacesViews, toolRangeDecimalPlaces);
        }

        private async Task CloseAndUpdateMeasurementsAsync()
        {
            // The message carries only MeasurementPointId, even when several points were assigned.
            // It is sent before the popup is popped.
            MessagingCenter.Send<BaseViewModel, int>(this, MessagingEnum.ToolRangeSelected.ToString("G"), Model.MeasurementPointId);
            await CloseToolRangeSelectorAsync();
        }

        private async Task CloseToolRangeSelectorAsync()
        {
            await NavigationService.PopPopupAsync();
        }
        #endregion
    }
}

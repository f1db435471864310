/*
 * Drives the popup for changing a measurement's uncertainty and its uncertainty budget. The view
 * model owns a single MuChangePopupModel built from the context. InitializeAsync initialises that
 * model with the measurement and last service batch id, then loads its data behind a shadow
 * animation. Choosing a budget is dispatched on its id, UncertaintyCalculateCommand recalculates,
 * and MuUpdateCommand saves, broadcasts the result and closes. Cleanup disposes the model.
 */
using GalaSoft.MvvmLight.Command;
using Sydabex.Core.Interfaces;
using Sydabex.Mobile.Enums;
using Sydabex.Mobile.Extensions;
using Sydabex.Mobile.Mvvm.Command;
using Sydabex.Mobile.Mvvm.Models.Measurements;
using Sydabex.Mobile.Mvvm.Models.Measurements.UncertaintyBudgets;
using Sydabex.Mobile.Mvvm.NavigationModels;
using Sydabex.Mobile.Mvvm.ViewModels.Common;
using Sydabex.Mobile.NavigationServices;
using SimpleInjector;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Sydabex.Mobile.Mvvm.ViewModels.Measurements.PartialViews
{
    public class MuChangePopupViewModel : BaseViewModel
    {
        private SydabexCommand _muUpdateCommand;
        private SydabexCommand _muUpdateCancelCommand;
        private Command<UncertaintyBudgetModel> _uncertaintyBudgetIdChangedCommand;
        private SydabexCommand _uncertaintyCalculateCommand;
        private MuChangePopupModel _model;

        public override void Cleanup()
        {
            base.Cleanup();
            Model?.Dispose();
        }

        public MuChangePopupModel Model
        {
            get => _model;
            set
            {
                // Static object.Equals tolerates null on either side and defers to the model's own
                // Equals for non-null values.
                if(Equals(value, _model))
                    return;

                _model = value;
                RaisePropertyChanged();
            }
        }

        public MuChangePopupViewModel(ISydabexContext sydabexContext)
        {
            Model = new MuChangePopupModel(sydabexContext);
        }

        public override async Task InitializeAsync(INavigationData navigationData)
        {
            var model = navigationData.GetDataOfType<MuChangePopupViewNavigationModel>();
            // Init is synchronous and completes before loading starts.
            Model.Init(model.MeasurementModel, model.LastServiceMeasurementBatchId);
            
            await ExecuteAsync(Model.LoadDataAsync, showShadowAnimation: true);

            await base.InitializeAsync(navigationData);
        }

        public SydabexCommand MuUpdateCommand =>
            _muUpdateCommand ?? (_muUpdateCommand = new SydabexCommand(async () =>
            {
                await ExecuteAsync(async () =>
                {
                    await Model.MuUpdateAsync();

                    // The payload is a tuple of the measurement id and the possibly null budget
                    // id. Subscribers must register with BaseViewModel as sender and exactly (int,
                    // int?) as argument type to receive it.
                    MessagingCenter.Send<BaseViewModel, (int, int?)>(this, MessagingEnum.MuUpdated.ToString("G"),
                        (Model.DataModel.Id, Model.DataModel.UncertaintyBudgetId));
                    // The pop runs only after the update and the broadcast have both completed.
                    await NavigationService.PopPopupAsync();
                }, showShadowAnimation: false);
            }));

        public SydabexCommand MuUpdateCancelCommand =>
            _muUpdateCancelCommand ?? (_muUpdateCancelCommand = new SydabexCommand(async () =>
            {
                await NavigationService.PopPopupAsync();
            }));

        /// <summary>
        /// The canExecute delegate rejects a null parameter, so the handler never reads Id from a
        /// null budget.
        /// </summary>
        public Command<UncertaintyBudgetModel> UncertaintyBudgetIdChangedCommand =>
            _uncertaintyBudgetIdChangedCommand ?? (_uncertaintyBudgetIdChangedCommand = new Command<UncertaintyBudgetModel>(async (uncertaintyBudgetModel) =>
            {
                await ExecuteAsync(async () =>
                {
                    // Budget ids are treated as cases: null or 0 applies default display settings
                    // from Value, and -1 restores the previous settings. Any other id, e.g. 17,
                    // calls UpdateUncertaintyAsync(17, Description).
                    if (uncertaintyBudgetModel.Id == null || uncertaintyBudgetModel.Id == 0)
                    {
                        Model.SetDefaultUncertaintyDisplaySettings(uncertaintyBudgetModel.Value);
                        return;
                    }

                    if (uncertaintyBudgetModel.Id == -1)
                    {
                        Model.SetPreviousUncertaintyDisplaySettings(uncertaintyBudgetModel.Value);
                        return;
                    }

                    // Id.Value cannot throw here, because the null case returned above.
                    await Model.UpdateUncertaintyAsync(uncertaintyBudgetModel.Id.Value, uncertaintyBudgetModel.Description);
                }, showShadowAnimation: true);
            },  (uncertaintyBudgetModel) => uncertaintyBudgetModel != null));

        public SydabexCommand UncertaintyCalculateCommand =>
            _uncertaintyCalculateCommand ?? (_uncertaintyCalculateCommand = new SydabexCommand(async () =>
            {
                await ExecuteAsync(async () =>
                {
                    // Recalculation is delegated entirely to the model, with the shadow animation
                    // shown while it runs.
                    await Model.UncertaintyCalculateAsync();
                }, showShadowAnimation: true);
            }));
    }
}

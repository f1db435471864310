/*
 * A popup for picking a work status, built-in or custom, for one service order item.
 * InitializeAsync stores the item id on OrderItemWorkStatusModel and loads the custom statuses.
 * Either choice command applies the status through the model and sends WorkStatusUpdated carrying
 * the status. It then sends ServiceOrderItemChanged and closes the popup. Cancel closes the popup
 * without any change.
 */
using System;
using System.Threading.Tasks;
using Sydabex.Core.Lib.Enums;
using Sydabex.Data.Views.Companies;
using Sydabex.Mobile.Enums;
using Sydabex.Mobile.Mvvm.Command;
using Sydabex.Mobile.Mvvm.Models.OrderItems;
using Sydabex.Mobile.Mvvm.NavigationModels;
using Sydabex.Mobile.Mvvm.ViewModels.Common;
using Sydabex.Mobile.NavigationServices;
using Xamarin.Forms;

namespace Sydabex.Mobile.Mvvm.ViewModels.OrderItems {

    public class OrderItemWorkStatusPopupViewModel : BaseViewModel {
        #region Instance Variables
        private Command<WorkStatus> _changeWorkStatusCommand;
        private Command<WorkStatusView> _changeCustomWorkStatusCommand;
        private SydabexCommand _loadCustomWorkStatusesCommand;
        /// <summary>
        /// Holds the item id and the loaded custom statuses, and applies the chosen status. The
        /// constructor creates it; replacing it raises PropertyChanged.
        /// </summary>
        private OrderItemWorkStatusModel _model;
        private SydabexCommand _cancelCommand;
        #endregion

        #region Ctor
        public OrderItemWorkStatusPopupViewModel() {
            this.Model = new OrderItemWorkStatusModel ();
        }
        #endregion

        #region Properties
        public OrderItemWorkStatusModel Model {
            get => this._model;
            set { this._model = value; this.OnPropertyChanged (nameof (Model)); }
        }

        /// <summary>
        /// A built-in status is applied with an empty string as its custom text.
        /// </summary>
        public Command<WorkStatus> ChangeWorkStatusCommand => this._changeWorkStatusCommand ?? (
                                                             this._changeWorkStatusCommand = new Command<WorkStatus> (async (workStatus) => {
                                                                 await this.ExecuteAsync (async () => {
                                                                     // Messages go out in this order: WorkStatusUpdated
                                                                     // from ApplyCustomStatusAsync, then
                                                                     // ServiceOrderItemChanged here, and only then is the
                                                                     // popup popped.
                                                                     await ApplyCustomStatusAsync (workStatus, string.Empty);
                                                                     MessagingCenter.Send<BaseViewModel> (this, MessagingEnum.ServiceOrderItemChanged.ToString ("G"));
                                                                     await this.NavigationService.PopPopupAsync ();
                                                                 }, true);
                                                             }));

        public Command<WorkStatusView> ChangeCustomWorkStatusCommand => this._changeCustomWorkStatusCommand ?? (
                                                                        this._changeCustomWorkStatusCommand = new Command<WorkStatusView> (async (workStatusView) => {
                                                                            await this.ExecuteAsync (async () => {
                                                                                // A custom status applies its underlying WorkStatus
                                                                                // together with its custom text.
                                                                                await ApplyCustomStatusAsync (workStatusView.WorkStatus, workStatusView.CustomWorkStatus);
                                                                                MessagingCenter.Send<BaseViewModel> (this, MessagingEnum.ServiceOrderItemChanged.ToString ("G"));
                                                                                await this.NavigationService.PopPopupAsync ();
                                                                            }, true);
                                                                        }));

        public SydabexCommand CancelCommand => this._cancelCommand ?? (this._cancelCommand = new SydabexCommand (async () => {
                                                                          await this.NavigationService.PopPopupAsync ();
                                                                      }));

        /// <summary>
        /// Shared by both choice commands. The WorkStatusUpdated message carries only the base
        /// WorkStatus, boxed as object, not the custom text.
        /// </summary>
        private async Task ApplyCustomStatusAsync (WorkStatus workStatus, string customWorkStatus) {
            await this.Model.ApplyCustomStatusAsync (workStatus, customWorkStatus);
            MessagingCenter.Send<BaseViewModel, object> (this, MessagingEnum.WorkStatusUpdated.ToString ("G"), workStatus);
        }

        /// <summary>
        /// Reloads the custom statuses; it does the same load that InitializeAsync runs.
        /// </summary>
        public SydabexCommand LoadCustomWorkStatusesCommand => this._loadCustomWorkStatusesCommand ?? (
                                                              this._loadCustomWorkStatusesCommand = new SydabexCommand (async () => {
                                                                  await this.ExecuteAsync (async () => await this.Model.LoadCustomWorkStatusesAsync ());
                                                              }));
        #endregion

        #region Methods
        /// <summary>
        /// Expects OrderItemWorkStatusPopupViewNavigationModel data. The item id is stored on the
        /// model before the load runs, and the base initialization runs last.
        /// </summary>
        public override async Task InitializeAsync (INavigationData navigationData) {
            var currentNavigationData = navigationData.GetDataOfType<OrderItemWorkStatusPopupViewNavigationModel> ();
            this.Model.ServiceOrderItemId = currentNavigationData.ServiceOrderItemId;

            await this.ExecuteAsync (async () => await this.Model.LoadCustomWorkStatusesAsync ());

            await base.InitializeAsync (navigationData);
        }
        #endregion
    }

}

/*
 * Turns requests raised by ChargeViewModel into popup pages pushed over this charges page. The
 * constructor binds a new view model that receives this page, then subscribes six handlers that
 * all follow one sequence. On platforms other than iOS, the handler first passes this page to
 * ISharedContextService. It then builds the popup on the main thread and pushes it with
 * Rg.Plugins.Popup's PushPopupAsync. The signature, picture and notes handlers parse an order id
 * from the sync record's Data, and on iOS they attach the popup to this page before pushing it.
 * The other handlers pass record details and the args' UpdateListCharges value straight to their
 * popups.
 */
using Sydabex.Mobile.Consts;
using Sydabex.Mobile.EventsArgs;
using Sydabex.Mobile.Mvvm.Models.Sync;
using Sydabex.Mobile.Mvvm.ViewModels.Measurements;
using Sydabex.Mobile.Mvvm.ViewModels.Profile;
using Sydabex.Mobile.Mvvm.Views.SignatureStages;
using Sydabex.Mobile.Mvvm.Views.UploadReportPictures;
using Sydabex.Mobile.Sync.Sync;
using Rg.Plugins.Popup.Extensions;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.Mvvm.Views.Measurements
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChargesView : ContentPage
    {
        /// <summary>
        /// The cast reads BindingContext, so it is valid only after the constructor assigns it, and
        /// any other type there makes it throw.
        /// </summary>
        ChargeViewModel ViewModel => (ChargeViewModel)BindingContext;
        /// <summary>
        /// When Charges is null, the lifted comparison is false unless CurrentEmployeeId is also
        /// null. When it is true, it also needs CanChangeCommonChargeStatus to be false.
        /// </summary>
        bool IsOperationNotAllowedToSupervisor => (ViewModel.Charges?.IdEmployee == AppSettings.CurrentEmployeeId && ViewModel.CanChangeCommonChargeStatus == false);

        public ChargesView()
        {
            InitializeComponent();

            this.BindingContext = new ChargeViewModel(this);

            // These subscriptions must come after the assignment above because ViewModel reads
            // BindingContext.
            ViewModel.ServiceOrderItemRecordStatusIdSelectedEvent += ViewModel_ServiceOrderItemRecordStatusIdSelectedEvent;
            ViewModel.TransferChargesEvent += ViewModel_TransferChargesEvent;
            ViewModel.DiscountsEvent += ViewModel_DiscountsEvent;
            ViewModel.GeneralNotesToReportEvent += ViewModel_GeneralNotesToReportEvent;
            ViewModel.ReportPicturesEvent += ViewModel_ReportPicturesEvent;
            ViewModel.SignatureStageEvent += ViewModel_SignatureStageEvent;

          
        }

        private void ViewModel_SignatureStageEvent(object sender, ChangeOrderStatusEventArgs e)
        {
            // The page context reaches the platform service before the popup is shown, and only on
            // platforms other than iOS.
            if (Device.RuntimePlatform != Device.iOS)
            {
                DependencyService.Get<ISharedContextService>().ShareViewContext(this);
            }

            // The push is marshalled to the UI thread regardless of which thread raised the event.
            Device.BeginInvokeOnMainThread(async () =>
            {
                // Data must hold a plain integer; for example, "42" opens the stages for order 42.
                // Any other text makes int.Parse throw inside this lambda, and nothing here
                // catches it.
                var orderId = int.Parse(e.SyncRecord.Data);
                var pageGeneralNotesToReportView = new SignatureStagesView(orderId);

                if (Device.RuntimePlatform == Device.iOS)
                {
                    // On iOS the popup becomes a child of this page before it is pushed, and only
                    // while it has no parent.
                    if (pageGeneralNotesToReportView != null && pageGeneralNotesToReportView.Parent == null)
                    {
                        AddChild(pageGeneralNotesToReportView);
                    }
                }

                await Navigation.PushPopupAsync(pageGeneralNotesToReportView);
            });
        }

        private void ViewModel_ReportPicturesEvent(object sender, ChangeOrderStatusEventArgs e)
        {
            if (Device.RuntimePlatform != Device.iOS)
            {
                DependencyService.Get<ISharedContextService>().ShareViewContext(this);
            }

            Device.BeginInvokeOnMainThread(async () =>
            {
                // This uses the same parse rule as the signature handler: Data must be an integer
                // order id.
                var orderId = int.Parse(e.SyncRecord.Data);
                var pageGeneralNotesToReportView = new UploadReportPicturesView(orderId);

                if (Device.RuntimePlatform == Device.iOS)
                {
                    if (pageGeneralNotesToReportView != null && pageGeneralNotesToReportView.Parent == null)
                    {
                        AddChild(pageGeneralNotesToReportView);
                    }
                }

                await Navigation.PushPopupAsync(pageGeneralNotesToReportView);
            });
        }

        private void ViewModel_GeneralNotesToReportEvent(object sender, ChangeOrderStatusEventArgs e)
        {
            if (Device.RuntimePlatform != Device.iOS)
            {
                DependencyService.Get<ISharedContextService>().ShareViewContext(this);
            }

            Device.BeginInvokeOnMainThread(async () =>
            {
                // The order id is again parsed from Data, and the page is shared on iOS by the
                // same steps as the other order-id handlers.
                var orderId = int.Parse(e.SyncRecord.Data);
                var pageGeneralNotesToReportView = new GeneralNotesToReportView(orderId);

                if (Device.RuntimePlatform == Device.iOS)
                {
                    if (pageGeneralNotesToReportView != null && pageGeneralNotesToReportView.Parent == null)
                    {
                        AddChild(pageGeneralNotesToReportView);
                    }
                }

                await Navigation.PushPopupAsync(pageGeneralNotesToReportView);
            });
        }

        private void ViewModel_DiscountsEvent(object sender, TransferChargeEventArgs e)
        {
            if (Device.RuntimePlatform != Device.iOS)
            {
                DependencyService.Get<ISharedContextService>().ShareViewContext(this);
            }

            Device.BeginInvokeOnMainThread(async () =>
            {
                // The discount popup gets the record's DataRecord() result together with the args'
                // UpdateListCharges value.
                await Navigation.PushPopupAsync(new DiscountsView(e.CurrentSyncRecord.DataRecord(), e.UpdateListCharges));
            });
        }

        private void ViewModel_TransferChargesEvent(object sender, TransferChargeEventArgs e)
        {
            if (Device.RuntimePlatform != Device.iOS)
            {
                DependencyService.Get<ISharedContextService>().ShareViewContext(this);
            }

            Device.BeginInvokeOnMainThread(async () =>
            {
                // The transfer popup is built from the same two inputs as the discount popup.
                await Navigation.PushPopupAsync(new TransferChargeView(e.CurrentSyncRecord.DataRecord(), e.UpdateListCharges));
            });
        }

        private void ViewModel_ServiceOrderItemRecordStatusIdSelectedEvent(object sender, ChangeOrderStatusEventArgs e)
        {
            if (Device.RuntimePlatform != Device.iOS)
            {
                DependencyService.Get<ISharedContextService>().ShareViewContext(this);
            }

            Device.BeginInvokeOnMainThread(async () =>
            {
                // Unlike the order-id handlers, this passes the ids from the record and the raw
                // Data string unparsed.
                await Navigation.PushPopupAsync(new StatusPickerView(e.SyncRecord.IdOrder, e.SyncRecord.IdOrderItem, e.SyncRecord.Data, e.UpdateListCharges));
            });
        }
    }
}

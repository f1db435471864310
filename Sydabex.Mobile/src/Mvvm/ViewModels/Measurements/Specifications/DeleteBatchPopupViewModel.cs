/*
 * Runs the popup that confirms deleting a measurement batch and collects the service comments the
 * delete requires. InitializeAsync takes the order item and batch ids from navigation data, builds
 * the confirmation text and disables deletion. Deletion is enabled only through
 * CommentTextChangedCommand, which checks that the comments are not blank. Note reasons picked in
 * a separate popup come back as NoteReasonSelected messages and are appended to the comments.
 * DeleteBatchCommand deletes through the model, broadcasts the comments, closes the popup and
 * opens the checklist for the same order item.
 */
using Sydabex.Core.Lib.Enums;
using Sydabex.Localization.Properties;
using Sydabex.Mobile.Enums;
using Sydabex.Mobile.Mvvm.Command;
using Sydabex.Mobile.Mvvm.ViewModels.Common;
using Sydabex.Mobile.Mvvm.ViewModels.Specifications;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Sydabex.Mobile.Mvvm.ViewModels.Measurements.Specifications
{
    using Models.Specifications;
    using NavigationModels;
    using NavigationServices;

    public class DeleteBatchPopupViewModel : BaseViewModel
    {
        #region attributes

        private SydabexCommand _deleteBatchCommand;
        private SydabexCommand _commentTextChangedCommand;
        private SydabexCommand _notesButtonSelectedCommand;

        private string _serviceComments;
        private bool _canDeleteBatch;
        private string _measurementsConfirm;

        #endregion

        #region properties

        /// <summary>
        /// Comes only from the navigation model in InitializeAsync and is what the model's delete
        /// call receives.
        /// </summary>
        private int MeasurementBatchId { get; set; }

        private DeleteBatchPopupModel Model { get; set; }

        /// <summary>
        /// Used only to build the checklist navigation model after a successful delete.
        /// </summary>
        private int ServiceOrderItemId { get; set; }

        public MeasurementBatchType BatchType { get; set; }

        /// <summary>
        /// Evaluated on every read, so it follows whatever BatchType was last assigned.
        /// </summary>
        public bool IsAsLeft => BatchType == MeasurementBatchType.AsLeft;

        #endregion

        public override void Cleanup()
        {
            base.Cleanup();

            Model = null;
        }

        public DeleteBatchPopupViewModel()
        {
            Model = new DeleteBatchPopupModel();
        }

        public override Task InitializeAsync(INavigationData navigationData)
        {
            var navigationModel = navigationData.GetDataOfType<DeleteBatchPopupViewNavigationModel>();

            ServiceOrderItemId = navigationModel.ServiceOrderItemId;
            MeasurementBatchId = navigationModel.MeasurementBatchId;

            // Picks the localized AsLeft label for AsLeft batches and the AsFound label for every
            // other batch type.
            var batchTypeValue = navigationModel.BatchType == MeasurementBatchType.AsLeft ? Resources.Measurement_ServiceOrderInfo_AsLeft : Resources.Measurement_ServiceOrderInfo_AsFound;
            // The chosen label fills the placeholder of the localized confirmation format.
            MeasurementsConfirm = string.Format(Resources.Measurement_DeleteMeasurementsConfirm, batchTypeValue);

            // Starts disabled because no comments have been entered yet.
            CanDeleteBatch = false;

            return base.InitializeAsync(navigationData);
        }

        public string ServiceComments
        {
            get => _serviceComments;
            set
            {
                // Skips PropertyChanged when the value is unchanged, the same guard the other
                // setters here use.
                if (value == _serviceComments)
                    return;

                _serviceComments = value;
                OnPropertyChanged(nameof(ServiceComments));
            }
        }

        public bool CanDeleteBatch
        {
            get => _canDeleteBatch;
            set
            {
                if (value == _canDeleteBatch)
                    return;

                _canDeleteBatch = value;
                OnPropertyChanged(nameof(CanDeleteBatch));
            }
        }

        public string MeasurementsConfirm
        {
            get => _measurementsConfirm;
            set
            {
                if (value == _measurementsConfirm)
                    return;

                _measurementsConfirm = value;
                OnPropertyChanged(nameof(MeasurementsConfirm));
            }
        }

        private async Task DeleteBatchCommandAsync(int measurementBatchId, string serviceComments)
        {
            await Model.DeleteBatchCommandAsync(measurementBatchId, serviceComments);
        }

        /// <summary>
        /// Created on first read and cached, so bindings always get the same command instance.
        /// </summary>
        public SydabexCommand DeleteBatchCommand => _deleteBatchCommand ??
            (_deleteBatchCommand = new SydabexCommand(async () =>
            {
                await ExecuteAsync(async () =>
                {

                    // If the delete throws, none of the later steps run: no message is sent and
                    // the popup stays open.
                    await DeleteBatchCommandAsync(MeasurementBatchId, ServiceComments);

                    // Subscribers registered for DeleteBatch receive the comments text that was
                    // saved with the delete.
                    MessagingCenter.Send<BaseViewModel, string>(this, MessagingEnum.DeleteBatch.ToString("G"), ServiceComments);

                    await NavigationService.PopPopupAsync();

                    var navigationModel = new ChecklistViewNavigationModel
                    {
                        ServiceOrderItemId = ServiceOrderItemId
                    };

                    // Navigates without history, so going back does not return to this popup's
                    // underlying page.
                    await NavigationService.NavigateWithoutHistoryAsync<ChecklistViewModel>(navigationModel);

                }, showShadowAnimation: false);
            }));

        /// <summary>
        /// A new command is built on each read, and it only closes the popup.
        /// </summary>
        public SydabexCommand CancelChannelsCommand => new SydabexCommand((async () => await NavigationService.PopPopupAsync()));

        public SydabexCommand NotesButtonSelectedCommand => _notesButtonSelectedCommand ??
           (_notesButtonSelectedCommand = new SydabexCommand(
               async () =>
               {
                   await ExecuteAsync(async () =>
                   {
                       // The pushed popup sends back its choice as a NoteReasonSelected message,
                       // which Subscribe handles.
                       await NavigationService.PushPopupAsync<NotesReasonListPopupViewModel>();

                   }, showShadowAnimation: false);
               }));

        public SydabexCommand CommentTextChangedCommand => _commentTextChangedCommand ??
            (_commentTextChangedCommand = new SydabexCommand(() =>
            {
                // For example "  " leaves deletion disabled and "Seal replaced" enables it; only
                // this command recomputes the flag.
                CanDeleteBatch = !string.IsNullOrWhiteSpace(ServiceComments);
            }));

        public override void Subscribe()
        {
            MessagingCenter.Subscribe<BaseViewModel, string>(this, MessagingEnum.NoteReasonSelected.ToString("G"), (sender, argument) =>
            {
                // A null reason is ignored, so the comments are left unchanged.
                if (argument == null)
                    return;

                // Appends on a new line, e.g. "Leak" plus "Seal replaced" gives "Leak" and "Seal
                // replaced" on two lines; with null comments the text starts with a line break.
                // This does not recompute CanDeleteBatch.
                ServiceComments = ServiceComments + Environment.NewLine + argument;
            });

            base.Subscribe();
        }

        public override void UnSubscribe()
        {
            // Removes the NoteReasonSelected handler so this instance stops appending reasons.
            MessagingCenter.Unsubscribe<BaseViewModel, string>(this, MessagingEnum.NoteReasonSelected.ToString("G"));

            base.UnSubscribe();
        }
    }
}

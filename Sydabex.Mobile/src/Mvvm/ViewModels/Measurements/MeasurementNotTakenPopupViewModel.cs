/*
 * View model for a popup that records why a measurement at one measurement point was not taken.
 * InitializeAsync copies the point id from the navigation data into Model before the model loads
 * its own state. The commands then edit Model: toggling certificate visibility or picking a
 * result. Save and retake each call the model, broadcast the point id and current result under
 * MeasurementNotTakenUpdated through MessagingCenter, and close the popup, in that order.
 */
using System;
using System.Threading.Tasks;
using Sydabex.Core.Lib.Enums;
using Sydabex.Mobile.Enums;
using Sydabex.Mobile.Mvvm.Command;
using Sydabex.Mobile.Mvvm.Models.Measurements;
using Sydabex.Mobile.Mvvm.NavigationModels;
using Sydabex.Mobile.Mvvm.ViewModels.Common;
using Sydabex.Mobile.NavigationServices;
using Xamarin.Forms;

namespace Sydabex.Mobile.Mvvm.ViewModels.Measurements
{
    public sealed class MeasurementNotTakenPopupViewModel : BaseViewModel
    {
        #region Commands

        /// <summary>
        /// Backing fields for the command properties below. Each command is built on first access
        /// and then reused, so bindings get the same instance every time.
        /// </summary>
        private SydabexCommand _displayOnCertificateCheckCommand;
        private SydabexCommand _closePopupCommand;
        private Command<MeasurementNotTakenResult> _changeNotTakenResultCommand;
        private SydabexCommand _saveMeasurementNotTakenResultCommand;
        private SydabexCommand _retakeMeasurementCommand;

        #endregion

        #region Cleanup

        /// <summary>
        /// Runs base cleanup first, then drops the model. Every command reads Model, so none should
        /// run after this.
        /// </summary>
        public override void Cleanup()
        {
            base.Cleanup();

            Model = null;
        }

        #endregion

        /// <summary>
        /// The point id is assigned before the model's initialization so it is already in place
        /// when that call runs. Base initialization runs only after the model has finished loading.
        /// </summary>
        public override async Task InitializeAsync(INavigationData navigationData)
        {
            // Get navigation data
            var navObj = navigationData.GetDataOfType<MeasurementNotTakenPopupViewNavigationModel>();

            // Initialize measurement results
            Model.MeasurementPointId = navObj.MeasurementPointId;
            await Model.InitializeMeasurementNotTakenPopupModelAsync();

            await base.InitializeAsync(navigationData);
        }

        #region Properties

        private MeasurementNotTakenPopupModel _model;

        public MeasurementNotTakenPopupModel Model
        {
            get { return _model; }
            set
            {
                // Skips assignment and notification when the value is unchanged. For example,
                // setting null twice raises PropertyChanged only once.
                if (Equals(value, _model))
                {
                    return;
                }

                _model = value;
                RaisePropertyChanged(() => Model);
            }
        }

        #endregion

        public MeasurementNotTakenPopupViewModel()
        {
            // Created here so that InitializeAsync can assign to Model before any navigation data
            // arrives.
            Model = new MeasurementNotTakenPopupModel();
        }

        #region Commands

        /// <summary>
        /// Flips the flag on each execution: true becomes false, and false becomes true.
        /// </summary>
        public SydabexCommand DisplayOnCertificateCheckCommand => _displayOnCertificateCheckCommand ?? (_displayOnCertificateCheckCommand =
                                                 new SydabexCommand(() => { Model.HideFromCertificate = !Model.HideFromCertificate; }));

        public SydabexCommand ClosePopupCommand => _closePopupCommand ?? (_closePopupCommand =
                                                      new SydabexCommand(async () =>
                                                      {
                                                          await ExecuteAsync(async () => { await NavigationService.PopPopupAsync(); });
                                                      }));

        /// <summary>
        /// The selected result arrives as the command parameter from the binding and is stored on
        /// the model unchanged.
        /// </summary>
        public Command<MeasurementNotTakenResult> ChangeNotTakenResultCommand => _changeNotTakenResultCommand ?? (_changeNotTakenResultCommand =
                                                                                       new Command<MeasurementNotTakenResult>(
                                                                                           result =>
                                                                                           {
                                                                                               Model.MeasurementNotTakenResult = result;
                                                                                           }));

        public SydabexCommand SaveMeasurementNotTakenResultCommand => _saveMeasurementNotTakenResultCommand ?? (_saveMeasurementNotTakenResultCommand =
                                                                         new SydabexCommand(async () =>
                                                                         {
                                                                             await ExecuteAsync(async () =>
                                                                             {
                                                                                 await Model.UpdateNotTakenAsync();

                                                                                 // The sender type argument is BaseViewModel, so
                                                                                 // subscribers must register against that type and
                                                                                 // the enum's "G" name as the message key. The
                                                                                 // payload is a tuple of the point id and the chosen
                                                                                 // result. The message is sent only after
                                                                                 // UpdateNotTakenAsync completes, and the popup
                                                                                 // closes last.
                                                                                 MessagingCenter.Send<BaseViewModel, (int, MeasurementNotTakenResult)>(this, MessagingEnum.MeasurementNotTakenUpdated.ToString("G"),
                                                                                     (Model.MeasurementPointId, Model.MeasurementNotTakenResult));

                                                                                 await NavigationService.PopPopupAsync();
                                                                             });
                                                                         }));

        public SydabexCommand RetakeMeasurementCommand => _retakeMeasurementCommand ?? (_retakeMeasurementCommand =
                                                             new SydabexCommand(async () =>
                                                             {
                                                                 await ExecuteAsync(async () =>
                                                                 {
                                                                     await Model.RetakeMeasurementAsync();
                                                                     // Sends the same message as the save command,
                                                                     // carrying whatever result the model holds once
                                                                     // RetakeMeasurementAsync has finished.
                                                                     MessagingCenter.Send<BaseViewModel, (int, MeasurementNotTakenResult)>(this, MessagingEnum.MeasurementNotTakenUpdated.ToString("G"),
                                                                         (Model.MeasurementPointId, Model.MeasurementNotTakenResult));

                                                                     await NavigationService.PopPopupAsync();
                                                                 });
                                                             }));

        #endregion
    }
}

/*
 * Popup view model that removes a primary tool either from a measurement batch or from a single
 * measurement point. InitializeAsync copies the point id, batch id and tool id from the navigation
 * data. Each unassign command calls the measurement command service, broadcasts
 * PrimaryToolUnassigned with the value true, and then closes the popup. The close command only
 * closes it.
 */
using Sydabex.Core.DependencyInjection;
using Sydabex.Mobile.Enums;
using Sydabex.Mobile.Mvvm.Command;
using Sydabex.Mobile.Mvvm.NavigationModels;
using Sydabex.Mobile.Mvvm.Models.Measurements;
using Sydabex.Mobile.Mvvm.ViewModels.Common;
using Sydabex.Mobile.NavigationServices;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using MeasurementCommon.Service.Services.Measurements.Interfaces;

namespace Sydabex.Mobile.Mvvm.ViewModels.Measurements.Tools
{
    public class UnassignPrimaryToolPopupViewModel : BaseViewModel
    {
        private int _measurementPointId;
        private int _measurementBatchId;
        private int _toolId;

        /// <summary>
        /// These three properties are filled once in InitializeAsync and read by the unassign
        /// methods. The setter raises a change only when the value actually differs.
        /// </summary>
        public int MeasurementPointId
        {
            get => _measurementPointId;
            set
            {
                if (value == _measurementPointId) return;

                _measurementPointId = value;
                RaisePropertyChanged("MeasurementPointId");
            }
        }

        public int MeasurementBatchId
        {
            get => _measurementBatchId;
            set
            {
                if (value == _measurementBatchId) return;

                _measurementBatchId = value;
                RaisePropertyChanged("MeasurementBatchId");
            }
        }

        public int ToolId
        {
            get => _toolId;
            set
            {
                if (value == _toolId) return;

                _toolId = value;
                RaisePropertyChanged("ToolId");
            }
        }

        #region Commands
        /// <summary>
        /// Each read of this property builds a new command instance, with no can-execute condition,
        /// so the button is always enabled.
        /// </summary>
        public SydabexCommand UnassignPrimaryToolFromBatchCommand
        {
            get
            {
                return new SydabexCommand(async () =>
                {
                    await ExecuteAsync(UnassignPrimaryToolFromBatch, false, false);
                });
            }
        }

        public SydabexCommand UnassignPrimaryToolFromPointCommand
        {
            get
            {
                return new SydabexCommand(async () =>
                {
                    await ExecuteAsync(UnassignPrimaryToolFromPoint, false, false);
                });
            }
        }

        public SydabexCommand ClosePopupCommand
        {
            get
            {
                return new SydabexCommand(async () =>
                {
                    await ExecuteAsync(ClosePopup, false, false);
                });
            }
        }
        #endregion

        #region Override Methods
        /// <summary>
        /// Copies the ids before base initialization. The unassign methods read these properties
        /// rather than the navigation data.
        /// </summary>
        public override Task InitializeAsync(INavigationData navigationData)
        {
            UnassignPrimaryToolPopupViewNavigationModel model =
                navigationData.GetDataOfType<UnassignPrimaryToolPopupViewNavigationModel>();

            MeasurementPointId = model.MeasurementPointId;
            MeasurementBatchId = model.MeasurementBatchId;
            ToolId = model.ToolId;

            return base.InitializeAsync(navigationData);
        }
        #endregion

        #region Other Methods
        /// <summary>
        /// Uses the batch id and the tool id; the point id is not used on this path. The broadcast
        /// is sent only after the service call completes, and the popup closes after that.
        /// </summary>
        public async Task UnassignPrimaryToolFromBatch()
        {
            var measurementService = DependencyResolver.Resolve<IMeasurementCommandService>();
            await measurementService.UnassignPrimaryToolFromBatchAsync(MeasurementBatchId, ToolId);
            MessagingCenter.Send<BaseViewModel, object>(this, MessagingEnum.PrimaryToolUnassigned.ToString("G"), true);
            await NavigationService.PopPopupAsync();
        }

        /// <summary>
        /// Passes only the point id to the service; the tool id and batch id are not used on this
        /// path.
        /// </summary>
        public async Task UnassignPrimaryToolFromPoint()
        {
            var measurementService = DependencyResolver.Resolve<IMeasurementCommandService>();
            await measurementService.UnassignPrimaryToolFromPointAsync(MeasurementPointId);
            MessagingCenter.Send<BaseViewModel, object>(this, MessagingEnum.PrimaryToolUnassigned.ToString("G"), true);
            await NavigationService.PopPopupAsync();
        }

        /// <summary>
        /// Closes the popup without calling the service or sending any message, so subscribers see
        /// no change.
        /// </summary>
        public async Task ClosePopup()
        {
            await NavigationService.PopPopupAsync();
        }
        #endregion
    }
}

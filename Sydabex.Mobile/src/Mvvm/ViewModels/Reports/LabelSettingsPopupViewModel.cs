/*
 * Lets the user pick a starting row and column for printing labels, reports the choice to the rest
 * of the app through MessagingCenter, and then closes the popup. InitializeAsync must run before
 * either command: it builds Model from the navigation data (available row and column counts,
 * report definition and order-level flag), and both commands read Model. Setting the position
 * sends one of two messages depending on the order-level flag, then pops the popup. Closing only
 * pops it.
 */
using System.Threading.Tasks;
using Sydabex.Mobile.Mvvm.Command;
using Sydabex.Mobile.Mvvm.DataModels.LabelReports;
using Sydabex.Mobile.Mvvm.ViewModels.Common;
using Sydabex.Mobile.NavigationServices;
using Sydabex.Mobile.Mvvm.NavigationModels;
using Sydabex.Mobile.Enums;
using Xamarin.Forms;

namespace Sydabex.Mobile.Mvvm.ViewModels.Reports
{
    public sealed class LabelSettingsPopupViewModel : BaseViewModel
    {
        private SydabexCommand _setStartingPositionCommand;
        private SydabexCommand _closePopupCommand;
        private LabelSettingsPopupDataModel _model;

        public LabelSettingsPopupDataModel Model
        {
            get => _model;
            set
            {
                _model = value;
                OnPropertyChanged(nameof(Model));
            }
        }

        /// <summary>
        /// Replacing Model raises a change notification, so bound controls pick up the new row and
        /// column limits.
        /// </summary>
        public override Task InitializeAsync(INavigationData navigationData)
        {
            var navigationModel = navigationData.GetDataOfType<LabelSettingsPopupViewNavigationModel>();

            Model = new LabelSettingsPopupDataModel(navigationModel.AvailableRowCount,
                navigationModel.AvailableColumnCount, navigationModel.ReportDefinition, navigationModel.OrderLevelReport);

            return base.InitializeAsync(navigationData);
        }

        /// <summary>
        /// The command is created on first access and then cached, so bindings always get the same
        /// instance.
        /// </summary>
        public SydabexCommand SetStartingPositionCommand => _setStartingPositionCommand ?? (_setStartingPositionCommand = new SydabexCommand(
            async () =>
            {
                // If either value fails validation, nothing is sent and the popup stays open so
                // the user can correct the input.
                if (Model.StartRow.Validate() && Model.StartColumn.Validate())
                {
                    if (Model.OrderLevelReport)
                    {
                        // GetValueOrDefault turns a missing row or column into 0. Subscribers
                        // receive the message only if they register with sender type BaseViewModel
                        // and payload type (int, int, int), in the order row, column, report
                        // definition.
                        MessagingCenter.Send<BaseViewModel, (int, int, int)>(this, nameof(MessagingEnum.OrderLabelPrintStartingPositionAquired), (Model.StartRow.Value.GetValueOrDefault(), Model.StartColumn.Value.GetValueOrDefault(), Model.ReportDefinition));
                    }
                    else
                    {
                        MessagingCenter.Send<BaseViewModel, (int, int, int)>(this, nameof(MessagingEnum.ItemLabelPrintStartingPositionAquired), (Model.StartRow.Value.GetValueOrDefault(), Model.StartColumn.Value.GetValueOrDefault(), Model.ReportDefinition));
                    }

                    // The popup is popped only after the message has been sent.
                    await NavigationService.PopPopupAsync(true);
                }
            }));

        public SydabexCommand ClosePopupCommand => _closePopupCommand ?? (_closePopupCommand = new SydabexCommand(
                async () =>
                {
                    await ExecuteAsync(async () => await NavigationService.PopPopupAsync(true));
                }));
    }
}

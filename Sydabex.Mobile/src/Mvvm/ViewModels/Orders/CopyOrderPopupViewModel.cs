/*
 * Copies one service order and lets the user choose whether its measurement form, technician
 * assignments and tool assignment come along. Three booleans hold those choices, and each switch
 * command flips one of them through its setter. InitializeAsync stores the source order id. The
 * copy command reads that id, builds a flag set from the booleans, calls the orders service,
 * broadcasts the new order's id through MessagingCenter and then closes the popup. Closing without
 * copying only pops the popup.
 */
using System.Threading.Tasks;
using Sydabex.Core.DependencyInjection;
using Sydabex.Mobile.Mvvm.Command;
using Sydabex.Mobile.Mvvm.NavigationModels;
using Sydabex.Mobile.Mvvm.ViewModels.Common;
using Sydabex.Mobile.NavigationServices;
using Sydabex.Services.Services.Orders.Interfaces;
using Sydabex.Core.Lib.Enums;
using Sydabex.Mobile.Enums;
using Xamarin.Forms;


namespace Sydabex.Mobile.Mvvm.ViewModels.Orders
{
    /// <summary>
    /// Popup that copies a service order, letting the user choose which related data comes along;
    /// all options start selected.
    /// </summary>
    public class CopyOrderPopupViewModel : BaseViewModel
    {
        private bool _isCopyMeasurementFormSelected = true;
        private bool _isTechnicianAssignmentsSelected = true;
        private bool _isToolSelected = true;

        /// <summary>
        /// This is assigned only by InitializeAsync, from the navigation model.
        /// </summary>
        private int _serviceOrderId;
        private SydabexCommand _copyOrderCommand;
        private SydabexCommand _closePopupCommand;
        private SydabexCommand _measurementFormSwitchCommand;
        private SydabexCommand _technicianAssignmentsSwitchCommand;
        private SydabexCommand _toolSwitchCommand;


        public bool IsCopyMeasurementFormSelected
        {
            get => _isCopyMeasurementFormSelected;
            set
            {
                // All three setters return early when the value is unchanged, so setting the same
                // value twice raises no extra PropertyChanged.
                if (value == _isCopyMeasurementFormSelected)
                {
                    return;
                }

                _isCopyMeasurementFormSelected = value;
                OnPropertyChanged(nameof(IsCopyMeasurementFormSelected));
            }
        }

        public bool IsTechnicianAssignmentsSelected
        {
            get => _isTechnicianAssignmentsSelected;
            set
            {
                if (value == _isTechnicianAssignmentsSelected)
                {
                    return;
                }

                _isTechnicianAssignmentsSelected = value;
                OnPropertyChanged(nameof(IsTechnicianAssignmentsSelected));
            }
        }

        public bool IsToolSelected
        {
            get => _isToolSelected;
            set
            {
                if (value == _isToolSelected)
                {
                    return;
                }

                _isToolSelected = value;
                OnPropertyChanged(nameof(IsToolSelected));
            }
        }

        public SydabexCommand MeasurementFormSwitchCommand => _measurementFormSwitchCommand ?? (_measurementFormSwitchCommand = new SydabexCommand(
               () =>
               {
                   // The toggle goes through the property setter rather than the field, so the
                   // bound switch receives PropertyChanged.
                   IsCopyMeasurementFormSelected = !IsCopyMeasurementFormSelected;
               }));

        public SydabexCommand TechnicianAssignmentsSwitchCommand => _technicianAssignmentsSwitchCommand ?? (_technicianAssignmentsSwitchCommand = new SydabexCommand(
              () =>
              {
                  IsTechnicianAssignmentsSelected = !IsTechnicianAssignmentsSelected;
              }));

        public SydabexCommand ToolSwitchCommand => _toolSwitchCommand ?? (_toolSwitchCommand = new SydabexCommand(
              () =>
              {
                  IsToolSelected = !IsToolSelected;
              }));

        public SydabexCommand CopyOrderCommand => _copyOrderCommand ?? (_copyOrderCommand = new SydabexCommand(async () =>
        {
            await ExecuteAsync(async () =>
            {          
                // The orders service is resolved each time the copy runs, not held in a field.
                var svc = DependencyResolver.Resolve<IOrdersService>();
                // Flags are combined bitwise, so any subset of the three options is valid; with
                // none selected only the order itself is copied with CopyOrderFlag.None.
                var copyFlags = CopyOrderFlag.None;
                // For example, with the measurement form and tools on and technicians off, the
                // result is MeasurementForm | ToolAssignment, and TechnicianAssignments is absent.
                copyFlags |= IsCopyMeasurementFormSelected ? CopyOrderFlag.MeasurementForm : CopyOrderFlag.None;
                copyFlags |= IsTechnicianAssignmentsSelected ? CopyOrderFlag.TechnicianAssignments : CopyOrderFlag.None;
                copyFlags |= IsToolSelected ? CopyOrderFlag.ToolAssignment : CopyOrderFlag.None;

                // The service returns the id of the new order, which is broadcast so listeners can
                // open or refresh it before the popup closes.
                int newServiceOrderId = await svc.CopyServiceOrderAsync(_serviceOrderId, copyFlags);

                // The message is sent with BaseViewModel as the sender type and an int payload. A
                // subscriber must use the same type arguments and message name to receive it.
                MessagingCenter.Send<BaseViewModel, int>(this, nameof(MessagingEnum.ServiceOrderCopied), newServiceOrderId);
                // The popup closes only after the service call and the message have completed. An
                // exception before this line skips the close.
                await NavigationService.PopPopupAsync(true);
            }, false, true);
        }));

        public SydabexCommand ClosePopupCommand => _closePopupCommand ?? (_closePopupCommand = new SydabexCommand(
               async () =>
               {
                   // This closes the popup without calling the service and without sending the
                   // copied-order message.
                   await NavigationService.PopPopupAsync();
               }));

        public override Task InitializeAsync(INavigationData navigationData)
        {
            // Expects the navigation data to hold a CopyOrderPopupViewNavigationModel.
            var navigationModel = navigationData.GetDataOfType<CopyOrderPopupViewNavigationModel>();
            // The order id is stored once at initialization; copying before this runs would use 0.
            _serviceOrderId = navigationModel.ServiceOrderId;
            // Nothing here is awaited, so the base task is returned directly instead of making
            // this method async.
            return base.InitializeAsync(navigationData);
        }
    }
}

/*
 * Edits one service order item field on a measurement screen: each command writes the user's input
 * into the shared Model and then saves it through Model.UpdateServiceOrderItemFieldAsync.
 * InitializeAsync has to run first, because it takes the model from the navigation data and every
 * command and message handler dereferences Model. Picking a date or date-time is a round trip. A
 * command opens a selector popup that carries an event name, and the chosen DateTime comes back
 * through MessagingCenter to the handlers registered in Subscribe. UnSubscribe removes those
 * handlers, and Cleanup drops the model reference.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;

using Sydabex.Mobile.Enums;
using Sydabex.Mobile.Mvvm.Command;
using Sydabex.Mobile.Mvvm.Models.Measurements;
using Sydabex.Mobile.Mvvm.NavigationModels;
using Sydabex.Mobile.Mvvm.ViewModels.Common;
using Sydabex.Mobile.NavigationServices;

using Xamarin.Forms;

namespace Sydabex.Mobile.Mvvm.ViewModels.Measurements
{
    public class ServiceOrderItemFieldViewModel : BaseViewModel
    {
        private SydabexCommand _updateBooleanValueCommand;
        private SydabexCommand _showDateSelectorPopupAsync;
        private SydabexCommand _showDateTimeSelectorPopupAsync;
        private SydabexCommand _serviceOrderItemFieldChangedCommand;

        public ServiceOrderItemFieldModel Model { get; set; }

        public override void Cleanup()
        {
            base.Cleanup();
            Model = null;
        }

        public override void Subscribe()
        {
            // The handler is keyed by the message name and the BaseViewModel sender type, not by
            // field. The Type check below makes fields that are not dates ignore a date selection.
            MessagingCenter.Subscribe<BaseViewModel, DateTime>(this, MessagingEnum.ServiceOrderItemFieldDateSelected.ToString("G"), async (sender, argument) =>
            {
                await ExecuteAsync(async () =>
                {
                    if (Model.Type == ServiceOrderItemFieldType.Date)
                    {
                        // The date is written with the current culture's format. The date-time
                        // handler below writes with the invariant culture.
                        Model.DateValue = argument.ToString(CultureInfo.CurrentCulture);
                        await Model.UpdateServiceOrderItemFieldAsync();
                    }
                }, false);
            });

            MessagingCenter.Subscribe<BaseViewModel, DateTime>(this, MessagingEnum.ServiceOrderItemFieldDateTimeSelected.ToString("G"), async (sender, argument) =>
            {
                await ExecuteAsync(async () =>
                {
                    if (Model.Type == ServiceOrderItemFieldType.DateTime)
                    {
                        Model.DateTimeValue = argument.ToString(CultureInfo.InvariantCulture);
                        await Model.UpdateServiceOrderItemFieldAsync();
                    }
                }, false);
            });
        }

        public override void UnSubscribe()
        {
            MessagingCenter.Unsubscribe<BaseViewModel, DateTime>(this, MessagingEnum.ServiceOrderItemFieldDateSelected.ToString("G"));
            MessagingCenter.Unsubscribe<BaseViewModel, DateTime>(this, MessagingEnum.ServiceOrderItemFieldDateTimeSelected.ToString("G"));
        }

        /// <summary>
        /// The command is created on the first read and cached in its backing field, so bindings
        /// get the same instance every time.
        /// </summary>
        public SydabexCommand UpdateServiceOrderItemFieldCommand
        {
            get
            {
                return _serviceOrderItemFieldChangedCommand ?? (_serviceOrderItemFieldChangedCommand = new SydabexCommand(async () =>
                {
                    await ExecuteAsync(async () =>
                    {
                        await Model.UpdateServiceOrderItemFieldAsync();
                    }, false);
                }));
            }
        }

        public SydabexCommand UpdateBooleanValueCommand
        {
            get
            {
                return _updateBooleanValueCommand ?? (_updateBooleanValueCommand = new SydabexCommand(async () =>
                {
                    await ExecuteAsync(async () =>
                    {
                        // The stored value is inverted rather than read from the control, so each
                        // execution flips it once and then saves it.
                        Model.BooleanValue = !Model.BooleanValue;
                        await Model.UpdateServiceOrderItemFieldAsync();
                    }, false);
                }));
            }
        }

        public SydabexCommand ShowDateSelectorPopupAsync
        {
            get
            {
                return _showDateSelectorPopupAsync ?? (_showDateSelectorPopupAsync = new SydabexCommand(async () =>
                {
                    // The current culture is used to parse. If Model.Value is null, empty or not
                    // parseable, the popup opens at the current local time.
                    bool isDate = DateTime.TryParse(Model.Value, out DateTime valueAsDateTime);

                    var navigationModel = new SelectDatePopupViewNavigationModel
                    {
                        Date = isDate ? valueAsDateTime : DateTime.Now,
                        EventName = MessagingEnum.ServiceOrderItemFieldDateSelected.ToString("G")
                    };

                    // The popup is told to report the result under
                    // ServiceOrderItemFieldDateSelected, which the date handler in Subscribe
                    // listens for.
                    await NavigationService.PushPopupAsync<SelectDatePopupViewModel>(navigationModel, true);
                }));
            }
        }

        public SydabexCommand ShowDateTimeSelectorPopupAsync
        {
            get
            {
                return _showDateTimeSelectorPopupAsync ?? (_showDateTimeSelectorPopupAsync = new SydabexCommand(async () =>
                {
                    // This uses the same fallback as the date popup: an unparseable Model.Value
                    // starts the picker at the current local time.
                    bool isDate = DateTime.TryParse(Model.Value, out DateTime valueAsDateTime);

                    var navigationModel = new SelectDateTimePopupViewNavigationModel
                    {
                        Date = isDate ? valueAsDateTime : DateTime.Now,
                        EventName = MessagingEnum.ServiceOrderItemFieldDateTimeSelected.ToString("G")
                    };

                    // The event name is set to ServiceOrderItemFieldDateTimeSelected, so the
                    // result reaches only the date-time handler registered in Subscribe.
                    await NavigationService.PushPopupAsync<SelectDateTimePopupViewModel>(navigationModel, true);
                }));
            }
        }

        public override Task InitializeAsync(INavigationData navigationData)
        {
            // The navigation data must carry a ServiceOrderItemFieldNavigationModel, and its field
            // model becomes the Model that every command edits.
            var data = navigationData.GetDataOfType<ServiceOrderItemFieldNavigationModel>();
            Model = data.ServiceOrderItemFieldModel;

            return base.InitializeAsync(navigationData);
        }
    }
}

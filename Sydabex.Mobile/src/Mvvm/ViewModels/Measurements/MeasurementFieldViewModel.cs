/*
 * Presents one measurement field for editing and saves each change through its model.
 * InitializeAsync must run first, because it builds the MeasurementFieldModel that every command
 * reads from the navigation data. Value edits and boolean toggles call UpdateMeasurementFieldAsync
 * inside the base ExecuteAsync. Date editing has two parts: one command opens a date popup, and a
 * messaging subscription receives the picked date and saves it.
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
    public sealed class MeasurementFieldViewModel : BaseViewModel
    {
        #region Defines

        private SydabexCommand _customFieldChangedCommand;
        private SydabexCommand _updateBooleanValueCommand;
        private SydabexCommand _showDateSelectorPopupAsync;
        private SydabexCommand _showCustomFieldHistoryPopupCommand;
        private MeasurementFieldModel _model;

        #endregion

        #region Properties

        public MeasurementFieldModel Model
        {
            get => _model;
            set
            {
                // The static Equals(object, object) is used, so an Equals override on the model
                // type decides what counts as unchanged.
                if (Equals(value, _model)) return;
                _model = value;
                RaisePropertyChanged();
            }
        }

        #endregion

        #region Commands

        public SydabexCommand UpdateMeasurementFieldCommand =>
            _customFieldChangedCommand ??
            (_customFieldChangedCommand = new SydabexCommand((async () =>
            {
                await ExecuteAsync(async () => { await Model.UpdateMeasurementFieldAsync(); });
            })));

        public SydabexCommand UpdateBooleanValueCommand =>
            _updateBooleanValueCommand ??
            (_updateBooleanValueCommand = new SydabexCommand((async () =>
            {
                await ExecuteAsync(async () =>
                {
                    // Flips the value before saving, so a field at false is stored as true.
                    Model.BooleanValue = !Model.BooleanValue;
                    await Model.UpdateMeasurementFieldAsync();
                });
            })));

        public SydabexCommand ShowDateSelectorPopupAsync =>
            _showDateSelectorPopupAsync ??
            (_showDateSelectorPopupAsync = new SydabexCommand(async () =>
            {
                // Starts the picker at the field's current value when Model.Value parses as a
                // date, otherwise at the current time, for example when the value is null or
                // empty.
                var result = DateTime.TryParse(Model.Value, out var _result);
                // The event name tells the popup which message to send back; the handler
                // registered in Subscribe listens under the same name.
                var navigation = new SelectDatePopupViewNavigationModel
                {
                    Date = result ? _result : DateTime.Now,
                    EventName = nameof(MessagingEnum.MeasurementFieldDateSelected)
                };

                await NavigationService.PushPopupAsync<SelectDatePopupViewModel>(navigation);
            }));

        public SydabexCommand ShowCustomFieldHistoryPopupCommand => _showCustomFieldHistoryPopupCommand ?? (_showCustomFieldHistoryPopupCommand = new SydabexCommand((async () =>
        {
            var navigation = new СustomFieldHistoryPopupViewNavigationModel()
            {
                Model = Model
            };

            await NavigationService.PushPopupAsync<CustomFieldHistoryPopupViewModel>(navigation);
        })));

        #endregion

        #region Override
        public override Task InitializeAsync(INavigationData navigationData)
        {
            var navModel = navigationData.GetDataOfType<MeasurementFieldViewNavigationModel>();

            Model = new MeasurementFieldModel(navModel.MeasurementFieldModel);

            return base.InitializeAsync(navigationData);
        }

        public override void Cleanup()
        {
            base.Cleanup();

            // Null-conditional because Cleanup can run before InitializeAsync has set a model.
            Model?.Dispose();
        }

        public override void Subscribe()
        {
            // Accepts a DateTime from any BaseViewModel sender. Because the message name is
            // shared, every subscribed instance receives it, and only fields of Date type act on
            // it.
            MessagingCenter.Subscribe<BaseViewModel, DateTime>(this, nameof(MessagingEnum.MeasurementFieldDateSelected),
                async (sender, argument) =>
                {
                    await ExecuteAsync(async () =>
                    {
                        if (Model.Type == CustomFieldType.Date)
                        {
                            // Stored as a short date string using the "d" pattern of the current
                            // culture, then saved.
                            Model.DateValue = argument.ToString("d");
                            await Model.UpdateMeasurementFieldAsync();
                        }
                    });
                });
        }

        public override void UnSubscribe()
        {
            // Uses the same sender type, argument type and message name as Subscribe, so the
            // handler registered there is the one removed.
            MessagingCenter.Unsubscribe<BaseViewModel, DateTime>(this, nameof(MessagingEnum.MeasurementFieldDateSelected));
        }
        #endregion
    }
}

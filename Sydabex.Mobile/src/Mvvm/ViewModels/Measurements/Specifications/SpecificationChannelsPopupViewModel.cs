/*
 * Edits the channel count and multiple-channel logic of a specification measurement point that
 * arrives in the navigation data. InitializeAsync copies the point's name, count and type into
 * this popup's own properties, builds the localized list of four logic options, and sets the count
 * bounds. Choosing GetBest disables the count and forces it to 1. All edits stay local until
 * ApplyChannelsCommand writes count and type back to the shared point view model and closes the
 * popup. Cancel closes the popup without writing anything back.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using Sydabex.Core.DependencyInjection;
using Sydabex.Core.Lib.Enums;
using Sydabex.Localization.Properties;
using Sydabex.Mobile.Enums;
using Sydabex.Mobile.Mvvm.Command;
using Sydabex.Mobile.Mvvm.NavigationModels;
using Sydabex.Mobile.Mvvm.ViewModels.Common;
using Sydabex.Mobile.Mvvm.ViewModels.Specifications;
using Sydabex.Mobile.NavigationServices;
using Sydabex.Services.Services.Globalization.Interfaces;
using Xamarin.Forms;

namespace Sydabex.Mobile.Mvvm.ViewModels.Measurements.Specifications
{
    public class SpecificationChannelsPopupViewModel : BaseViewModel
    {
        private SpecificationMeasurementPointViewModel _specificationMeasurementPointViewModel;

        private int _channelsType;

        private int _channelsCount;
        private int _channelsCountMinValue;
        private int _channelsCountMaxValue;

        private bool _isChannelsCountEnabled;
        private string _specificationMeasurementName;

        private List<KeyValuePair<int, string>> _multipleChannelLogicList;

        /// <summary>
        /// Drops the point view model reference. ApplyChannelsCommand dereferences that field, so
        /// it must not run after Cleanup.
        /// </summary>
        public override void Cleanup()
        {
            base.Cleanup();
            _specificationMeasurementPointViewModel = null;
            MultipleChannelLogicList = null;
        }
        public override Task InitializeAsync(INavigationData navigationData)
        {
            var viewNavigationModel = navigationData.GetDataOfType<SpecificationChannelsPopupViewNavigationModel>();
            // The point view model is dereferenced immediately, so the navigation model must carry
            // one.
            _specificationMeasurementPointViewModel = viewNavigationModel.SpecificationMeasurementPointViewModel;
            SpecificationMeasurementName = _specificationMeasurementPointViewModel.SpecificationMeasurementName;
            // The count is copied before the type so that a GetBest type can override it. For
            // example, a point with count 4 and GetBest gets count 4 first, and then the type
            // handler resets it to 1. Reversing the order would leave 4.
            ChannelsCount = _specificationMeasurementPointViewModel.ChannelCount;
            ChannelsType = (int)_specificationMeasurementPointViewModel.ChannelsType;
            // Running the handler here as well as from the setter only reassigns the same values,
            // so a second run is harmless.
            OnChannelsTypeChanged(ChannelsType);

            var globalizationService = DependencyResolver.Resolve<IGlobalizationService>();
            // Each key is the enum value cast to int, which matches how ChannelsType is stored. A
            // selected key can therefore map straight back to the enum.
            MultipleChannelLogicList = new List<KeyValuePair<int, string>>()
            {
                new KeyValuePair <int, string> ((int)MultipleChannelLogic.CombinedFromAll, globalizationService.GetString("Sydabex_CalculateType_CombinedDescription", (CultureInfo)null)),
                new KeyValuePair <int, string> ((int)MultipleChannelLogic.IndividualAcrossChannels, globalizationService.GetString("Sydabex_CalculateType_IndividualAcrossDescription", (CultureInfo)null)),
                new KeyValuePair <int, string> ((int)MultipleChannelLogic.IndividualDownChannels, globalizationService.GetString("Sydabex_CalculateType_IndividualDownDescription", (CultureInfo)null)),
                new KeyValuePair <int, string> ((int)MultipleChannelLogic.GetBest, globalizationService.GetString("Sydabex_CalculateType_OneOfDescription", (CultureInfo)null)),
            };

            // These bounds are only exposed for binding. This class does not clamp ChannelsCount
            // to them.
            ChannelsCountMaxValue = 100;
            ChannelsCountMinValue = 1;

            return base.InitializeAsync(navigationData);
        }

        public List<KeyValuePair <int, string>> MultipleChannelLogicList
        {
            get => _multipleChannelLogicList;
            set
            {
                if (value ==_multipleChannelLogicList)
                {
                    return;
                }

                _multipleChannelLogicList = value;
                OnPropertyChanged();
            }
        }
        public string SpecificationMeasurementName
        {
            get => _specificationMeasurementName;
            set
            {
                if (value == _specificationMeasurementName)
                {
                    return;
                }

                _specificationMeasurementName = value;
                OnPropertyChanged();
            }
        }

        public int ChannelsCountMinValue
        {
            get => _channelsCountMinValue;
            set
            {
                if (value == _channelsCountMinValue)
                {
                    return;
                }

                _channelsCountMinValue = value;
                OnPropertyChanged();
            }
        }
        public int ChannelsCountMaxValue
        {
            get => _channelsCountMaxValue;
            set
            {
                if (value == _channelsCountMaxValue)
                {
                    return;
                }

                _channelsCountMaxValue = value;
                OnPropertyChanged();
            }
        }
        public int ChannelsType
        {
            get => _channelsType;
            set
            {
                if (value == _channelsType)
                {
                    return;
                }

                _channelsType = value;
                OnPropertyChanged();

                // The check above returns early on an equal value, so a type equal to the starting
                // 0 never reaches this handler from here; InitializeAsync calls it directly.
                OnChannelsTypeChanged(value);
            }
        }

        private void OnChannelsTypeChanged(int value)
        {
            // The count is editable for every logic except GetBest. Switching back from GetBest
            // re-enables the field but keeps the count at 1.
            IsChannelsCountEnabled = value != (int)MultipleChannelLogic.GetBest;

            if (!IsChannelsCountEnabled)
            {
                ChannelsCount = 1;
            }
        }

        public bool IsChannelsCountEnabled
        {
            get => _isChannelsCountEnabled;
            set
            {
                if (value == _isChannelsCountEnabled)
                {
                    return;
                }

                _isChannelsCountEnabled = value;
                OnPropertyChanged();
            }
        }

        public int ChannelsCount
        {
            get => _channelsCount;
            set
            {
                if (value == _channelsCount)
                {
                    return;
                }

                _channelsCount = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// A new command is built on each read. The point view model is the same object the opener
        /// holds, so writing count and then type (cast back to the enum) makes the edits visible to
        /// the opener once the popup closes.
        /// </summary>
        public SydabexCommand ApplyChannelsCommand => new SydabexCommand(async () =>
        {
            IsBusy = true;

            _specificationMeasurementPointViewModel.ChannelCount = ChannelsCount;
            _specificationMeasurementPointViewModel.ChannelsType = (MultipleChannelLogic)ChannelsType;

            IsBusy = false;

            await NavigationService.PopPopupAsync();
        });

        /// <summary>
        /// Because edits were kept in this popup's fields, closing without assigning leaves the
        /// point unchanged.
        /// </summary>
        public SydabexCommand CancelChannelsCommand => new SydabexCommand(async () =>
        {
            await NavigationService.PopPopupAsync();
        });


    }
}

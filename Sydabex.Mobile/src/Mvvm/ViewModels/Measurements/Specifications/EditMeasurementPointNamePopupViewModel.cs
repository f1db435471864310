/*
 * Edits the name and measured parameter of a single specification measurement point in a popup.
 * InitializeAsync copies the point's current name and parameter id into bindable properties and
 * builds the picker list from the point's parameters, keeping only those that match its tool type.
 * ApplyChangeNameCommand writes the edited values straight back onto the same point object that
 * came in the navigation data, so the caller sees the change without another message. Cancelling
 * only closes the popup, so the point keeps its values.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq;
using Sydabex.Data.Views.Tools;
using Sydabex.Mobile.Extensions;
using Sydabex.Mobile.Mvvm.Command;
using Sydabex.Mobile.Mvvm.ViewModels.Common;
using System.Collections.ObjectModel;
using Sydabex.Mobile.Mvvm.ViewModels.Specifications;
using Sydabex.Mobile.Mvvm.NavigationModels;
using Sydabex.Mobile.NavigationServices;

namespace Sydabex.Mobile.Mvvm.ViewModels.Measurements.Specifications
{
    public class EditMeasurementPointNamePopupViewModel : BaseViewModel
    {
        private SpecificationMeasurementPointViewModel _specificationMeasurementPointViewModel;
        private int _parameterId;
        private string _measurementName;
        private ObservableCollection<KeyValuePair<int, string>> _measurementParameters;

        public override void Cleanup()
        {
            base.Cleanup();

            // Releases the picker list and the point reference when the popup is cleaned up.
            MeasurementParameters = null;
            SpecificationMeasurementPointViewModel = null;
        }

        public ObservableCollection<KeyValuePair<int, string>> MeasurementParameters
        {
            get => _measurementParameters;
            set
            {
                if (value == _measurementParameters)
                    return;

                _measurementParameters = value;
                OnPropertyChanged(nameof(MeasurementParameters));
            }
        }

        public string MeasurementName
        {
            get => _measurementName;
            set
            {
                if (value == _measurementName)
                    return;

                _measurementName = value;
                OnPropertyChanged(nameof(MeasurementName));
            }
        }

        public int ParameterId
        {
            get => _parameterId;
            set
            {
                if (value == _parameterId)
                    return;

                _parameterId = value;
                OnPropertyChanged(nameof(ParameterId));
            }
        }

        public SpecificationMeasurementPointViewModel SpecificationMeasurementPointViewModel
        {
            get => _specificationMeasurementPointViewModel;
            set
            {
                if (value == _specificationMeasurementPointViewModel)
                    return;

                _specificationMeasurementPointViewModel = value;
                OnPropertyChanged(nameof(SpecificationMeasurementPointViewModel));
            }
        }

        public override Task InitializeAsync(INavigationData navigationData)
        {
            var navigationModel = navigationData.GetDataOfType<EditMeasurementPointNamePopupViewNavigationModel>();

            // The point is held by reference; nothing is copied, and later writes go to this
            // object.
            SpecificationMeasurementPointViewModel = navigationModel.SpecificationMeasurementPointViewModel;

            // The name is read from SpecificationMeasurementName but is written back to
            // SpecificationName on apply.
            MeasurementName = SpecificationMeasurementPointViewModel.SpecificationMeasurementName;
            ParameterId = SpecificationMeasurementPointViewModel.ParameterId;

            // Each entry's key is a ParameterId, so ParameterId binds to the selected key; a
            // parameter "Pressure" with unit "bar" shows as "Pressure (bar)".
            MeasurementParameters = SpecificationMeasurementPointViewModel.Parameters
                .Where(item => item.ToolTypeId == SpecificationMeasurementPointViewModel.ToolTypeId)
                .Select(item => new KeyValuePair<int, string>(item.ParameterId, item.ParameterName + " (" + item.UnitOfMeasure + ")"))
                .ToObservableCollection();

            return base.InitializeAsync(navigationData);
        }

        /// <summary>
        /// A new command is built on each read of this property.
        /// </summary>
        public SydabexCommand ApplyChangeNameCommand => new SydabexCommand((async () =>
        {
            SpecificationMeasurementPointViewModel.SpecificationName = MeasurementName;
            SpecificationMeasurementPointViewModel.ParameterId = ParameterId;

            // The unit is looked up in all of the point's parameters, not only the tool-type
            // filtered list; with no match it becomes the default value.
            SpecificationMeasurementPointViewModel.UnitOfMeasure = SpecificationMeasurementPointViewModel.Parameters
                .Where(item => item.ParameterId == ParameterId)
                .Select(item => item.UnitOfMeasure)
                .FirstOrDefault();

            // The popup closes only after all three values are written to the point.
            await NavigationService.PopPopupAsync();
        }));

        /// <summary>
        /// Closes without writing, so edits in the popup are discarded.
        /// </summary>
        public SydabexCommand CancelChangeNameCommand => new SydabexCommand(async () => await NavigationService.PopPopupAsync());
    }
}

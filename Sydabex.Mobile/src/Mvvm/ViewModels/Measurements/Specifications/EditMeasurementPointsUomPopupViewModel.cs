/*
 * Sets one measured parameter and its unit of measure on every point in a specification
 * measurement set. InitializeAsync keeps the set view model from the navigation data and offers
 * its MeasurementParameters as the choices. ApplyChangeUomCommand checks that the selected id
 * belongs to one of those parameters, then writes that id and its unit to each point of the set
 * and closes the popup. The points are changed in place on the set that was passed in.
 */
using Sydabex.Data.Views.Tools;
using Sydabex.Mobile.Extensions;
using Sydabex.Mobile.Mvvm.Command;
using Sydabex.Mobile.Mvvm.NavigationModels;
using Sydabex.Mobile.Mvvm.ViewModels.Common;
using Sydabex.Mobile.Mvvm.ViewModels.Specifications;
using Sydabex.Mobile.NavigationServices;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace Sydabex.Mobile.Mvvm.ViewModels.Measurements.Specifications
{
    public class EditMeasurementPointsUomPopupViewModel : BaseViewModel
    {
        /// <summary>
        /// Despite the name it holds the whole set, whose DataModel supplies both the parameters
        /// and the points.
        /// </summary>
        private SpecificationMeasurementSetViewModel SpecificationMeasurementPointViewModel { get; set; }

        private int _selectedParamaterId;
        private SydabexCommand _applyChangeUomCommand;
        private SydabexCommand _cancelChangeUomCommand;
        private ObservableCollection<ParameterView> _availableUomList;

        public override void Cleanup()
        {
            base.Cleanup();

            AvailableUomList = null;
            SpecificationMeasurementPointViewModel = null;
        }

        public override Task InitializeAsync(INavigationData navigationData)
        {
            var navigationModel = navigationData.GetDataOfType<EditMeasurementPointsUomPopupViewNavigationModel>();

            SpecificationMeasurementPointViewModel = navigationModel.SpecificationMeasurementPointsViewModel;
            AvailableUomList = SpecificationMeasurementPointViewModel.DataModel.MeasurementParameters.ToObservableCollection();

            return base.InitializeAsync(navigationData);
        }

        /// <summary>
        /// This setter and the list setter have no equality check, so each assignment raises
        /// PropertyChanged.
        /// </summary>
        public int SelectedParamaterId
        {
            get => _selectedParamaterId;
            set
            {
                _selectedParamaterId = value;
                OnPropertyChanged(nameof(SelectedParamaterId));
            }
        }

        public ObservableCollection<ParameterView> AvailableUomList
        {
            get => _availableUomList;
            set
            {
                _availableUomList = value;
                OnPropertyChanged(nameof(AvailableUomList));
            }
        }

        /// <summary>
        /// Created once and cached; it runs through the base ExecuteAsync helper.
        /// </summary>
        public SydabexCommand ApplyChangeUomCommand => _applyChangeUomCommand ??
            (_applyChangeUomCommand = new SydabexCommand(async () =>
            {
                await ExecuteAsync(async () =>
                {
                    // An unknown id leaves every point unchanged and keeps the popup open; before
                    // any selection the id is 0, which only passes if a parameter has id 0.
                    if (!SpecificationMeasurementPointViewModel.DataModel.MeasurementParameters
                        .Any(item => item.ParameterId == SelectedParamaterId))
                        return;

                    foreach (var pointViewModel in SpecificationMeasurementPointViewModel.DataModel.MeasurementPoints)
                    {
                        // The selected id is known to match a parameter in the set, so the lookup
                        // below finds its unit.
                        pointViewModel.ParameterId = SelectedParamaterId;

                        pointViewModel.UnitOfMeasure = SpecificationMeasurementPointViewModel.DataModel.MeasurementParameters
                            .Where(item => item.ParameterId == SelectedParamaterId)
                            .Select(item => item.UnitOfMeasure)
                            .FirstOrDefault();
                    }

                    // Closes only after every point in the set has been updated.
                    await NavigationService.PopPopupAsync();

                });
            }));

        /// <summary>
        /// Closes without touching any point.
        /// </summary>
        public SydabexCommand CancelChangeUomCommand => _cancelChangeUomCommand ??
            (_cancelChangeUomCommand = new SydabexCommand(async () => await NavigationService.PopPopupAsync()));
    }
}

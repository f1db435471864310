/*
 * An empty subclass; all behaviour comes from MeasurementFormViewModel.
 */
namespace Sydabex.Mobile.Mvvm.ViewModels.Measurements {

    public class AsFoundFormViewModel : MeasurementFormViewModel {
        #region Ctor
        public AsFoundFormViewModel () {
        }
        #endregion
    }
}

/*
 * An empty subclass; all behaviour comes from MeasurementFormViewModel.
 */
namespace Sydabex.Mobile.Mvvm.ViewModels.Measurements {

    public class AsLeftFormViewModel : MeasurementFormViewModel {
        #region Ctor
        public AsLeftFormViewModel () {

        }
        #endregion
    }
}

/*
 * Holds the text shown by a loading animation, read from the navigation data during
 * initialization.
 */
using System.Threading.Tasks;
using Sydabex.Mobile.Mvvm.NavigationModels;
using Sydabex.Mobile.NavigationServices;

namespace Sydabex.Mobile.Mvvm.ViewModels.Common
{
    public class LoadingAnimationViewModel : BaseViewModel
    {
        private string _textToShow;
        public override Task InitializeAsync(INavigationData navigationData)
        {
            var data = navigationData.GetDataOfType<LoadingAnimationViewNavigationModel>();
            // A missing navigation model or a null text becomes an empty string, so initialization
            // never assigns null.
            TextToShow = data?.TextToShow ?? string.Empty;

            return base.InitializeAsync(navigationData);
        }

        public string TextToShow
        {
            get => _textToShow;
            set
            {
                if (value == _textToShow) return;
                _textToShow = value;
                OnPropertyChanged();
            }
        }
    }
}

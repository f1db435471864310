/*
 * Payload holding the text shown by the loading animation view.
 */
using Sydabex.Mobile.Mvvm.NavigationModels.Base;

namespace Sydabex.Mobile.Mvvm.NavigationModels
{
    public class LoadingAnimationViewNavigationModel : BaseNavigationData
    {
        public string TextToShow { get; set; }
    }
}

/*
 * Contract for navigation keyed by view model type instead of page type: callers name a
 * ViewModelBase subclass and may hand it INavigationData. Besides page moves, it covers
 * confirmation and alert dialogs, action sheets, a popup stack, a shadow overlay with optional
 * text, back-stack removal and access to the last page on the navigation stack.
 */
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using Xamarin.Forms;

namespace Sydabex.Mobile.NavigationServices
{
    public interface INavigationService
    {
        Task InitializeAsync();

        Task<bool> ConfirmAsync(string confirmationMessage, string title = null, string acceptButton = null, string cancelButton = null);

        Task AlertAsync(string alertMessage, string acceptButton = "", string automationId = null);

        Task StartShadowAnimationAsync(string textToShow = "");

        Task CloseShadowAsync();

        Task<string> DisplayActionSheet(string title, string cancel, string destruction, params string[] buttons);

        Task PopAllPopupsAsync(bool animate = true);

        Task PopPopupAsync(bool animate = true, object viewModel = null);

        Task PushPopupAsync<TViewModel>(INavigationData parameter = null, bool animate = true, bool useShadowAnimation = false)
            where TViewModel : ViewModelBase;

        /// <summary>
        /// Unlike PushPopupAsync, both page navigations default useShadowAnimation to true;
        /// tryNavigateToExistingPage also defaults to true.
        /// </summary>
        Task NavigateToAsync<TViewModel>(INavigationData parameter = null, bool useShadowAnimation = true, bool tryNavigateToExistingPage = true)
            where TViewModel : ViewModelBase;

        Task NavigateWithoutHistoryAsync<TViewModel>(INavigationData parameter = null, bool useShadowAnimation = true, bool tryNavigateToExistingPage = true)
            where TViewModel : ViewModelBase;

        Task GoToPreviousPageAsync();

        Task RemoveBackStackAsync();

        Page GetLastPageFromNavigationStack();
    }
}

/*
 * Navigates by view model type on top of Xamarin.Forms and Rg.Plugins.Popup. The view type is
 * found by naming convention and created by reflection. It is pushed onto the main NavigationPage
 * or made the new root. Its BaseViewModel is then initialized with the navigation data, optionally
 * behind a loading popup. Popups pushed through PushPopupAsync are tracked in a private list, so
 * PopPopupAsync can close the newest one or the one bound to a given view model. The single
 * loading popup lives in a field, so StartShadowAnimationAsync and CloseShadowAsync work as a
 * pair, and most removal paths call Cleanup on the leaving view model.
 */
using GalaSoft.MvvmLight;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Localization.Properties;
using Sydabex.Mobile.Mvvm.NavigationModels;
using Sydabex.Mobile.Mvvm.ViewModels.Alerts;
using Sydabex.Mobile.Mvvm.ViewModels.Common;
using Sydabex.Mobile.Mvvm.Views.Common;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Sydabex.Mobile.NavigationServices
{
    public class NavigationService : INavigationService
    {
        /// <summary>
        /// Popups pushed through PushPopupAsync, in push order, so the last node is the newest. The
        /// loading popup is never added here.
        /// </summary>
        private readonly LinkedList<PopupPage> _popupNavigationStack = new LinkedList<PopupPage>();
        /// <summary>
        /// Holds the loading popup while it is shown and null otherwise. A non-null value stops a
        /// second one from being started.
        /// </summary>
        private PopupPage _shadowAnimationPage;

        public async Task InitializeAsync()
        {
            await NavigateToAsync<LoginViewModel>(useShadowAnimation: false);
            // If an existing login page was moved to the top instead of becoming a new root, this
            // drops every page below it.
            await RemoveBackStackAsync();
        }

        public Task<bool> ConfirmAsync(string confirmationMessage, string title = null, string acceptButton = null, string cancelButton = null)
        {
            // Button texts rejected by the IsNullOrWhiteSpace check become the localized Yes and
            // No. The title falls back separately, and only when it is null.
            var accept = acceptButton.IsNullOrWhiteSpace() ? Resources.Common_Yes : acceptButton;
            var cancel = cancelButton.IsNullOrWhiteSpace() ? Resources.Common_No : cancelButton;

            return Application.Current.MainPage.DisplayAlert(title ?? Resources.Common_Confirmation, confirmationMessage, accept, cancel);
        }

        public async Task AlertAsync(string alertMessage, string acceptButton = "", string automationId = null)
        {
            // The alert goes through the tracked popup path, so PopPopupAsync can close it. An
            // empty acceptButton is passed through unchanged.
            await PushPopupAsync<AlertViewModel>(new AlertViewNavigationModel
            {
                Message = alertMessage,
                AcceptTitle = acceptButton,
                PopupAutomationId = automationId
            }, useShadowAnimation: false);
        }

        public Task StartShadowAnimationAsync(string textToShow = "")
        {
            if (_shadowAnimationPage != null)
            {
                return Task.FromResult(0);
            }

            var navigationModel = new LoadingAnimationViewNavigationModel()
            {
                TextToShow = textToShow
            };

            // The view model's InitializeAsync task on the next line is not awaited, so the push
            // does not wait for it to finish.
            _shadowAnimationPage = (PopupPage)CreatePage(typeof(LoadingAnimationViewModel));
            ((BaseViewModel)_shadowAnimationPage.BindingContext).InitializeAsync(navigationModel);
            return Application.Current.MainPage.Navigation.PushPopupAsync(_shadowAnimationPage);
        }

        public async Task CloseShadowAsync()
        {
            if (_shadowAnimationPage == null)
            {
                return;
            }

            // If the removal throws, the field stays set, and later StartShadowAnimationAsync
            // calls return without showing anything.
            await Application.Current.MainPage.Navigation.RemovePopupPageAsync(_shadowAnimationPage);
            _shadowAnimationPage = null;
        }

        public Task<string> DisplayActionSheet(string title, string cancel, string destruction, params string[] buttons)
        {
            return Application.Current.MainPage.DisplayActionSheet(title, cancel,
                destruction, buttons);
        }

        public Task PopAllPopupsAsync(bool animate = true)
        {
            // Tracking is reset before the plugin pops anything. None of the dropped pages has
            // Cleanup called on its view model.
            _popupNavigationStack.Clear();
            _shadowAnimationPage = null;

            if (PopupNavigation.Instance.PopupStack.Count > 0)
            {
                return Application.Current.MainPage.Navigation.PopAllPopupAsync(animate);
            }

            return Task.FromResult(0);
        }

        public async Task PopPopupAsync(bool animate = true, object viewModel = null)
        {
            // Any loading popup is closed first, even when no tracked popup exists.
            await CloseShadowAsync();

            if (!_popupNavigationStack.Any())
            {
                return;
            }

            PopupPage popupPage;
            if(viewModel != null)
            {
                // Matching uses reference equality on the binding context. When nothing matches,
                // Remove(null) finds no node and the method returns.
                popupPage = _popupNavigationStack.FirstOrDefault(item => item.BindingContext == viewModel);
                _popupNavigationStack.Remove(popupPage);

                if(popupPage == null)
                {
                    return;
                }
            }
            else
            {
                // With no view model given, the newest tracked popup is closed.
                popupPage = _popupNavigationStack.Last();
                _popupNavigationStack.RemoveLast();
            }

            ((BaseViewModel)popupPage.BindingContext)?.Cleanup();

            // A page that the plugin no longer shows is only dropped from tracking and cleaned up,
            // not removed again.
            if (PopupNavigation.Instance.PopupStack.Count > 0 && PopupNavigation.Instance.PopupStack.Contains(popupPage))
            {
                await Application.Current.MainPage.Navigation.RemovePopupPageAsync(popupPage);
            }
        }

        public async Task PushPopupAsync<TViewModel>(INavigationData parameter = null, bool animate = true, bool useShadowAnimation = false)
            where TViewModel : ViewModelBase
        {
            var page = CreatePage(typeof(TViewModel));
            if (!(page is PopupPage popupPage))
            {
                throw new ArgumentException("The page for " + typeof(TViewModel).Name + " should be of type Rg.Plugins.Popup.Pages.PopupPage");
            }

            // The popup is shown and tracked before its view model is initialized. If
            // InitializeAsync throws, it stays both visible and tracked.
            await Application.Current.MainPage.Navigation.PushPopupAsync(popupPage, animate);
            _popupNavigationStack.AddLast(popupPage);

            // The finally block removes the loading popup even when initialization throws.
            if (useShadowAnimation)
            {
                try
                {
                    await StartShadowAnimationAsync(Resources.Common_PleaseWaitWhileDataLoading);
                    await ((BaseViewModel)popupPage.BindingContext).InitializeAsync(parameter);
                }
                finally
                {
                    await CloseShadowAsync();
                }
            }
            else
            {
                await ((BaseViewModel)popupPage.BindingContext).InitializeAsync(parameter);
            }

        }

        public Task NavigateToAsync<TViewModel>(INavigationData parameter = null, bool useShadowAnimation = true, bool tryNavigateToExistingPage = true) where TViewModel : ViewModelBase
        {
            // By default a loading popup is shown and an existing page of the target type is
            // reused.
            return InternalNavigateToAsync(typeof(TViewModel), parameter, useShadowAnimation, tryNavigateToExistingPage);
        }

        public async Task NavigateWithoutHistoryAsync<TViewModel>(INavigationData parameter = null, bool useShadowAnimation = true, bool tryNavigateToExistingPage = true) where TViewModel : ViewModelBase
        {
            await InternalNavigateToAsync(typeof(TViewModel), parameter, useShadowAnimation, tryNavigateToExistingPage);
            // Runs after the target is initialized, leaving it as the only page in the stack.
            await RemoveBackStackAsync();
        }

        public async Task GoToPreviousPageAsync()
        {
            if (Application.Current.MainPage is NavigationPage navigationPage)
            {
                // The root page is never popped. The top page's view model is cleaned up before
                // PopAsync.
                if (navigationPage.Navigation.NavigationStack.Count > 1)
                {
                    ((BaseViewModel)navigationPage.Navigation.NavigationStack.LastOrDefault().BindingContext).Cleanup();
                    await navigationPage.Navigation.PopAsync();
                }
            }
        }
        public Task RemoveBackStackAsync()
        {
            if (Application.Current.MainPage is NavigationPage navigationPage)
            {
                var pageCount = navigationPage.Navigation.NavigationStack.Count;
                // The bottom page is removed repeatedly and the count is re-read each time. For
                // example, [A, B, C] loses A, then B, leaving C. The work is synchronous and
                // returns an already completed task.
                while (pageCount > 1)
                {
                    var pageView = navigationPage.Navigation.NavigationStack[0];

                    ((BaseViewModel)pageView.BindingContext)?.Cleanup();
                    navigationPage.Navigation.RemovePage(pageView);
                    pageCount = navigationPage.Navigation.NavigationStack.Count;
                }
            }
            return Task.FromResult(true);
        }

        async Task InternalNavigateToAsync(Type viewModelType, INavigationData navigationData, bool useShadowAnimation, bool tryNavigateToExistingPage = true)
        {
            if (tryNavigateToExistingPage)
            {
                // When an existing page is reused, no loading popup is shown.
                if (await TryNavigateToExistedPageAsync(viewModelType, navigationData))
                {
                    return;
                }
            }

            var page = CreatePage(viewModelType);

            if (page is LoginView)
            {
                // A login view always becomes a new root NavigationPage. The previous stack is
                // discarded without Cleanup, and PopOldPages is skipped.
                Application.Current.MainPage = new NavigationPage(page);
                NavigationPage.SetHasBackButton(page, false);
                NavigationPage.SetHasNavigationBar(page, false);
            }
            else
            {
                if (Application.Current.MainPage is NavigationPage navigationPage)
                {
                    // Pushed pages show neither a navigation bar nor a back button.
                    NavigationPage.SetHasBackButton(page, false);
                    NavigationPage.SetHasNavigationBar(page, false);
                    await navigationPage.PushAsync(page);
                }
                else
                {
                    NavigationPage.SetHasBackButton(page, false);
                    NavigationPage.SetHasNavigationBar(page, false);
                    // When the main page is not a NavigationPage, the new page replaces it as the
                    // root of a fresh one.
                    Application.Current.MainPage = new NavigationPage(page);
                }

                PopOldPages();
            }

            // The page is already on screen here, so the loading popup covers it while its data
            // loads.
            if (useShadowAnimation)
            {
                try
                {
                    await StartShadowAnimationAsync(Resources.Common_PleaseWaitWhileDataLoading);
                    // This requires the page's BindingContext to be a BaseViewModel. Otherwise the
                    // `as` cast yields null and the call throws.
                    await (page.BindingContext as BaseViewModel).InitializeAsync(navigationData);
                }
                finally
                {
                    await CloseShadowAsync();
                }
            }
            else
            {
                await (page.BindingContext as BaseViewModel).InitializeAsync(navigationData);
            }
        }

        public Page GetLastPageFromNavigationStack()
        {
            // Returns the top page. An empty stack makes Last throw InvalidOperationException.
            return Application.Current.MainPage.Navigation.NavigationStack.Last();
        }


        async Task<bool> TryNavigateToExistedPageAsync(Type viewModelType, INavigationData navigationData)
        {
            var pageType = GetPageTypeForViewModel(viewModelType);
            if (pageType == null || Application.Current.MainPage == null)
            {
                return false;
            }
            // A single-page stack whose root is already the target keeps that page, and its view
            // model is initialized again with the new data.
            if (Application.Current.MainPage.Navigation.NavigationStack.Count == 1 &&
               pageType == Application.Current.MainPage.Navigation.NavigationStack.First().GetType())
            {
                await (Application.Current.MainPage.Navigation.NavigationStack.First().BindingContext as BaseViewModel).InitializeAsync(navigationData);
                return true;
            }

            if (Application.Current.MainPage is NavigationPage navigationPage)
            {
                // A snapshot is iterated because the stack changes inside the loop. The first
                // match from the bottom wins. For example, navigating to List in [Home, List,
                // Detail] gives [Home, Detail, List], and List is then reinitialized.
                foreach (var page in navigationPage.Navigation.NavigationStack.ToList())
                {
                    if (page.GetType() == pageType)
                    {
                        // The moved page keeps its view model and gets no Cleanup, only a fresh
                        // InitializeAsync.
                        navigationPage.Navigation.RemovePage(page);
                        await navigationPage.PushAsync(page);
                        await (page.BindingContext as BaseViewModel).InitializeAsync(navigationData);
                        return true;
                    }
                }
            }
            return false;
        }

        void PopOldPages()
        {
            // At most one page is removed per call, and only when more than three are stacked. For
            // example, [A, B, C, D] becomes [B, C, D].
            if (Application.Current.MainPage is NavigationPage navigationPage && navigationPage.Navigation.NavigationStack.Count > 3)
            {
                var pageView = navigationPage.Navigation.NavigationStack[0];

                ((BaseViewModel)pageView.BindingContext)?.Cleanup();
                navigationPage.Navigation.RemovePage(pageView);
            }
        }

        Type GetPageTypeForViewModel(Type viewModelType)
        {
            // Replace drops every case-sensitive "Model" in the full name, not only a suffix. For
            // example, "App.ViewModels.LoginViewModel" becomes "App.Views.LoginView".
            var viewName = viewModelType.FullName.Replace("Model", string.Empty);
            var viewModelAssemblyName = viewModelType.GetTypeInfo().Assembly.FullName;
            var viewTypeName = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}, {1}", viewName, viewModelAssemblyName);

            // The view is looked up in the view model's assembly, ignoring case. Null is returned
            // when no type matches, rather than an exception being thrown.
            var viewType = Type.GetType(viewTypeName, false, true);
            return viewType;
        }


        Page CreatePage(Type viewModelType)
        {
            var pageType = GetPageTypeForViewModel(viewModelType);
            if (pageType == null)
            {
                throw new Exception($"Cannot locate page type for {viewModelType}");
            }

            // The view type needs a public parameterless constructor. A type that is not a Page
            // yields null.
            return Activator.CreateInstance(pageType) as Page;
        }
    }
}

/*
 * Backs a popup that offers a newer app version. InitializeAsync reads the download address from
 * the navigation data, and each of the three commands ends by closing the popup with
 * PopPopupAsync. One command first opens that address through the resolved file-system service.
 * Another first sets a setting that skips updates until a newer version comes out. The third only
 * closes the popup. InitializeAsync must run before the open command, because that command reads
 * the stored address.
 */
using System;
using System.Threading.Tasks;
using Sydabex.Core.DependencyInjection;
using Sydabex.Core.Helpers;
using Sydabex.Core.Interfaces;
using Sydabex.Mobile.Mvvm.Command;
using Sydabex.Mobile.Mvvm.NavigationModels;
using Sydabex.Mobile.NavigationServices;

namespace Sydabex.Mobile.Mvvm.ViewModels.Common
{
    public sealed class AppUpdatesAvailablePopupViewModel : BaseViewModel
    {
        #region Fields

        private SydabexCommand _openLinkToDownloadNewVersionCommand;
        private SydabexCommand _remindLaterCommand;
        private SydabexCommand _ignoreUntilNextVersionCommand;

        /// <summary>
        /// Set only in InitializeAsync, so it is still null if the open command runs before
        /// initialization.
        /// </summary>
        private string _url;

        #endregion
        public override Task InitializeAsync(INavigationData navigationData)
        {
            var data = navigationData.GetDataOfType<AppUpdatesAvailablePopupViewNavigationModel>();
            _url = data.UrlForNewVersionDownload;

            return base.InitializeAsync(navigationData);
        }

        #region Commands

        /// <summary>
        /// Created on first access and then cached. Opening the link and closing the popup both run
        /// through ExecuteAsync; the other two commands do not use it.
        /// </summary>
        public SydabexCommand OpenLinkToDownloadNewVersionCommand => _openLinkToDownloadNewVersionCommand ??
                                                            (_openLinkToDownloadNewVersionCommand =
                                                                new SydabexCommand(
                                                                    async () => await ExecuteAsync(async () =>
                                                                        {
                                                                            await DependencyResolver.Resolve<ISydabexFileSystem>().LaunchUriAsync(_url);

                                                                            await this.NavigationService.PopPopupAsync();
                                                                        })));

        public SydabexCommand IgnoreUntilNextVersionCommand => _ignoreUntilNextVersionCommand ??
                                                            (_ignoreUntilNextVersionCommand =
                                                                new SydabexCommand(async () =>
                                                                    {
                                                                        // The flag is set before the pop, so it is already
                                                                        // set even if closing the popup fails.
                                                                        Settings.IsIgnoreUpdatesUntilNewVersionComes = true;

                                                                        await this.NavigationService.PopPopupAsync();
                                                                    }));

        public SydabexCommand RemindLaterCommand => _remindLaterCommand ??
                                                            (_remindLaterCommand =
                                                                new SydabexCommand(async () =>
                                                                    {
                                                                        await this.NavigationService.PopPopupAsync();
                                                                    }));

        #endregion
    }
}

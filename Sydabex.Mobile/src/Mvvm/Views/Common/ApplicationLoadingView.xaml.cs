/*
 * Shows a startup page that runs the application's initialization off the UI thread when the page
 * appears, in three stages: infrastructure setup, database context creation, then navigation
 * setup. Before each stage, LoaderText is set on the main thread so the bound XAML shows progress.
 * The stages run in a fixed order because the later ones resolve services through
 * DependencyResolver, whose container setup happens in the first stage. An exception thrown
 * directly by a stage is logged and shown as a confirmation popup whose accept action shares the
 * log file.
 */
using System;
using Sydabex.Core.DependencyInjection;
using Sydabex.Core.Logging;
using Sydabex.Data.Persistence.Context;
using Sydabex.Mobile.Helpers;
using Sydabex.Mobile.Infrastructure;
using Sydabex.Mobile.Mvvm.NavigationModels;
using Sydabex.Mobile.Mvvm.ViewModels.Alerts;
using Sydabex.Mobile.NavigationServices;
using Xamarin.Forms;
using Sydabex.Core.Interfaces;
using System.Threading.Tasks;

namespace Sydabex.Mobile.Mvvm.Views.Common
{
    public partial class ApplicationLoadingView : ContentPage
    {
        String _loaderText;
        /// <summary>
        /// The setter raises OnPropertyChanged so bound controls refresh, which is why callers on
        /// the worker thread set it through BeginInvokeOnMainThread.
        /// </summary>
        public String LoaderText
        {
            get { return _loaderText; }
            set { _loaderText = value; OnPropertyChanged(nameof(LoaderText)); }
        }

        public ApplicationLoadingView()
        {
            // The page is its own binding context, assigned before InitializeComponent so the XAML
            // bindings such as LoaderText resolve against this instance.
            this.BindingContext = this;
            this.InitializeComponent();
        }

        protected override async void OnAppearing()
        {
            // Task.Run keeps the blocking setup work off the UI thread; each UI update inside it
            // is queued back to the main thread.
            await System.Threading.Tasks.Task.Run(() =>
            {
                try
                {
                    this.SetupApplicationInfrastructure();
                    this.UpdatingDatabase();
                    this.InitializeNavigationAsync();
                }
                catch (Exception ex)
                {
                    // The catch block runs on the worker thread, so logging and showing the popup
                    // are moved to the main thread.
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        var logger = DependencyResolver.Resolve<ILoggingUtils>();
                        var navigationService = DependencyResolver.Resolve<INavigationService>();
                        logger.LogError(ex.Message, ex.StackTrace);
                        string message = Device.RuntimePlatform == Device.Android
                            ? Localization.Properties.Resources.Common_Android_InternalErrorSendReport
                            : Device.RuntimePlatform == Device.UWP ? Localization.Properties.Resources.Common_Uwp_InternalErrorSendReport
                            : string.Empty;

                        NavigationModels.AlertViewNavigationModel logErrorNavigationModel = new AlertViewNavigationModel
                        {
                            Message = message,
                            Title = Localization.Properties.Resources.Common_Error,
                            IsConfirmationAlert = true,
                            AcceptDelegate = async () =>
                            {
                                // Accepting the alert shares the current log file through the
                                // resolved ILogShare service.
                                var logFilePath = logger.LogFilePath();
                                await DependencyResolver.Resolve<ILogShare>().Share(logFilePath);
                            }
                        };

                        await navigationService.PushPopupAsync<AlertViewModel>(logErrorNavigationModel, true, false);
                    });
                }
            });

            // base.OnAppearing runs only after the background task has finished or its exception
            // has been handled.
            base.OnAppearing();
        }

        private void SetupApplicationInfrastructure()
        {
            Device.BeginInvokeOnMainThread(() =>
                                           {
                                               this.LoaderText = "Loading application infrastructure";
                                           });

            // The container and logging setup happen here, before any later Resolve call in the
            // startup path.
            FA.Init();
            MapperSetup.Init();
            SimpleInjectorSetup.Init();
            RegisterSqlMapperTypeHandlers.Init();
            DependencyResolver.Resolve<ILoggingUtils>().Init();

            // The synchronization scheduler is started only on UWP, and it is started on the main
            // thread.
            if (Device.RuntimePlatform == "UWP")
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    DependencyResolver.Resolve<ISynchronizationScheduler>().Start();
                });
            }
        }

        private void UpdatingDatabase()
        {
            Device.BeginInvokeOnMainThread(() =>
                                           {
                                               this.LoaderText = "Updating database";
                                           });

            // The database context is resolved inside a lifetime scope, and the instance is not
            // kept after the scope ends.
            using (DependencyResolver.BeginLifeTimeScope())
            {
                DependencyResolver.Resolve<DatabaseContext>();
            }
        }

        private void InitializeNavigationAsync()
        {
            Device.BeginInvokeOnMainThread(() =>
                                           {
                                               this.LoaderText = "Finishing up";
                                           });

            // Navigation setup is queued to the main thread and not awaited, so this method
            // returns before InitializeAsync completes.
            Device.BeginInvokeOnMainThread(async () =>
                                           {
                                               var navigationService = DependencyResolver.Resolve<INavigationService>();

                                               await navigationService.InitializeAsync();
                                           });
        }
    }
}

/*
 * Base view model for Xamarin.Forms pages, built on MvvmLight's ViewModelBase. Its Execute helpers
 * run user-triggered work behind a shared IsBusy flag, inside a dependency-injection lifetime
 * scope, and turn thrown exceptions into alerts or popups, optionally showing a "please wait"
 * shadow. The navigation and logging services are resolved lazily on first use and drive every
 * alert. The page lifecycle hooks route into the overridable Subscribe and UnSubscribe methods.
 * Logout clears the static App session values and some saved selection scopes, then restarts
 * navigation.
 */
using System;
using System.Net;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using IdentityModel.OidcClient.Results;
using Newtonsoft.Json.Linq;
using Sydabex.Authorization.Interfaces;
using Sydabex.Core.DependencyInjection;
using Sydabex.Core.Exceptions;
using Sydabex.Core.Helpers;
using Sydabex.Core.Interfaces;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Exceptions;
using Sydabex.Core.Logging;
using Sydabex.Localization.Properties;
using Sydabex.Mobile.Mvvm.NavigationModels;
using Sydabex.Mobile.Mvvm.ViewModels.Alerts;
using Sydabex.Mobile.NavigationServices;
using Xamarin.Forms;
using Device = Xamarin.Forms.Device;

namespace Sydabex.Mobile.Mvvm.ViewModels.Common
{
    /// <summary>
    /// The base view model.
    /// </summary>
    public class BaseViewModel : GalaSoft.MvvmLight.ViewModelBase
    {
        #region Private Methods      

        #region Attributes

        /// <summary>
        /// If it is busy.
        /// </summary>
        private bool _isBusy;
        #endregion

        #region Static Methods

        /// <summary>
        /// Debouncing the action execution.
        /// </summary>
        /// <param name="func">Function.</param>
        /// <param name="milliseconds">Miliseconds.</param>
        /// <returns>Debound function.</returns>
        public static Action<T> Debounce<T>(Action<T> func, int milliseconds = 300)
        {
            // Every call to the returned delegate shares this counter. Each call takes a ticket by
            // incrementing it, and after the delay only the call whose ticket is still the latest
            // runs func. Example with 300 ms: calls at 0 ms and 100 ms get tickets 1 and 2. At 300
            // ms the check is 1 == 2, so nothing runs. At 400 ms it is 2 == 2, so func runs once
            // with the second argument.
            var last = 0;
            return arg =>
            {
                var current = Interlocked.Increment(ref last);
                // func is invoked from the delay's continuation rather than synchronously by the
                // caller, so the delegate returns at once and func runs later.
                Task.Delay(milliseconds).ContinueWith(task =>
                {
                    if (current == last)
                    {
                        func(arg);
                    }

                    // Disposes the completed delay task once the check is done, whether or not
                    // func ran.
                    task.Dispose();
                });
            };
        }

        #endregion
        #endregion

        #region Protected Methods

        #region Attributes

        #endregion

        #region LifeCycle

        public BaseViewModel()
        {
            // Wrapping the services in Lazy means the constructor never touches the container.
            // Each service is resolved on its first access, at most once per instance.
            LazyNavigationService = new Lazy<INavigationService>(DependencyResolver.Resolve<INavigationService>);
            LazyLoggingUtils = new Lazy<ILoggingUtils>(DependencyResolver.Resolve<ILoggingUtils>);
        }
        #endregion

        #region Lazy Dependency Injection

        protected Lazy<ILoggingUtils> LazyLoggingUtils { get; }
        protected ILoggingUtils LoggingUtils => LazyLoggingUtils.Value;
        protected Lazy<INavigationService> LazyNavigationService { get; }
        protected INavigationService NavigationService => LazyNavigationService.Value;

        #endregion

        #region Execute Methods        

        /// <summary>
        /// Executes the background actions, caution, inside this function the view model it is not available.
        /// </summary>
        /// <param name="function">Function.</param>
        /// <returns>Default typed value.</returns>
        public Task<T> ExecuteInBackgroundTask<T>(Func<Task<T>> function)
        {
            // Runs the function on the thread pool inside its own lifetime scope, which is
            // disposed only after the awaited task completes. Exceptions are not turned into
            // alerts and IsBusy is not touched; failures surface through the returned task.
            return Task.Run(async () =>
            {
                using (DependencyResolver.BeginLifeTimeScope())
                {
                    return await function.Invoke();
                }
            });
        }

        /// <summary>
        /// Executes the background actions, caution, inside this function the view model it is not available.
        /// </summary>
        /// <param name="function">Function.</param>
        public Task ExecuteInBackgroundTask(Func<Task> function)
        {
            // Same as the generic overload but without a result value.
            return Task.Run(async () =>
            {
                using (DependencyResolver.BeginLifeTimeScope())
                {
                    await function.Invoke();
                }
            });
        }

        /// <summary>
        /// Executes the async function.
        /// </summary>
        /// <param name="function">The function.</param>
        /// <param name="forceExecute">If should be executed ignoring busy indicator.</param>
        /// <param name="showShadowAnimation">If should show "Please wait" animation.</param>
        /// <returns>The task to be executed.</returns>
        public async Task ExecuteAsync(Func<Task> function, bool forceExecute = false, bool showShadowAnimation = false)
        {
            // A call made while another is running is silently dropped unless forceExecute is set.
            // With forced overlapping calls, the finally block of whichever finishes first clears
            // IsBusy.
            if (IsBusy && !forceExecute)
            {
                return;
            }

            // A null function returns before IsBusy is set, so the flag is left as it was.
            if (function == null)
            {
                return;
            }

            // IsBusy is set before the try so that the finally block always resets it, whichever
            // catch runs.
            IsBusy = true;
            try
            {
                if (showShadowAnimation)
                {
                    await NavigationService.StartShadowAnimationAsync(Resources.Common_PleaseWait);
                }

                // Scoped services resolved while the function runs are tied to this scope and
                // released when it ends.
                using (DependencyResolver.BeginLifeTimeScope())
                {
                    await function.Invoke();
                }
            }
            catch (SyncException socketException)
            {
                // On Unauthorized with single sign-on available, the code tries a token refresh
                // using the stored refresh token. It then shows a popup reporting the outcome; the
                // original function is not retried.
                if (socketException.StatusCode != null &&
                    socketException.StatusCode == HttpStatusCode.Unauthorized &&
                    Settings.IsSingleSignOnAvailable)
                {
                    var client = DependencyResolver.Resolve<ISingleSignOnService>();
                    RefreshTokenResult result = await client.RefreshTokenAsync(Settings.RefreshToken);
                    var message = Resources.SessionToken_RefreshFaild;
                    // A null or error result keeps the failure message and leaves all three stored
                    // tokens unchanged.
                    if (result != null && !result.IsError)
                    {
                        Settings.AccessToken = result.AccessToken;
                        Settings.IdentityToken = result.IdentityToken;
                        Settings.RefreshToken = result.RefreshToken;
                        message = Resources.SessionToken_RefreshSuccessfully;
                    }

                    var navModel = new AlertViewNavigationModel() { Message = message };
                    await NavigationService.PushPopupAsync<AlertViewModel>(navModel, true);
                }
                else
                {
                    try
                    {
                        // Otherwise the exception message is expected to be a JSON object with a
                        // "Message" property. If parsing fails, or the property is missing so
                        // GetValue returns null and ToString throws, the inner catch shows the raw
                        // message instead.
                        var serializeObject = JObject.Parse(socketException.Message);
                        var message = serializeObject.GetValue("Message");
                        var navModel = new AlertViewNavigationModel() { Message = message.ToString() };
                        await NavigationService.PushPopupAsync<AlertViewModel>(navModel, true);
                    }
                    catch (Exception)
                    {
                        await NavigationService.AlertAsync(socketException.Message, "");
                    }
                }
            }
            catch (AggregateException ex)
            {
                // Exceptions thrown inside any of these catch blocks, such as a failed refresh
                // call, are not caught by the sibling clauses; they propagate to the caller after
                // finally runs.
                await NavigationService.AlertAsync(ex.Message, "");
            }
            catch (Sydabex.Core.Lib.Exceptions.BusinessException businessException)
            {
                await NavigationService.AlertAsync(businessException.Message, "");
            }
            catch (OperationInterpreterException operationInterpreter)
            {
                // The alert shows the localized prefix, the failing condition in quotes, and the
                // exception message on the next line.
                await NavigationService.AlertAsync($"{Resources.OperationInterpreterException_ErrorInFormula}: \"{operationInterpreter.InterpreterCondition}\"{Environment.NewLine}{operationInterpreter.Message}", "");
            }
            catch (Sydabex.Core.Exceptions.BusinessException businessException)
            {
                await NavigationService.AlertAsync(businessException.Message, "");
            }
            catch (Exception ex)
            {
                // Any exception not matched above is logged and offered to the user as a shareable
                // error report.
                await HandleUnexpectedErrorAsync(ex);
            }
            finally
            {
                IsBusy = false;
                // The shadow is closed even when showShadowAnimation was false, and IsBusy is
                // cleared before that await.
                await NavigationService.CloseShadowAsync();
            }
        }

        /// <summary>
        /// Executes the async function.
        /// </summary>
        /// <param name="function">The function.</param>
        /// <param name="forceExecute">If should be executed ignoring busy indicator.</param>
        /// <returns>The task to be executed.</returns>
        public async Task ExecuteAsync(Task function, bool forceExecute = false)
        {
            // This overload receives an already created task, so the lifetime scope covers only
            // the await. It has no shadow, no SyncException or token-refresh handling, and does
            // not close the shadow.
            if (IsBusy && !forceExecute)
            {
                return;
            }

            if (function == null)
            {
                return;
            }

            IsBusy = true;
            try
            {
                using (DependencyResolver.BeginLifeTimeScope())
                {
                    await function;
                }
            }
            catch (Sydabex.Core.Exceptions.BusinessException businessException)
            {
                await NavigationService.AlertAsync(businessException.Message, "");
            }
            catch (Exception ex)
            {
                await HandleUnexpectedErrorAsync(ex);
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Executes the action.
        /// </summary>
        /// <param name="action">The function.</param>
        public void Execute(Action action)
        {
            // There is no forceExecute here: a busy view model always ignores the action.
            if (IsBusy)
            {
                return;
            }

            if (action == null)
            {
                return;
            }

            IsBusy = true;
            try
            {
                using (DependencyResolver.BeginLifeTimeScope())
                {
                    action();
                }
            }
            catch (Sydabex.Core.Exceptions.BusinessException businessException)
            {
                // Since this method is synchronous, alerts are queued on the main thread and
                // appear after it returns, by which time IsBusy is already false.
                InvokeOnMainThread(async () =>
                {
                    await NavigationService.AlertAsync(businessException.Message, "");
                });
            }
            catch (Exception ex)
            {
                InvokeOnMainThread(async () =>
                {
                    await HandleUnexpectedErrorAsync(ex);
                });
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Device.BeginInvokeOnMainThread takes an Action, so the async lambda cannot be awaited.
        /// The caller cannot wait for or catch failures of func.
        /// </summary>
        protected void InvokeOnMainThread(Func<Task> func)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                await func();
            });
        }

        protected void InvokeOnMainThread(Action func)
        {
            Device.BeginInvokeOnMainThread(func);
        }

        /// <summary>
        /// This function must be used when a time consuming operation is execution and the shadow animation must be shown.
        /// Use sparingly since it is in charge of close the animation after finish the execution, for instance to create local models for local repositories.
        /// </summary>
        /// <param name="function">Function to execute.</param>
        /// <param name="animationMessage">Animation message.</param>
        public async Task ExecuteWithShadowAnimationAsync(Func<Task> function, string animationMessage)
        {
            // This helper does not check or set IsBusy, opens no lifetime scope and catches
            // nothing. Exceptions reach the caller after the shadow has been closed.
            try
            {
                await NavigationService.StartShadowAnimationAsync(animationMessage);
                await function.Invoke();
            }
            finally
            {
                await NavigationService.CloseShadowAsync();
            }
        }

        #endregion
        #endregion

        #region Public Properties

        #region Attributes

        /// <summary>
        /// If the view model is busy.
        /// </summary>
        public bool IsBusy
        {
            get => _isBusy;
            set
            {
                // Change notification is raised on every set, even when the value is unchanged.
                _isBusy = value;
                OnPropertyChanged();
            }
        }

        #endregion

        #endregion

        #region Public Methods

        #region Attributes

        /// <summary>
        /// On Property Changed.
        /// </summary>
        /// <param name="propertyName">Property Name.</param>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = default)
        {
            // CallerMemberName supplies the calling property's name; an explicit null is ignored
            // instead of being raised.
            if (propertyName == null)
            {
                return;
            }

            RaisePropertyChanged(propertyName);
        }

        #endregion

        #region LifeCycle

        /// <summary>
        /// Subscribe to event actions.
        /// </summary>
        public virtual void Subscribe()
        {
        }

        /// <summary>
        /// Un-subscribe to event actions.
        /// </summary>
        public virtual void UnSubscribe()
        {
        }

        /// <summary>
        /// On layout popped.
        /// </summary>
        /// <param name="page">Popped layout.</param>
        public void OnPopped(Page page)
        {
        }

        /// <summary>
        /// Execute once the on navigation is finished.
        /// </summary>
        /// <param name="parameter"></param>
        public Task OnNavigated(object parameter)
        {
            // Returns a thread-pool task that does nothing. The method is not virtual, so derived
            // classes cannot replace it through the base type.
            return Task.Run(() => { });
        }

        /// <summary>
        /// On layout appearing.
        /// </summary>
        public void OnAppearing()
        {
            // Subscribe is also called by InitializeAsync, so a page that is initialized and then
            // appears subscribes twice. Overrides should tolerate repeated calls.
            Subscribe();
        }

        /// <summary>
        /// On layout disappearing.
        /// </summary>
        public void OnDisappearing()
        {
            UnSubscribe();
        }

        /// <summary>
        /// On layout back button pressed.
        /// </summary>
        public void OnBackButtonPressed()
        {
        }

        /// <summary>
        /// Cleanup the resources used by the view model.
        /// </summary>
        public override void Cleanup()
        {
            // Cleanup only unsubscribes; it does not dispose or reset anything else.
            UnSubscribe();
        }
        /// <summary>
        /// Initialize view model, specified properties and subscribes to service.
        /// </summary>
        /// <param name="navigationData">Where did navigation come from.</param>
        public virtual Task InitializeAsync(INavigationData navigationData)
        {
            Subscribe();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Session state is cleared before navigation is reinitialized, so the restarted navigation
        /// starts with no employee context.
        /// </summary>
        public Task LogoutAsync()
        {
            ResetEmployee();
            return NavigationService.InitializeAsync();
        }

        public void ResetEmployee()
        {
            // Zero, Guid.Empty, null and false are the logged-out values for the static session
            // fields.
            App.CurrentCompanyId = 0;
            App.CurrentEmployeeId = 0;
            App.AuthToken = Guid.Empty;
            App.CurrentDomain = null;
            App.EmployeeFullName = null;
            App.EmployeeAliasFullName = null;
            App.IncludeSydabexSpecifications = false;

            // Only these specific scope values are cleared on logout; any other parsed value, or a
            // string that fails to parse, is kept.
            if (Enum.TryParse(Settings.RuleSelectionScope, out RuleSelectionScope ruleSelectionScope) &&
                ruleSelectionScope == RuleSelectionScope.ForceToolApplicableRules)
            {
                Settings.RuleSelectionScope = string.Empty;
            }
            if (Enum.TryParse(Settings.ToolSelectionScope, out ToolSelectionScope toolSelectionScope) &&
                toolSelectionScope == ToolSelectionScope.ShowByWorkorder)
            {
                Settings.ToolSelectionScope = string.Empty;
            }
        }

        /// <summary>
        /// Handle unexpected error.
        /// </summary>
        /// <param name="ex">Exception.</param>        
        public async Task HandleUnexpectedErrorAsync(Exception ex)
        {
            // The error is logged first, so the log file shared on acceptance contains it. The
            // popup text is chosen per platform, with every non-UWP platform getting the Android
            // wording.
            LoggingUtils.LogError(ex, ex.Message);
            var deviceInternalError = Device.RuntimePlatform == "UWP" ? Resources.Common_Uwp_InternalErrorSendReport : Resources.Common_Android_InternalErrorSendReport;
            var navModel = new AlertViewNavigationModel()
            {
                Message = deviceInternalError,
                Title = Resources.Common_Error,
                IsConfirmationAlert = true,
                AcceptDelegate = async () =>
                {
                    // The log path and share service are resolved only when the user accepts, not
                    // when the error occurs.
                    var filePath = LoggingUtils.LogFilePath();
                    var logShareInterface = DependencyResolver.Resolve<ILogShare>();
                    await logShareInterface.Share(filePath);
                }
            };
            await NavigationService.PushPopupAsync<AlertViewModel>(navModel, true);
        }
        #endregion

        #endregion
    }
}

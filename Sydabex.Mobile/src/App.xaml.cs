/*
 * Boots the Xamarin.Forms app and holds static session state (company, employee, auth token,
 * feature flags, culture) that the rest of the app reads and writes. The constructor sets
 * experimental flags and registers the component license before loading the XAML. OnStart starts
 * App Center analytics and crash reporting, applies the default culture, then shows a loading view
 * inside a navigation page.
 */
using Sydabex.Core.Lib.Extensions;

using System;
using System.Globalization;

using Sydabex.Mobile.Mvvm.Views.Common;
using Xamarin.Forms;
using Syncfusion.Licensing;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Crashes;
using Microsoft.AppCenter.Analytics;

namespace Sydabex.Mobile
{
    public partial class App : Application
    {
        private static Guid? _applicationId;
        public static string CurrentDomain { get; set; }
        public static int CurrentCompanyId { get; set; }
        public static int CurrentEmployeeId { get; set; }
        public static string EmployeeFullName { get; set; }
        public static string EmployeeAliasFullName { get; set; }
        public static Guid AuthToken { get; set; }
        /// <summary>
        /// The first read stores Application.Current.Id in _applicationId, so Current must already
        /// be set at that point; later reads return the stored value.
        /// </summary>
        public static Guid ApplicationId => _applicationId ?? (_applicationId = Application.Current.Id).Value;
        public static bool IncludeSydabexSpecifications { get; set; }
        public static bool IsSingleSignOnAvailable { get; set; }
	    public static bool UseNewToolSelectionRule { get; set; }
	    public static bool LimitToolBySite { get; set; }
		public static CultureInfo CultureInfo { get; set; }
	    public static bool IsOfflineAccessConfigured { get; set; }
		public static bool IsServiceProvider { get; set; }
		public static bool IsSponsored { get; set; }

		public App()
        {
            Device.SetFlags(new[] { "Shapes_Experimental", "Brush_Experimental" });
            SyncfusionLicenseProvider.RegisterLicense("YOUR_SYNCFUSION_LICENSE_KEY");
            InitializeComponent();
        }

        protected override void OnStart()
        {
	        AppCenter.Start("ios=YOUR_IOS_APP_SECRET;" +
	                        "android=YOUR_ANDROID_APP_SECRET;" +
	                        "uwp=YOUR_UWP_APP_SECRET;",
		        typeof(Analytics), typeof(Crashes));
			// The culture is set before the first page is built, so that page formats with en-US.
			ChangeCultureInfo("en-US");
            Current.MainPage = new NavigationPage(new ApplicationLoadingView());
        }

        public static void ChangeCultureInfo(string cultureName = "en-US")
        {
			// A null or blank name falls back to en-US, but an unknown non-blank name still makes
			// the CultureInfo constructor throw.
			cultureName = cultureName.IsNotNullOrWhiteSpace() ? cultureName : "en-US";

            CultureInfo = new CultureInfo(cultureName);
            // Here CultureInfo names the System type, so these two lines set the thread's
            // formatting and UI cultures to the stored instance.
            CultureInfo.CurrentCulture = CultureInfo;
            CultureInfo.CurrentUICulture = CultureInfo;
        }
    }
}

/*
 * Sets up the Xamarin.Forms application: image loading, the Syncfusion license, the stored
 * language and culture, and a NavigationPage that wraps the shell with fixed bar colours. The
 * constructor subscribes to the app controller's reload-settings event. The handler for that event
 * clears the stored settings table, reloads settings and data, then, after a one-second pause,
 * calls the share-button handler on the main thread. OnStart starts App Center analytics and crash
 * reporting. CreateBatchTemplate builds a two-row item template whose colours, texts and icons
 * come from bindings and converters looked up in the application resources.
 */
using System;
using System.Threading.Tasks;
using FFImageLoading;
using GalaSoft.MvvmLight.Ioc;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Sydabex.Core;
using Sydabex.Data;
using Sydabex.Http;
using Sydabex.Localization.Helper;
using Sydabex.Mobile.UserControl.FontAwesome;
using Syncfusion.XForms.Buttons;
using Xamarin.Forms;

namespace Sydabex.Mobile
{
	public partial class App : Application
	{
		private LocalizationResourceManager _localizationResourceManager;

		public App()
		{
			InitializeComponent();
			ImageService.Instance.Initialize();
			Syncfusion.Licensing.SyncfusionLicenseProvider.RegisterLicense(Constants.SyncfusionKey);
			// This runs before MainPage is assigned, so the culture is already set when AppShell
			// is constructed.
			InitializeLangAndCulture();
			MainPage = new NavigationPage(new AppShell());

			((NavigationPage)MainPage).BarTextColor = Color.White;
			((NavigationPage)MainPage).BarBackgroundColor = Constants.PrimaryColor;

			// Ties the settings-reload flow below to the controller for the whole lifetime of the
			// app.
			AppController.Instance.OnReloadSettings += AppController_OnReloadSettings;
		}

		protected void InitializeLangAndCulture()
		{
			// The first call creates the manager for the stored language. Later calls reuse it and
			// only reload resources. SetCulture then applies the result either way.
			if (_localizationResourceManager == null)
				_localizationResourceManager = new LocalizationResourceManager(AppSettings.Instance.Language);
			else
				_localizationResourceManager.ReloadResources(AppSettings.Instance.Language);

			// Method can be called multiple times for language switching
			// Selected language is stored in the application settings
			_localizationResourceManager.SetCulture();
		}

		async void AppController_OnReloadSettings(object sender)
		{
			// The handler is detached while it awaits and attached again at the end, so a reload
			// raised meanwhile is not handled a second time in parallel.
			AppController.Instance.OnReloadSettings -= AppController_OnReloadSettings;

			// EnsureTable yields a connection once the table exists. Deleting every row means
			// LoadAsync cannot read the previously stored settings rows.
			var conn = await AppController.Instance.dbContext.EnsureTable<Storage.Models.AppSettings>();
			await conn.ExecuteAsync("DELETE FROM AppSettings");
			await AppSettings.Instance.LoadAsync();
			await AppController.Instance.LoadDataAsync(true);

			// Waits 1000 ms after the data reload before the UI step runs.
			await Task.Delay(1000);
			// The share handler is UI work, so it is marshalled to the main thread.
			Device.BeginInvokeOnMainThread(() =>
			{
				// A freshly created SfButton serves only as the sender argument.
				var shareButton = new SfButton();
				ShareButtonClicked(shareButton, new EventArgs());
			});

			AppController.Instance.OnReloadSettings += AppController_OnReloadSettings;
		}

		protected override void OnStart()
		{
			// App Center takes one secret string with per-platform keys in the form
			// ios=…;android=…, and starts both the Analytics and Crashes services.
			AppCenter.Start("ios=" + Constants.AppCenterIOSKey + ";android=" + Constants.AppCenterAndroidKey, typeof(Analytics), typeof(Crashes));

			SimpleIoc.Default.Materali();
		}

		protected override void OnSleep()
		{

		}

		protected override void OnResume()
		{
		}

		internal DataTemplate CreateBatchTemplate()
		{
			// The factory runs once per item, so each item gets its own grid and labels.
			return new DataTemplate(() =>
			{
				var batchTemplate = new Grid
				{
					StyleId = "BatchTemplate",
					Margin = new Thickness(0),
					Padding = new Thickness(5),
					RowSpacing = 0
				};
				batchTemplate.SetBinding(AutomationBinding.AutomationIdProperty, "AutomationId");
				batchTemplate.SetBinding(VisualElement.BackgroundColorProperty,
					new Binding("IsSelected", converter: (IValueConverter)Resources["MeasurementBatchSelectionToColorConverter"]));
				// Row 0 holds the batch type label and the two result labels stacked on top of
				// each other. Row 1 holds the title.
				batchTemplate.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
				batchTemplate.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

				var batchTypeLabel = new FALabel
				{
					HorizontalOptions = LayoutOptions.CenterAndExpand,
					Style = (Style)Resources["MeasurementNavigationButton"],
					VerticalOptions = LayoutOptions.CenterAndExpand,
					VerticalTextAlignment = TextAlignment.Center
				};
				Grid.SetRow(batchTypeLabel, 0);
				Grid.SetColumn(batchTypeLabel, 0);
				batchTypeLabel.SetBinding(Label.TextProperty,
					new Binding("BatchType", converter: (IValueConverter)Resources["BatchTypeToTextConverter"]));
				batchTemplate.Children.Add(batchTypeLabel);

				// A fixed glyph in WhiteColor sits at the right end of row 0. The result icon is
				// added after it in the same cell, so the icon is drawn on top.
				var resultBackgroundLabel = new FALabel
				{
					BackgroundColor = Color.Transparent,
					HorizontalOptions = LayoutOptions.End,
					Text = "\uF111",
					TextColor = (Color)Resources["WhiteColor"],
					VerticalOptions = LayoutOptions.CenterAndExpand,
					VerticalTextAlignment = TextAlignment.Center
				};
				Grid.SetRow(resultBackgroundLabel, 0);
				Grid.SetColumn(resultBackgroundLabel, 0);
				batchTemplate.Children.Add(resultBackgroundLabel);

				var resultIconLabel = new FALabel
				{
					BackgroundColor = Color.Transparent,
					HorizontalOptions = LayoutOptions.End,
					VerticalOptions = LayoutOptions.CenterAndExpand,
					VerticalTextAlignment = TextAlignment.Center
				};
				Grid.SetRow(resultIconLabel, 0);
				Grid.SetColumn(resultIconLabel, 0);
				resultIconLabel.SetBinding(AutomationBinding.AutomationIdProperty, "ResultIconAutomationId");
				resultIconLabel.SetBinding(Label.TextProperty,
					new Binding("BatchResult", converter: (IValueConverter)Resources["MeasurementBatchResultToFATextConverter"]));
				resultIconLabel.SetBinding(Label.TextColorProperty,
					new Binding("BatchResult", converter: (IValueConverter)Resources["MeasurementBatchResultToIconColorConverter"]));
				batchTemplate.Children.Add(resultIconLabel);

				var titleLabel = new Label
				{
					Style = (Style)Resources["MeasurementNavigationLabel"]
				};
				Grid.SetRow(titleLabel, 1);
				Grid.SetColumn(titleLabel, 0);
				// Uses the same selection converter as the grid, so the title background follows
				// the item's IsSelected state.
				titleLabel.SetBinding(VisualElement.BackgroundColorProperty,
					new Binding("IsSelected", converter: (IValueConverter)Resources["MeasurementBatchSelectionToColorConverter"]));
				titleLabel.SetBinding(Label.TextProperty,
					new Binding("BatchType", converter: (IValueConverter)Resources["MeasurementBatchToTitleConverter"]));
				batchTemplate.Children.Add(titleLabel);

				return batchTemplate;
			});
		}
	}
}

/*
 * Builds a popup's layout in code: a scaled-in frame with header, body and close footer. Two body
 * panels share one grid cell, and Model.ProductSelected shows either the product search or the
 * asset form.
 */
using Sydabex.Mobile.Converter;
using Sydabex.Mobile.Converter.Boolean;
using Sydabex.Mobile.Extensions;
using Sydabex.Mobile.Mvvm;
using Sydabex.Mobile.Mvvm.ViewModels.Behavior;
using Sydabex.Mobile.UserControl;
using Sydabex.Mobile.UserControl.SydabexControls;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Internals;

namespace Sydabex.Mobile.Mvvm.Views.OrderItems
{
	public partial class AssetCreatePopupView : PopupPage
	{
		/// <summary>
		/// The header's translation and the bindings use the same converter instances placed in
		/// Resources.
		/// </summary>
		private void InitializeComponent()
		{
			var stringCaseConverter = new StringCaseConverter();
			var booleanNotConverter = new BooleanNotConverter();
			var firstNotNullTextConverter = new FirstNotNullTextConverter();
			var listViewItemTappedConverter = new ListViewItemTappedConverter();

			Resources = new ResourceDictionary
			{
				{ "StringCaseConverter", stringCaseConverter },
				{ "BooleanNotConverter", booleanNotConverter },
				{ "FirstNotNullTextConverter", firstNotNullTextConverter },
				{ "ListViewItemTappedConverter", listViewItemTappedConverter },
			};

			SetValue(ViewModelLocator.AutoWireViewModelProperty, true);
			CloseWhenBackgroundIsClicked = false;
			IsAnimationEnabled = true;

			Animation = new ScaleAnimation
			{
				DurationIn = 400,
				DurationOut = 300,
				EasingIn = Easing.SinOut,
				EasingOut = Easing.SinIn,
				HasBackgroundAnimation = true,
				PositionIn = MoveAnimationOptions.Center,
				PositionOut = MoveAnimationOptions.Center,
				ScaleIn = 1.2,
				ScaleOut = 0.8,
			};

			var frame = new Frame
			{
				Margin = new Thickness(0),
				Padding = new Thickness(0),
				BackgroundColor = Color.White,
				HeightRequest = 500,
				HorizontalOptions = LayoutOptions.Center,
				Style = GetStaticResource<Style>("DefaultFrameBorder"),
				VerticalOptions = LayoutOptions.Center,
				WidthRequest = 700,
			};

			var mainGrid = new Grid
			{
				Margin = new Thickness(0),
				Padding = new Thickness(0),
				IsClippedToBounds = true,
			};
			mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
			mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

			// Header
			var headerLabel = new Label
			{
				Margin = new Thickness(0),
				FontAttributes = FontAttributes.Bold,
				Text = Translate("Sydabex_ServiceOrder_CreateNewAsset", stringCaseConverter),
				TextColor = GetStaticResource<Color>("DefaultPanelTextColor"),
			};
			var header = new ContentView
			{
				Margin = new Thickness(0),
				Padding = new Thickness(15),
				BackgroundColor = GetStaticResource<Color>("DefaultPanelBackgroudColor"),
				Content = headerLabel,
			};
			mainGrid.Children.Add(header, 0, 0);

			// Product search
			var productSearchGrid = new Grid { Padding = new Thickness(10, 5) };
			productSearchGrid.SetBinding(IsVisibleProperty, new Binding("Model.ProductSelected", converter: booleanNotConverter));
			productSearchGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			productSearchGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			productSearchGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			productSearchGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			productSearchGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

			var searchHintLabel = new Label
			{
				Text = Translate("Sydabex_Products_Search_Hint"),
				TextColor = GetStaticResource<Color>("SilverColor"),
			};
			productSearchGrid.Children.Add(searchHintLabel, 0, 1);

			var searchBar = new SearchBar
			{
				AutomationId = "SearchProduct",
				Style = GetStaticResource<Style>("SearchBarStyle"),
				WidthRequest = 650,
			};
			searchBar.SetBinding(SearchBar.TextProperty, "Model.ProductSearchString");
			var textChangedBehavior = new EventToCommandBehavior();
			textChangedBehavior.SetBinding(EventToCommandBehavior.CommandProperty, "SearchProductCommand");
			textChangedBehavior.SetValue(EventToCommandBehavior.EventNameProperty, "TextChanged");
			searchBar.Behaviors.Add(textChangedBehavior);
			var searchPressedBehavior = new EventToCommandBehavior();
			searchPressedBehavior.SetBinding(EventToCommandBehavior.CommandProperty, "SearchProductCommand");
			searchPressedBehavior.SetValue(EventToCommandBehavior.EventNameProperty, "SearchButtonPressed");
			searchBar.Behaviors.Add(searchPressedBehavior);
			productSearchGrid.Children.Add(searchBar, 0, 2);

			var searchActivityIndicator = new ActivityIndicator { AutomationId = "ActivityLoader" };
			searchActivityIndicator.SetBinding(ActivityIndicator.IsRunningProperty, "IsBusy");
			searchActivityIndicator.SetBinding(IsVisibleProperty, "IsBusy");
			productSearchGrid.Children.Add(searchActivityIndicator, 0, 3);

			var productListView = new ListView { HasUnevenRows = true };
			productListView.SetBinding(ItemsView<Cell>.ItemsSourceProperty, "Model.ClientProductViews");
			var itemTappedBehavior = new EventToCommandBehavior { Converter = listViewItemTappedConverter };
			itemTappedBehavior.SetBinding(EventToCommandBehavior.CommandProperty, "SelectProductCommand");
			itemTappedBehavior.SetValue(EventToCommandBehavior.EventNameProperty, "ItemTapped");
			productListView.Behaviors.Add(itemTappedBehavior);
			productListView.ItemTemplate = CreateProductItemTemplate();
			productSearchGrid.Children.Add(productListView, 0, 4);

			mainGrid.Children.Add(productSearchGrid, 0, 1);

			// Selected product and new asset details
			var selectedProductGrid = new Grid { Padding = new Thickness(10, 5) };
			selectedProductGrid.SetBinding(IsVisibleProperty, "Model.ProductSelected");
			selectedProductGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			selectedProductGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			selectedProductGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

			var selectedActivityIndicator = new ActivityIndicator { AutomationId = "ActivityLoader" };
			selectedActivityIndicator.SetBinding(ActivityIndicator.IsRunningProperty, "IsBusy");
			selectedActivityIndicator.SetBinding(IsVisibleProperty, "IsBusy");
			selectedProductGrid.Children.Add(selectedActivityIndicator, 0, 0);

			var productInfoGrid = new Grid();
			productInfoGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			productInfoGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			productInfoGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			productInfoGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });

			var selectedProductLabel = new Label
			{
				AutomationId = "SelectedProduct",
				TextColor = GetStaticResource<Color>("DefaultPanelTextColor"),
			};
			selectedProductLabel.SetBinding(IsVisibleProperty, new Binding("Model.SelectedProduct.IsGeneric", converter: booleanNotConverter));
			var partNumberBinding = new MultiBinding { Converter = firstNotNullTextConverter };
			partNumberBinding.Bindings.Add(new Binding("Model.SelectedProduct.DisplayPartNumber"));
			partNumberBinding.Bindings.Add(new Binding("Model.SelectedProduct.ManufacturerPartNumber"));
			selectedProductLabel.SetBinding(Label.TextProperty, partNumberBinding);
			productInfoGrid.Children.Add(selectedProductLabel, 0, 0);

			var genericProductLabel = new Label
			{
				Text = Translate("Sydabex_Products_Generic"),
				TextColor = GetStaticResource<Color>("DefaultPanelTextColor"),
			};
			genericProductLabel.SetBinding(IsVisibleProperty, "Model.SelectedProduct.IsGeneric");
			productInfoGrid.Children.Add(genericProductLabel, 0, 0);

			var changeProductButton = new Button
			{
				AutomationId = "ChangeProduct",
				HorizontalOptions = LayoutOptions.End,
				Style = GetStaticResource<Style>("NormalButton"),
				Text = Translate("Sydabex_Product_Change"),
			};
			changeProductButton.SetBinding(Button.CommandProperty, "ChangeProductCommand");
			productInfoGrid.Children.Add(changeProductButton, 0, 0);

			var parentProductNameLabel = new Label
			{
				AutomationId = "ParentProductName",
				FontAttributes = FontAttributes.Bold,
				TextColor = GetStaticResource<Color>("TextColor"),
			};
			parentProductNameLabel.SetBinding(Label.TextProperty, "Model.SelectedProduct.ParentProductName");
			productInfoGrid.Children.Add(parentProductNameLabel, 0, 1);

			var productNameLabel = new Label
			{
				AutomationId = "ProductName",
				TextColor = Color.Gray,
			};
			productNameLabel.SetBinding(Label.TextProperty, "Model.SelectedProduct.ProductName");
			productInfoGrid.Children.Add(productNameLabel, 0, 2);

			var separator = new Label
			{
				BackgroundColor = Color.Gray,
				Opacity = 0.5,
			};
			productInfoGrid.Children.Add(separator, 0, 3);

			selectedProductGrid.Children.Add(productInfoGrid, 0, 1);

			var assetGrid = new Grid
			{
				ColumnSpacing = 15,
				RowSpacing = 15,
			};
			assetGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
			assetGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
			assetGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			assetGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			assetGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			assetGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			assetGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			assetGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

			assetGrid.Children.Add(new Label { Text = Translate("Sydabex_Asset_SerialNumber") }, 0, 0);

			var serialNumberEntry = CreateBorderedEntry("AssetSerialNumber", "Model.AssetSerialnumber");
			assetGrid.Children.Add(serialNumberEntry, 0, 1);

			assetGrid.Children.Add(new Label { Text = Translate("Sydabex_Asset_SiteLocation") }, 0, 2);

			var sitePicker = new BindablePicker
			{
				Margin = new Thickness(0),
				AutomationId = "SiteName",
				DisplayMemberPath = "SiteName",
			};
			sitePicker.SetBinding(BindablePicker.ItemsSourceProperty, "Model.ClientSites");
			sitePicker.SetBinding(BindablePicker.SelectedValueProperty, "Model.AssetSiteId");
			sitePicker.SelectedValuePath = "SiteId";
			assetGrid.Children.Add(sitePicker, 0, 3);

			assetGrid.Children.Add(new Label { Text = Translate("Sydabex_Asset_Tag") }, 1, 0);

			var assetTagEntry = CreateBorderedEntry("AssetTag", "Model.AssetTag");
			assetGrid.Children.Add(assetTagEntry, 1, 1);

			assetGrid.Children.Add(new Label { Text = Translate("Sydabex_Asset_User") }, 1, 2);

			var assetUserEntry = CreateBorderedEntry("AssetUser", "Model.AssetUser");
			assetGrid.Children.Add(assetUserEntry, 1, 3);

			var addAssetButton = new Button
			{
				AutomationId = "AssetAdd",
				HorizontalOptions = LayoutOptions.End,
				Style = GetStaticResource<Style>("SuccessButton"),
				Text = Translate("Sydabex_Asset_Add"),
			};
			addAssetButton.SetBinding(Button.CommandProperty, "NewAssetAddToOrderCommand");
			assetGrid.Children.Add(addAssetButton, 1, 4);

			selectedProductGrid.Children.Add(assetGrid, 0, 2);

			mainGrid.Children.Add(selectedProductGrid, 0, 1);

			// Footer
			var footerGrid = new Grid { Padding = new Thickness(5, 10) };
			footerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
			footerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

			var closeButton = new Button
			{
				AutomationId = "Cancel",
				Style = GetStaticResource<Style>("NormalButton"),
				Text = Translate("Common_Close"),
			};
			closeButton.SetBinding(Button.CommandProperty, "ClosePopupWindowCommand");
			footerGrid.Children.Add(closeButton, 1, 0);

			mainGrid.Children.Add(footerGrid, 0, 2);

			frame.Content = mainGrid;
			Content = frame;
		}

		private static ExtendedTextEntry CreateBorderedEntry(string automationId, string textPath)
		{
			var entry = new ExtendedTextEntry { AutomationId = automationId };
			entry.SetValue(SydabexEntry<ExtendedTextEntry>.BorderThicknessProperty, new Thickness(1));
			entry.SetValue(SydabexEntry<ExtendedTextEntry>.HasBorderProperty, true);
			entry.SetBinding(Entry.TextProperty, textPath);
			return entry;
		}

		private static T GetStaticResource<T>(string key)
		{
			// Reads only application-wide resources; the cast throws if the stored value has
			// another type.
			return (T)Application.Current.Resources[key];
		}

		private static string Translate(string key, IValueConverter converter = null)
		{
			var extension = new TranslateExtension { Converter = converter };
			extension.SetValue(TranslateExtension.TextProperty, key);
			// Resolves the key outside XAML parsing, with an optional converter.
			return (string)((IMarkupExtension)extension).ProvideValue(new XamlServiceProvider());
		}
	}
}

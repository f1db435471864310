/*
 * Builds, in code, the list row used to show one tool on this page: a six-column grid inside a
 * ViewCell, with a selection checkbox, then name and description, manufacturer and type, serial
 * number and site, asset details, and the last and next calibration dates. Every binding is
 * relative to the cell's BindingContext, so one row item feeds all of its labels. Colours and
 * converters come through FindResource, which looks in the page's own resources before the
 * application's.
 */
using Sydabex.Mobile.Extensions;
using Sydabex.Mobile.Mvvm.ViewModels.Measurements;
using Sydabex.Mobile.UserControl;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.Mvvm.Views.Measurements.Tools {
	[XamlFilePath("Mvvm\\Views\\Measurements\\Tools\\ToolsView.xaml")]
	public partial class ToolsView : ContentPage {
		/// <summary>
		/// The XAML named in the attribute above is loaded by InitializeComponent, which fills
		/// Resources before FindResource can see page-level keys.
		/// </summary>
		public ToolsView() {
			InitializeComponent ();
		}

		/// <summary>
		/// Page resources win over application resources that have the same key. A key missing from
		/// both is handed to the application dictionary's indexer. Callers cast the result
		/// directly, so the resource must have the expected type.
		/// </summary>
		private object FindResource(string key) {
			if (Resources != null && Resources.TryGetValue(key, out var value)) {
				return value;
			}
			return Application.Current.Resources[key];
		}

		/// <summary>
		/// ProvideValue is called once, with no service provider, and its string is copied into
		/// Text. The caption is therefore fixed when the row is built and is not updated later.
		/// </summary>
		private static Label CreateTranslatedLabel(string textKey) {
			var translate = new TranslateExtension();
			translate.SetValue(TranslateExtension.TextProperty, textKey);
			return new Label { Text = (string)((IMarkupExtension)translate).ProvideValue(null) };
		}

		private ViewCell CreateToolCell() {
			// Star weights 10, 23 and four of 16.5 sum to 99, so the checkbox column gets about
			// 10/99 of the width, the name column 23/99, and each other column 16.5/99.
			var grid = new Grid { Padding = new Thickness(5d, 15d), ColumnSpacing = 5d };
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(10d, GridUnitType.Star) });
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(23d, GridUnitType.Star) });
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(16.5d, GridUnitType.Star) });
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(16.5d, GridUnitType.Star) });
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(16.5d, GridUnitType.Star) });
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(16.5d, GridUnitType.Star) });

			var checkBox = new CircleCheckbox {
				CheckedTextColor = (Color)FindResource("GreenColor"),
				HorizontalOptions = LayoutOptions.Center,
				TextColor = (Color)FindResource("SilverColor")
			};
			Grid.SetColumn(checkBox, 0);
			// Automation ids join a fixed prefix to the serial number. For example, a serial
			// "A123" gives "CheckBox|A123", so each row's controls can be told apart as long as
			// serials differ.
			checkBox.SetBinding(AutomationBinding.AutomationIdProperty, new Binding("SerialNumber", stringFormat: "CheckBox|{0}"));
			checkBox.SetBinding(CircleCheckbox.IsCheckedProperty, new Binding("IsSelected"));
			grid.Children.Add(checkBox);

			var nameStack = new StackLayout { Spacing = 0d };
			Grid.SetColumn(nameStack, 1);
			var toolName = new Label();
			toolName.SetBinding(AutomationBinding.AutomationIdProperty, new Binding("SerialNumber", stringFormat: "ToolName|{0}"));
			toolName.SetBinding(Label.TextProperty, new Binding("ToolName"));
			nameStack.Children.Add(toolName);
			var toolDescription = new Label { TextColor = (Color)FindResource("SilverColor") };
			toolDescription.SetBinding(AutomationBinding.AutomationIdProperty, new Binding("SerialNumber", stringFormat: "ToolDescription|{0}"));
			toolDescription.SetBinding(Label.TextProperty, new Binding("ToolDescription"));
			nameStack.Children.Add(toolDescription);
			grid.Children.Add(nameStack);

			var manufacturerStack = new StackLayout { Spacing = 0d };
			Grid.SetColumn(manufacturerStack, 2);
			var manufacturerName = new Label();
			manufacturerName.SetBinding(AutomationBinding.AutomationIdProperty, new Binding("SerialNumber", stringFormat: "ManufacturerName|{0}"));
			manufacturerName.SetBinding(Label.TextProperty, new Binding("ManufacturerName"));
			manufacturerStack.Children.Add(manufacturerName);
			var toolTypeName = new Label { TextColor = (Color)FindResource("SilverColor") };
			toolTypeName.SetBinding(AutomationBinding.AutomationIdProperty, new Binding("SerialNumber", stringFormat: "ToolTypeName|{0}"));
			toolTypeName.SetBinding(Label.TextProperty, new Binding("ToolTypeName"));
			manufacturerStack.Children.Add(toolTypeName);
			grid.Children.Add(manufacturerStack);

			var serialStack = new StackLayout { Spacing = 0d };
			Grid.SetColumn(serialStack, 3);
			var serialNumber = new Label();
			serialNumber.SetBinding(AutomationBinding.AutomationIdProperty, new Binding("SerialNumber", stringFormat: "SerialNumber|{0}"));
			serialNumber.SetBinding(Label.TextProperty, new Binding("SerialNumber"));
			serialStack.Children.Add(serialNumber);
			var toolSite = new Label { TextColor = (Color)FindResource("SilverColor") };
			toolSite.SetBinding(AutomationBinding.AutomationIdProperty, new Binding("SerialNumber", stringFormat: "ToolSite|{0}"));
			toolSite.SetBinding(Label.TextProperty, new Binding("ToolSite"));
			serialStack.Children.Add(toolSite);
			grid.Children.Add(serialStack);

			var assetGrid = new Grid();
			Grid.SetColumn(assetGrid, 4);
			assetGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			assetGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			assetGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
			assetGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
			var assetTag = new Label();
			Grid.SetRow(assetTag, 0);
			Grid.SetColumn(assetTag, 0);
			// The raw asset tag is passed through StringEmptyConverter before it is displayed.
			assetTag.SetBinding(Label.TextProperty, new Binding("AssetTag", converter: (IValueConverter)FindResource("StringEmptyConverter")));
			assetGrid.Children.Add(assetTag);
			var equipmentId = new Label();
			Grid.SetRow(equipmentId, 0);
			Grid.SetColumn(equipmentId, 1);
			// Visibility and text of the equipment id come from the same value through different
			// converters. The text converter runs before the format, so an id "EQ7" shows as "/
			// EQ7" next to the asset tag.
			equipmentId.SetBinding(VisualElement.IsVisibleProperty, new Binding("EquipmentId", converter: (IValueConverter)FindResource("BooleanStringNotNullConverter")));
			equipmentId.SetBinding(Label.TextProperty, new Binding("EquipmentId", converter: (IValueConverter)FindResource("StringEmptyConverter"), stringFormat: "/ {0}"));
			assetGrid.Children.Add(equipmentId);
			var assetUser = new Label { TextColor = (Color)FindResource("SilverColor") };
			Grid.SetRow(assetUser, 1);
			Grid.SetColumn(assetUser, 0);
			// The asset user sits on the second row and spans both columns, so it lines up under
			// the tag and the id together.
			Grid.SetColumnSpan(assetUser, 2);
			assetUser.SetBinding(Label.TextProperty, new Binding("AssetUser"));
			assetGrid.Children.Add(assetUser);
			grid.Children.Add(assetGrid);

			var complianceGrid = new Grid { RowSpacing = 0d };
			Grid.SetColumn(complianceGrid, 5);
			complianceGrid.SetBinding(AutomationBinding.AutomationIdProperty, new Binding("SerialNumber", stringFormat: "Compliance|{0}"));
			complianceGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
			// Captions take only the width they need in the Auto column, and the dates fill the
			// rest.
			complianceGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
			complianceGrid.RowDefinitions.Add(new RowDefinition());
			complianceGrid.RowDefinitions.Add(new RowDefinition());
			var lastCalibrationCaption = CreateTranslatedLabel("Sydabex_Tool_LastCalibrationDateShort");
			Grid.SetRow(lastCalibrationCaption, 0);
			Grid.SetColumn(lastCalibrationCaption, 0);
			complianceGrid.Children.Add(lastCalibrationCaption);
			var lastServiceDate = new Label();
			Grid.SetRow(lastServiceDate, 0);
			Grid.SetColumn(lastServiceDate, 1);
			// The converter gets the string "true" as its parameter, not a bool. The same
			// parameter is used for the next-service date.
			lastServiceDate.SetBinding(Label.TextProperty, new Binding("LastServiceDate", converter: (IValueConverter)FindResource("DateTimeToTextConverter"), converterParameter: "true"));
			complianceGrid.Children.Add(lastServiceDate);
			var nextCalibrationCaption = CreateTranslatedLabel("Sydabex_Tool_NextCalibrationDateShort");
			Grid.SetRow(nextCalibrationCaption, 1);
			Grid.SetColumn(nextCalibrationCaption, 0);
			// The caption and the next-service date value both bind their text colour to
			// NextServiceDate through the same converter, so the two always show the same colour.
			nextCalibrationCaption.SetBinding(Label.TextColorProperty, new Binding("NextServiceDate", converter: (IValueConverter)FindResource("DateTimeToColorConverter")));
			complianceGrid.Children.Add(nextCalibrationCaption);
			var nextServiceDate = new Label();
			Grid.SetRow(nextServiceDate, 1);
			Grid.SetColumn(nextServiceDate, 1);
			nextServiceDate.SetBinding(Label.TextProperty, new Binding("NextServiceDate", converter: (IValueConverter)FindResource("DateTimeToTextConverter"), converterParameter: "true"));
			nextServiceDate.SetBinding(Label.TextColorProperty, new Binding("NextServiceDate", converter: (IValueConverter)FindResource("DateTimeToColorConverter")));
			complianceGrid.Children.Add(nextServiceDate);
			grid.Children.Add(complianceGrid);

			// Each call builds a new grid and a new cell, so no control is shared between rows.
			return new ViewCell { View = grid };
		}
	}
}

/*
 * Builds the card for one measurement point in code: a frame around a four-row grid. The grid
 * holds a header, a result toggle, the expected or nominal value, a thin separator, and a bottom
 * row that shows either a tool prompt or the measurement list. Every binding is a path with no
 * explicit source, so each one resolves against whatever binding context the frame inherits.
 * Resources are looked up on this view first and then on the application. The fixed texts are
 * translated once, when the card is built. Each row of the measurement list is produced by
 * CreateMeasurementView.
 */
using Sydabex.Mobile.Mvvm.ViewModels.Measurement;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Sydabex.Mobile.UserControl;
using Sydabex.Mobile.UserControl.FontAwesome;
using Sydabex.Mobile.Extensions;
using Sydabex.Mobile.Mvvm.Views.Measurements.MeasurementBatchViews;
using Sydabex.Mobile.Mvvm.TemplateSelectors.Measurements;

namespace Sydabex.Mobile.Mvvm.Views.Measurements
{
	public partial class MeasurementFormView : ContentView
	{
		/// <summary>
		/// Shared text of the acclimation and nominal-error buttons, so both warnings show the same
		/// glyph.
		/// </summary>
		private const string WarningGlyph = "\uF071";

		/// <summary>
		/// Checks this view's own dictionary first and falls back to the application dictionary.
		/// That indexer throws KeyNotFoundException for an unknown key, so a misspelled key fails
		/// while the card is being built.
		/// </summary>
		private object GetStaticResource(string key)
		{
			if (Resources != null && Resources.TryGetValue(key, out var value))
			{
				return value;
			}

			return Application.Current.Resources[key];
		}

		/// <summary>
		/// Drives TranslateExtension directly as a markup extension, with a null service provider,
		/// and casts the result to string. The text is fixed at creation, so labels built with it
		/// keep their text even if the language changes later.
		/// </summary>
		private static string Translate(string key)
		{
			var extension = new TranslateExtension();
			extension.SetValue(TranslateExtension.TextProperty, key);
			return (string)((IMarkupExtension)extension).ProvideValue(null);
		}

		private View CreateMeasurementPointView()
		{
			// Every cast of a looked-up resource throws InvalidCastException if the key holds a
			// value of another type.
			var frame = new Frame
			{
				Margin = new Thickness(0),
				Padding = new Thickness(0),
				BackgroundColor = (Color)GetStaticResource("DefaultMeasurementPointBackgroudColor"),
				Style = (Style)GetStaticResource("DefaultFrameBorder")
			};

			// Column 0 stretches and column 1 sizes to the result buttons and values. Rows, top to
			// bottom: header, point name with values, a one-unit separator row, and the bottom
			// block where three alternatives share one cell.
			var grid = new Grid
			{
				Margin = new Thickness(0),
				Padding = new Thickness(0)
			};
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
			grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });
			grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

			// Header: acclimation warning and measurement name
			var headerGrid = new Grid
			{
				Margin = new Thickness(0),
				Padding = new Thickness(0)
			};
			Grid.SetRow(headerGrid, 0);
			Grid.SetColumn(headerGrid, 0);
			// Two auto columns, so the measurement name sits directly after the warning icon
			// instead of being pushed to the far side.
			headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
			headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

			var acclimationButton = new FAButton
			{
				BackgroundColor = Color.Transparent,
				FontSize = 20,
				Text = WarningGlyph,
				TextColor = (Color)GetStaticResource("MeasurementFailColor")
			};
			Grid.SetColumn(acclimationButton, 0);
			// AutomationIds throughout follow a "prefix|name" pattern, so controls repeated across
			// cards can be told apart by their measurement or point name.
			acclimationButton.SetBinding(AutomationBinding.AutomationIdProperty, new Binding("MeasurementSetModel.MeasurementName", stringFormat: "RedTriangle|{0}"));
			acclimationButton.SetBinding(Button.CommandProperty, new Binding("MeasurementSetModel.ShowAcclimationAlertCommand"));
			// The button is enabled only while IsAcclimated is false, so the acclimation alert
			// command can be triggered only before acclimation is reached.
			acclimationButton.SetBinding(VisualElement.IsEnabledProperty, new Binding("MeasurementSetModel.IsAcclimated", converter: (IValueConverter)GetStaticResource("InverseBoolean")));
			// Visibility combines two values in one converter. A multi-value converter receives
			// the values in the order the bindings are added, IsAcclimated then IsCommenced, so
			// reordering the Add calls changes its input.
			var acclimationVisibility = new MultiBinding
			{
				Converter = (IMultiValueConverter)GetStaticResource("CommenceWorkAcclimationTimeToBool")
			};
			acclimationVisibility.Bindings.Add(new Binding("MeasurementSetModel.IsAcclimated"));
			acclimationVisibility.Bindings.Add(new Binding("MeasurementSetModel.MeasurementBatchModel.IsCommenced"));
			acclimationButton.SetBinding(VisualElement.IsVisibleProperty, acclimationVisibility);
			headerGrid.Children.Add(acclimationButton);

			var measurementNameLabel = new Label
			{
				FontAttributes = FontAttributes.Bold,
				LineBreakMode = LineBreakMode.NoWrap,
				TextColor = (Color)GetStaticResource("DefaultPanelTextColor"),
				VerticalOptions = LayoutOptions.Center
			};
			Grid.SetColumn(measurementNameLabel, 1);
			measurementNameLabel.SetBinding(Label.TextProperty, new Binding("MeasurementSetModel.MeasurementName"));
			headerGrid.Children.Add(measurementNameLabel);

			grid.Children.Add(headerGrid);

			// Result toggle for multi-tolerance points
			var accuracyClassButton = new MeasurementBatchResultButton
			{
				WidthRequest = 75
			};
			Grid.SetRow(accuracyClassButton, 0);
			Grid.SetColumn(accuracyClassButton, 1);
			accuracyClassButton.SetBinding(MeasurementBatchResultButton.AutomationStringIdProperty, new Binding("MeasurementPointName", stringFormat: "MeasurementBatchResultButton-PointResult|{0}"));
			accuracyClassButton.SetBinding(MeasurementBatchResultButton.CommandProperty, new Binding("ToggleMeasurementPointResultCommand"));
			accuracyClassButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsMultiTolerance"));
			accuracyClassButton.SetBinding(MeasurementBatchResultButton.TextProperty, new Binding("ResultAccuracyClassStr"));
			accuracyClassButton.SetBinding(MeasurementBatchResultButton.ColorProperty, new Binding("MeasurementPointResult", converter: (IValueConverter)GetStaticResource("BatchResultToColor")));
			grid.Children.Add(accuracyClassButton);

			// Result toggle for single-tolerance points
			var resultButton = new MeasurementBatchResultButton
			{
				WidthRequest = 75
			};
			Grid.SetRow(resultButton, 0);
			Grid.SetColumn(resultButton, 1);
			resultButton.SetBinding(MeasurementBatchResultButton.AutomationStringIdProperty, new Binding("MeasurementPointName", stringFormat: "MeasurementBatchResultButton-PointResult|{0}"));
			resultButton.SetBinding(MeasurementBatchResultButton.CommandProperty, new Binding("ToggleMeasurementPointResultCommand"));
			resultButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsMultiTolerance", converter: (IValueConverter)GetStaticResource("InverseBoolean")));
			resultButton.SetBinding(MeasurementBatchResultButton.TextProperty, new Binding("MeasurementPointResult", converter: (IValueConverter)GetStaticResource("BatchResultToText")));
			resultButton.SetBinding(MeasurementBatchResultButton.ColorProperty, new Binding("MeasurementPointResult", converter: (IValueConverter)GetStaticResource("BatchResultToColor")));
			grid.Children.Add(resultButton);

			// The point name sits under the header in column 0, beside the values in column 1.
			var pointNameLabel = new Label
			{
				Padding = new Thickness(5, 0),
				HorizontalOptions = LayoutOptions.Start,
				Style = (Style)GetStaticResource("PointHeaderLabel")
			};
			Grid.SetRow(pointNameLabel, 1);
			Grid.SetColumn(pointNameLabel, 0);
			pointNameLabel.SetBinding(Label.TextProperty, new Binding("MeasurementPointName"));
			grid.Children.Add(pointNameLabel);

			// Expected and nominal values
			var valuesGrid = new Grid
			{
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center
			};
			Grid.SetRow(valuesGrid, 1);
			Grid.SetColumn(valuesGrid, 1);
			valuesGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
			valuesGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

			// The fixed string "NominalErrors" is passed as the parameter to
			// ShowErrorMessageCommand. The button's visibility is derived from NominalErrors
			// through BooleanStringNotNullConverter.
			var nominalErrorButton = new FAButton
			{
				BackgroundColor = (Color)GetStaticResource("DefaultMeasurementPointBackgroudColor"),
				CommandParameter = "NominalErrors",
				HorizontalOptions = LayoutOptions.EndAndExpand,
				Text = WarningGlyph,
				TextColor = (Color)GetStaticResource("MeasurementFailColor")
			};
			Grid.SetColumn(nominalErrorButton, 0);
			nominalErrorButton.SetBinding(AutomationBinding.AutomationIdProperty, new Binding("MeasurementPointName", stringFormat: "NominalError|{0}"));
			nominalErrorButton.SetBinding(Button.CommandProperty, new Binding("ShowErrorMessageCommand"));
			nominalErrorButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("NominalErrors", converter: (IValueConverter)GetStaticResource("BooleanStringNotNullConverter")));
			valuesGrid.Children.Add(nominalErrorButton);

			var expectedValueLabel = new CompositeLabel
			{
				Margin = new Thickness(0),
				FontAttributes = FontAttributes.Bold,
				TextColor = (Color)GetStaticResource("ClickableLabelColor"),
				VerticalOptions = LayoutOptions.Center
			};
			Grid.SetColumn(expectedValueLabel, 1);
			expectedValueLabel.SetBinding(AutomationBinding.AutomationIdProperty, new Binding("MeasurementPointName", stringFormat: "ExpectedValue|{0}"));
			// This label is made tappable through a gesture recognizer bound to
			// UpdateExpectedValueCommand, and its IsEnabled follows the inverse of IsBusy.
			expectedValueLabel.SetBinding(VisualElement.IsEnabledProperty, new Binding("IsBusy", converter: (IValueConverter)GetStaticResource("InverseBoolean")));
			expectedValueLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("ExpectedValueVisible"));
			var expectedValueTap = new TapGestureRecognizer();
			expectedValueTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("UpdateExpectedValueCommand"));
			expectedValueLabel.GestureRecognizers.Add(expectedValueTap);
			// Full qualification is needed because both this namespace and Xamarin.Forms define
			// FormattedString and Span. BindableSpans lets each span carry its own binding. The
			// value span and the unit span, formatted with a leading space, render for example
			// "12.5" and " mm" as "12.5 mm".
			var expectedValueText = new Sydabex.Mobile.UserControl.FormattedString();
			var expectedValueSpan = new Sydabex.Mobile.UserControl.Span();
			expectedValueSpan.SetBinding(Sydabex.Mobile.UserControl.Span.TextProperty, new Binding("ExpectedValueString"));
			expectedValueText.BindableSpans.Add(expectedValueSpan);
			var expectedUnitSpan = new Sydabex.Mobile.UserControl.Span();
			expectedUnitSpan.SetBinding(Sydabex.Mobile.UserControl.Span.TextProperty, new Binding("UnitOfMeasure", stringFormat: " {0}"));
			expectedValueText.BindableSpans.Add(expectedUnitSpan);
			expectedValueLabel.SetValue(Label.FormattedTextProperty, expectedValueText);
			valuesGrid.Children.Add(expectedValueLabel);

			var nominalLabel = new CompositeLabel
			{
				FontAttributes = FontAttributes.Bold,
				HorizontalOptions = LayoutOptions.End,
				Style = (Style)GetStaticResource("PointHeaderLabel")
			};
			Grid.SetColumn(nominalLabel, 1);
			nominalLabel.SetBinding(AutomationBinding.AutomationIdProperty, new Binding("MeasurementPointName", stringFormat: "MeasuredValue|{0}"));
			nominalLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("NominalVisible"));
			// Same two-span layout as the expected value, bound to NominalString and the same
			// unit.
			var nominalText = new Sydabex.Mobile.UserControl.FormattedString();
			var nominalSpan = new Sydabex.Mobile.UserControl.Span();
			nominalSpan.SetBinding(Sydabex.Mobile.UserControl.Span.TextProperty, new Binding("NominalString"));
			nominalText.BindableSpans.Add(nominalSpan);
			var nominalUnitSpan = new Sydabex.Mobile.UserControl.Span();
			nominalUnitSpan.SetBinding(Sydabex.Mobile.UserControl.Span.TextProperty, new Binding("UnitOfMeasure", stringFormat: " {0}"));
			nominalText.BindableSpans.Add(nominalUnitSpan);
			nominalLabel.SetValue(Label.FormattedTextProperty, nominalText);
			valuesGrid.Children.Add(nominalLabel);

			grid.Children.Add(valuesGrid);

			// Has no height of its own. Row 2 is one unit high, and the separator spans both
			// columns, so it draws a full-width line.
			var separator = new BoxView
			{
				BackgroundColor = (Color)GetStaticResource("SilverColor")
			};
			Grid.SetRow(separator, 2);
			Grid.SetColumn(separator, 0);
			Grid.SetColumnSpan(separator, 2);
			grid.Children.Add(separator);

			// Row 3 is shared by this label, the select-tool button and the measurement list, all
			// spanning both columns. Their visibility properties decide what the bottom of the
			// card shows.
			var toolNotSelectedLabel = new Label
			{
				Padding = new Thickness(5),
				BackgroundColor = (Color)GetStaticResource("WhiteColor"),
				Text = Translate("Sydabex_Measurement_ToolNotSelected"),
				TextColor = (Color)GetStaticResource("RedColor")
			};
			Grid.SetRow(toolNotSelectedLabel, 3);
			Grid.SetColumn(toolNotSelectedLabel, 0);
			Grid.SetColumnSpan(toolNotSelectedLabel, 2);
			toolNotSelectedLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("ToolNotSelectedLabelVisible"));
			grid.Children.Add(toolNotSelectedLabel);

			var selectToolButton = new Button
			{
				Padding = new Thickness(5),
				HorizontalOptions = LayoutOptions.Start,
				IsTabStop = false,
				Style = (Style)GetStaticResource("DangerRoundedButton"),
				Text = Translate("Sydabex_Measurement_SelectTool")
			};
			Grid.SetRow(selectToolButton, 3);
			Grid.SetColumn(selectToolButton, 0);
			Grid.SetColumnSpan(selectToolButton, 2);
			// This AutomationId is built from SpecificationName, unlike the point-based ids above.
			selectToolButton.SetBinding(AutomationBinding.AutomationIdProperty, new Binding("SpecificationName", stringFormat: "SelectToolButton|{0}"));
			selectToolButton.SetBinding(Button.CommandProperty, new Binding("SelectToolCommand"));
			// Binding InputTransparent to IsBusy lets taps pass through while the point is busy,
			// without changing the button's enabled look.
			selectToolButton.SetBinding(VisualElement.InputTransparentProperty, new Binding("IsBusy"));
			selectToolButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("SelectToolButtonVisible"));
			grid.Children.Add(selectToolButton);

			// The list is transparent to input while IsBusy is true. Its background follows the
			// measurement set's Color.
			var measurementsStack = new ItemsStack
			{
				Spacing = 0,
				VerticalOptions = LayoutOptions.CenterAndExpand
			};
			Grid.SetRow(measurementsStack, 3);
			Grid.SetColumn(measurementsStack, 0);
			Grid.SetColumnSpan(measurementsStack, 2);
			measurementsStack.SetBinding(VisualElement.BackgroundColorProperty, new Binding("MeasurementSetModel.Color"));
			measurementsStack.SetBinding(VisualElement.InputTransparentProperty, new Binding("IsBusy"));
			measurementsStack.SetBinding(VisualElement.IsVisibleProperty, new Binding("DisplayMeasurementsBlock"));
			measurementsStack.SetBinding(ItemsStack.ItemsSourceProperty, new Binding("Measurements"));
			// A DataTemplate wrapping CreateMeasurementView, so that method is called to build a
			// view for each item in Measurements.
			measurementsStack.SetValue(ItemsStack.ItemTemplateProperty, new DataTemplate(CreateMeasurementView));
			grid.Children.Add(measurementsStack);

			// The frame is the root that is returned, and all the bindings above resolve against
			// the binding context it ends up with.
			frame.Content = grid;
			return frame;
		}
	}
}

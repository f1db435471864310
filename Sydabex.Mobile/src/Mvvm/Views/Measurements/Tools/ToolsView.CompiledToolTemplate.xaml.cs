/*
 * Builds the list row for one tool in code: a ViewCell whose grid holds a selection control, three
 * two-line detail columns, an asset column and a compliance column with calibration dates. Tool
 * data is bound from the row's own binding context. Commands and the multi-select flag are bound
 * through the BindingContext of the enclosing ToolsView found in parentValues. Styles, colors and
 * converters come from FindResource, which searches parentValues before the application resources,
 * and fixed captions come from Translate. CreateDetailGrid builds the middle three columns from
 * one shared pattern.
 */
using System.Linq;
using Sydabex.Mobile.Helpers;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.Mvvm.Views.Measurements.Tools
{
    public partial class ToolsView : ContentPage
    {
        private sealed partial class cd
        {
            internal object LoadDataTemplate()
            {
                // FirstOrDefault yields null when no ToolsView is among parentValues, so toolsPage
                // may be null here.
                var toolsPage = parentValues.OfType<ToolsView>().FirstOrDefault();

                var viewCell = new ViewCell();

                var grid = new Grid
                {
                    Padding = new Thickness(5d, 15d),
                    ColumnSpacing = 10d
                };
                // The star weights 10, 20, 20, 20, 20, 20 sum to 110, so after spacing column 0
                // gets 10/110 (about 9%) of the width and each other column about 18%. Column 0
                // holds the selection controls, 1 to 3 the detail grids, 4 the asset tag and 5
                // compliance.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(10, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(20, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(20, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(20, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(20, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(20, GridUnitType.Star) });

                // The checkbox and selectButton share column 0. One binds
                // MultipleToolSelectEnabled as is, the other through the InverseBoolean converter,
                // so which one appears depends on that flag.
                var checkbox = new Sydabex.Mobile.UserControl.CircleCheckbox();
                Grid.SetColumn(checkbox, 0);
                // For a SerialNumber of "A123" the id becomes "CheckBox|A123". Every part of the
                // row uses this serial-number pattern with its own prefix, so each part can be
                // located per tool.
                checkbox.SetBinding(AutomationBinding.AutomationIdProperty, new Binding("SerialNumber", stringFormat: "CheckBox|{0}"));
                checkbox.CheckedTextColor = (Color)FindResource("GreenColor");
                // The source is toolsPage, so the path reads the page's BindingContext rather than
                // the row item. The "." binding on the next line passes the row item itself as the
                // parameter.
                checkbox.SetBinding(Sydabex.Mobile.UserControl.CircleCheckbox.CommandProperty, new Binding("BindingContext.SelectionToolCommand", source: toolsPage));
                checkbox.SetBinding(Sydabex.Mobile.UserControl.CircleCheckbox.CommandParameterProperty, new Binding("."));
                checkbox.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Center);
                checkbox.SetBinding(Sydabex.Mobile.UserControl.CircleCheckbox.IsCheckedProperty, new Binding("IsSelected"));
                checkbox.SetBinding(VisualElement.IsVisibleProperty, new Binding("BindingContext.MultipleToolSelectEnabled", source: toolsPage));
                checkbox.TextColor = (Color)FindResource("SilverColor");
                grid.Children.Add(checkbox);

                var selectButton = new Button
                {
                    Padding = new Thickness(10d, 5d),
                    HorizontalOptions = LayoutOptions.Center
                };
                Grid.SetColumn(selectButton, 0);
                selectButton.SetBinding(AutomationBinding.AutomationIdProperty, new Binding("SerialNumber", stringFormat: "Select|{0}"));
                selectButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.SelectToolCommand", source: toolsPage));
                selectButton.SetBinding(Button.CommandParameterProperty, new Binding("."));
                // This is the same flag as the checkbox's IsVisible binding, but passed through
                // InverseBoolean.
                selectButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("BindingContext.MultipleToolSelectEnabled", converter: (IValueConverter)FindResource("InverseBoolean"), source: toolsPage));
                selectButton.Style = (Style)FindResource("NormalButton");
                selectButton.Text = Translate("Common_Select");
                selectButton.VerticalOptions = LayoutOptions.Center;
                grid.Children.Add(selectButton);

                // Arguments are column, automation prefix, title path and subtitle path. For
                // example, column 2 shows ManufacturerName above ToolTypeName.
                grid.Children.Add(CreateDetailGrid(1, "ToolName", "ToolName", "ToolDescription"));
                grid.Children.Add(CreateDetailGrid(2, "Manufacturer", "ManufacturerName", "ToolTypeName"));
                grid.Children.Add(CreateDetailGrid(3, "SerialNumber", "SerialNumber", "ToolSite"));

                // The asset column stacks the tag and equipment line over AssetUser in two
                // auto-height rows.
                var assetGrid = new Grid { RowSpacing = 0d };
                Grid.SetColumn(assetGrid, 4);
                assetGrid.SetBinding(AutomationBinding.AutomationIdProperty, new Binding("SerialNumber", stringFormat: "AssetTag|{0}"));
                assetGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                assetGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

                var assetLabel = new Sydabex.Mobile.UserControl.CompositeLabel
                {
                    Margin = new Thickness(0d),
                    VerticalOptions = LayoutOptions.Center
                };
                Grid.SetRow(assetLabel, 0);
                assetLabel.SetBinding(AutomationBinding.AutomationIdProperty, new Binding("SerialNumber", stringFormat: "AssetTag|{0}"));

                // A single converter instance is looked up once and shared by both spans below.
                var stringEmptyConverter = (IValueConverter)FindResource("StringEmptyConverter");
                var formattedString = new Sydabex.Mobile.UserControl.FormattedString();

                var assetTagSpan = new Sydabex.Mobile.UserControl.Span();
                assetTagSpan.SetValue(Sydabex.Mobile.UserControl.Span.FontAttributesProperty, FontAttributes.Bold);
                assetTagSpan.SetBinding(Sydabex.Mobile.UserControl.Span.TextProperty, new Binding("AssetTag", converter: stringEmptyConverter));
                formattedString.BindableSpans.Add(assetTagSpan);

                var equipmentIdSpan = new Sydabex.Mobile.UserControl.Span();
                // The converter runs before the "/ {0}" format. The spans are added in order, so
                // the bold asset tag comes first and the equipment id follows with a "/ " prefix.
                equipmentIdSpan.SetBinding(Sydabex.Mobile.UserControl.Span.TextProperty, new Binding("EquipmentId", converter: stringEmptyConverter, stringFormat: "/ {0}"));
                formattedString.BindableSpans.Add(equipmentIdSpan);

                // Both spans reach the label only through this FormattedString.
                assetLabel.SetValue(Label.FormattedTextProperty, formattedString);
                assetGrid.Children.Add(assetLabel);

                var assetUserLabel = new Label();
                Grid.SetRow(assetUserLabel, 1);
                assetUserLabel.SetBinding(Label.TextProperty, new Binding("AssetUser"));
                assetUserLabel.TextColor = (Color)FindResource("SilverColor");
                assetGrid.Children.Add(assetUserLabel);

                grid.Children.Add(assetGrid);

                // HorizontalOptions Start keeps the compliance block at its natural width, aligned
                // to the left of column 5.
                var complianceGrid = new Grid
                {
                    HorizontalOptions = LayoutOptions.Start,
                    RowSpacing = 0d
                };
                Grid.SetColumn(complianceGrid, 5);
                complianceGrid.SetBinding(AutomationBinding.AutomationIdProperty, new Binding("SerialNumber", stringFormat: "Compliance|{0}"));
                complianceGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                complianceGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                // Both rows use default star heights. Column 0 is auto-sized for the captions and
                // column 1 takes the rest for the dates.
                complianceGrid.RowDefinitions.Add(new RowDefinition());
                complianceGrid.RowDefinitions.Add(new RowDefinition());

                var lastCalibrationLabel = new Label();
                Grid.SetRow(lastCalibrationLabel, 0);
                Grid.SetColumn(lastCalibrationLabel, 0);
                lastCalibrationLabel.Text = Translate("Sydabex_Tool_LastCalibrationDateShort");
                complianceGrid.Children.Add(lastCalibrationLabel);

                var lastServiceDateLabel = new Label();
                Grid.SetRow(lastServiceDateLabel, 0);
                Grid.SetColumn(lastServiceDateLabel, 1);
                // The arguments are path, OneWay mode, converter, and the converter parameter
                // "true" handed to DateTimeToTextConverter.
                lastServiceDateLabel.SetBinding(Label.TextProperty, new Binding("LastServiceDate", BindingMode.OneWay, (IValueConverter)FindResource("DateTimeToTextConverter"), "true"));
                complianceGrid.Children.Add(lastServiceDateLabel);

                var nextCalibrationLabel = new Label();
                Grid.SetRow(nextCalibrationLabel, 1);
                Grid.SetColumn(nextCalibrationLabel, 0);
                nextCalibrationLabel.Text = Translate("Sydabex_Tool_NextCalibrationDateShort");
                // The caption and the value on this row are both colored from NextServiceDate with
                // the same converter, so they share one color. The last-calibration row has no
                // color binding.
                nextCalibrationLabel.SetBinding(Label.TextColorProperty, new Binding("NextServiceDate", converter: (IValueConverter)FindResource("DateTimeToColorConverter")));
                complianceGrid.Children.Add(nextCalibrationLabel);

                var nextServiceDateLabel = new Label();
                Grid.SetRow(nextServiceDateLabel, 1);
                Grid.SetColumn(nextServiceDateLabel, 1);
                nextServiceDateLabel.SetBinding(Label.TextProperty, new Binding("NextServiceDate", BindingMode.OneWay, (IValueConverter)FindResource("DateTimeToTextConverter"), "true"));
                nextServiceDateLabel.SetBinding(Label.TextColorProperty, new Binding("NextServiceDate", converter: (IValueConverter)FindResource("DateTimeToColorConverter")));
                complianceGrid.Children.Add(nextServiceDateLabel);

                grid.Children.Add(complianceGrid);

                // Each call builds a fresh cell and control tree. No instance is reused between
                // rows.
                viewCell.View = grid;
                return viewCell;
            }

            /// <summary>
            /// Builds one detail column: a bound title over a silver subtitle, each in an
            /// auto-height row. It is placed in the given column of the row grid.
            /// </summary>
            private Grid CreateDetailGrid(int column, string automationName, string titlePath, string subtitlePath)
            {
                var detailGrid = new Grid { RowSpacing = 0d };
                Grid.SetColumn(detailGrid, column);
                // With automationName "Manufacturer" and SerialNumber "A123" the id is
                // "Manufacturer|A123".
                detailGrid.SetBinding(AutomationBinding.AutomationIdProperty, new Binding("SerialNumber", stringFormat: automationName + "|{0}"));
                detailGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                detailGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

                var titleLabel = new Label();
                Grid.SetRow(titleLabel, 0);
                titleLabel.SetBinding(Label.TextProperty, new Binding(titlePath));
                detailGrid.Children.Add(titleLabel);

                var subtitleLabel = new Label();
                Grid.SetRow(subtitleLabel, 1);
                subtitleLabel.SetBinding(Label.TextProperty, new Binding(subtitlePath));
                subtitleLabel.TextColor = (Color)FindResource("SilverColor");
                detailGrid.Children.Add(subtitleLabel);

                return detailGrid;
            }

            /// <summary>
            /// Returns the value from the first VisualElement in parentValues, in the order they
            /// are listed, whose Resources holds the key. Elements with null Resources are skipped.
            /// </summary>
            private object FindResource(string key)
            {
                foreach (var element in parentValues.OfType<VisualElement>())
                {
                    if (element.Resources != null && element.Resources.TryGetValue(key, out var value))
                    {
                        return value;
                    }
                }

                // If no element has the key, it falls back to the application dictionary, whose
                // indexer throws KeyNotFoundException when the key is absent there too.
                return Application.Current.Resources[key];
            }

            /// <summary>
            /// Resolves a caption by running a new TranslateExtension with the key as its Text.
            /// ProvideValue gets a null service provider, and its result is cast to string.
            /// </summary>
            private static string Translate(string key)
            {
                var translate = new Sydabex.Mobile.Extensions.TranslateExtension();
                translate.SetValue(Sydabex.Mobile.Extensions.TranslateExtension.TextProperty, key);
                return (string)((IMarkupExtension)translate).ProvideValue(null);
            }
        }
    }
}

/*
 * Builds in code the row template for the reference standard list: a ViewCell whose grid puts a
 * selection checkbox beside six equal columns of bound labels, with a thin separator row beneath.
 * Every label binds to a property of the row item that becomes the cell's binding context. The
 * checkbox command instead binds through the page element found by name, so the page's view model
 * receives the tapped row. Colours and value converters are fetched by key, first from the page's
 * resources and then from the application's.
 */
using System;
using Sydabex.Mobile.UserControl;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.Mvvm.Views.Measurements
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReferenceStandardView : ContentPage
    {
        /// <summary>
        /// Looks in the page dictionary first, so a page-level entry overrides an application entry
        /// with the same key. A key found in neither dictionary reaches the application
        /// dictionary's indexer, which throws KeyNotFoundException rather than returning null.
        /// </summary>
        private object GetResource(string key)
        {
            // The null check lets a page that declares no resources fall straight through to the
            // application dictionary.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            return Application.Current.Resources[key];
        }

        /// <summary>
        /// Each call builds a new, unshared element tree and keeps no state, so the method can be
        /// invoked once per row.
        /// </summary>
        private ViewCell CreateReferenceStandardCell()
        {
            var grid = new Grid
            {
                Padding = new Thickness(5, 15),
                ColumnSpacing = 5
            };
            // Column 0 has a fixed width of 32 for the checkbox. The six star columns have equal
            // weights, so they split the rest evenly. For example, a cell 632 wide loses 10 to
            // padding and 30 to six gaps of 5, then 32 to the checkbox, leaving 560, or about 93.3
            // per column.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(32) });
            for (var column = 0; column < 6; column++)
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1.66, GridUnitType.Star) });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            // Row 1 is exactly 1 unit high and exists only to hold the separator added at the end.
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });

            var checkbox = new CircleCheckbox
            {
                CheckedTextColor = (Color)GetResource("GreenColor")
            };
            Grid.SetRow(checkbox, 0);
            Grid.SetColumn(checkbox, 0);
            // The cell's own BindingContext is the row item, so the command path starts at the
            // named page element and walks into its BindingContext to reach the view model. This
            // depends on an element with that name being registered in the page's namescope.
            checkbox.SetBinding(CircleCheckbox.CommandProperty,
                new Binding("BindingContext.UpdateReferenceStandardSelectedCommand", source: FindByName("ReferenceStandardViewPage")));
            // The path "." passes the whole row item as the parameter, so the command knows which
            // standard was toggled.
            checkbox.SetBinding(CircleCheckbox.CommandParameterProperty, new Binding("."));
            checkbox.SetBinding(CircleCheckbox.IsCheckedProperty, new Binding("IsSelected"));
            checkbox.TextColor = (Color)GetResource("SilverColor");
            grid.Children.Add(checkbox);

            // The column stacks the name and the description in two equal star rows, with the
            // description shown in silver.
            var nameGrid = new Grid();
            Grid.SetRow(nameGrid, 0);
            Grid.SetColumn(nameGrid, 1);
            nameGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            nameGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            var nameLabel = new Label { LineBreakMode = LineBreakMode.WordWrap };
            Grid.SetRow(nameLabel, 0);
            nameLabel.SetBinding(Label.TextProperty, new Binding("Name"));
            nameGrid.Children.Add(nameLabel);
            var descriptionLabel = new Label { LineBreakMode = LineBreakMode.WordWrap };
            Grid.SetRow(descriptionLabel, 1);
            descriptionLabel.SetBinding(Label.TextProperty, new Binding("Description"));
            descriptionLabel.TextColor = (Color)GetResource("SilverColor");
            nameGrid.Children.Add(descriptionLabel);
            grid.Children.Add(nameGrid);

            var manufacturerGrid = new Grid();
            Grid.SetRow(manufacturerGrid, 0);
            Grid.SetColumn(manufacturerGrid, 2);
            manufacturerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            manufacturerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            var manufacturerLabel = new Label { LineBreakMode = LineBreakMode.WordWrap };
            Grid.SetRow(manufacturerLabel, 0);
            manufacturerLabel.SetBinding(Label.TextProperty, new Binding("Manufacturer"));
            manufacturerGrid.Children.Add(manufacturerLabel);
            var partNumberLabel = new Label { LineBreakMode = LineBreakMode.WordWrap };
            Grid.SetRow(partNumberLabel, 1);
            partNumberLabel.SetBinding(Label.TextProperty, new Binding("ManufacturerPartNumber"));
            partNumberLabel.TextColor = (Color)GetResource("SilverColor");
            manufacturerGrid.Children.Add(partNumberLabel);
            grid.Children.Add(manufacturerGrid);

            var assetGrid = new Grid();
            Grid.SetRow(assetGrid, 0);
            Grid.SetColumn(assetGrid, 3);
            // Auto rows and columns size the asset tag and equipment id to their text, so they sit
            // side by side. The serial number spans both columns beneath them.
            assetGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            assetGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            assetGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            assetGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            var assetTagLabel = new Label { FontAttributes = FontAttributes.Bold };
            Grid.SetRow(assetTagLabel, 0);
            Grid.SetColumn(assetTagLabel, 0);
            assetTagLabel.SetBinding(Label.TextProperty,
                new Binding("AssetTag", converter: (IValueConverter)GetResource("StringEmptyConverter")));
            assetGrid.Children.Add(assetTagLabel);
            var equipmentIdLabel = new Label();
            Grid.SetRow(equipmentIdLabel, 0);
            Grid.SetColumn(equipmentIdLabel, 1);
            // Visibility and text both come from EquipmentId. The visibility converter can hide
            // the label, while the text binding runs its converter first and then places the
            // result into "/ {0}". For example, an id of "E7" displays as "/ E7" after the tag.
            equipmentIdLabel.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("EquipmentId", converter: (IValueConverter)GetResource("BooleanStringNotNullConverter")));
            equipmentIdLabel.SetBinding(Label.TextProperty,
                new Binding("EquipmentId", converter: (IValueConverter)GetResource("StringEmptyConverter"), stringFormat: "/ {0}"));
            assetGrid.Children.Add(equipmentIdLabel);
            var serialNumberLabel = new Label();
            Grid.SetRow(serialNumberLabel, 1);
            Grid.SetColumn(serialNumberLabel, 0);
            Grid.SetColumnSpan(serialNumberLabel, 2);
            serialNumberLabel.SetBinding(Label.TextProperty, new Binding("SerialNumber"));
            serialNumberLabel.TextColor = (Color)GetResource("SilverColor");
            assetGrid.Children.Add(serialNumberLabel);
            grid.Children.Add(assetGrid);

            var assignedCountLabel = new Label { LineBreakMode = LineBreakMode.WordWrap };
            Grid.SetRow(assignedCountLabel, 0);
            Grid.SetColumn(assignedCountLabel, 4);
            // AssignedCount is shown without a converter, so the binding's default string
            // conversion decides its text.
            assignedCountLabel.SetBinding(Label.TextProperty, new Binding("AssignedCount"));
            grid.Children.Add(assignedCountLabel);

            var quantityGrid = new Grid();
            Grid.SetRow(quantityGrid, 0);
            Grid.SetColumn(quantityGrid, 5);
            quantityGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            quantityGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            var quantityLabel = new Label { LineBreakMode = LineBreakMode.WordWrap };
            Grid.SetRow(quantityLabel, 0);
            quantityLabel.SetBinding(Label.TextProperty, new Binding("MeasurementQuantity"));
            quantityLabel.TextColor = (Color)GetResource("SilverColor");
            quantityGrid.Children.Add(quantityLabel);
            var certificateLabel = new Label { LineBreakMode = LineBreakMode.WordWrap };
            Grid.SetRow(certificateLabel, 1);
            certificateLabel.SetBinding(Label.TextProperty, new Binding("CertificateNumber"));
            certificateLabel.TextColor = (Color)GetResource("SilverColor");
            quantityGrid.Children.Add(certificateLabel);
            grid.Children.Add(quantityGrid);

            var serviceGrid = new Grid();
            Grid.SetRow(serviceGrid, 0);
            Grid.SetColumn(serviceGrid, 6);
            serviceGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            serviceGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            var lastServiceLabel = new Label { LineBreakMode = LineBreakMode.WordWrap };
            Grid.SetRow(lastServiceLabel, 0);
            // The converter parameter is the string "true", not a boolean, so the converter
            // receives it as text.
            lastServiceLabel.SetBinding(Label.TextProperty,
                new Binding("LastServiceDate", converter: (IValueConverter)GetResource("DateTimeToShortTextConverter"), converterParameter: "true"));
            serviceGrid.Children.Add(lastServiceLabel);
            var nextServiceLabel = new Label { HorizontalTextAlignment = TextAlignment.Start };
            Grid.SetRow(nextServiceLabel, 1);
            nextServiceLabel.SetBinding(Label.TextProperty,
                new Binding("NextServiceDate", converter: (IValueConverter)GetResource("DateTimeToShortTextConverter"), converterParameter: "true"));
            nextServiceLabel.VerticalTextAlignment = TextAlignment.Center;
            // The converter receives the values in the order the bindings are added,
            // NextServiceDate first and LastServiceDate second. Swapping the two Add calls would
            // change which date the converter reads at each position.
            var serviceColorBinding = new MultiBinding
            {
                Converter = (IMultiValueConverter)GetResource("DateTimesToColorConverter")
            };
            serviceColorBinding.Bindings.Add(new Binding("NextServiceDate"));
            serviceColorBinding.Bindings.Add(new Binding("LastServiceDate"));
            nextServiceLabel.SetBinding(Label.TextColorProperty, serviceColorBinding);
            serviceGrid.Children.Add(nextServiceLabel);
            grid.Children.Add(serviceGrid);

            // Placed in the 1-unit row and spanning all seven columns, the BoxView draws a
            // full-width line under each row.
            var separator = new BoxView();
            Grid.SetRow(separator, 1);
            Grid.SetColumn(separator, 0);
            Grid.SetColumnSpan(separator, 7);
            separator.BackgroundColor = (Color)GetResource("SilverLightColor");
            grid.Children.Add(separator);

            // The whole grid becomes the cell's single view, and the list assigns each cell's
            // binding context to its row item.
            return new ViewCell { View = grid };
        }
    }
}

/*
 * Builds the list-row template used by the asset creation popup. Each row is a four-row grid. The
 * top row shows either the product's part number or a translated "generic" caption, depending on
 * IsGeneric. Below it come the bold parent product name, the gray product name and a one-unit
 * separator line. Colors and converters come from GetResource, which looks in the page's resources
 * first and then in the application's.
 */
using Sydabex.Mobile.Extensions;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Pages;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.Mvvm.Views.OrderItems
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AssetCreatePopupView : PopupPage
    {
        private DataTemplate CreateProductItemTemplate()
        {
            // The factory runs once for each cell the list creates, so every row gets its own grid
            // and labels, and the resource lookups run again for each cell.
            return new DataTemplate(() =>
            {
                var grid = new Grid();
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                // Rows 0 to 2 size to their labels, while row 3 is fixed at one unit to hold the
                // separator.
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });

                var partNumberLabel = new Label { Margin = new Thickness(15, 5, 0, 5) };
                Grid.SetRow(partNumberLabel, 0);
                // Row 0 holds two overlapping labels: this one binds IsVisible through the
                // negating converter and the generic label binds it directly, so for any boolean
                // IsGeneric exactly one of them shows.
                partNumberLabel.SetBinding(VisualElement.IsVisibleProperty,
                    new Binding("IsGeneric", converter: (IValueConverter)GetResource("BooleanNotConverter")));
                partNumberLabel.TextColor = (Color)GetResource("DefaultPanelTextColor");
                var partNumberBinding = new MultiBinding
                {
                    Converter = (IMultiValueConverter)GetResource("FirstNotNullTextConverter")
                };
                // The bindings are added in this order, so the converter receives
                // DisplayPartNumber before ManufacturerPartNumber.
                partNumberBinding.Bindings.Add(new Binding("DisplayPartNumber"));
                partNumberBinding.Bindings.Add(new Binding("ManufacturerPartNumber"));
                partNumberLabel.SetBinding(Label.TextProperty, partNumberBinding);
                grid.Children.Add(partNumberLabel);

                var genericLabel = new Label { Margin = new Thickness(15, 5, 0, 5) };
                Grid.SetRow(genericLabel, 0);
                genericLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsGeneric"));
                var translate = new TranslateExtension();
                translate.SetValue(TranslateExtension.TextProperty, "Sydabex_Products_Generic");
                // The text is resolved once, with no service provider, and assigned directly
                // rather than bound, so the label keeps the string it had when the cell was built.
                genericLabel.Text = (string)((IMarkupExtension)translate).ProvideValue(null);
                genericLabel.TextColor = (Color)GetResource("DefaultPanelTextColor");
                grid.Children.Add(genericLabel);

                var parentProductLabel = new Label
                {
                    Margin = new Thickness(15, 5, 0, 5),
                    FontAttributes = FontAttributes.Bold
                };
                Grid.SetRow(parentProductLabel, 1);
                parentProductLabel.SetBinding(Label.TextProperty, new Binding("ParentProductName"));
                parentProductLabel.TextColor = (Color)GetResource("TextColor");
                grid.Children.Add(parentProductLabel);

                var productLabel = new Label { Margin = new Thickness(15, 5, 0, 5) };
                Grid.SetRow(productLabel, 2);
                productLabel.SetBinding(Label.TextProperty, new Binding("ProductName"));
                productLabel.TextColor = Color.Gray;
                grid.Children.Add(productLabel);

                // A label serves as a thin bar here: its gray background fills the width at height
                // 1 and half opacity.
                var separator = new Label
                {
                    Margin = new Thickness(5, 0, 5, 0),
                    BackgroundColor = Color.Gray,
                    HeightRequest = 1,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Opacity = 0.5
                };
                Grid.SetRow(separator, 3);
                grid.Children.Add(separator);

                return new ViewCell { View = grid };
            });
        }

        private object GetResource(string key)
        {
            // Page resources take precedence over application resources with the same key, and a
            // null Resources goes straight to the application dictionary.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            return Application.Current.Resources[key];
        }
    }
}

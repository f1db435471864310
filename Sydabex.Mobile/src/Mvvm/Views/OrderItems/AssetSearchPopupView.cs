/*
 * Builds, in code, the row template for a list of assets in a popup: each row is a ViewCell
 * holding a four-column grid with a select button, name and description, serial number and asset
 * tag, and site name, over a thin separator line. Resources and the named popup are found by
 * walking parentValues in order, with application resources as a last resort for resources. The
 * button's command, busy state and parameter come from the popup's binding context and the row
 * item, so a tap hands that row's asset to the popup's command.
 */
namespace Sydabex.Mobile.Mvvm.Views.OrderItems {
    public partial class AssetSearchPopupView : global::Rg.Plugins.Popup.Pages.PopupPage {

        private sealed partial class AssetItemTemplate
        {
          /// <summary>
          /// Called once per row the list creates; any lookup that fails throws
          /// KeyNotFoundException out of this method, so no cell is returned.
          /// </summary>
          internal object LoadDataTemplate()
          {
            // Padding is 5 left and right and 15 top and bottom.
            var grid = new global::Xamarin.Forms.Grid
            {
                Padding = new global::Xamarin.Forms.Thickness(5, 15),
                ColumnSpacing = 5
            };
            // Four equal 25-star columns each get a quarter of the free width: at 400 wide, 400 -
            // 10 padding - 3 gaps × 5 spacing = 375, so each column is 93.75.
            grid.ColumnDefinitions.Add(new global::Xamarin.Forms.ColumnDefinition { Width = new global::Xamarin.Forms.GridLength(25, global::Xamarin.Forms.GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new global::Xamarin.Forms.ColumnDefinition { Width = new global::Xamarin.Forms.GridLength(25, global::Xamarin.Forms.GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new global::Xamarin.Forms.ColumnDefinition { Width = new global::Xamarin.Forms.GridLength(25, global::Xamarin.Forms.GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new global::Xamarin.Forms.ColumnDefinition { Width = new global::Xamarin.Forms.GridLength(25, global::Xamarin.Forms.GridUnitType.Star) });
            grid.RowDefinitions.Add(new global::Xamarin.Forms.RowDefinition { Height = global::Xamarin.Forms.GridLength.Auto });
            // The second row is fixed at 1 unit high and holds only the separator line.
            grid.RowDefinitions.Add(new global::Xamarin.Forms.RowDefinition { Height = new global::Xamarin.Forms.GridLength(1) });

            // Resolved before any child is built, because the button bindings below need it as
            // their source; the row item is the default binding context, so without an explicit
            // source the command and busy paths would be read from the asset.
            var popupView = FindReference("ClientCompanySelectorPopupView");

            var selectButton = new global::Xamarin.Forms.Button
            {
                Margin = new global::Xamarin.Forms.Thickness(5)
            };
            global::Xamarin.Forms.Grid.SetRow(selectButton, 0);
            global::Xamarin.Forms.Grid.SetColumn(selectButton, 0);
            // A serial number of SN123 gives the id AddAssetToServiceOrder|SN123, so each row's
            // button gets its own id.
            selectButton.SetBinding(AutomationBinding.AutomationIdProperty, new global::Xamarin.Forms.Binding("SerialNumber", stringFormat: "AddAssetToServiceOrder|{0}"));
            selectButton.SetBinding(global::Xamarin.Forms.Button.CommandProperty, new global::Xamarin.Forms.Binding("BindingContext.AddAssetToServiceOrderCommand", source: popupView));
            // The path "." passes the whole row item, not one property, as the command parameter.
            selectButton.SetBinding(global::Xamarin.Forms.Button.CommandParameterProperty, new global::Xamarin.Forms.Binding("."));
            // The button's enabled state follows the popup's IsBusy after passing through the
            // converter stored under InverseBoolean.
            selectButton.SetBinding(global::Xamarin.Forms.VisualElement.IsEnabledProperty, new global::Xamarin.Forms.Binding("BindingContext.IsBusy", converter: (global::Xamarin.Forms.IValueConverter)FindResource("InverseBoolean"), source: popupView));
            selectButton.Style = (global::Xamarin.Forms.Style)FindResource("InfoButton");
            var selectText = new global::Sydabex.Mobile.Extensions.TranslateExtension();
            selectText.SetValue(global::Sydabex.Mobile.Extensions.TranslateExtension.TextProperty, "Common_Select");
            // The translated text is assigned once as a plain string when the row is built, not
            // bound, so it does not change while the row exists.
            selectButton.Text = (string)((global::Xamarin.Forms.Xaml.IMarkupExtension)selectText).ProvideValue(null);
            selectButton.VerticalOptions = global::Xamarin.Forms.LayoutOptions.Center;
            grid.Children.Add(selectButton);

            var nameGrid = new global::Xamarin.Forms.Grid
            {
                Margin = new global::Xamarin.Forms.Thickness(5),
                Padding = new global::Xamarin.Forms.Thickness(5)
            };
            global::Xamarin.Forms.Grid.SetRow(nameGrid, 0);
            global::Xamarin.Forms.Grid.SetColumn(nameGrid, 1);
            nameGrid.RowDefinitions.Add(new global::Xamarin.Forms.RowDefinition { Height = global::Xamarin.Forms.GridLength.Auto });
            nameGrid.RowDefinitions.Add(new global::Xamarin.Forms.RowDefinition { Height = global::Xamarin.Forms.GridLength.Auto });

            var nameLabel = new global::Xamarin.Forms.Label();
            global::Xamarin.Forms.Grid.SetRow(nameLabel, 0);
            // The name label's text is composed from AssetName, DisplayProductName and
            // ProductName, in that order, by the converter stored under
            // ComposeCustomNameConverter.
            var nameBinding = new global::Xamarin.Forms.MultiBinding
            {
                Converter = (global::Xamarin.Forms.IMultiValueConverter)FindResource("ComposeCustomNameConverter")
            };
            nameBinding.Bindings.Add(new global::Xamarin.Forms.Binding("AssetName"));
            nameBinding.Bindings.Add(new global::Xamarin.Forms.Binding("DisplayProductName"));
            nameBinding.Bindings.Add(new global::Xamarin.Forms.Binding("ProductName"));
            nameLabel.SetBinding(global::Xamarin.Forms.Label.TextProperty, nameBinding);
            nameGrid.Children.Add(nameLabel);

            var descriptionLabel = new global::Xamarin.Forms.Label();
            global::Xamarin.Forms.Grid.SetRow(descriptionLabel, 1);
            // Unboxing throws if the resource under SilverColor is not a Color.
            descriptionLabel.TextColor = (global::Xamarin.Forms.Color)FindResource("SilverColor");
            // A separate MultiBinding instance is needed, since a binding object is applied to one
            // target; it shares the converter with the name label.
            var descriptionBinding = new global::Xamarin.Forms.MultiBinding
            {
                Converter = (global::Xamarin.Forms.IMultiValueConverter)FindResource("ComposeCustomNameConverter")
            };
            descriptionBinding.Bindings.Add(new global::Xamarin.Forms.Binding("AssetDescription"));
            descriptionBinding.Bindings.Add(new global::Xamarin.Forms.Binding("ParentProductName"));
            descriptionLabel.SetBinding(global::Xamarin.Forms.Label.TextProperty, descriptionBinding);
            nameGrid.Children.Add(descriptionLabel);
            grid.Children.Add(nameGrid);

            var numberGrid = new global::Xamarin.Forms.Grid
            {
                Margin = new global::Xamarin.Forms.Thickness(5),
                Padding = new global::Xamarin.Forms.Thickness(5)
            };
            global::Xamarin.Forms.Grid.SetRow(numberGrid, 0);
            global::Xamarin.Forms.Grid.SetColumn(numberGrid, 2);
            numberGrid.RowDefinitions.Add(new global::Xamarin.Forms.RowDefinition { Height = global::Xamarin.Forms.GridLength.Auto });
            numberGrid.RowDefinitions.Add(new global::Xamarin.Forms.RowDefinition { Height = global::Xamarin.Forms.GridLength.Auto });

            var serialNumberLabel = new global::Xamarin.Forms.Label();
            global::Xamarin.Forms.Grid.SetRow(serialNumberLabel, 0);
            serialNumberLabel.SetBinding(global::Xamarin.Forms.Label.TextProperty, new global::Xamarin.Forms.Binding("SerialNumber"));
            numberGrid.Children.Add(serialNumberLabel);

            var assetTagLabel = new global::Xamarin.Forms.Label();
            global::Xamarin.Forms.Grid.SetRow(assetTagLabel, 1);
            assetTagLabel.SetBinding(global::Xamarin.Forms.Label.TextProperty, new global::Xamarin.Forms.Binding("AssetTag"));
            numberGrid.Children.Add(assetTagLabel);
            grid.Children.Add(numberGrid);

            var siteLabel = new global::Xamarin.Forms.Label();
            global::Xamarin.Forms.Grid.SetRow(siteLabel, 0);
            global::Xamarin.Forms.Grid.SetColumn(siteLabel, 3);
            siteLabel.SetBinding(global::Xamarin.Forms.Label.TextProperty, new global::Xamarin.Forms.Binding("SiteName"));
            grid.Children.Add(siteLabel);

            var separator = new global::Xamarin.Forms.BoxView();
            global::Xamarin.Forms.Grid.SetRow(separator, 1);
            global::Xamarin.Forms.Grid.SetColumn(separator, 0);
            // Spanning all four columns makes the 1-unit line run the full row width.
            global::Xamarin.Forms.Grid.SetColumnSpan(separator, 4);
            separator.BackgroundColor = (global::Xamarin.Forms.Color)FindResource("SilverLightColor");
            grid.Children.Add(separator);

            var cell = new global::Xamarin.Forms.ViewCell();
            cell.View = grid;
            return cell;
          }

          /// <summary>
          /// Returns the first non-null match found in the name scope of any BindableObject in
          /// parentValues, checked in order; entries that are not bindable or have no name scope
          /// are skipped.
          /// </summary>
          private object FindReference(string name)
          {
            foreach (var value in parentValues)
            {
                if (value is global::Xamarin.Forms.BindableObject bindable)
                {
                    var scope = global::Xamarin.Forms.Internals.NameScope.GetNameScope(bindable);
                    // GetNameScope can yield null, and the null-conditional turns that into a miss
                    // rather than an exception.
                    var found = scope?.FindByName(name);
                    if (found != null)
                        return found;
                }
            }
            // Reached when no entry resolves the name, including when parentValues is empty.
            throw new global::System.Collections.Generic.KeyNotFoundException("Can not find the object referenced by `" + name + "`");
          }

          /// <summary>
          /// The first entry of parentValues that is a VisualElement and holds the key wins, so
          /// closer entries shadow later ones and application resources.
          /// </summary>
          private object FindResource(string key)
          {
            foreach (var value in parentValues)
            {
                if (value is global::Xamarin.Forms.VisualElement element && element.Resources.TryGetValue(key, out var resource))
                    return resource;
            }
            // Application resources are consulted only after every entry in parentValues misses,
            // and skipped when no application is current.
            if (global::Xamarin.Forms.Application.Current != null && global::Xamarin.Forms.Application.Current.Resources.TryGetValue(key, out var applicationResource))
                return applicationResource;
            // Thrown when neither parentValues nor application resources hold the key.
            throw new global::System.Collections.Generic.KeyNotFoundException("StaticResource not found for key " + key);
          }
        }
    }
}

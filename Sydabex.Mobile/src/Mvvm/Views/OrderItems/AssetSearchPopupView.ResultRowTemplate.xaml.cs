/*
 * Builds the view cell for one row of asset search results, in code rather than XAML markup. The
 * cell is a four-column grid holding a select button, an asset name and description, a tappable
 * child-asset count and the site name, with a thin separator row beneath. Row values bind to the
 * cell's own binding context, the asset item, while the commands and the busy flag bind through
 * the element found under the name "ClientCompanySelectorPopupView". FindResource and FindByName
 * both search the parentValues elements in order, and Translate supplies the localized fixed
 * texts.
 */
using System.Collections.Generic;
using Sydabex.Mobile.Extensions;
using Sydabex.Mobile.UserControl.FontAwesome;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.Mvvm.Views.OrderItems
{
    public partial class AssetSearchPopupView : global::Rg.Plugins.Popup.Pages.PopupPage 
    {
        private sealed partial class aw
        {
            /// <summary>
            /// Builds a new ViewCell on every call. Each resource lookup throws
            /// KeyNotFoundException when its key is absent, so one missing style, color or
            /// converter key makes the whole template fail to load.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var viewCell = new ViewCell();
                // Each cell gets its own name scope, separate from the scopes that FindByName
                // searches below.
                NameScope.SetNameScope(viewCell, new NameScope());

                // Padding is 5 units left and right and 15 units top and bottom.
                var rootGrid = new Grid
                {
                    Padding = new Thickness(5d, 15d),
                    BackgroundColor = (Color)FindResource("AgreementAssetBackgroundColor"),
                    ColumnSpacing = 5d
                };
                // The four equal star columns each take a quarter of the free width. For example,
                // a 400-unit row minus 10 units of padding and three 5-unit gaps leaves 375, so
                // each column is 93.75 units wide.
                rootGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(25d, GridUnitType.Star) });
                rootGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(25d, GridUnitType.Star) });
                rootGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(25d, GridUnitType.Star) });
                rootGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(25d, GridUnitType.Star) });
                // Row 0 sizes to its content, and row 1 is exactly one unit high for the separator
                // line.
                rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                rootGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1d, GridUnitType.Absolute) });

                // This is looked up once and used as the binding source for both button bindings.
                // It is null when no parent's name scope holds that name.
                var popupView = FindByName("ClientCompanySelectorPopupView");

                var selectButton = new Button();
                Grid.SetRow(selectButton, 0);
                Grid.SetColumn(selectButton, 0);
                selectButton.Margin = new Thickness(5d);
                // With a serial number of A123, the automation id becomes
                // "AddAgreementAssetToServiceOrder|A123".
                selectButton.SetBinding(AutomationBinding.AutomationIdProperty,
                    new Binding("SerialNumber", stringFormat: "AddAgreementAssetToServiceOrder|{0}"));
                // The path starts at popupView's BindingContext, so the command comes from that
                // context and not from the row item.
                selectButton.SetBinding(Button.CommandProperty,
                    new Binding("BindingContext.AddAgreementAssetToServiceOrderCommand", source: popupView));
                // The "." path passes the whole row item as the command parameter.
                selectButton.SetBinding(Button.CommandParameterProperty, new Binding("."));
                // InverseBoolean turns IsBusy true into IsEnabled false, so the button cannot be
                // pressed while the busy flag is set.
                selectButton.SetBinding(VisualElement.IsEnabledProperty,
                    new Binding("BindingContext.IsBusy",
                        converter: (IValueConverter)FindResource("InverseBoolean"),
                        source: popupView));
                selectButton.Style = (Style)FindResource("InfoButton");
                selectButton.Text = Translate("Common_Select");
                selectButton.VerticalOptions = LayoutOptions.Center;
                rootGrid.Children.Add(selectButton);

                var nameGrid = new Grid();
                Grid.SetRow(nameGrid, 0);
                Grid.SetColumn(nameGrid, 1);
                nameGrid.Margin = new Thickness(5d);
                nameGrid.Padding = new Thickness(5d);
                nameGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                nameGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

                var nameLabel = new Label();
                Grid.SetRow(nameLabel, 0);
                // All three values go to ComposeCustomNameConverter in this order, and the
                // converter decides what text they produce.
                nameLabel.SetBinding(Label.TextProperty, new MultiBinding
                {
                    Converter = (IMultiValueConverter)FindResource("ComposeCustomNameConverter"),
                    Bindings =
                    {
                        new Binding("AssetName"),
                        new Binding("DisplayProductName"),
                        new Binding("ProductName")
                    }
                });
                nameGrid.Children.Add(nameLabel);

                var descriptionLabel = new Label();
                Grid.SetRow(descriptionLabel, 1);
                descriptionLabel.TextColor = (Color)FindResource("SilverColor");
                // This uses the same converter with only two inputs, the description and the
                // parent product name.
                descriptionLabel.SetBinding(Label.TextProperty, new MultiBinding
                {
                    Converter = (IMultiValueConverter)FindResource("ComposeCustomNameConverter"),
                    Bindings =
                    {
                        new Binding("AssetDescription"),
                        new Binding("ParentProductName")
                    }
                });
                nameGrid.Children.Add(descriptionLabel);
                rootGrid.Children.Add(nameGrid);

                var childrenGrid = new Grid();
                Grid.SetRow(childrenGrid, 0);
                Grid.SetColumn(childrenGrid, 2);
                childrenGrid.Margin = new Thickness(5d);
                childrenGrid.Padding = new Thickness(5d);
                childrenGrid.HorizontalOptions = LayoutOptions.Center;
                childrenGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                childrenGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                childrenGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

                var showChildrenTap = new TapGestureRecognizer();
                // Because the recognizer is on childrenGrid, a tap on the icon, the count or the
                // word runs the command, with the row item as its parameter.
                showChildrenTap.SetBinding(TapGestureRecognizer.CommandProperty,
                    new Binding("BindingContext.ShowAgreementAssetChildrenCommand", source: FindByName("ClientCompanySelectorPopupView")));
                showChildrenTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                childrenGrid.GestureRecognizers.Add(showChildrenTap);

                var iconLabel = new FALabel();
                Grid.SetColumn(iconLabel, 0);
                iconLabel.BackgroundColor = Color.Transparent;
                iconLabel.FontAttributes = FontAttributes.Bold;
                iconLabel.Text = "\uF1B2";
                iconLabel.TextColor = (Color)FindResource("TextColor");
                iconLabel.VerticalTextAlignment = TextAlignment.Center;
                childrenGrid.Children.Add(iconLabel);

                var countLabel = new Label();
                Grid.SetColumn(countLabel, 1);
                countLabel.FontAttributes = FontAttributes.Bold;
                // The number shown is the Count of the item's ChildrenAssets collection.
                countLabel.SetBinding(Label.TextProperty, new Binding("ChildrenAssets.Count"));
                countLabel.TextColor = (Color)FindResource("TextColor");
                countLabel.VerticalTextAlignment = TextAlignment.Center;
                childrenGrid.Children.Add(countLabel);

                var assetsLabel = new Label();
                Grid.SetColumn(assetsLabel, 2);
                assetsLabel.FontAttributes = FontAttributes.Bold;
                assetsLabel.Text = Translate("Sydabex_OrderDashboard_Assets");
                assetsLabel.TextColor = (Color)FindResource("TextColor");
                assetsLabel.VerticalTextAlignment = TextAlignment.Center;
                childrenGrid.Children.Add(assetsLabel);
                rootGrid.Children.Add(childrenGrid);

                var siteLabel = new Label();
                Grid.SetRow(siteLabel, 0);
                Grid.SetColumn(siteLabel, 3);
                siteLabel.SetBinding(Label.TextProperty, new Binding("SiteName"));
                rootGrid.Children.Add(siteLabel);

                var separator = new BoxView();
                Grid.SetRow(separator, 1);
                Grid.SetColumn(separator, 0);
                // The separator spans all four columns of row 1, so it draws a full-width line
                // under each row.
                Grid.SetColumnSpan(separator, 4);
                separator.BackgroundColor = (Color)FindResource("SilverLightColor");
                rootGrid.Children.Add(separator);

                viewCell.View = rootGrid;
                return viewCell;
            }

            /// <summary>
            /// Parents are checked in sequence order and the first match wins, before the
            /// application dictionary is tried. If parentValues is null, only the application
            /// resources are searched.
            /// </summary>
            private object FindResource(string key)
            {
                if (parentValues != null)
                {
                    foreach (var parent in parentValues)
                    {
                        // Parents that are not VisualElements, or that have no resource
                        // dictionary, are skipped.
                        if (parent is VisualElement element
                            && element.Resources != null
                            && element.Resources.TryGetValue(key, out var resource))
                        {
                            return resource;
                        }
                    }
                }

                // Application.Current can be null, and then the lookup falls through to the
                // exception.
                if (Application.Current?.Resources != null
                    && Application.Current.Resources.TryGetValue(key, out var applicationResource))
                {
                    return applicationResource;
                }

                throw new KeyNotFoundException($"StaticResource not found for key {key}");
            }

            /// <summary>
            /// Returns the first element with this name found by walking the parents in order. It
            /// returns null when parentValues is null or when no scope holds the name.
            /// </summary>
            private object FindByName(string name)
            {
                if (parentValues == null)
                {
                    return null;
                }

                foreach (var parent in parentValues)
                {
                    if (parent is BindableObject bindable)
                    {
                        // The null-conditional operator skips any parent that has no name scope
                        // attached.
                        var found = NameScope.GetNameScope(bindable)?.FindByName(name);
                        if (found != null)
                        {
                            return found;
                        }
                    }
                }

                return null;
            }

            /// <summary>
            /// Each call creates a new TranslateExtension and sets the key as its Text.
            /// </summary>
            private static string Translate(string key)
            {
                var translate = new TranslateExtension();
                translate.SetValue(TranslateExtension.TextProperty, key);
                // ProvideValue is called with a null service provider, and its result is cast to
                // string.
                return (string)((IMarkupExtension)translate).ProvideValue(null);
            }
        }
    }
}

/*
 * Builds in code the row view for one part in the parts and labor list: a ten-column grid whose
 * labels bind to the row item's properties, a delete button, and a thin separator line.
 * LoadDataTemplate creates new controls on every call and returns them wrapped in a ViewCell, so
 * no row shares controls with another. Converters, styles and colors are looked up by key through
 * FindResource, which searches parentValues before the application resources. The delete command
 * is reached through FindReference, which searches the same chain for a named element.
 * parentValues must therefore be set before LoadDataTemplate runs.
 */
using Sydabex.Mobile.Extensions;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.Mvvm.Views.Measurements
{
    public partial class PartsLaborView : ContentPage
    {
        private sealed partial class PartTemplateLoader
        {
            /// <summary>
            /// Elements searched in array order by both lookup helpers, so a resource or named
            /// element in an earlier entry shadows one in a later entry. It must be non-null before
            /// LoadDataTemplate runs, since iterating a null array throws.
            /// </summary>
            internal object[] parentValues;

            /// <summary>
            /// Page instance kept together with the lookup chain.
            /// </summary>
            internal PartsLaborView root;

            internal object LoadDataTemplate()
            {
                // Nine equal 10-star columns share the width left over after the Auto column that
                // holds the delete button. For example, at width 1000: padding leaves 990, nine
                // gaps of 5 leave 945, and a 90-wide button leaves 855, so each star column gets
                // 95. Row 1 is one unit high and holds only the separator.
                var grid = new Grid
                {
                    Padding = new Thickness(5),
                    ColumnSpacing = 5,
                    RowDefinitions =
                    {
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = new GridLength(1) }
                    },
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = new GridLength(10, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength(10, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength(10, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength(10, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength(10, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength(10, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength(10, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength(10, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength(10, GridUnitType.Star) },
                        new ColumnDefinition { Width = GridLength.Auto }
                    }
                };

                var nameLabel = new Label { VerticalTextAlignment = TextAlignment.Center };
                Grid.SetRow(nameLabel, 0);
                Grid.SetColumn(nameLabel, 0);
                // Every AutomationId in the row is a fixed prefix plus the item's Name, so IDs are
                // unique across rows only if Names are unique.
                nameLabel.SetBinding(AutomationBinding.AutomationIdProperty, new Binding("Name", stringFormat: "Name|{0}"));
                nameLabel.SetBinding(Label.TextProperty, new Binding("Name"));
                grid.Children.Add(nameLabel);

                var descriptionLabel = new Label { VerticalTextAlignment = TextAlignment.Center };
                Grid.SetRow(descriptionLabel, 0);
                Grid.SetColumn(descriptionLabel, 1);
                // The ID is keyed on Name, not Description, so it stays stable when the
                // description text changes.
                descriptionLabel.SetBinding(AutomationBinding.AutomationIdProperty, new Binding("Name", stringFormat: "Description|{0}"));
                descriptionLabel.SetBinding(Label.TextProperty, new Binding("Description"));
                grid.Children.Add(descriptionLabel);

                // Stacks the CreatedBy and ChargeDate lines inside the single column-2 cell. Only
                // the stack gets a grid position; its two labels are laid out by the stack.
                var createdStack = new StackLayout { Orientation = StackOrientation.Vertical };
                Grid.SetRow(createdStack, 0);
                Grid.SetColumn(createdStack, 2);

                var updatedByLabel = new Label { VerticalTextAlignment = TextAlignment.Center };
                updatedByLabel.SetBinding(AutomationBinding.AutomationIdProperty, new Binding("Name", stringFormat: "UpdatedBy|{0}"));
                // FindResource runs while the template is built, so a missing or wrongly typed key
                // fails here for every row, not at binding time.
                updatedByLabel.SetBinding(Label.TextProperty, new Binding("CreatedBy", converter: (IValueConverter)FindResource("StringEmptyConverter")));
                createdStack.Children.Add(updatedByLabel);

                var chargeDateLabel = new Label { VerticalTextAlignment = TextAlignment.Center };
                chargeDateLabel.SetBinding(AutomationBinding.AutomationIdProperty, new Binding("Name", stringFormat: "ChargeDate|{0}"));
                chargeDateLabel.SetBinding(Label.TextProperty, new Binding("ChargeDate", converter: (IValueConverter)FindResource("DateTimeToShortTextConverter")));
                createdStack.Children.Add(chargeDateLabel);

                grid.Children.Add(createdStack);

                var priceLabel = new Label { VerticalTextAlignment = TextAlignment.Center };
                Grid.SetRow(priceLabel, 0);
                Grid.SetColumn(priceLabel, 3);
                priceLabel.SetBinding(AutomationBinding.AutomationIdProperty, new Binding("Name", stringFormat: "Price|{0}"));
                // The converter receives the values in binding order: Price, IsHourlyPricing,
                // CurrencyId. Reordering these bindings changes what the converter sees.
                priceLabel.SetBinding(Label.TextProperty, new MultiBinding
                {
                    Converter = (IMultiValueConverter)FindResource("HourlyPricingConverter"),
                    Bindings =
                    {
                        new Binding("Price"),
                        new Binding("IsHourlyPricing"),
                        new Binding("CurrencyId")
                    }
                });
                grid.Children.Add(priceLabel);

                var quantityLabel = new Label
                {
                    Margin = new Thickness(5, 0),
                    VerticalTextAlignment = TextAlignment.Center
                };
                Grid.SetRow(quantityLabel, 0);
                Grid.SetColumn(quantityLabel, 4);
                quantityLabel.SetBinding(AutomationBinding.AutomationIdProperty, new Binding("Name", stringFormat: "Quantity|{0}"));
                // Quantity and time spent share the row's width. The time-spent label is visible
                // when IsHourlyPricing is true, while this label's visibility passes through the
                // InverseBoolean resource.
                quantityLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsHourlyPricing", converter: (IValueConverter)FindResource("InverseBoolean")));
                quantityLabel.SetBinding(Label.TextProperty, new Binding("Quantity"));
                grid.Children.Add(quantityLabel);

                var timeSpentLabel = new Label
                {
                    Margin = new Thickness(5, 0),
                    VerticalTextAlignment = TextAlignment.Center
                };
                Grid.SetRow(timeSpentLabel, 0);
                Grid.SetColumn(timeSpentLabel, 5);
                timeSpentLabel.SetBinding(AutomationBinding.AutomationIdProperty, new Binding("Name", stringFormat: "TimeSpentInMinutes|{0}"));
                timeSpentLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsHourlyPricing"));
                timeSpentLabel.SetBinding(Label.TextProperty, new Binding("TimeSpentInMinutes", converter: (IValueConverter)FindResource("TimeSpentInMinutesToHoursConverter")));
                grid.Children.Add(timeSpentLabel);

                var discountLabel = new Label { VerticalTextAlignment = TextAlignment.Center };
                Grid.SetRow(discountLabel, 0);
                Grid.SetColumn(discountLabel, 6);
                discountLabel.SetBinding(AutomationBinding.AutomationIdProperty, new Binding("Name", stringFormat: "Discount|{0}"));
                discountLabel.SetBinding(Label.TextProperty, new MultiBinding
                {
                    Converter = (IMultiValueConverter)FindResource("DiscountConverter"),
                    Bindings =
                    {
                        new Binding("DiscountPrice"),
                        new Binding("TotalDiscount"),
                        new Binding("CurrencyId")
                    }
                });
                grid.Children.Add(discountLabel);

                var subtotalLabel = new Label { VerticalTextAlignment = TextAlignment.Center };
                Grid.SetRow(subtotalLabel, 0);
                Grid.SetColumn(subtotalLabel, 7);
                subtotalLabel.SetBinding(AutomationBinding.AutomationIdProperty, new Binding("Name", stringFormat: "Subtotal|{0}"));
                // Here CurrencyId comes first and the amount second, the reverse of the price
                // binding's order. PartNegativePriceConverter depends on this order.
                subtotalLabel.SetBinding(Label.TextProperty, new MultiBinding
                {
                    Converter = (IMultiValueConverter)FindResource("PartNegativePriceConverter"),
                    Bindings =
                    {
                        new Binding("CurrencyId"),
                        new Binding("Subtotal")
                    }
                });
                grid.Children.Add(subtotalLabel);

                var deliveryChargeLabel = new Label { VerticalTextAlignment = TextAlignment.Center };
                Grid.SetRow(deliveryChargeLabel, 0);
                Grid.SetColumn(deliveryChargeLabel, 8);
                deliveryChargeLabel.SetBinding(AutomationBinding.AutomationIdProperty, new Binding("Name", stringFormat: "DeliveryCharge|{0}"));
                // Reuses the subtotal's converter with the same CurrencyId-then-amount order,
                // changing only the amount property.
                deliveryChargeLabel.SetBinding(Label.TextProperty, new MultiBinding
                {
                    Converter = (IMultiValueConverter)FindResource("PartNegativePriceConverter"),
                    Bindings =
                    {
                        new Binding("CurrencyId"),
                        new Binding("DeliveryCharge")
                    }
                });
                grid.Children.Add(deliveryChargeLabel);

                var deleteButton = new Button
                {
                    Margin = new Thickness(5),
                    HeightRequest = 35,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center,
                    Style = (Style)FindResource("DangerButton")
                };
                Grid.SetRow(deleteButton, 0);
                Grid.SetColumn(deleteButton, 9);
                deleteButton.SetBinding(AutomationBinding.AutomationIdProperty, new Binding("Name", stringFormat: "DeleteOrderItem|{0}"));
                // The command is read from the BindingContext of the element named PartsLabor,
                // found through FindReference, rather than from the row item. If no element of
                // that name is found, the source passed is null.
                deleteButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.DeleteOrderItemPartCommand", source: FindReference("PartsLabor")));
                // Passes the row item itself as the parameter, so the command knows which part to
                // delete.
                deleteButton.SetBinding(Button.CommandParameterProperty, new Binding("."));
                var deleteText = new TranslateExtension();
                deleteText.SetValue(TranslateExtension.TextProperty, "Common_Delete");
                // The translation is resolved once as a plain string, with no service provider.
                // Changing the language afterwards does not update buttons that were already
                // built.
                deleteButton.Text = (string)((IMarkupExtension)deleteText).ProvideValue(null);
                grid.Children.Add(deleteButton);

                var separator = new BoxView { Color = (Color)FindResource("SilverLightColor") };
                Grid.SetRow(separator, 1);
                Grid.SetColumn(separator, 0);
                // Spans all ten columns in the one-unit row 1, drawing a full-width line under
                // each row.
                Grid.SetColumnSpan(separator, 10);
                grid.Children.Add(separator);

                // Wrapped as a ViewCell so the grid can serve as a list cell.
                return new ViewCell { View = grid };
            }

            private object FindResource(string key)
            {
                // Entries that are not VisualElements, or that have no Resources dictionary, are
                // skipped. The first dictionary containing the key wins.
                foreach (var parent in parentValues)
                {
                    if (parent is VisualElement element
                        && element.Resources != null
                        && element.Resources.TryGetValue(key, out var value))
                    {
                        return value;
                    }
                }

                // When no element in the chain holds the key, the application-wide dictionary is
                // the last resort. Its indexer is used directly, so a key missing there too is not
                // turned into null.
                return Application.Current.Resources[key];
            }

            private object FindReference(string name)
            {
                foreach (var parent in parentValues)
                {
                    if (parent is Element element)
                    {
                        // Searches by name from each element in turn and returns the first
                        // non-null match.
                        var found = element.FindByName<object>(name);
                        if (found != null)
                        {
                            return found;
                        }
                    }
                }

                // Null when no element in the chain yields a match. The caller passes this
                // straight to the Binding as its source.
                return null;
            }
        }
    }
}

/*
 * Shows a page of order items whose view model comes from the shared container, and builds in code
 * the visual row used for one order part. CreateOrderPartTemplate lays out a nine-column grid of
 * labels bound to the part's own properties. It formats them through converters found by
 * FindResource, which checks the page's resources before the application's. The name tap and the
 * delete button reach commands on the view model through the OrderItemsList element's
 * BindingContext, because each row's own BindingContext is the part itself.
 */
using System;
using System.Runtime.CompilerServices;
using Sydabex.Mobile.Extensions;
using Sydabex.Mobile.Mvvm.ViewModels.OrderItems;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.Mvvm.Views.OrderItems
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [XamlFilePath("Mvvm\\Views\\OrderItems\\OrderItemsListView.xaml")]
    public partial class OrderItemsListView : ContentPage
    {
        /// <summary>
        /// InitializeComponent runs first so that named elements such as OrderItemsList exist
        /// before the view model is attached and the XAML bindings resolve against it.
        /// </summary>
        public OrderItemsListView()
        {
            InitializeComponent();
            this.BindingContext = Resolver.Container.GetInstance<OrderItemsListViewModel>();
        }

        /// <summary>
        /// Builds one part row with two grid rows: an auto-height content row and a row 1 unit high
        /// for the separator. Eight star columns weigh 1.5, 3 and then six of 1, and the delete
        /// button gets a fixed 80. Example: at width 920, the 8 gaps of 5 leave 920 - 80 - 40 = 800
        /// for the 10.5 stars, about 76.2 each. That gives roughly 114 for the name and 229 for the
        /// description.
        /// </summary>
        private View CreateOrderPartTemplate()
        {
            var grid = new Grid { ColumnSpacing = 5d };
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1.5, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(80) });

            // Tapping the name sends the whole part (binding path ".") to the popup command. The
            // command is read from OrderItemsList's context because this label's context is the
            // part, not the view model.
            var nameLabel = new Label { TextColor = FindResource<Color>("ClickableLabelColor") };
            Grid.SetRow(nameLabel, 0);
            Grid.SetColumn(nameLabel, 0);
            nameLabel.SetBinding(Label.TextProperty, new Binding("Name"));
            var nameTap = new TapGestureRecognizer();
            nameTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.ShowOrderPartPopupCommand", source: OrderItemsList));
            nameTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            nameLabel.GestureRecognizers.Add(nameTap);
            grid.Children.Add(nameLabel);

            var descriptionLabel = new Label();
            Grid.SetRow(descriptionLabel, 0);
            Grid.SetColumn(descriptionLabel, 1);
            descriptionLabel.SetBinding(Label.TextProperty, new Binding("Description"));
            grid.Children.Add(descriptionLabel);

            // Nested one-column grid stacks CreatedBy above the charge date inside column 2. Its
            // children get only a row, so they sit in its single default column.
            var createdGrid = new Grid();
            Grid.SetRow(createdGrid, 0);
            Grid.SetColumn(createdGrid, 2);
            createdGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            createdGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var createdByLabel = new Label();
            Grid.SetRow(createdByLabel, 0);
            createdByLabel.SetBinding(Label.TextProperty, new Binding("CreatedBy"));
            createdGrid.Children.Add(createdByLabel);

            var chargeDateLabel = new Label { TextColor = FindResource<Color>("SilverColor") };
            Grid.SetRow(chargeDateLabel, 1);
            chargeDateLabel.SetBinding(Label.TextProperty, new Binding("ChargeDate", converter: FindResource<IValueConverter>("DateTimeToTextConverter")));
            createdGrid.Children.Add(chargeDateLabel);
            grid.Children.Add(createdGrid);

            // A multi-value converter receives the values in the order the bindings are listed
            // here. Reordering them changes what the converter sees in each position.
            var priceLabel = new Label();
            Grid.SetRow(priceLabel, 0);
            Grid.SetColumn(priceLabel, 3);
            priceLabel.SetBinding(Label.TextProperty, new MultiBinding
            {
                Converter = FindResource<IMultiValueConverter>("OrderPartPriceConverter"),
                Bindings =
                {
                    new Binding("Price"),
                    new Binding("IsHourlyPricing"),
                    new Binding("UnitName"),
                    new Binding("CurrencyId")
                }
            });
            grid.Children.Add(priceLabel);

            // Quantity display also depends on hourly pricing, unit and minutes spent, so an
            // hourly part can be shown from TimeSpentInMinutes rather than Quantity.
            var quantityLabel = new Label();
            Grid.SetRow(quantityLabel, 0);
            Grid.SetColumn(quantityLabel, 4);
            quantityLabel.SetBinding(Label.TextProperty, new MultiBinding
            {
                Converter = FindResource<IMultiValueConverter>("OrderPartQuantityConverter"),
                Bindings =
                {
                    new Binding("Quantity"),
                    new Binding("IsHourlyPricing"),
                    new Binding("UnitName"),
                    new Binding("TimeSpentInMinutes")
                }
            });
            grid.Children.Add(quantityLabel);

            var discountLabel = new Label();
            Grid.SetRow(discountLabel, 0);
            Grid.SetColumn(discountLabel, 5);
            discountLabel.SetBinding(Label.TextProperty, new MultiBinding
            {
                Converter = FindResource<IMultiValueConverter>("OrderPartsDiscountConverter"),
                Bindings =
                {
                    new Binding("DiscountPrice"),
                    new Binding("TotalDiscount"),
                    new Binding("CurrencyId")
                }
            });
            grid.Children.Add(discountLabel);

            // Subtotal and the next column both read DeliveryCharge, so a change to that value
            // refreshes both labels.
            var subtotalLabel = new Label();
            Grid.SetRow(subtotalLabel, 0);
            Grid.SetColumn(subtotalLabel, 6);
            subtotalLabel.SetBinding(Label.TextProperty, new MultiBinding
            {
                Converter = FindResource<IMultiValueConverter>("OrderPartSubtotalConverter"),
                Bindings =
                {
                    new Binding("TotalPrice"),
                    new Binding("DeliveryCharge"),
                    new Binding("CurrencyId")
                }
            });
            grid.Children.Add(subtotalLabel);

            var deliveryChargeLabel = new Label();
            Grid.SetRow(deliveryChargeLabel, 0);
            Grid.SetColumn(deliveryChargeLabel, 7);
            // Unlike the other price converters, this one takes CurrencyId first and the amount
            // second.
            deliveryChargeLabel.SetBinding(Label.TextProperty, new MultiBinding
            {
                Converter = FindResource<IMultiValueConverter>("PartNegativePriceConverter"),
                Bindings =
                {
                    new Binding("CurrencyId"),
                    new Binding("DeliveryCharge")
                }
            });
            grid.Children.Add(deliveryChargeLabel);

            // ProvideValue is called once here with no service provider, and Text receives the
            // resulting string rather than a binding. The label text therefore stays as it was
            // when the row was built.
            var deleteText = new TranslateExtension();
            deleteText.SetValue(TranslateExtension.TextProperty, "Common_Delete");
            var deleteButton = new Button
            {
                HeightRequest = 30d,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Style = FindResource<Style>("DangerButton"),
                Text = (string)((IMarkupExtension)deleteText).ProvideValue(null),
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetRow(deleteButton, 0);
            Grid.SetColumn(deleteButton, 8);
            // AutomationId is built from the part's name. For example, a part named "Bolt" gets
            // "PartDelete|Bolt".
            deleteButton.SetBinding(AutomationBinding.AutomationIdProperty, new Binding("Name", stringFormat: "PartDelete|{0}"));
            deleteButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.DeleteOrderPartCommand", source: OrderItemsList));
            // Delete passes only the part's Id, whereas the name tap passes the whole part.
            deleteButton.SetBinding(Button.CommandParameterProperty, new Binding("Id"));
            grid.Children.Add(deleteButton);

            // The separator fills row 1 across all nine columns, which draws a 1-unit line under
            // each part.
            var separator = new BoxView { BackgroundColor = FindResource<Color>("SilverLightColor") };
            Grid.SetRow(separator, 1);
            Grid.SetColumn(separator, 0);
            Grid.SetColumnSpan(separator, 9);
            grid.Children.Add(separator);

            return grid;
        }

        /// <summary>
        /// Looks up key in the page's own Resources first and falls back to
        /// Application.Current.Resources only when the page lacks it. The cast to T fails at run
        /// time if the stored value is of another type.
        /// </summary>
        private T FindResource<T>(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return (T)value;
            }

            return (T)Application.Current.Resources[key];
        }
    }
}

/*
 * Builds the parts-and-labor page entirely in code. It registers value converters in the page's
 * resources, then nests a templated content view around a grid. That grid holds the order item
 * info, a busy indicator, and a frame that is disabled while the work status is locked. The frame
 * shows a title bar, a parts list with header, per-row template and footer totals. Both the add
 * button and a tapped row run the same popup command. Helpers translate resource keys and resolve
 * resources page-first.
 */
using Sydabex.Mobile.Converter;
using Sydabex.Mobile.Converter.Boolean;
using Sydabex.Mobile.Converter.DateTime;
using Sydabex.Mobile.Converter.Measurement;
using Sydabex.Mobile.Converter.Orders;
using Sydabex.Mobile.Converter.String;
using Sydabex.Mobile.Extensions;
using Sydabex.Mobile.Mvvm.ViewModels.Behavior;
using Sydabex.Mobile.Mvvm.Views.OrderItems;
using Xamarin.Forms;

namespace Sydabex.Mobile.Mvvm.Views.Measurements
{
    public partial class PartsLaborView : ContentPage
    {
        private PartsLaborView PartsLabor;

        public PartsLaborView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The converter dictionary is assigned before any binding reads a converter, because
        /// FindStaticResource finds those keys in the page's Resources; style, colour and template
        /// keys fall through to the application dictionary.
        /// </summary>
        private void InitializeComponent()
        {
            var nameScope = Xamarin.Forms.Internals.NameScope.GetNameScope(this) ?? new Xamarin.Forms.Internals.NameScope();
            Xamarin.Forms.Internals.NameScope.SetNameScope(this, nameScope);
            nameScope.RegisterName("PartsLabor", this);
            if (StyleId == null)
            {
                StyleId = "PartsLabor";
            }
            PartsLabor = this;

            Resources = new ResourceDictionary
            {
                { "ListViewItemTappedConverter", new ListViewItemTappedConverter() },
                { "InverseBoolean", new BooleanNotConverter() },
                { "TimeSpentInMinutesToHoursConverter", new TimeSpentInMinutesToHoursConverter() },
                { "HourlyPricingConverter", new HourlyPricingConverter() },
                { "DiscountConverter", new DiscountConverter() },
                { "StringEmptyConverter", new StringEmptyConverter() },
                { "DateTimeToShortTextConverter", new DateTimeToShortTextConverter() },
                { "BooleanNotNullConverter", new BooleanNotNullConverter() },
                { "PartNegativePriceConverter", new PartNegativePriceConverter() }
            };

            Title = TranslateText("Sydabex_Measurement_Parts_Labor");
            SetValue(Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.UseSafeAreaProperty, true);
            SetValue(ViewModelLocator.AutoWireViewModelProperty, true);

            var measurementView = new ContentView
            {
                ControlTemplate = (ControlTemplate)FindStaticResource("MeasurementPageTemplate")
            };

            var layoutGrid = new Grid { Padding = new Thickness(5) };
            layoutGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            layoutGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            layoutGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            var orderItemInfoView = new OrderItemInfoView();
            Grid.SetRow(orderItemInfoView, 0);
            orderItemInfoView.SetBinding(BindingContextProperty, new Binding("OrderItemInfoViewModel"));
            layoutGrid.Children.Add(orderItemInfoView);

            var activityIndicator = new ActivityIndicator { AutomationId = "ActivityLoader" };
            Grid.SetRow(activityIndicator, 1);
            activityIndicator.SetBinding(ActivityIndicator.IsRunningProperty, new Binding("IsBusy"));
            activityIndicator.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsBusy"));
            layoutGrid.Children.Add(activityIndicator);

            var partsFrame = new Frame
            {
                Margin = new Thickness(0),
                Padding = new Thickness(0),
                Style = (Style)FindStaticResource("DefaultFrameBorder"),
                VerticalOptions = LayoutOptions.Fill
            };
            Grid.SetRow(partsFrame, 2);
            partsFrame.SetBinding(VisualElement.IsEnabledProperty,
                new Binding("IsWorkStatusLocked", converter: (IValueConverter)FindStaticResource("InverseBoolean")));

            var contentGrid = new Grid { Margin = new Thickness(0), Padding = new Thickness(0) };
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var titleGrid = new Grid
            {
                Margin = new Thickness(0),
                Padding = new Thickness(15),
                BackgroundColor = (Color)FindStaticResource("DefaultPanelBackgroudColor")
            };
            Grid.SetRow(titleGrid, 0);
            titleGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            titleGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(150) });

            var titleLabel = new Label
            {
                Margin = new Thickness(0),
                FontAttributes = FontAttributes.Bold,
                Text = TranslateText("Sydabex_Measurement_Parts_Labor"),
                TextColor = (Color)FindStaticResource("DefaultPanelTextColor")
            };
            titleGrid.Children.Add(titleLabel);

            var addMiscItemButton = new Button
            {
                AutomationId = "AddMiscItem",
                HorizontalOptions = LayoutOptions.Fill,
                Style = (Style)FindStaticResource("NormalButton"),
                Text = TranslateText("Sydabex_PartsLabor_AddMiscItem")
            };
            Grid.SetColumn(addMiscItemButton, 1);
            addMiscItemButton.SetBinding(Button.CommandProperty, new Binding("OrderItemPartPopupCommand"));
            titleGrid.Children.Add(addMiscItemButton);
            contentGrid.Children.Add(titleGrid);

            var partsListView = new ListView
            {
                Margin = new Thickness(5, 0, 5, 0),
                HasUnevenRows = true,
                SeparatorVisibility = SeparatorVisibility.None
            };
            Grid.SetRow(partsListView, 1);
            partsListView.SetBinding(ListView.ItemsSourceProperty, new Binding("OrderItemPartViews"));

            var itemTappedBehavior = new EventToCommandBehavior();
            itemTappedBehavior.SetBinding(EventToCommandBehavior.CommandProperty, new Binding("OrderItemPartPopupCommand"));
            itemTappedBehavior.Converter = (IValueConverter)FindStaticResource("ListViewItemTappedConverter");
            itemTappedBehavior.SetValue(EventToCommandBehavior.EventNameProperty, "ItemTapped");
            partsListView.Behaviors.Add(itemTappedBehavior);

            var headerGrid = new Grid { Margin = new Thickness(0), Padding = new Thickness(5), ColumnSpacing = 5 };
            headerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            headerGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(2) });
            for (var column = 0; column < 10; column++)
            {
                headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(10, GridUnitType.Star) });
            }

            var nameLabel = CreateHeaderLabel(0, "Sydabex_OrderItemPart_Name");
            nameLabel.Margin = new Thickness(5);
            headerGrid.Children.Add(nameLabel);
            headerGrid.Children.Add(CreateHeaderLabel(1, "Sydabex_OrderItemPart_Description"));
            headerGrid.Children.Add(CreateHeaderLabel(2, "Sydabex_OrderItemPart_Who_When"));
            headerGrid.Children.Add(CreateHeaderLabel(3, "Sydabex_OrderItemPart_Price"));
            headerGrid.Children.Add(CreateHeaderLabel(4, "Sydabex_OrderItemPart_Quantity"));
            headerGrid.Children.Add(CreateHeaderLabel(5, "Sydabex_OrderItemPart_QuantityTime"));
            headerGrid.Children.Add(CreateHeaderLabel(6, "Sydabex_OrderItemPart_Discount"));
            headerGrid.Children.Add(CreateHeaderLabel(7, "Sydabex_OrderItemPart_Subtotal"));
            headerGrid.Children.Add(CreateHeaderLabel(8, "Sydabex_OrderPart_FixedCharge"));

            var headerSeparator = new BoxView { Color = (Color)FindStaticResource("SilverLightColor") };
            Grid.SetRow(headerSeparator, 1);
            Grid.SetColumn(headerSeparator, 0);
            Grid.SetColumnSpan(headerSeparator, 10);
            headerGrid.Children.Add(headerSeparator);
            partsListView.Header = headerGrid;

            var partTemplateLoader = new PartTemplateLoader { root = this };
            var partTemplate = new DataTemplate(partTemplateLoader.LoadDataTemplate);
            partTemplateLoader.parentValues = new object[]
            {
                partTemplate, partsListView, contentGrid, partsFrame, layoutGrid, measurementView, this
            };
            partsListView.ItemTemplate = partTemplate;

            var footerGrid = new Grid { Margin = new Thickness(0), Padding = new Thickness(5), ColumnSpacing = 5 };
            for (var column = 0; column < 9; column++)
            {
                footerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(10, GridUnitType.Star) });
            }

            var totalLabel = new Label
            {
                Margin = new Thickness(15),
                HorizontalTextAlignment = TextAlignment.End,
                Text = TranslateText("Sydabex_OrderItemPart_Total", " {0}:")
            };
            Grid.SetColumn(totalLabel, 5);
            footerGrid.Children.Add(totalLabel);

            var totalChargeLabel = new Label
            {
                Margin = new Thickness(15),
                AutomationId = "TotalCharge",
                FontAttributes = FontAttributes.Bold
            };
            Grid.SetColumn(totalChargeLabel, 6);
            totalChargeLabel.SetBinding(Label.TextProperty, new MultiBinding
            {
                Converter = (IMultiValueConverter)FindStaticResource("PartNegativePriceConverter"),
                Bindings = { new Binding("CurrencyId"), new Binding("OrderItemTotalCharge") }
            });
            footerGrid.Children.Add(totalChargeLabel);

            var totalDeliveryChargeLabel = new Label
            {
                Margin = new Thickness(15),
                AutomationId = "TotalDeliveryCharge",
                FontAttributes = FontAttributes.Bold
            };
            Grid.SetColumn(totalDeliveryChargeLabel, 7);
            totalDeliveryChargeLabel.SetBinding(Label.TextProperty, new MultiBinding
            {
                Converter = (IMultiValueConverter)FindStaticResource("PartNegativePriceConverter"),
                Bindings = { new Binding("CurrencyId"), new Binding("OrderItemPartsTotalDelivery") }
            });
            footerGrid.Children.Add(totalDeliveryChargeLabel);
            partsListView.Footer = footerGrid;

            contentGrid.Children.Add(partsListView);
            partsFrame.Content = contentGrid;
            layoutGrid.Children.Add(partsFrame);
            measurementView.Content = layoutGrid;
            Content = measurementView;
        }

        /// <summary>
        /// Header labels fill row 0. Row 1 holds the separator that spans all ten columns.
        /// </summary>
        private static Label CreateHeaderLabel(int column, string textKey)
        {
            var label = new Label
            {
                FontAttributes = FontAttributes.Bold,
                HorizontalTextAlignment = TextAlignment.Start,
                Text = TranslateText(textKey)
            };
            Grid.SetRow(label, 0);
            Grid.SetColumn(label, column);
            return label;
        }

        private static string TranslateText(string key, string stringFormat = null)
        {
            // A fresh extension is made per call, so a StringFormat set for one key never carries
            // into the next lookup.
            var translate = new TranslateExtension();
            // A format such as " {0}:" wraps the translated text, turning the total label into
            // "Total:".
            if (stringFormat != null)
            {
                translate.StringFormat = stringFormat;
            }
            translate.SetValue(TranslateExtension.TextProperty, key);
            // Passing null as the service provider works only as long as TranslateExtension
            // ignores it.
            return (string)((Xamarin.Forms.Xaml.IMarkupExtension)translate).ProvideValue(null);
        }

        /// <summary>
        /// Looks in the page's own dictionary first, then falls back to the application dictionary.
        /// A key found in neither makes the indexer throw, so every style, colour and template key
        /// used here must exist in one of them.
        /// </summary>
        private object FindStaticResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value;
            }
            return Application.Current.Resources[key];
        }
    }
}

/*
 * Builds one charge row in code, so the page can use it as a per-item template instead of
 * declaring it in XAML. Each row shows the task name, an editable time entry, and the hourly price
 * and service charge. Every binding except the command resolves against the row's own item.
 * FindResource supplies the null-check converter, looking in page resources first and then in
 * application resources.
 */
using System;
using Sydabex.Mobile.Mvvm.ViewModels;
using Sydabex.Mobile.Mvvm.ViewModels.Behavior;
using Sydabex.Mobile.UserControl.Numeric;
using Sydabex.Mobile.UserControl.SydabexControls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CompositeLabel = Sydabex.Mobile.UserControl.CompositeLabel;
using SydabexFormattedString = Sydabex.Mobile.UserControl.FormattedString;
using SydabexSpan = Sydabex.Mobile.UserControl.Span;

namespace Sydabex.Mobile.Mvvm.Views.Measurements
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChargesView : ContentPage
    {
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
        }

        protected override void OnAppearing()
        {
        }

        /// <summary>
        /// A page-level key shadows an application-level key with the same name, because Resources
        /// is checked before the fallback.
        /// </summary>
        private object FindResource(string key)
        {
            return Resources != null && Resources.TryGetValue(key, out var value)
                ? value
                : Application.Current.Resources[key];
        }

        /// <summary>
        /// Each call builds a fresh, independent view tree, so it can be invoked once per item. The
        /// only resource it resolves is the converter, which is looked up once and shared by both
        /// currency spans.
        /// </summary>
        private View CreateChargeItemView()
        {
            var notNullConverter = (IValueConverter)FindResource("BooleanNotNullConverter");

            var grid = new Grid();
            // The star weights 40/35/10/15 sum to 100, so each is a percentage of the row. On a
            // 400-unit-wide row the columns are 160, 140, 40 and 60 units wide.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(35, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(10, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(15, GridUnitType.Star) });

            var taskLabel = new Label
            {
                HorizontalOptions = LayoutOptions.End,
                HorizontalTextAlignment = TextAlignment.End,
                LineBreakMode = LineBreakMode.MiddleTruncation,
                VerticalTextAlignment = TextAlignment.Center
            };
            Grid.SetColumn(taskLabel, 0);
            // For a task named "Wash" this shows "Wash (minutes):".
            taskLabel.SetBinding(Label.TextProperty, new Binding("TaskName", stringFormat: "{0} (minutes):"));
            grid.Children.Add(taskLabel);

            var timeEntry = new DecimalNumberEntry
            {
                HorizontalOptions = LayoutOptions.Fill
            };
            Grid.SetColumn(timeEntry, 1);
            timeEntry.SetValue(SydabexEntry<DecimalNumberEntry>.BorderThicknessProperty, new Thickness(1d));
            timeEntry.SetValue(SydabexEntry<DecimalNumberEntry>.HasBorderProperty, true);
            timeEntry.SetBinding(DecimalNumberEntry.ValueProperty, new Binding("TimeSpent"));

            var unfocusedBehavior = new EventToCommandBehavior();
            // The row's BindingContext is the item, not the page's view model, so the command path
            // goes through Charges' BindingContext to reach ChangeTimeSpentCommand.
            unfocusedBehavior.SetBinding(EventToCommandBehavior.CommandProperty,
                new Binding("BindingContext.ChangeTimeSpentCommand", source: Charges));
            // The "." path passes the row's item itself as the command parameter. This lets the
            // command know which charge's time changed.
            unfocusedBehavior.SetBinding(EventToCommandBehavior.CommandParameterProperty, new Binding("."));
            // The command runs when the entry loses focus, not on every keystroke. So TimeSpent
            // can already hold the new value when the command receives the item.
            unfocusedBehavior.SetValue(EventToCommandBehavior.EventNameProperty, "Unfocused");
            timeEntry.Behaviors.Add(unfocusedBehavior);
            grid.Children.Add(timeEntry);

            var priceGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetColumn(priceGrid, 2);
            // The price area spans the last two columns, 25% of the row, so the hourly and service
            // amounts share that space.
            Grid.SetColumnSpan(priceGrid, 2);
            priceGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            priceGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            var hourlyPriceLabel = new CompositeLabel
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                HorizontalTextAlignment = TextAlignment.Start,
                LineBreakMode = LineBreakMode.NoWrap,
                VerticalTextAlignment = TextAlignment.Center
            };
            Grid.SetColumn(hourlyPriceLabel, 0);

            var hourlyPriceText = new SydabexFormattedString();
            var hourlyCurrencySpan = new SydabexSpan();
            // The currency span hides when HourlyPrice is null, so a missing price shows no
            // currency symbol.
            hourlyCurrencySpan.SetBinding(SydabexSpan.IsVisibleProperty, new Binding("HourlyPrice", converter: notNullConverter));
            // With "$" and an HourlyPrice of 12.5, the two spans render " x $12.50 =". The
            // separator in "{0:f}" follows the current culture.
            hourlyCurrencySpan.SetBinding(SydabexSpan.TextProperty, new Binding("CurrencySymbol", stringFormat: " x {0}"));
            hourlyPriceText.BindableSpans.Add(hourlyCurrencySpan);

            var hourlyAmountSpan = new SydabexSpan();
            hourlyAmountSpan.SetBinding(SydabexSpan.TextProperty, new Binding("HourlyPrice", stringFormat: "{0:f} ="));
            hourlyPriceText.BindableSpans.Add(hourlyAmountSpan);

            hourlyPriceLabel.SetValue(Label.FormattedTextProperty, hourlyPriceText);
            priceGrid.Children.Add(hourlyPriceLabel);

            var serviceChargeLabel = new CompositeLabel
            {
                HorizontalOptions = LayoutOptions.Fill,
                HorizontalTextAlignment = TextAlignment.Start,
                LineBreakMode = LineBreakMode.CharacterWrap,
                VerticalTextAlignment = TextAlignment.Center
            };
            Grid.SetColumn(serviceChargeLabel, 1);

            var serviceChargeText = new SydabexFormattedString();
            var chargeCurrencySpan = new SydabexSpan();
            // As with the hourly price, the currency symbol appears only when ServiceCharge has a
            // value. For example, "$" and 25 render "$25.00".
            chargeCurrencySpan.SetBinding(SydabexSpan.IsVisibleProperty, new Binding("ServiceCharge", converter: notNullConverter));
            chargeCurrencySpan.SetBinding(SydabexSpan.TextProperty, new Binding("CurrencySymbol", stringFormat: "{0}"));
            serviceChargeText.BindableSpans.Add(chargeCurrencySpan);

            var chargeAmountSpan = new SydabexSpan();
            chargeAmountSpan.SetBinding(SydabexSpan.TextProperty, new Binding("ServiceCharge", stringFormat: "{0:f}"));
            serviceChargeText.BindableSpans.Add(chargeAmountSpan);

            serviceChargeLabel.SetValue(Label.FormattedTextProperty, serviceChargeText);
            priceGrid.Children.Add(serviceChargeLabel);

            grid.Children.Add(priceGrid);
            return grid;
        }
    }
}

/*
 * Builds the order list's row template in code each time the page appears, replacing any earlier
 * template with a fresh one. Each row is a five-column grid of labels bound to properties of the
 * row's item. Every label also gets an automation id made from a column prefix and the item's full
 * order number. The status label's colour comes from a converter that FindConverter looks up by
 * key, first in page resources and then in application resources.
 */
using Sydabex.Mobile.Extensions;
using Sydabex.Mobile.Mvvm.ViewModels.Orders;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.Mvvm.Views.Orders
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OrdersListView : ContentPage
    {
        #region Fields

        private OrdersViewModel viewModel;

        #endregion

        #region Constructors

        public OrdersListView()
        {
            this.InitializeComponent();

            // Read after InitializeComponent so any binding context set while loading the XAML is
            // already in place; the cast yields null when the context is not an OrdersViewModel.
            this.viewModel = this.BindingContext as OrdersViewModel;
        }

        #endregion

        #region Methods

        protected override void OnAppearing()
        {
            // A new DataTemplate is assigned on every appearance, so each return to the page
            // rebuilds rows with a new template instance.
            this.OrdersListViewControl.ItemTemplate = new DataTemplate(() =>
            {
                Grid view = new Grid();

                // Thickness(5, 15) gives 5 units left and right and 15 top and bottom.
                view.Padding = new Thickness(5, 15);
                view.ColumnSpacing = 5;

                // The star weights 25, 25, 25, 10 and 15 sum to 100, so each acts as a percentage
                // of the width left after padding and spacing. On a 300-unit row, 300 − 10 padding
                // − 4 × 5 spacing = 270, giving columns of 67.5, 67.5, 67.5, 27 and 40.5.
                view.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(25, GridUnitType.Star) });
                view.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(25, GridUnitType.Star) });
                view.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(25, GridUnitType.Star) });
                view.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(10, GridUnitType.Star) });
                view.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(15, GridUnitType.Star) });

                Label lblWorkOrderNumber = new Label() { HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center };
                Grid.SetColumn(lblWorkOrderNumber, 0);
                // All five automation ids share the order number with different prefixes, so an
                // order numbered 42 gives "ServiceOrderFullNumber|42", "AssignedTo|42" and so on,
                // letting a UI test find one cell of one row.
                lblWorkOrderNumber.SetBinding(AutomationBinding.AutomationIdProperty, new Binding("ServiceOrderFullNumber", stringFormat: "ServiceOrderFullNumber|{0}"));
                lblWorkOrderNumber.SetBinding(Label.TextProperty, new Binding("ServiceOrderFullNumber"));

                Label lblAssignedTo = new Label() { HorizontalTextAlignment = TextAlignment.Start, VerticalTextAlignment = TextAlignment.Center };
                Grid.SetColumn(lblAssignedTo, 1);
                lblAssignedTo.SetBinding(AutomationBinding.AutomationIdProperty, new Binding("ServiceOrderFullNumber", stringFormat: "AssignedTo|{0}"));
                lblAssignedTo.SetBinding(Label.TextProperty, new Binding("AssignedTo"));

                Label lblDueDate = new Label() { HorizontalTextAlignment = TextAlignment.Start, VerticalTextAlignment = TextAlignment.Center };
                Grid.SetColumn(lblDueDate, 2);
                lblDueDate.SetBinding(AutomationBinding.AutomationIdProperty, new Binding("ServiceOrderFullNumber", stringFormat: "DueDate|{0}"));
                lblDueDate.SetBinding(Label.TextProperty, new Binding("DesiredDate"));

                Label lblAsset = new Label() { HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center };
                Grid.SetColumn(lblAsset, 3);
                lblAsset.SetBinding(AutomationBinding.AutomationIdProperty, new Binding("ServiceOrderFullNumber", stringFormat: "Assets|{0}"));
                lblAsset.SetBinding(Label.TextProperty, new Binding("Assets"));

                Label lblOrderCompleted = new Label() { HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center };
                Grid.SetColumn(lblOrderCompleted, 4);
                lblOrderCompleted.SetBinding(AutomationBinding.AutomationIdProperty, new Binding("ServiceOrderFullNumber", stringFormat: "OrderStatus|{0}"));
                lblOrderCompleted.SetBinding(Label.TextProperty, new Binding("OrderStatus"));
                // The converter is looked up each time a row is created; if none is found, the
                // colour binding runs with no converter.
                lblOrderCompleted.SetBinding(Label.TextColorProperty, new Binding("OrderStatus", converter: this.FindConverter("OrderStatusToColorConverter")));

                view.Children.Add(lblWorkOrderNumber);
                view.Children.Add(lblAssignedTo);
                view.Children.Add(lblDueDate);
                view.Children.Add(lblAsset);
                view.Children.Add(lblOrderCompleted);

                return new ViewCell() { View = view };
            });

            base.OnAppearing();
        }

        private IValueConverter FindConverter(string key)
        {
            object resource;

            // Page resources are checked first, so a page entry overrides an application entry
            // with the same key; a resource that is not an IValueConverter yields null.
            if (this.Resources != null && this.Resources.TryGetValue(key, out resource))
            {
                return resource as IValueConverter;
            }

            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out resource))
            {
                return resource as IValueConverter;
            }

            // Reached when neither dictionary exists or neither holds the key.
            return null;
        }

        #endregion
    }
}

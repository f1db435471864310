/*
 * Builds in code the list row for a service order: a grid of six labels, each bound to a property
 * of the row's data item. CreateOrderCell places one CreateCellLabel result per column. It colours
 * the status label through a converter that FindResource looks up in the page's resources first,
 * then the application's.
 */
using Xamarin.Forms;

namespace Sydabex.Mobile.Mvvm.Views.Orders
{
    public partial class OrdersListView : ContentPage
    {
        private void __InitComponentRuntime()
        {
            Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(global::Sydabex.Mobile.Mvvm.Views.Orders.OrdersListView));
        }

        private ViewCell CreateOrderCell()
        {
            var grid = new Grid
            {
                Padding = new Thickness(5d, 15d),
                ColumnSpacing = 5d
            };
            // Star widths 16:24:24:16:8:8 sum to 96, so the first column gets 16/96, one sixth of
            // the width left after padding and the five 5-unit gaps.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(16, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(24, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(24, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(16, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(8, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(8, GridUnitType.Star) });

            grid.Children.Add(CreateCellLabel(0, "ServiceOrderFullNumber|{0}", TextAlignment.Center, "ServiceOrderFullNumber"));
            grid.Children.Add(CreateCellLabel(1, "CompanyName|{0}", TextAlignment.Start, "ClientCompanyName"));
            grid.Children.Add(CreateCellLabel(2, "SiteName|{0}", TextAlignment.Start, "ClientSiteName"));
            grid.Children.Add(CreateCellLabel(3, "DesiredDate|{0}", TextAlignment.Start, "DesiredDate"));
            grid.Children.Add(CreateCellLabel(4, "Assets|{0}", TextAlignment.Center, "Assets"));

            // Kept in a variable, not added at once, because it needs a second binding for its
            // text colour.
            var statusLabel = CreateCellLabel(5, "OrderStatus|{0}", TextAlignment.Center, "OrderStatus");
            var statusColorConverter = (IValueConverter)FindResource("OrderStatusToColorConverter");
            statusLabel.SetBinding(Label.TextColorProperty, new Binding("OrderStatus", converter: statusColorConverter));
            grid.Children.Add(statusLabel);

            return new ViewCell { View = grid };
        }

        private static Label CreateCellLabel(int column, string automationIdFormat, TextAlignment horizontalAlignment, string textPath)
        {
            var label = new Label();
            Grid.SetColumn(label, column);
            // Every label's id is built from the order number, not from textPath: with format
            // "CompanyName|{0}" and number 42 the id is "CompanyName|42".
            label.SetBinding(AutomationBinding.AutomationIdProperty, new Binding("ServiceOrderFullNumber", stringFormat: automationIdFormat));
            label.HorizontalTextAlignment = horizontalAlignment;
            // The path is resolved against the cell's binding context, the order item shown in
            // that row.
            label.SetBinding(Label.TextProperty, new Binding(textPath));
            label.VerticalTextAlignment = TextAlignment.Center;
            return label;
        }

        private object FindResource(string key)
        {
            // Page resources are checked first, so a page-level key hides an application-level one
            // with the same name.
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value;
            }

            return Application.Current.Resources[key];
        }
    }
}

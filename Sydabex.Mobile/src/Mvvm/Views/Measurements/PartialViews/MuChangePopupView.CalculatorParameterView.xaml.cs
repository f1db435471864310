/*
 * Builds a bordered panel in code: a bold header row whose text is bound to
 * CalculatorParameterTypeName, above a list bound to CalculatorParameterView. Colours come from
 * FindResource, which checks the page's own resources before the application's. All bindings
 * resolve against whatever binding context the returned frame inherits.
 */
using Sydabex.Mobile.UserControl;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace Sydabex.Mobile.Mvvm.Views.Measurements.PartialViews
{
    public partial class MuChangePopupView : PopupPage
    {
        private View CreateCalculatorParameterView()
        {
            var frame = new Frame
            {
                Margin = 0,
                Padding = 0,
                BorderColor = (Color)FindResource("DefaultFrameBorderColor")
            };
            // The whole panel shows or hides with the IsVisible value of its binding context.
            frame.SetBinding(IsVisibleProperty, "IsVisible");

            var grid = new Grid
            {
                Margin = 0,
                Padding = 0,
                IsClippedToBounds = true
            };
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            // The Auto row fits the header to its label, and the star row gives all remaining
            // height to the list.
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });

            var titleLabel = new Label
            {
                Margin = 0,
                FontAttributes = FontAttributes.Bold,
                TextColor = (Color)FindResource("DefaultPanelTextColor")
            };
            titleLabel.SetBinding(Label.TextProperty, "CalculatorParameterTypeName");

            var header = new ContentView
            {
                Margin = 0,
                Padding = 5,
                BackgroundColor = (Color)FindResource("DefaultPanelBackgroudColor"),
                Content = titleLabel
            };
            Grid.SetRow(header, 0);
            grid.Children.Add(header);

            var items = new ItemsStack();
            Grid.SetRow(items, 1);
            items.SetValue(View.MarginProperty, new Thickness(0));
            items.SetValue(Xamarin.Forms.Layout.PaddingProperty, new Thickness(0));
            items.SetBinding(ItemsStack.ItemsSourceProperty, "CalculatorParameterView");
            // Each item's view comes from LoadDataTemplate, which runs whenever the template
            // creates content.
            items.SetValue(ItemsStack.ItemTemplateProperty, new DataTemplate(LoadDataTemplate));
            grid.Children.Add(items);

            frame.Content = grid;
            return frame;
        }

        private object FindResource(string key)
        {
            // Keys in the page's own resources override application-wide resources with the same
            // key.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            // The dictionary indexer throws KeyNotFoundException if neither dictionary holds the
            // key.
            return Application.Current.Resources[key];
        }
    }
}

/*
 * Builds, in code, the visual for one editable parameter row and resolves the converters it needs
 * from resources. Each row is a two-column grid: a label showing ParameterName and a numeric entry
 * bound to Value, with the whole row's visibility also driven by Value. When the entry loses
 * focus, it runs UncertaintyCalculateCommand, taken from the binding context of the element named
 * MuChangePopupViewControl rather than from the row's own item. Converter lookups go through
 * GetStaticResource, which checks the page's resources before the application's.
 */
using Sydabex.Mobile.Mvvm.ViewModels.Behavior;
using Sydabex.Mobile.UserControl.Numeric;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
namespace Sydabex.Mobile.Mvvm.Views.Measurements.PartialViews
{
    public partial class MuChangePopupView : PopupPage
    {
        private object LoadDataTemplate()
        {
            var parentView = new Grid();

            parentView.Padding = new Thickness(5);
            // Visibility reads Value through the converter registered under this key, so the row's
            // display depends on the same value the entry edits.
            parentView.SetBinding((VisualElement.IsVisibleProperty), new Binding
            {
                Converter = (IValueConverter)GetStaticResource("NullToBooleanConverter"),
                Path = "Value"
            });

            // The fixed 120-unit first column keeps labels aligned across rows, and the star
            // column gives the entry all remaining width.
            parentView.ColumnDefinitions.Add(new ColumnDefinition
            {
                Width = new GridLength(120)
            });

            parentView.ColumnDefinitions.Add(new ColumnDefinition
            {
                Width = GridLength.Star
            });

            var label = new Label();

            label.SetValue(Grid.ColumnProperty, 0);
            label.SetBinding((Label.TextProperty), new Binding
            {
                Converter = (IValueConverter)GetStaticResource("StringOrDashConverter"),
                Path = "ParameterName"
            });
            // Turns the text "Center" into a TextAlignment value.
            label.SetValue((Label.VerticalTextAlignmentProperty), new TextAlignmentConverter().ConvertFromInvariantString("Center"));

            parentView.Children.Add(label);

            var doubleNumberEntry = new DoubleNumberEntry();

            doubleNumberEntry.SetValue(Grid.ColumnProperty, 1);
            doubleNumberEntry.SetValue((View.VerticalOptionsProperty), LayoutOptions.Start);

            {
                var _item_binding = new Binding();

                _item_binding.Path = "Value";
                doubleNumberEntry.SetBinding((DoubleNumberEntry.ValueProperty), _item_binding);
            }

            var eventToCommandBehavior = new EventToCommandBehavior();

            {
                var _item_binding = new Binding();

                // Using the named element as Source makes the command come from that element's
                // binding context, not from the row item bound as this grid's context.
                _item_binding.Source = this.FindByName("MuChangePopupViewControl");
                _item_binding.Path = "BindingContext.UncertaintyCalculateCommand";
                eventToCommandBehavior.SetBinding((EventToCommandBehavior.CommandProperty), _item_binding);
            }

            // The command fires only when the entry loses focus, not on each keystroke.
            eventToCommandBehavior.SetValue((EventToCommandBehavior.EventNameProperty), "Unfocused");
            doubleNumberEntry.Behaviors.Add(eventToCommandBehavior);
            parentView.Children.Add(doubleNumberEntry);

            return parentView;
        }

        private object GetStaticResource(string key)
        {
            // Page-level resources take precedence over application-level ones with the same key.
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value;
            }

            object applicationValue = null;
            // If Application.Current or its resources are null, or the key is missing, null is
            // returned, and the cast at the call site yields a null converter.
            Application.Current?.Resources?.TryGetValue(key, out applicationValue);
            return applicationValue;
        }
    }
}

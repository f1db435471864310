/*
 * Builds the item template for a list of key/value entries. Each item becomes a centered,
 * non-wrapping label whose text is two spans: the key in white followed by a colon, then the value
 * in bold. Colors and converters come from GetStaticResource by key, which searches up the element
 * tree before it falls back to application resources.
 */
using Sydabex.Mobile.Converter;
using Sydabex.Mobile.Extensions;
using Sydabex.Mobile.Mvvm.ViewModels.Behavior;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Controls = Sydabex.Mobile.UserControl;

namespace Sydabex.Mobile.Mvvm.Views.OrderItems
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OrderItemInfoView : ContentView
    {
        private DataTemplate CreateInfoItemTemplate()
        {
            // The factory runs for each item the template creates, so no label or span is shared
            // between items.
            return new DataTemplate(() =>
            {
                var label = new Controls.CompositeLabel();
                label.SetBinding(AutomationBinding.AutomationIdProperty, "Key");
                // The label's context is set to the item itself, the object the Key and Value
                // paths are read from.
                label.SetBinding(BindingContextProperty, ".");
                label.HorizontalOptions = LayoutOptions.Center;
                label.LineBreakMode = LineBreakMode.NoWrap;
                label.TextColor = Color.Black;

                var formattedString = new Controls.FormattedString();

                var keySpan = new Controls.Span();
                // If no dictionary holds this key, GetStaticResource returns null and this
                // unboxing cast throws.
                keySpan.ForegroundColor = (Color)GetStaticResource("WhiteColor");
                keySpan.SetBinding(Controls.Span.TextProperty,
                    new Binding("Key",
                        converter: (IValueConverter)GetStaticResource("DisplayAssetHeaderToTextConverter"),
                        stringFormat: " {0}:"));
                formattedString.BindableSpans.Add(keySpan);

                var valueSpan = new Controls.Span();
                valueSpan.SetValue(Controls.Span.FontAttributesProperty, FontAttributes.Bold);
                valueSpan.SetBinding(Controls.Span.TextProperty,
                    new Binding("Value",
                        converter: (IValueConverter)GetStaticResource("StringEmptyConverter"),
                        stringFormat: " {0}"));
                formattedString.BindableSpans.Add(valueSpan);

                label.SetValue(Label.FormattedTextProperty, formattedString);
                return label;
            });
        }

        private object GetStaticResource(string key)
        {
            // The nearest ancestor whose resources hold the key wins, so a page-level entry
            // overrides an application-level one.
            for (Element element = this; element != null; element = element.Parent)
            {
                if (element is VisualElement visual && visual.Resources != null && visual.Resources.TryGetValue(key, out var value))
                    return value;
            }

            var appResources = Application.Current?.Resources;
            if (appResources != null && appResources.TryGetValue(key, out var appValue))
                return appValue;

            // Returns null when neither the element tree nor the application has the key.
            return null;
        }
    }
}

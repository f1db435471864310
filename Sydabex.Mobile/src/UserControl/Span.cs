/*
 * Keeps the text the base span renders in step with two bindable properties. The shadowing Text
 * holds the wanted text and IsVisible decides whether it shows. A change to either one rewrites
 * the base span's Text to that text or to an empty string.
 */
using Xamarin.Forms;

namespace Sydabex.Mobile.UserControl
{
    public class Span : Xamarin.Forms.Span
    {
        /// <summary>
        /// The text the span shows while it is visible.
        /// </summary>
        public static new readonly BindableProperty TextProperty =
            BindableProperty.Create(nameof(Text), typeof(string), typeof(Span), string.Empty, propertyChanged: OnShownTextChanged);

        /// <summary>
        /// A hidden span shows no text.
        /// </summary>
        public static readonly BindableProperty IsVisibleProperty =
            BindableProperty.Create(nameof(IsVisible), typeof(bool), typeof(Span), true, propertyChanged: OnShownTextChanged);

        public new string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public bool IsVisible
        {
            get => (bool)GetValue(IsVisibleProperty);
            set => SetValue(IsVisibleProperty, value);
        }

        private static void OnShownTextChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var span = (Span)bindable;
            // Reads both current values rather than newValue, because the callback serves both
            // properties. For example, with Text "Due", setting IsVisible to false writes "", and
            // setting it back to true restores "Due".
            span.SetValue(Xamarin.Forms.Span.TextProperty, span.IsVisible ? span.Text : string.Empty);
        }
    }
}

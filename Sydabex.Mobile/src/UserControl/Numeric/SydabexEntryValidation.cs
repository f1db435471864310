/*
 * Adds validation settings to the shared entry base for derived entries: bindable Required,
 * CorrectValue and FormatString values, plus a plain AllowNullValue flag. IntegerNumberEntry reads
 * CorrectValue when it loses focus.
 */
using Sydabex.Mobile.UserControl.SydabexControls;
using Xamarin.Forms;

namespace Sydabex.Mobile.UserControl.Numeric
{
    public class SydabexEntryValidation<TControl> : SydabexEntry<TControl>
    {
        /// <summary>
        /// Static field, like RequiredProperty, so the property is registered once and can be bound.
        /// </summary>
        public static readonly BindableProperty CorrectValueProperty = BindableProperty.Create(nameof(CorrectValue),
            typeof(bool), typeof(Entry), false, defaultBindingMode: BindingMode.OneWay);

        public readonly BindableProperty FormatStringProperty = BindableProperty.Create(nameof(FormatString),
            typeof(string), typeof(Entry), string.Empty, defaultBindingMode: BindingMode.OneWay);

        public static readonly BindableProperty RequiredProperty = BindableProperty.Create(nameof(Required),
            typeof(bool), typeof(Entry), false, defaultBindingMode: BindingMode.OneWay);

        /// <summary>
        /// Defaults to false. It is bound one-way, so the control never pushes changes back to the
        /// source.
        /// </summary>
        public bool Required
        {
            get => (bool)GetValue(RequiredProperty);
            set => SetValue(RequiredProperty, value);
        }

        /// <summary>
        /// Defaults to false. When true, IntegerNumberEntry clamps an out-of-range number to the
        /// bound it crossed on focus loss.
        /// </summary>
        public bool CorrectValue
        {
            get => (bool)GetValue(CorrectValueProperty);
            set => SetValue(CorrectValueProperty, value);
        }

        /// <summary>
        /// A plain CLR property rather than a BindableProperty, so it cannot be a binding target
        /// and raises no change notification.
        /// </summary>
        public bool AllowNullValue { get; set; }

        public string FormatString
        {
            get => (string)GetValue(FormatStringProperty);
            set => SetValue(FormatStringProperty, value);
        }
    }
}

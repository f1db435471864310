/*
 * Keeps an entry's text and a nullable integer Value in step. It rejects keystrokes that don't
 * parse as an integer and shows out-of-range numbers in red. Setting Value from a binding rewrites
 * the text, and losing focus can clamp the value to MinValue or MaxValue.
 */
using System.Globalization;
using Xamarin.Forms;

namespace Sydabex.Mobile.UserControl.Numeric
{
    public class IntegerNumberEntry : SydabexEntryValidation<IntegerNumberEntry>
    {
        /// <summary>
        /// Last text that parsed as an integer, restored after a bad keystroke. It starts null, so
        /// a bad first entry clears Text and then Value.
        /// </summary>
        private string _prevValue;
        public static readonly BindableProperty ValueProperty = BindableProperty.Create(nameof(Value),
            typeof(int?), typeof(Entry), null,
            propertyChanged: ValuePropertyChanged, defaultBindingMode: BindingMode.TwoWay);

        public static readonly BindableProperty MaxValueProperty = BindableProperty.Create(nameof(MaxValue),
            typeof(int?), typeof(Entry), null, defaultBindingMode: BindingMode.OneWay);

        public static readonly BindableProperty MinValueProperty = BindableProperty.Create(nameof(MinValue),
            typeof(int?), typeof(Entry), null, defaultBindingMode: BindingMode.OneWay);

        /// <summary>
        /// Only an int rewrites Text, so setting Value to null leaves the shown text unchanged.
        /// </summary>
        private static void ValuePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (newValue is int value)
            {
                ((Entry)bindable).Text = value.ToString();
            }
        }

        public int? Value
        {
            get => (int?)GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        public int? MaxValue
        {
            get => (int?)GetValue(MaxValueProperty);
            set => SetValue(MaxValueProperty, value);
        }


        public int? MinValue
        {
            get => (int?)GetValue(MinValueProperty);
            set => SetValue(MinValueProperty, value);
        }

        public IntegerNumberEntry()
        {
            TextChanged += OnTextChanged;
            Unfocused += OnUnfocused;
        }

        /// <summary>
        /// A missing bound sets no limit. Bounds are inclusive: with MinValue 1 and MaxValue 10,
        /// the values 1 and 10 pass and 12 fails.
        /// </summary>
        private bool IsValueInRange(decimal? value)
        {
            if ((MinValue == null && MaxValue == null) ||
                (MinValue != null && MaxValue != null) &&
                value >= (decimal?)MinValue && value <= MaxValue ||
                (MinValue == null && MaxValue != null) && value <= MaxValue ||
                (MinValue != null && MaxValue == null) && value >= MinValue)
            {
                return true;
            }

            return false;
        }

        private void OnUnfocused(object sender, FocusEventArgs e)
        {
            var isDecimal = decimal.TryParse(Text, out var value);

            var areMinMaxSet = IsValueInRange(value);

            ((Entry)sender).TextColor = isDecimal && areMinMaxSet
                ? (Color)Application.Current.Resources["TextColor"]
                : (Color)Application.Current.Resources["RedColor"];

            // Clamping happens only when the number is out of range and CorrectValue is on.
            if (areMinMaxSet || !CorrectValue)
            {
                return;
            }

            // For example, text 15 with MaxValue 10 sets Value to 10, and ValuePropertyChanged
            // then shows 10.
            if (value > MaxValue)
            {
                Value = MaxValue;
            }
            else if (value < MinValue)
            {
                Value = MinValue;
            }
        }

        protected override void OnTextChanged(object sender, TextChangedEventArgs textChangedEventArgs)
        {
            if (!IsEnabled)
                return;

            // Blank text clears Value and returns before the color update.
            if (string.IsNullOrWhiteSpace(textChangedEventArgs.NewTextValue))
            {
                Value = null;
                return;
            }

            // An out-of-range integer is still committed to Value; only its color turns red.
            if (int.TryParse(textChangedEventArgs.NewTextValue, NumberStyles.Integer,
                CultureInfo.CurrentCulture, out var value))
            {
                // This is stored before Value is set, because a changed Value rewrites Text (for
                // example +5 becomes 5) and re-enters this handler.
                _prevValue = Text;
                Value = value;
            }
            else
            {
                // Reverting Text raises TextChanged again with the previous text.
                Text = _prevValue;
                return;
            }

            ((Entry)sender).TextColor = IsValueInRange(value)
                ? (Color)Application.Current.Resources["TextColor"]
                : (Color)Application.Current.Resources["RedColor"];
        }
    }
}

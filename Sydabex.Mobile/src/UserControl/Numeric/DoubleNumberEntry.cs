/*
 * Provides a text entry bound to a nullable double, checking typed text against optional MinValue
 * and MaxValue bounds. OnTextChanged parses each edit with the current culture, writes each parsed
 * number to Value at once, puts back the last parsable text when an edit fails and colours
 * out-of-range numbers red. OnUnfocused parses the text again to recolour it, and when
 * CorrectValue is set it clamps an out-of-range number to the bound it crossed; otherwise it
 * leaves Value as typing left it. Writing Value formats it with FormatString back into Text
 * through ValuePropertyChanged, which raises TextChanged again.
 */
using System.Globalization;
using Sydabex.Mobile.UserControl.SydabexControls;
using Xamarin.Forms;

namespace Sydabex.Mobile.UserControl.Numeric
{
    internal class DoubleNumberEntry : SydabexEntryValidation<DoubleNumberEntry>
    {
        public static readonly BindableProperty ValueProperty =
            BindableProperty.Create(propertyName: nameof(Value), returnType: typeof(double?), typeof(Entry), null, BindingMode.TwoWay,
                propertyChanged: ValuePropertyChanged);

        public double? Value
        {
            get { return (double?)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        private static void ValuePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var val = newValue as double?;
            ((Entry)bindable).Text = val?.ToString(((DoubleNumberEntry)bindable).FormatString);
        }

        public static readonly BindableProperty MaxValueProperty =
            BindableProperty.Create(propertyName: nameof(MaxValue), returnType: typeof(double?), typeof(Entry), null);

        public double? MaxValue
        {
            get { return (double?)GetValue(MaxValueProperty); }
            set { SetValue(MaxValueProperty, value); }
        }

        public static readonly BindableProperty MinValueProperty =
            BindableProperty.Create(propertyName: nameof(MinValue), returnType: typeof(double?), typeof(SydabexEntryValidation<DoubleNumberEntry>), null);

        public double? MinValue
        {
            get { return (double?)GetValue(MinValueProperty); }
            set { SetValue(MinValueProperty, value); }
        }

        public DoubleNumberEntry()
        {
            this.TextChanged += OnTextChanged;
            this.Unfocused += OnUnfocused;
        }

        /// <summary>
        /// There is no null allowance, so a null value passes only when both bounds are null.
        /// Missing bounds are open: MinValue 1 alone accepts 7 and rejects 0.
        /// </summary>
        private bool IsValueInRange(double? value)
        {
            return (MinValue == null && MaxValue == null
                    || MinValue != null && MaxValue != null && value >= MinValue && value <= MaxValue
                    || MinValue == null && MaxValue != null &&
                    value <= MaxValue
                    || MinValue != null && MaxValue == null &&
                    value >= MinValue);
        }

        /// <summary>
        /// Last text that parsed in OnTextChanged, put back when an edit fails. It starts null, so
        /// a first failing edit clears the field.
        /// </summary>
        private string _prevValue;

        private void OnUnfocused(object sender, FocusEventArgs e)
        {
            // A failed parse leaves value at 0, and that 0 is checked and may be clamped. For
            // example, an empty field with MinValue 1 and CorrectValue set becomes 1.
            var success = double.TryParse(this.Text,
                NumberStyles.Number | NumberStyles.AllowDecimalPoint
                                    | NumberStyles.AllowExponent
                                    | NumberStyles.AllowLeadingSign
                                    | NumberStyles.AllowLeadingWhite
                                    | NumberStyles.AllowThousands
                                    | NumberStyles.AllowTrailingSign
                                    | NumberStyles.AllowTrailingWhite,
                provider: CultureInfo.CurrentCulture, out var value);

            // Text that does not parse is coloured red even when 0 would be in range, because the
            // colour also requires success.
            var isValid = IsValueInRange(value);
            ((Entry)sender).TextColor = success && isValid
                ? (Color)Xamarin.Forms.Application.Current.Resources["TextColor"]
                : (Color)Xamarin.Forms.Application.Current.Resources["RedColor"];

            if (isValid || !CorrectValue)
            {
                return;
            }

            // Clamping writes Value, and ValuePropertyChanged then rewrites Text with the bound.
            if (value > MaxValue)
            {
                Value = MaxValue;
                return;
            }

            if (value < MinValue)
            {
                Value = MinValue;
            }
        }

        protected override void OnTextChanged(object sender, TextChangedEventArgs textChangedEventArgs)
        {
            if (!IsEnabled)
            {
                return;
            }

            if (string.IsNullOrWhiteSpace(textChangedEventArgs.NewTextValue))
            {
                Value = null;
                return;
            }

            // The text is trimmed, so " -" also counts as a lone negative sign and is kept as
            // unfinished input.
            if (textChangedEventArgs.NewTextValue.Trim() == CultureInfo.CurrentCulture.NumberFormat.NegativeSign)
            {
                return;
            }

            // The styles accept exponents, thousands separators, leading or trailing signs and
            // white space, so "1e3" parses as 1000.
            var success = double.TryParse(textChangedEventArgs.NewTextValue,
                NumberStyles.Number | NumberStyles.AllowDecimalPoint
                                    | NumberStyles.AllowExponent
                                    | NumberStyles.AllowLeadingSign
                                    | NumberStyles.AllowLeadingWhite
                                    | NumberStyles.AllowThousands
                                    | NumberStyles.AllowTrailingSign
                                    | NumberStyles.AllowTrailingWhite,
                provider: CultureInfo.CurrentCulture, out var value);

            if (success)
            {
                _prevValue = Text;
                // A changed Value rewrites Text through ValuePropertyChanged, which re-enters this
                // handler with the formatted text.
                Value = value;
            }
            else
            {
                // Assigning Text re-enters this handler, which colours the restored text.
                Text = _prevValue;
                return;
            }

            ((Entry)sender).TextColor = IsValueInRange(value)
                    ? (Color)Xamarin.Forms.Application.Current.Resources["TextColor"]
                    : (Color)Xamarin.Forms.Application.Current.Resources["RedColor"]
                ;
        }
    }
}

/*
 * Provides a text entry bound to a nullable decimal, checking typed text against optional MinValue
 * and MaxValue bounds. While the user types, OnTextChanged parses each edit with the current
 * culture, puts back the last parsable text when an edit fails and colours an out-of-range number
 * red; it writes Value only when the field is blank. OnUnfocused parses the final text and stores
 * it in Value, and when CorrectValue is set it clamps an out-of-range number to the bound it
 * crossed. Writing Value formats it with FormatString back into Text through ValuePropertyChanged,
 * which raises TextChanged again.
 */
using System.Globalization;
using Sydabex.Mobile.UserControl.SydabexControls;
using Xamarin.Forms;

namespace Sydabex.Mobile.UserControl.Numeric
{
    public sealed class DecimalNumberEntry : SydabexEntryValidation<DecimalNumberEntry>
    {
        /// <summary>
        /// Two-way by default, so a number stored by OnUnfocused flows back to the bound source.
        /// </summary>
        public static readonly BindableProperty ValueProperty =
            BindableProperty.Create(propertyName: nameof(Value), returnType: typeof(decimal?), typeof(Entry), null,
                BindingMode.TwoWay, propertyChanged: ValuePropertyChanged);

        public decimal? Value
        {
            get { return (decimal?)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        /// <summary>
        /// A null Value sets Text to null, which OnTextChanged then treats as a blank field.
        /// </summary>
        private static void ValuePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var val = newValue as decimal?;
            ((Entry)bindable).Text = val?.ToString(((DecimalNumberEntry)bindable).FormatString);
        }

        public static readonly BindableProperty MaxValueProperty =
            BindableProperty.Create(propertyName: nameof(MaxValue), returnType: typeof(decimal?), typeof(Entry), null);

        public decimal? MaxValue
        {
            get { return (decimal?)GetValue(MaxValueProperty); }
            set { SetValue(MaxValueProperty, value); }
        }

        public static readonly BindableProperty MinValueProperty =
            BindableProperty.Create(propertyName: nameof(MinValue), returnType: typeof(decimal?), typeof(Entry), null);

        public decimal? MinValue
        {
            get { return (decimal?)GetValue(MinValueProperty); }
            set { SetValue(MinValueProperty, value); }
        }

        /// <summary>
        /// When true, OnTextChanged returns at once, so Text can change without being parsed,
        /// reverted or recoloured.
        /// </summary>
        public static readonly BindableProperty IsOnTextChangedEventIgnoreProperty =
            BindableProperty.Create(nameof(IsOnTextChangedEventIgnore), returnType: typeof(bool), typeof(Entry), null);

        public bool IsOnTextChangedEventIgnore
        {
            get { return (bool)GetValue(IsOnTextChangedEventIgnoreProperty); }
            set { SetValue(IsOnTextChangedEventIgnoreProperty, value); }
        }

        public DecimalNumberEntry()
        {
            this.TextChanged += OnTextChanged;
            this.Unfocused += OnUnfocused;
        }

        /// <summary>
        /// Missing bounds are open: with MinValue 0 and MaxValue null, 5 passes and -1 fails.
        /// Without AllowNullValue, a null value passes only when both bounds are null, because
        /// lifted comparisons with null are false.
        /// </summary>
        private bool IsValueInRange(decimal? value)
        {
            if (AllowNullValue && value is null)
            {
                return true;
            }

            return (MinValue == null && MaxValue == null
                                     || MinValue != null && MaxValue != null &&
                                     value >= MinValue && value <= MaxValue
                                     || MinValue == null && MaxValue != null &&
                                     value <= MaxValue
                                     || MinValue != null && MaxValue == null &&
                                     value >= MinValue);
        }

        /// <summary>
        /// Last text that parsed in OnTextChanged, put back when an edit no longer parses. It
        /// starts null, so a first failing edit clears the field.
        /// </summary>
        private string _prevValue;

        /// <summary>
        /// TryParse uses default styles here, unlike the culture-aware parse in OnTextChanged. On
        /// failure value is null, so it is checked and written like a cleared field.
        /// </summary>
        private void OnUnfocused(object sender, FocusEventArgs e)
        {
            var success = decimal.TryParse(this.Text, out var parsed);
            decimal? value = success ? parsed : (decimal?)null;
            var isValid = IsValueInRange(value);
            ((Entry)sender).TextColor = isValid
                ? (Color)Xamarin.Forms.Application.Current.Resources["TextColor"]
                : (Color)Xamarin.Forms.Application.Current.Resources["RedColor"];

            // Without CorrectValue an out-of-range value is still stored, just shown in red. A
            // cleared field has nothing to clamp and is stored as null.
            if (isValid || !CorrectValue || value is null)
            {
                Value = value;
                return;
            }

            // Reached only for a non-null out-of-range value with CorrectValue set. For example,
            // with MaxValue 10, 12 becomes 10. A null bound makes its comparison false, so only
            // the bound that was crossed is applied.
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
            if (IsOnTextChangedEventIgnore)
            {
                return;
            }

            if (!IsEnabled)
            {
                return;
            }

            if (string.IsNullOrWhiteSpace(textChangedEventArgs.NewTextValue))
            {
                Value = null;
                return;
            }

            // A lone negative sign starts a negative number but would fail to parse, so it is kept
            // without reverting or recolouring.
            if (textChangedEventArgs.NewTextValue == CultureInfo.CurrentUICulture.NumberFormat.NegativeSign)
            {
                return;
            }

            var success = decimal.TryParse(textChangedEventArgs.NewTextValue, NumberStyles.Number,
                provider: CultureInfo.CurrentCulture, out decimal value);

            if (success)
            {
                _prevValue = Text;
            }
            else
            {
                // For example, after "12", typing "12x" fails and puts "12" back. The assignment
                // re-enters this handler with the restored text.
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

/*
 * A text entry for a minute count, kept in the nullable decimal Value. On focus it shows the bare
 * number, and on losing focus it shows a localized hours-and-minutes text. Each edit strips every
 * character other than letters, digits and whitespace. When the cleaned text parses under the
 * current culture and is below one million, it is stored in Value.
 */
using System;
using System.Globalization;
using Sydabex.Localization.Properties;
using Sydabex.Mobile.UserControl.Numeric;
using Xamarin.Forms;

namespace Sydabex.Mobile.UserControl
{
    public sealed class TimeMinuteEntry : SydabexEntryValidation<TimeMinuteEntry>
    {
        /// <summary>
        /// Two-way by default, so typed values flow back to the bound source; setting it to null
        /// also empties Text through PropertyChanged.
        /// </summary>
        public static readonly BindableProperty ValueProperty =
            BindableProperty.Create(
                nameof(Value),
                typeof(decimal?),
                typeof(Entry),
                defaultBindingMode: BindingMode.TwoWay,
                propertyChanged: PropertyChanged);

        public TimeMinuteEntry()
        {
            Focused += OnFocused;
            Unfocused += OnUnfocused;
            TextChanged += OnTextChanged;
        }

        public decimal? Value
        {
            get => (decimal?) GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        protected override void OnTextChanged(object sender, TextChangedEventArgs textChangedEventArgs)
        {
            // While disabled, text changes leave Value untouched.
            if (!IsEnabled) return;

            if (string.IsNullOrWhiteSpace(textChangedEventArgs.NewTextValue))
            {
                Value = null;
                return;
            }

            var cleanedInput = string.Empty;

            foreach (var c in textChangedEventArgs.NewTextValue)
            {
                // Punctuation such as a decimal separator or minus sign is dropped, so typing
                // "12.5" leaves "125" and a Value of 125.
                if (char.IsLetterOrDigit(c) || char.IsWhiteSpace(c))
                {
                    cleanedInput += c;
                }
            }

            Text = cleanedInput;

            // If the text fails to parse, for example because it contains letters, or parses to
            // one million or more, Value keeps its previous number.
            if (decimal.TryParse(cleanedInput, NumberStyles.Number,
                CultureInfo.CurrentCulture, out var validValue) && validValue < new decimal(1000000))
            {
                Value = validValue;
            }
        }


        private string GetMinutesInNumberVariant()
        {
            return Value?.ToString();
        }

        private string GetMinutesInTextVariant()
        {
            if (!Value.HasValue)
                return string.Empty;

            // Example: 1530 minutes gives 1 day, 1 hour and 30 minutes, so the day branch folds
            // the day into hours and shows 25 hours and 30 minutes.
            var timeSpan = TimeSpan.FromMinutes((double)Value.Value);

            var days = timeSpan.Days;
            var hours = timeSpan.Hours;
            var minutes = timeSpan.Minutes;

            if (days > 0)
            {
                return string.Format(Sydabex.Localization.Properties.Resources.Sydabex_OrderTask_TimeSpent_HoursAndMinutes, hours + days * 24, minutes);
            }

            if (hours > 0)
            {
                return string.Format(Sydabex.Localization.Properties.Resources.Sydabex_OrderTask_TimeSpent_HoursAndMinutes, hours, minutes);
            }

            // Below one hour only minutes are shown, and any seconds from a fractional Value are
            // dropped.
            return string.Format(Sydabex.Localization.Properties.Resources.Sydabex_OrderTask_TimeSpent_Minutes, minutes);
        }

        private void OnUnfocused(object sender, FocusEventArgs focusEventArgs)
        {
            Text = GetMinutesInTextVariant();
        }

        private void OnFocused(object sender, FocusEventArgs focusEventArgs)
        {
            Text = GetMinutesInNumberVariant();
        }

        private static void PropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // Only a null Value clears the text; for a non-null Value, Text is left to the focus
            // handlers and to typing.
            if (newValue != null) return;
            if (!(bindable is TimeMinuteEntry timeMinuteEntry)) return;
            timeMinuteEntry.Text = string.Empty;
        }
    }
}

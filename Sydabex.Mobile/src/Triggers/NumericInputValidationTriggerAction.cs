/*
 * Removes every character from a SydabexEntry's text except digits, lowercase 'e', and the first
 * character of the current UI culture's plus sign, minus sign, number decimal separator and
 * currency decimal separator.
 */
using System.Globalization;
using System.Linq;
using Sydabex.Mobile.UserControl;
using Sydabex.Mobile.UserControl.SydabexControls;
using Xamarin.Forms;

namespace Sydabex.Mobile.Triggers
{
    public class NumericInputValidationTriggerAction : TriggerAction<SydabexEntry<ExtendedTextEntry>>
    {
        protected override void Invoke(SydabexEntry<ExtendedTextEntry> entry)
        {
            if (string.IsNullOrWhiteSpace(entry.Text))
            {
                return;
            }

            var entryText = entry.Text;
            var numberDecimalSeparator = CultureInfo.CurrentUICulture.NumberFormat.NumberDecimalSeparator;
            var currencyDecimalSeparator = CultureInfo.CurrentUICulture.NumberFormat.CurrencyDecimalSeparator;
            var plusSymbol = CultureInfo.CurrentUICulture.NumberFormat.PositiveSign;
            var minusSymbol = CultureInfo.CurrentUICulture.NumberFormat.NegativeSign;

            // Matching is case-sensitive, so "1E5" becomes "15" while "1e5" is kept. Only the set
            // of characters is filtered, not their order, so "1-2e" also passes unchanged.
            entry.Text = new string(
                entryText
                    .Where(c =>
                            char.IsDigit(c) ||
                            c == 'e' ||
                            c == minusSymbol[0] ||
                            c == plusSymbol[0] ||
                            c == numberDecimalSeparator[0] ||
                            c == currencyDecimalSeparator[0]
                    )
                    .ToArray());
        }
    }
}

/*
 * Strips an Entry's text to digits and the culture's date separator, writing it back only if
 * anything was removed.
 */
using System.Globalization;
using System.Linq;
using Xamarin.Forms;

namespace Sydabex.Mobile.Triggers
{
    public class DateInputValidationTriggerAction : TriggerAction<Entry>
    {
        protected override void Invoke(Entry entry)
        {
            if (string.IsNullOrWhiteSpace(entry.Text))
            {
                return;
            }
            // The separator is the first non-letter of the short date pattern, e.g. '/' for
            // "M/d/yyyy"; it is '\0' if none, leaving only digits.
            var dateSeparator = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern
                .FirstOrDefault(c => !char.IsLetter(c));
            string entryText = entry.Text;
            var filteredString = new string(entryText
                .Where(c => char.IsDigit(c) || c == dateSeparator)
                .ToArray());

            if (filteredString != entryText)
            {
                entry.Text = filteredString;
            }
        }
    }
}

/*
 * Cuts an Entry's text down to a numeric prefix when it won't parse as a double.
 */
using System.Text.RegularExpressions;
using Xamarin.Forms;

namespace Sydabex.Mobile.Triggers
{
    public class DoubleInputValidationTriggerAction : TriggerAction<Entry>
    {
        protected override void Invoke(Entry entry)
        {
            if (entry.Text != null)
            {
                bool isValidDouble = double.TryParse(entry.Text, out _);
                if (!isValidDouble)
                {
                    // Only the first match is kept: "1.2x" gives "1.2", but "x12" gives "" because
                    // the all-optional pattern matches empty at position 0.
                    var regex = @"-?\d*\.?\d*";
                    entry.Text = Regex.Match(entry.Text, regex).Value;
                }
            }
        }
    }
}

/*
 * Shows an Entry's text in the default color when it parses as an int, and red otherwise,
 * including when it is empty.
 */
using Xamarin.Forms;

namespace Sydabex.Mobile.Triggers
{
    public class IntegerValidationTriggerAction : TriggerAction<Entry>
    {
        protected override void Invoke(Entry entry)
        {
            var isValidInt = int.TryParse(entry.Text, out int i);
            entry.TextColor = isValidInt
                ? Color.Default
                : Color.Red;
        }
    }
}

/*
 * Gives an Entry a RedColor background while its text is null, empty or whitespace, and the
 * default background otherwise.
 */
using Xamarin.Forms;

namespace Sydabex.Mobile.Triggers
{
    public class RequiredTriggerAction : TriggerAction<Entry>
    {
        protected override void Invoke(Entry entry)
        {
            entry.BackgroundColor = string.IsNullOrWhiteSpace(entry.Text)
                ? (Color)Application.Current.Resources["RedColor"]
                : Color.Default;
        }
    }
}

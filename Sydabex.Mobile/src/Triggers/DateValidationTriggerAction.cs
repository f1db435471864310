/*
 * Colors an Entry's text with the app's TextColor resource when it parses as a date in the current
 * culture, and with RedColor otherwise.
 */
using System;
using Xamarin.Forms;

namespace Sydabex.Mobile.Triggers
{
    public class DateValidationTriggerAction : TriggerAction<Entry>
    {
        protected override void Invoke(Entry entry)
        {
            var isValidDate = DateTime.TryParse(entry.Text, out _);
            entry.TextColor = isValidDate
                ? (Color)Application.Current.Resources["TextColor"]
                : (Color)Application.Current.Resources["RedColor"];
        }
    }
}

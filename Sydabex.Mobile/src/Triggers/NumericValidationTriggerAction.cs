/*
 * Colors an Entry's text with the TextColor resource when it parses as a double under en-US rules,
 * and with RedColor otherwise.
 */
using System.Globalization;
using Xamarin.Forms;

namespace Sydabex.Mobile.Triggers
{
    public class NumericValidationTriggerAction : TriggerAction<Entry>
    {
        protected override void Invoke(Entry entry)
        {
            // With the culture fixed at en-US, '.' is the decimal point and ',' a group separator
            // whatever the device culture. For example, "1,234.5e2" is valid.
            var isValidDouble = double.TryParse(entry.Text, 
                NumberStyles.AllowDecimalPoint |
                NumberStyles.AllowExponent |
                NumberStyles.AllowLeadingSign |
                NumberStyles.AllowLeadingWhite |
                NumberStyles.AllowThousands |
                NumberStyles.AllowTrailingSign |
                NumberStyles.AllowTrailingWhite,
                new CultureInfo("en-US"), out _);
            entry.TextColor = isValidDouble
                ? (Color)Application.Current.Resources["TextColor"]
                : (Color)Application.Current.Resources["RedColor"];
        }
    }
}

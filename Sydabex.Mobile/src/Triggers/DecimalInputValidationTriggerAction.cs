using Xamarin.Forms;

namespace Sydabex.Mobile.Triggers
{
    public class DecimalInputValidationTriggerAction : TriggerAction<Entry>
    {
        /// <summary>
        /// Last text that was empty or a valid decimal; restored when input stops parsing.
        /// </summary>
        private string _prevValue = string.Empty;

        protected override void Invoke(Entry entry)
        {
            var isValidInt = decimal.TryParse(entry.Text, out decimal i);

            //if the text is not empty and is not valid as a decimal, lets return to prev value
            if (!string.IsNullOrWhiteSpace(entry.Text) && !isValidInt)
            {
                entry.Text = _prevValue;
                return;
            }
            _prevValue = entry.Text;
        }
    }
}

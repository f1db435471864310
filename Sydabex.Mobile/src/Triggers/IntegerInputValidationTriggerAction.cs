using Xamarin.Forms;

namespace Sydabex.Mobile.Triggers
{
    public class IntegerInputValidationTriggerAction : TriggerAction<Entry>
    {
        /// <summary>
        /// Last text that was empty or a valid int; restored when input stops parsing.
        /// </summary>
        private string _prevValue = string.Empty;

        protected override void Invoke(Entry entry)
        {
           var isValidInt = int.TryParse(entry.Text, out int i);

            //if the text is not empty and is not valid as an integer, lets return to prev value
            if (!string.IsNullOrWhiteSpace(entry.Text) && !isValidInt)
            {
                entry.Text = _prevValue;
                return;
            }
            _prevValue = entry.Text;
        }
    }
}

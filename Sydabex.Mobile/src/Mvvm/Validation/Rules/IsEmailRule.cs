using System.Text.RegularExpressions;
using Sydabex.Mobile.Mvvm.Validation.Base;

namespace Sydabex.Mobile.Mvvm.Validation.Rules
{
    public class IsEmailRule : IValidationRule<string>
    {
        public string ValidationMessage { get; set; }

        public bool Check(string value)
        {
            // Null fails. Outer spaces are trimmed. It needs one @ and then a dot with text on
            // both sides.
            return value != null && Regex.IsMatch(value.Trim(), @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
        }
    }
}

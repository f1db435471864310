/*
 * Passes null and any value whose ToString text has at most MaxLength characters; with MaxLength
 * 0, only null or empty text passes.
 */
using Sydabex.Mobile.Mvvm.Validation.Base;

namespace Sydabex.Mobile.Mvvm.Validation.Rules
{
    public class InputLengthValidationRule<T> : IValidationRule<T>
    {
        public string ValidationMessage { get; set; }

        public int MaxLength { get; set; }

        public bool Check(T value)
        {
            return value == null || value.ToString().Length <= MaxLength;
        }
    }
}

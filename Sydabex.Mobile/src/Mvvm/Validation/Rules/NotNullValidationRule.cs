/*
 * Fails only null, so when T is a non-nullable value type every value passes.
 */
using Sydabex.Mobile.Mvvm.Validation.Base;

namespace Sydabex.Mobile.Mvvm.Validation.Rules
{
    public class NotNullValidationRule<T> : IValidationRule<T>
    {
        public string ValidationMessage { get; set; }

        public bool Check(T value)
        {
            return value != null;
        }
    }
}

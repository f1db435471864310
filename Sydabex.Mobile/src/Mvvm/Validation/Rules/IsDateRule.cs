using System;
using Sydabex.Mobile.Mvvm.Validation.Base;

namespace Sydabex.Mobile.Mvvm.Validation.Rules
{
    /// <summary>
    /// An empty text passes; any other text must read as a date.
    /// </summary>
    public class IsDateRule : IValidationRule<string>
    {
        public string ValidationMessage { get; set; }

        public bool Check(string value)
        {
            return string.IsNullOrWhiteSpace(value) || DateTime.TryParse(value, out _);
        }
    }
}

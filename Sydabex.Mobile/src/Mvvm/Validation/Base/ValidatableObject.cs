/*
 * Holds a value, its rule list and the error state the view binds to. Nothing validates on
 * assignment, so Validate must be called to refresh IsError and ErrorMessage.
 */
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight;

namespace Sydabex.Mobile.Mvvm.Validation.Base
{
    /// <summary>
    /// A bindable value with validation rules. Validate runs every rule and shows the first
    /// failing rule's message.
    /// </summary>
    public class ValidatableObject<T> : ObservableObject
    {
        private readonly List<IValidationRule<T>> _validations = new List<IValidationRule<T>>();
        private T _value;
        private bool _isError;
        private string _errorMessage;

        public T Value
        {
            get => _value;
            set => Set(ref _value, value);
        }

        public bool IsError
        {
            get => _isError;
            set
            {
                // IsValid is computed, so its change is raised by hand, and only when IsError
                // actually changed.
                if (Set(ref _isError, value))
                {
                    RaisePropertyChanged(nameof(IsValid));
                }
            }
        }

        public bool IsValid => !IsError;

        public string ErrorMessage
        {
            get => _errorMessage;
            set => Set(ref _errorMessage, value);
        }

        public void AddValidationRule(IValidationRule<T> rule)
        {
            _validations.Add(rule);
        }

        public void AddValidationRules(params IValidationRule<T>[] rules)
        {
            _validations.AddRange(rules);
        }

        public bool Validate()
        {
            // Rules are checked in the order they were added, and checking stops at the first
            // failure, so later rules don't run. With no rules the value is valid and ErrorMessage
            // becomes null.
            var failedRule = _validations.FirstOrDefault(rule => !rule.Check(Value));
            ErrorMessage = failedRule?.ValidationMessage;
            IsError = failedRule != null;
            return IsValid;
        }
    }
}

namespace Sydabex.Core.Lib.Validators
{
    /// <summary>
    /// Outcome of a validation: success, or failure with the message to show.
    /// </summary>
    public class ValidationResult
    {
        public bool Success { get; }

        public string Error { get; }

        private ValidationResult(bool success, string error)
        {
            Success = success;
            Error = error;
        }

        public static ValidationResult Valid()
        {
            return new ValidationResult(true, null);
        }

        public static ValidationResult Invalid(string error)
        {
            return new ValidationResult(false, error);
        }
    }
}

namespace Sydabex.Core.Lib.Validators
{
    /// <summary>
    /// Base of the field validators: checks a definition (pattern) text by itself.
    /// </summary>
    public abstract class ValidatorBase
    {
        protected abstract ValidationResult Validate(string pattern);
    }
}

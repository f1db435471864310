/*
 * Adds only a constructor, so string fields follow the shared string rules: a required check and
 * an optional positive maximum length.
 */
using Sydabex.Services.Validators.MeasurementField.Base;

namespace Sydabex.Services.Validators.MeasurementField
{
    public sealed class StringMeasurementFieldValidator : StringMeasurementFieldValidatorBase
    {
        #region Constructors

        public StringMeasurementFieldValidator(bool requiredValue)
            : base(requiredValue)
        {
        }

        #endregion
    }
}

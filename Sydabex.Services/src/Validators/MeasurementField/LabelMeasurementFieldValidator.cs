/*
 * Adds only a constructor, so label fields follow the shared string rules: a required check and an
 * optional positive maximum length.
 */
using Sydabex.Services.Validators.MeasurementField.Base;

namespace Sydabex.Services.Validators.MeasurementField
{
    public sealed class LabelMeasurementFieldValidator : StringMeasurementFieldValidatorBase
    {
        #region Constructors

        public LabelMeasurementFieldValidator(bool requiredValue)
            : base(requiredValue)
        {
        }

        #endregion
    }
}

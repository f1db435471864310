/*
 * Label fields use the string base rules unchanged: an optional positive maximum-length pattern
 * and a required non-blank check.
 */
using MeasurementCommon.Service.Services.MeasurementFields.Validators.Base;

namespace MeasurementCommon.Service.Services.MeasurementFields.Validators
{
    public sealed class LabelMeasurementFieldValidator : StringMeasurementFieldValidatorBase
    {
        public LabelMeasurementFieldValidator(bool requiredValue) : base(requiredValue)
        {

        }
    }
}

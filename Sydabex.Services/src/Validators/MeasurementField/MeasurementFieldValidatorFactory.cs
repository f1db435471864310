/*
 * Maps a custom field type to a new measurement validator that carries the given required flag, so
 * callers can work only through the base type's ValidateValue and ValidatePattern. Each call
 * builds a new instance. List maps to the drop-down validator, and String, Label and Text each get
 * their own class.
 */
using System;
using Sydabex.Core.Lib.Enums;
using Sydabex.Services.Validators.MeasurementField.Base;

namespace Sydabex.Services.Validators.MeasurementField
{
    public static class MeasurementFieldValidatorFactory
    {
        public static MeasurementFieldValidatorBase Create(CustomFieldType сustomFieldType, bool requiredValue)
        {
            switch (сustomFieldType)
            {
                // DateTime maps to the date measurement validator; no separate date-time validator
                // is created here.
                case CustomFieldType.DateTime:
                {
                    return new DateMeasurementFieldValidator(requiredValue);
                }
                case CustomFieldType.Double:
                {
                    return new DoubleMeasurementFieldValidator(requiredValue);
                }
                case CustomFieldType.String:
                {
                    return new StringMeasurementFieldValidator(requiredValue);
                }
                case CustomFieldType.Boolean:
                {
                    return new BooleanMeasurementFieldValidator(requiredValue);
                }
                case CustomFieldType.Label:
                {
                    return new LabelMeasurementFieldValidator(requiredValue);
                }
                case CustomFieldType.Text:
                {
                    return new TextMeasurementFieldValidator(requiredValue);
                }
                case CustomFieldType.List:
                {
                    return new DropDownMeasurementFieldValidator(requiredValue);
                }
                case CustomFieldType.Integer:
                {
                    return new IntegerMeasurementFieldValidator(requiredValue);
                }
                // Any other value, including an integer cast to the enum that has no named member,
                // throws instead of returning null.
                default:
                {
                    throw new ArgumentOutOfRangeException(nameof(сustomFieldType), сustomFieldType, null);
                }
            }
        }
    }
}

/*
 * Maps a custom field type to a new validator for that type and passes the required flag through
 * unchanged. Callers then use the returned base type's ValidateValue or ValidatePattern. String,
 * Label and Text fields all end up with the shared string-length rules.
 */
using MeasurementCommon.Service.Services.MeasurementFields.Validators;
using MeasurementCommon.Service.Services.MeasurementFields.Validators.Base;
using Sydabex.Core.Lib.Enums;
using System;

namespace MeasurementCommon.Service.Services.MeasurementFields
{
    public static class MeasurementFieldValidatorFactory
    {
        public static MeasurementFieldValidatorBase Create(CustomFieldType customFieldType, bool requiredValue)
        {
            // Every call builds a new instance, so no validator state is shared between fields.
            // Any enum value not listed, including an undefined cast integer, throws
            // ArgumentOutOfRangeException carrying the parameter name and the bad value.
            switch (customFieldType)
            {
                case CustomFieldType.Date:
                    return new DateMeasurementFieldValidator(requiredValue);
                case CustomFieldType.Double:
                    return new DoubleMeasurementFieldValidator(requiredValue);
                case CustomFieldType.String:
                    return new StringMeasurementFieldValidator(requiredValue);
                case CustomFieldType.Boolean:
                    return new BooleanMeasurementFieldValidator(requiredValue);
                case CustomFieldType.Label:
                    return new LabelMeasurementFieldValidator(requiredValue);
                case CustomFieldType.Text:
                    return new TextMeasurementFieldValidator(requiredValue);
                case CustomFieldType.DropDown:
                    return new DropDownMeasurementFieldValidator(requiredValue);
                case CustomFieldType.ValueLookup:
                    return new ValueLookupMeasurementFieldValidator(requiredValue);
                case CustomFieldType.Integer:
                    return new IntegerMeasurementFieldValidator(requiredValue);
                default:
                    throw new ArgumentOutOfRangeException("customFieldType", customFieldType, null);
            }
        }
    }
}

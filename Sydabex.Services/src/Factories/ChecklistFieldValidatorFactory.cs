/*
 * Maps each ChecklistFieldType to its validator and returns a new ChecklistFieldValidatorBase
 * instance on every call, so callers never share an instance.
 */
using Sydabex.Core.Lib.Enums;
using Sydabex.Services.Validators.ChecklistField;
using Sydabex.Services.Validators.ChecklistField.Base;
using System;

namespace Sydabex.Services.Factories
{
    public static class ChecklistFieldValidatorFactory
    {
        public static ChecklistFieldValidatorBase Create(ChecklistFieldType checklistFieldType)
        {
            // Seven field types are handled, each with its own validator class; a type added to
            // the enum without a case here reaches the default branch.
            switch (checklistFieldType)
            {
                case ChecklistFieldType.Integer:
                    return new IntegerChecklistFieldValidator();

                case ChecklistFieldType.Double:
                    return new DoubleChecklistFieldValidator();

                case ChecklistFieldType.String:
                    return new StringChecklistFieldValidator();

                case ChecklistFieldType.Boolean:
                    return new BooleanChecklistFieldValidator();

                case ChecklistFieldType.Date:
                    return new DateChecklistFieldValidator();

                case ChecklistFieldType.List:
                    return new ListChecklistFieldValidator();

                case ChecklistFieldType.DateTime:
                    return new DateTimeChecklistFieldValidator();

                default:
                    // Any value without a case, including an undefined integer cast to the enum,
                    // throws ArgumentOutOfRangeException carrying that value.
                    throw new ArgumentOutOfRangeException(nameof(checklistFieldType), checklistFieldType, null);
            }
        }
    }
}

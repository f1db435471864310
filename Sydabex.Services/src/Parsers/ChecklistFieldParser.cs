/*
 * Specialises the generic task checklist name parser for checklist fields. The base class is built
 * from a template, and for each matched value this class turns the three values from ParseTaskName
 * into a ChecklistFieldParsedModel.
 */
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Shared.Extensions;
using Sydabex.Core.Shared.Utils.StringPattern.StringParser;
using Sydabex.Services.Models;

namespace Sydabex.Services.Parsers
{
    public sealed class ChecklistFieldParser : TaskChecklistNameParser<ChecklistFieldParsedModel>
    {
        #region Constructors

        public ChecklistFieldParser(string template)
            : base(template)
        {
        }

        #endregion

        #region Overridden Methods

        protected override ChecklistFieldParsedModel CreateChecklistNameParsedContainer(string matchValue)
        {
            var values = ParseTaskName(matchValue);

            // When ParseTaskName yields no values, null is returned instead of a model.
            if (values is null)
            {
                return null;
            }

            return ChecklistFieldParsedModel.Create(values.Value.Item1, values.Value.Item2, values.Value.Item3);
        }

        #endregion
    }
}

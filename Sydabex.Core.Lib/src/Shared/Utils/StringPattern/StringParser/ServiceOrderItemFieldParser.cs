/*
 * Supplies TaskChecklistNameParser's element: each matched field text is split by ParseTaskName,
 * and its name, type and pattern go into a ServiceOrderItemFieldParsedModel.
 */
using Sydabex.Core.Shared.Utils.StringPattern.Containers;

namespace Sydabex.Core.Shared.Utils.StringPattern.StringParser
{
    /// <summary>
    /// Reads the service order item fields written inline in a task name.
    /// </summary>
    public sealed class ServiceOrderItemFieldParser : TaskChecklistNameParser<ServiceOrderItemFieldParsedModel>
    {
        public ServiceOrderItemFieldParser(string taskName)
            : base(taskName)
        {
        }

        protected override ServiceOrderItemFieldParsedModel CreateChecklistNameParsedContainer(string matchValue)
        {
            var values = ParseTaskName(matchValue);
            // Returning null makes the base Parse skip this match, as for a type that is not a
            // ChecklistFieldType.
            if (values is null)
            {
                return null;
            }

            return new ServiceOrderItemFieldParsedModel(values.Value.Item1, values.Value.Item2, values.Value.Item3);
        }
    }
}

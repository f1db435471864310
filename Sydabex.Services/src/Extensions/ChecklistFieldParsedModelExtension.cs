/*
 * Collects the Name of each parsed checklist field model; a null sequence gives an empty array
 * instead of throwing.
 */
using System.Collections.Generic;
using System.Linq;
using Sydabex.Core.Shared.Utils.StringPattern.Containers;

namespace Sydabex.Services.Extensions
{
    public static class ChecklistFieldParsedModelExtension
    {
        public static string[] GetChecklistFieldNames(this IEnumerable<ServiceOrderItemFieldParsedModel> models)
        {
            return models?.Select(item => item.Name).ToArray() ?? new string[0];
        }
    }
}

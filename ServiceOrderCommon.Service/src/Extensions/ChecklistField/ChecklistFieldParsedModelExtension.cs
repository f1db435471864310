/*
 * Collects checklist field names from parsed models, giving an empty array for a null sequence so
 * callers need no null check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sydabex.Core.Shared.Utils.StringPattern.Containers;

namespace ServiceOrderCommon.Service.Extensions.ChecklistField
{
    public static class ChecklistFieldParsedModelExtension
    {
        public static string[] GetChecklistFieldNames(this IEnumerable<ServiceOrderItemFieldParsedModel>? models)
        {
            return models != null ? models.Select(item => item.Name).ToArray() : Array.Empty<string>();
        }
    }
}

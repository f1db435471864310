/*
 * Holds one named, typed checklist field, with its value and template, linked to an item task
 * through ServiceOrderItemTaskId.
 */
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Sync.Models.Put.Orders
{
    public sealed class ServiceOrderItemField : PutBase
    {
        public string Name { get; set; }
        public ChecklistFieldType Type { get; set; }
        public string Value { get; set; }
        public string Template { get; set; }
        public int ServiceOrderItemTaskId { get; set; }
    }
}

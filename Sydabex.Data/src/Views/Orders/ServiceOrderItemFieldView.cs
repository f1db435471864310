/*
 * Holds one order item field: name, checklist field type, value, template text and field id.
 */
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Data.Views.Orders
{
    public class ServiceOrderItemFieldView
    {
        public string Name { get; set; }

        public ChecklistFieldType Type { get; set; }

        public string Value { get; set; }

        public string Template { get; set; }

        public int OrderItemFieldId { get; set; }
    }
}

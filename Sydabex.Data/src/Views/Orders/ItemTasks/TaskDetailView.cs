/*
 * Describes a task on an order item with its document reference, as-found and as-left details, an
 * optional pass/fail result and its field values. ServiceOrderItemFieldView resolves from the
 * enclosing Sydabex.Data.Views.Orders namespace without a using directive.
 */
using System.Collections.Generic;

namespace Sydabex.Data.Views.Orders.ItemTasks
{
    public sealed class TaskDetailView
    {
        public int Id { get; set; }

        public string TaskName { get; set; }

        public string ServiceGroupName { get; set; }

        public string DocumentNumber { get; set; }

        public string DocumentSection { get; set; }

        public string AsFoundDetails { get; set; }

        public string AsLeftDetails { get; set; }

        public bool IsDefaultServiceTask { get; set; }

        public bool? ChecklistPassFail { get; set; }

        public IEnumerable<ServiceOrderItemFieldView> ServiceOrderItemFields { get; set; }

        public string TaskDescription { get; set; }
    }
}

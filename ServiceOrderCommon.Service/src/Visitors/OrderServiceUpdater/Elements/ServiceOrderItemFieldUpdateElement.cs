/*
 * Turns the placeholders parsed from a checklist task's name into service order item fields. New
 * fields are added to a list the caller supplies and shares across calls. Tasks that are hidden
 * from the checklist, have no availability, or have a blank name produce no fields. For a task not
 * yet saved, each field links to the task object itself. For a saved task, any field found by task
 * id and field name is updated in place, and only unmatched names become new fields. Fields that
 * exist but no longer appear in the name are left untouched here.
 */
using System.Collections.Generic;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Shared.Utils.StringPattern.StringParser;
using ServiceOrderCommon.Domain.Models.Orders;

namespace ServiceOrderCommon.Service.Visitors.OrderServiceUpdater.Elements
{
    internal static class ServiceOrderItemFieldUpdateElement
    {
        public static void AcceptToNewTask(ServiceOrderItemTask serviceOrderItemTask,
            List<ServiceOrderItemField> newServiceOrderItemFields)
        {
            if (serviceOrderItemTask.HideFromChecklist ||
                serviceOrderItemTask.Availability == ServiceTaskAvailability.None ||
                serviceOrderItemTask.TaskName.IsNullOrWhiteSpace())
                return;
            foreach (var field in new ServiceOrderItemFieldParser(serviceOrderItemTask.TaskName).Parse())
            {
                // The task has no id yet, so the new field is tied to it through the navigation
                // property.
                var serviceOrderItemField = new ServiceOrderItemField
                {
                    Name = field.Name,
                    ServiceOrderItemTask = serviceOrderItemTask,
                    Template = field.Template,
                    Type = field.Type
                };
                newServiceOrderItemFields.Add(serviceOrderItemField);
            }
        }

        public static void AcceptToExistingTask(ServiceUpdateModel serviceUpdateModel,
            ServiceOrderItemTask serviceOrderItemTask, List<ServiceOrderItemField> newServiceOrderItemFields)
        {
            // A task whose id is 0 has not been saved and is skipped here. Fields for such a task
            // belong to AcceptToNewTask.
            if (serviceOrderItemTask.HideFromChecklist ||
                serviceOrderItemTask.Availability == ServiceTaskAvailability.None ||
                serviceOrderItemTask.TaskName.IsNullOrWhiteSpace() || serviceOrderItemTask.Id == 0)
                return;
            foreach (var field in new ServiceOrderItemFieldParser(serviceOrderItemTask.TaskName).Parse())
            {
                // Matching uses the task id and the parsed field name, so renaming a placeholder
                // in the task name creates a new field instead of updating the old one.
                var existingServiceOrderItemField =
                    serviceUpdateModel.GetExistingItemField(serviceOrderItemTask.Id, field.Name);

                if (existingServiceOrderItemField != null)
                {
                    existingServiceOrderItemField.Template = field.Template;
                    existingServiceOrderItemField.Type = field.Type;
                }
                else
                {
                    // The link uses only the foreign key, which relies on the task already having
                    // a saved id.
                    var serviceOrderItemField = new ServiceOrderItemField
                    {
                        Name = field.Name,
                        ServiceOrderItemTaskId = serviceOrderItemTask.Id,
                        Template = field.Template,
                        Type = field.Type
                    };
                    newServiceOrderItemFields.Add(serviceOrderItemField);
                }
            }
        }
    }
}

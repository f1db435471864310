/*
 * Links a service option to a custom measurement field, storing the value chosen for that option
 * and a batch type; both foreign keys are required.
 */
using Sydabex.Core.Entity;
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Entities.Levels
{
    public class ServiceOptionField : BaseEntity
    {
        public int ServiceMeasurementFieldId { get; set; }

        public virtual ServiceMeasurementField ServiceMeasurementField { get; set; }

        public int ServiceOptionId { get; set; }

        public virtual ServiceOption ServiceOption { get; set; }

        public string SelectedValue { get; set; }

        public CustomFieldBatchType CustomFieldBatchType { get; set; }
    }
}

/*
 * Option within a service group with a display order, three flags choosing whether it is priced by
 * category, channel or attribute, and flags to hide it from checklists or mark it deleted.
 */
namespace ServiceOrderCommon.Domain.Models.ServiceCapabilities
{
    public class ServiceOption : BaseServiceOrderCommonEntity<int>
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public int DisplayOrder { get; set; }
        public bool PriceByCategory { get; set; }
        public bool PriceByChannel { get; set; }
        public bool PriceByAttribute { get; set; }
        public bool IsDeleted { get; set; }
        public bool HideFromChecklist { get; set; }
        public int ServiceGroupId { get; set; }
        public virtual ServiceGroup ServiceGroup { get; set; }
    }
}

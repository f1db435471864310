using Sydabex.Core.Lib.Enums;

namespace Sydabex.Core.Lib.Models.Services
{
    /// <summary>
    /// A service task of a level, or of one of the level's options (ServiceOptionId set), with the
    /// ways its price is looked up.
    /// </summary>
    public class ServiceTaskView
    {
        public int ServiceTaskId { get; set; }

        public int ServiceGroupId { get; set; }

        public int? ServiceOptionId { get; set; }

        public string ServiceOptionName { get; set; }

        public int ServiceLevelId { get; set; }

        public string ServiceLevelName { get; set; }

        public ServiceTaskAvailability Availability { get; set; }

        public ServiceSystemMode OptionSystemMode { get; set; }

        public int OptionDisplayOrder { get; set; }

        public string TextValue { get; set; }

        public string ServiceCode { get; set; }

        public bool PriceByCategory { get; set; }

        public bool PriceByChannel { get; set; }

        public bool PriceByAttribute { get; set; }
    }
}

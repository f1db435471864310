/*
 * Join row between a service option and a service parameter that records the value selected for
 * that parameter under that option.
 */
using Sydabex.Core.Entity;
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Entities.Levels
{
    public class ServiceOptionParameter : BaseEntity
    {
        public int ServiceParameterId { get; set; }

        public int ServiceOptionId { get; set; }

        public string SelectedValue { get; set; }

        public virtual ServiceParameter ServiceParameter { get; set; }

        public virtual ServiceOption ServiceOption { get; set; }

    }
}

/*
 * Holds a selected value for one service option and custom-field batch type, with no behaviour.
 */
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Core.Lib.Models.Measurements.Init
{
    public class ServiceOptionFieldConfiguration
    {
        public CustomFieldBatchType CustomFieldBatchType { get; set; }
        public string SelectedValue { get; set; }
        public int ServiceOptionId { get; set; }
    }
}

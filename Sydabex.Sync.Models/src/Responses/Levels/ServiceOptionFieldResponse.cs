/*
 * Holds a selected value string for one measurement field within one service option, tagged with a
 * CustomFieldBatchType.
 */
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Sync.Models.Responses.Levels
{
    public class ServiceOptionFieldResponse : BaseResponse
    {
        public int ServiceMeasurementFieldId { get; set; }
        public int ServiceOptionId { get; set; }
        public string SelectedValue { get; set; }
        public CustomFieldBatchType CustomFieldBatchType { get; set; }
    }
}

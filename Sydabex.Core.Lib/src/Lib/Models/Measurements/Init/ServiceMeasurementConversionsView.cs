using Sydabex.Core.Lib.Enums;

namespace Sydabex.Core.Lib.Models.Measurements.Init
{
    /// <summary>
    /// The conversion settings of one of an order item's service measurements for one batch
    /// type: the logic and the conversion rule of each converted value.
    /// </summary>
    public class ServiceMeasurementConversionsView
    {
        public int ServiceMeasurementId { get; set; }
        public int? ReadingConversionRuleId { get; set; }
        public ConversionLogic? NominalConversionLogic { get; set; }
        public int? NominalConversionRuleId { get; set; }
        public ConversionLogic? SpecificationConversionLogic { get; set; }
        public int? SpecificationConversionRuleId { get; set; }
        public ConversionLogic? MeanValueConversionLogic { get; set; }
        public int? MeanValueConversionRuleId { get; set; }
        public ConversionLogic? SdValueConversionLogic { get; set; }
        public int? SdValueConversionRuleId { get; set; }
        public ConversionLogic? CvValueConversionLogic { get; set; }
        public int? CvValueConversionRuleId { get; set; }
        public ConversionLogic? TolConversionLogic { get; set; }
        public int? TolConversionRuleId { get; set; }
        public ConversionLogic? TarConversionLogic { get; set; }
        public int? TarConversionRuleId { get; set; }
        public ConversionLogic? TurConversionLogic { get; set; }
        public int? TurConversionRuleId { get; set; }
    }
}

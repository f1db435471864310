/*
 * Carries the editable fields of one tool range for a parameter. RangeMin and RangeMax are
 * required values, while resolution, uncertainty and reference value may each be left null.
 */
namespace Sydabex.Services.Descriptors.Measurements
{
    public class EditToolRangeDescriptor
    {
        public int ToolRangeId { get; set; }

        public string RangeTitle { get; set; }

        public string RangeSubtitle { get; set; }

        public decimal RangeMax { get; set; }

        public decimal RangeMin { get; set; }

        public int ParameterId { get; set; }

        public decimal? Resolution { get; set; }

        public decimal? Uncertainty { get; set; }
        
        public decimal? ReferenceValue { get; set; }
        
    }
}

/*
 * Holds a note's abbreviation and description together with a measurement batch type.
 */
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Services.Models
{
    public class CustomAsFoundAsLeftNote
    {
        public string Abbreviation { get; set; }
        public string Description { get; set; }
        public MeasurementBatchType Type { get; set; }
    }
}

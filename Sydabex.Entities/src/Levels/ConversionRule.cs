/*
 * A named conversion rule: an expression string plus rounding type, method, parameter and shift.
 * MeasurementSet repeats the same field group for each value it derives.
 */
using Sydabex.Core.Entity;
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Entities.Levels
{
    public class ConversionRule : BaseEntity
    {
        public string RuleName { get; set; }

        public string RuleExpression { get; set; }

        public RoundingType RoundingType { get; set; }

        public RoundingMethod RoundingMethod { get; set; }

        public string RoundingParameter { get; set; }

        /// <summary>
        /// Nullable, so a rule may carry no shift at all.
        /// </summary>
        public int? RoundingShift { get; set; }
    }
}

/*
 * Describes a named conversion rule: an expression string plus rounding type, method, parameter
 * and shift. Only RoundingShift is nullable, so it alone may be absent; the two enums fall to
 * their zero value when unset.
 */
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Sync.Models.Responses.Levels
{
    public class ConversionRuleResponse : BaseResponse
    {
        public string RuleName { get; set; }
        public string RuleExpression { get; set; }
        public RoundingType RoundingType { get; set; }
        public RoundingMethod RoundingMethod { get; set; }
        public string RoundingParameter { get; set; }
        public int? RoundingShift { get; set; }
    }
}

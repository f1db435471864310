using Sydabex.Mobile.Mvvm.Validation.Base;

namespace Sydabex.Mobile.Mvvm.Validation.Rules
{
    /// <summary>
    /// An empty value passes (NotNullValidationRule catches it). IncludeBorderEquality lets Min
    /// and Max themselves pass.
    /// </summary>
    public class IntegerValueRangeValidationRule : IValidationRule<int?>
    {
        public string ValidationMessage { get; set; }

        public int Min { get; set; }

        public int Max { get; set; }

        public bool IncludeBorderEquality { get; set; }

        public bool Check(int? value)
        {
            if (!value.HasValue)
            {
                return true;
            }

            return IncludeBorderEquality
                ? value >= Min && value <= Max
                : value > Min && value < Max;
        }
    }
}

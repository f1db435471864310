using Sydabex.Core.Lib.Models.Measurements.Init;

namespace Sydabex.Core.Lib.Models.Measurements
{
    /// <summary>
    /// Outcome of matching a standard: the one standard found, or only how many candidates
    /// matched when there was not exactly one.
    /// </summary>
    public class MatchStandardResult
    {
        public MeasurementStandardView Standard { get; private set; }

        public int CountOfMatchedStandards { get; private set; }

        public bool HasStandard()
        {
            return Standard != null;
        }

        public static MatchStandardResult CreateMatched(MeasurementStandardView standard)
        {
            return new MatchStandardResult { Standard = standard, CountOfMatchedStandards = 1 };
        }

        public static MatchStandardResult CreateMatched(int countOfMatchedStandards)
        {
            return new MatchStandardResult { CountOfMatchedStandards = countOfMatchedStandards };
        }

        public static MatchStandardResult CreateNotMatched()
        {
            return new MatchStandardResult();
        }
    }
}

using Sydabex.Core.Lib.Enums;

namespace Sydabex.Data.Views.ServiceGroups
{
    /// <summary>
    /// Charge combinations of service group charges beyond those a group charge applies to an
    /// existing part.
    /// </summary>
    public static class ServiceGroupChargeCombinations
    {
        /// <summary>
        /// The charge is added to every item of the client's order on its own; it follows the six
        /// combinations of ChargeCombination.
        /// </summary>
        public const ChargeCombination AllClient = (ChargeCombination)6;
    }
}

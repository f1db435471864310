/*
 * Scopes a tool selection rule can apply to, numbered 0 to 12 without aliases.
 */
namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Scope of a tool selection rule.
    /// </summary>
    public enum RuleSelectionScope
    {
        /// <summary>
        /// None is 0, which is also what an unset value reads as.
        /// </summary>
        None = 0,
        Order = 1,
        Asset = 2,
        ModelAndSite = 3,
        Employee = 4,
        LoginSession = 5,
        SelectionDate = 6,
        RecentSelectionDate = 7,
        AllOrders = 8,
        AllEmployeeOrders = 9,
        ShouldNotCreateRule = 10,
        ForceToolApplicableRules = 11,
        Confirmation = 12
    }
}

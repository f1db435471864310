using Sydabex.Core.Lib.Enums;

namespace Sydabex.Core.Lib.Extensions
{
    public static class RuleSelectionScopeExtension
    {
        /// <summary>
        /// Auxiliary tools have no asset scope (their rules are never matched by asset), and a
        /// scope that creates no rule creates none for them either.
        /// </summary>
        public static bool ShouldNotCreateRuleForAuxiliary(this RuleSelectionScope scope)
        {
            return scope == RuleSelectionScope.ShouldNotCreateRule || scope == RuleSelectionScope.Asset;
        }
    }
}

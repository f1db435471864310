/*
 * Filters tool-selection rules by whether their scope matches the current asset, service order,
 * login session or calendar day, ranks the matches by ScopeOrder and returns their tool ids. Both
 * public methods share IsApplicable for matching and ScopeOrder for ranking. OrderBy is stable, so
 * rules of equal rank keep their input order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Models.Measurements;

namespace Sydabex.Core.Lib.Utils
{
    public static class EmployeeToolSelectionUtil
    {
        /// <summary>
        /// Tools of the rules whose scope matches the current asset, order, login session or
        /// day; rules of a wider scope (employee, model and site, all orders, ...) always match.
        /// The narrowest scope comes first, so the first id is the tool to use; each id appears
        /// once.
        /// </summary>
        public static List<int> GetAppropriateToolIds(List<EmployeeToolSelectionView> views, int assetId, int serviceOrderId, string session, DateTime clientLocalTime)
        {
            return views
                .Where(item => IsApplicable(item.RuleSelectionScope, item.AssetId, item.ServiceOrderId, item.SessionToken, item.SelectionDate, assetId, serviceOrderId, session, clientLocalTime))
                .OrderBy(item => ScopeOrder(item.RuleSelectionScope))
                .Select(item => item.ToolId)
                .Distinct()
                .ToList();
        }

        /// <summary>
        /// The same matching for auxiliary tools, which have no asset scope.
        /// </summary>
        public static int[] GetAppropriateAuxiliaryToolIds(List<AuxiliaryToolSelectionView> views, int serviceOrderId, string session, DateTime clientLocalTime)
        {
            // Asset-scope rules are dropped first, so the null rule asset and 0 current asset
            // passed below are never compared.
            return views
                .Where(item => item.RuleSelectionScope != RuleSelectionScope.Asset)
                .Where(item => IsApplicable(item.RuleSelectionScope, null, item.ServiceOrderId, item.SessionToken, item.SelectionDate, 0, serviceOrderId, session, clientLocalTime))
                .OrderBy(item => ScopeOrder(item.RuleSelectionScope))
                .Select(item => item.ToolId)
                .Distinct()
                .ToArray();
        }

        /// <summary>
        /// The scope picks the single rule field to compare; every other rule field is ignored.
        /// </summary>
        private static bool IsApplicable(RuleSelectionScope scope, int? ruleAssetId, int? ruleServiceOrderId, string ruleSession, DateTime? ruleSelectionDate,
            int assetId, int serviceOrderId, string session, DateTime clientLocalTime)
        {
            switch (scope)
            {
                case RuleSelectionScope.Asset:
                    // Lifted comparison: a rule with a null asset id never matches.
                    return ruleAssetId == assetId;
                case RuleSelectionScope.Order:
                    return ruleServiceOrderId == serviceOrderId;
                case RuleSelectionScope.LoginSession:
                    // The null check stops a rule without a session from matching when the current
                    // session is also null.
                    return ruleSession != null && ruleSession == session;
                case RuleSelectionScope.SelectionDate:
                    // Only the day counts, e.g. a rule dated 09:00 matches a client time of 23:59
                    // on the same day; a null rule date compares as null and fails.
                    return ruleSelectionDate?.Date == clientLocalTime.Date;
                case RuleSelectionScope.ShouldNotCreateRule:
                case RuleSelectionScope.Confirmation:
                    return false;
                default:
                    // Every other scope matches unconditionally.
                    return true;
            }
        }

        /// <summary>
        /// Ranks 0 to 3 for the compared scopes; every other scope shares rank 4 and so sorts last.
        /// </summary>
        private static int ScopeOrder(RuleSelectionScope scope)
        {
            switch (scope)
            {
                case RuleSelectionScope.Asset:
                    return 0;
                case RuleSelectionScope.Order:
                    return 1;
                case RuleSelectionScope.LoginSession:
                    return 2;
                case RuleSelectionScope.SelectionDate:
                    return 3;
                default:
                    return 4;
            }
        }
    }
}

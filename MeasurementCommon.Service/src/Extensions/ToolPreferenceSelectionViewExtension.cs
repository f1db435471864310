/*
 * Narrows lists of tool preferences, first to those that apply to a parameter and then to one
 * auto-select role: primary, secondary or auxiliary. Every method builds a new list with Where and
 * ToList and leaves its input unchanged, so the filters can be chained in either order.
 */
using System.Collections.Generic;
using System.Linq;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Shared.Views;

namespace MeasurementCommon.Service.Extensions;

internal static class ToolPreferenceSelectionViewExtension
{
    /// <summary>
    /// The preferences for the parameter; a preference with no parameter applies to every one.
    /// </summary>
    internal static List<ToolPreferenceSelectionView> FilterByParameterId(this List<ToolPreferenceSelectionView> views, int? parameterId)
    {
        // A null parameterId keeps only the preferences without a parameter, because a lifted
        // comparison of any set ParameterId with null is false.
        return views.Where(item => !item.ParameterId.HasValue || item.ParameterId == parameterId).ToList();
    }

    internal static List<ToolPreferenceSelectionView> GetForPrimary(this List<ToolPreferenceSelectionView> views)
    {
        return views.Where(item => item.AutoSelect == ToolPreferenceAutoSelect.Primary).ToList();
    }

    internal static List<ToolPreferenceSelectionView> GetForSecondary(this List<ToolPreferenceSelectionView> views)
    {
        return views.Where(item => item.AutoSelect == ToolPreferenceAutoSelect.Secondary).ToList();
    }

    internal static List<ToolPreferenceSelectionView> GetForAuxiliary(this List<ToolPreferenceSelectionView> views)
    {
        return views.Where(item => item.AutoSelect == ToolPreferenceAutoSelect.Auxiliary).ToList();
    }
}

/*
 * Carries lists of serial numbers, asset tags and equipment ids and converts them into a
 * repository filter for one company.
 */
using System.Collections.Generic;
using MeasurementCommon.Storage.Repositories.Tools.Filters;

namespace MeasurementCommon.Service.Services.Tools.Descriptors;

public sealed class MeasurementToolViewsSearchDescriptor
{
    public IEnumerable<string> SerialNumbers { get; set; }
    public IEnumerable<string> AssetTags { get; set; }
    public IEnumerable<string> EquipmentIds { get; set; }

    /// <summary>
    /// The company id comes from the caller, not the descriptor. Each list is appended to the
    /// collection the new filter already holds.
    /// </summary>
    public MeasurementToolViewsSearchFilter ToFilter(int companyId)
    {
        var filter = new MeasurementToolViewsSearchFilter
        {
            CompanyId = companyId
        };

        filter.SerialNumbers.AddRange(SerialNumbers);
        filter.AssetTags.AddRange(AssetTags);
        filter.EquipmentIds.AddRange(EquipmentIds);

        return filter;
    }
}

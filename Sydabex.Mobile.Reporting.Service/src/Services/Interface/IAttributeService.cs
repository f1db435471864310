/*
 * Declares asynchronous loading of asset attribute and tool attribute report rows for arrays of
 * asset or tool ids.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Sydabex.Report.Datasets;

namespace Sydabex.Mobile.Reporting.Service.Services.Interface;

public interface IAttributeService
{
    Task<List<AssetAttributeReport>> GetAssetAttributesAsync(int[] assetIds);
    Task<List<ToolAttributeReport>> GetToolAttributesAsync(int[] toolIds);
}

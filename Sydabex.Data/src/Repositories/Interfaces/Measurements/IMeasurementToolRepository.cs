/*
 * Extends the MeasurementTool repository with a list query driven by a Specification over
 * MeasurementTool, AuxilityToolView items for a service order item, and separate primary and
 * secondary selection views for one tool id. It also adds form views for a service order.
 */
using Sydabex.Core.Lib.Specifications;
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Views.Measurements;
using Sydabex.Core.Shared.Models.Measurements;
using Sydabex.Data.Views.Tools;
using Sydabex.Entities.Measurements;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Sydabex.Data.Repositories.Interfaces.Measurements;

public interface IMeasurementToolRepository : IRepository<MeasurementTool>
{
    /// <summary>
    /// Takes a Specification instead of ids, so the caller builds the whole filtering criterion and
    /// passes it in.
    /// </summary>
    Task<List<MeasurementTool>> GetMeasurementToolsAsync(Specification<MeasurementTool> specification);
    Task<List<AuxilityToolView>> GetAuxilityToolViewsAsync(int serviceOrderItemId);
    /// <summary>
    /// The primary and secondary lookups share one signature and one return type,
    /// MeasurementToolSelectionView. Callers choose between them by which method they call, not by
    /// a flag.
    /// </summary>
    Task<MeasurementToolSelectionView> GetPrimaryMeasurementToolSelectionViewAsync(int measurementToolId);
    Task<MeasurementToolSelectionView> GetSecondaryMeasurementToolSelectionViewAsync(int measurementToolId);
    Task<List<MeasurementToolFormView>> GetMeasurementToolFormViewsAsync(int serviceOrderId);
}

/*
 * Reads measurement tool data for service order items, using Entity Framework Core LINQ queries
 * and, for two lists, raw SQL passed to the unit of work's QueryAsync with an anonymous parameter
 * object. The repository's own tool set comes from the base class as Source. Measurement points,
 * batches, order items, tools and measurements are reached through the injected unit of work.
 * Several methods put one IQueryable inside another, so the database runs both as one statement
 * and no id list is loaded first. Every method only reads and returns entities, projected views or
 * tuples; none saves changes.
 */
using Measurement.Storage.Persistence.Context;
using MeasurementCommon.Domain.Models.Measurements;
using Measurement.Storage.Repositories.Base;
using MeasurementCommon.Storage.Repositories.Measurements.Interfaces;
using MeasurementCommon.Storage.Repositories.Measurements.Views;
using Sydabex.Core.Lib.Exceptions;
using Sydabex.Core.Lib.Models.Measurements;
using Sydabex.Core.Lib.Specifications;
using Sydabex.Core.Shared.Models.Measurements;
using System.Linq;
using System;
using Sydabex.Core.Lib.Enums;
using Microsoft.EntityFrameworkCore;
using MeasurementCommon.Storage.Persistence.Uow;
using Measurement.Storage.Extensions;
using System.Collections.Generic;
using System.Threading.Tasks;
using Dapper;

namespace Measurement.Storage.Repositories.Measurements
{
    /// <summary>
    /// Measurement tool repository whose methods filter by service order item, measurement point,
    /// measurement or tool id, and read related rows through the unit of work.
    /// </summary>
    public class MeasurementToolRepository : BaseMeasurementRepository<MeasurementTool>, IMeasurementToolRepository
    {
        #region Fileds

        /// <summary>
        /// Gives access to the sibling repositories whose Source sets these queries join against;
        /// it is set once in the constructor and never replaced.
        /// </summary>
        private readonly IMeasurementUnitOfWork _uow;

        #endregion

        #region Constructors

        /// <summary>
        /// The context goes to the base repository, which supplies Source; the unit of work is kept
        /// for cross-repository queries.
        /// </summary>
        public MeasurementToolRepository(IMeasurementUnitOfWork uow, MeasurementDbContext context) : base(context)
        {
            _uow = uow;
        }

        #endregion

        #region Initialization

        /// <summary>
        /// Returns non-auxiliary tools of the given items that no measurement point of those items
        /// uses, either directly or through the tool's main tool. The two point queries stay
        /// unexecuted and are nested into the final query. When the items have no measurement
        /// points at all, the two Any conditions are false for every row and the result is empty.
        /// </summary>
        public async Task<List<MeasurementTool>> GetNotAssignedMeasurementToolsAsync(int[] serviceOrderItemIds)
        {
            //get all measurementToolIds in project
            var measurementPoints = _uow.MeasurementPointRepository.Source
                .Where(item => serviceOrderItemIds.Contains(item.MeasurementSet.MeasurementBatch.ServiceOrderItemId));
            // Ids of the main tools used by the points; nulls are included for points without one.
            var measurementToolIdsQuery = measurementPoints
                 .Select(item => item.MeasurementToolId);
            // Ids of the additional tools used by the same points, read from
            // MeasurementAdditionalToolId.
            var additionalMeasurementToolIdsQuery = measurementPoints
                 .Select(item => item.MeasurementAdditionalToolId);

            // A tool is left out if its own id or its MainMeasurementToolId is in either id set.
            // For example, a tool whose main tool 4 is used by a point is excluded even though its
            // own id is not.
            return await _uow.MeasurementToolRepository.Source
                .Where(item => serviceOrderItemIds.Contains(item.ServiceOrderItemId))
                .Where(item => !item.IsAuxiliary)
                .Where(item => measurementToolIdsQuery.Any())
                .Where(item => additionalMeasurementToolIdsQuery.Any())
                .Where(item => !measurementToolIdsQuery.Contains(item.Id))
                .Where(item => !measurementToolIdsQuery.Contains(item.MainMeasurementToolId))
                .Where(item => !additionalMeasurementToolIdsQuery.Contains(item.Id))
                .Where(item => !additionalMeasurementToolIdsQuery.Contains(item.MainMeasurementToolId))
                .ToListAsync();
        }

        /// <summary>
        /// Returns auxiliary tools of those given items that exist and have no measurements yet.
        /// Ids that match no order item, or items with measurements, contribute nothing.
        /// </summary>
        public async Task<List<MeasurementTool>> GetRedundantAuxiliaryToolsAsync(int[] serviceOrderItemIds)
        {
            // Subquery of the qualifying item ids, evaluated inside the tool query below.
            var serviceOrderItemIdsQuery = _uow.ServiceOrderItemRepository.Source
                .Where(item => serviceOrderItemIds.Contains(item.Id))
                .Where(item => !item.Measurements.Any())
                .Select(item => item.Id);

            // Any number of tools may be returned per item; an empty input array gives an empty
            // list.
            return await _uow.MeasurementToolRepository.Source
                .Where(item => serviceOrderItemIdsQuery.Contains(item.ServiceOrderItemId))
                .Where(item => item.IsAuxiliary)
                .ToListAsync();
        }

        /// <summary>
        /// Projects location, room, site and station from the tool's asset for one tool id, or
        /// returns null when no tool has that id.
        /// </summary>
        public async Task<MeasurementToolExtendView> GetMeasurementToolExtendViewByToolAsync(int toolId)
        {
            // The view's ToolId is left unset here because the caller already knows the single id.
            return await _uow.ToolRepository.Source
                   .Where(item => item.Id == toolId)
                   .Select(item => new MeasurementToolExtendView
                   {
                       ToolLocation = item.Asset.Location,
                       ToolRoom = item.Asset.Environment.RoomNumber,
                       ToolSite = item.Asset.Site.SiteName,
                       ToolStation = item.Asset.Station.StationName
                   })
                   .FirstOrDefaultAsync();
        }

        /// <summary>
        /// List form of the lookup above; ToolId is filled so each view can be matched to a
        /// requested id, as the result order is not tied to the input order and unknown ids are
        /// simply absent.
        /// </summary>
        public async Task<List<MeasurementToolExtendView>> GetMeasurementToolExtendViewsByToolAsync(int[] toolIds)
        {
            return await _uow.ToolRepository.Source
                   .Where(item => toolIds.Contains(item.Id))
                   .Select(item => new MeasurementToolExtendView
                   {
                       ToolId = item.Id,
                       ToolLocation = item.Asset.Location,
                       ToolRoom = item.Asset.Environment.RoomNumber,
                       ToolSite = item.Asset.Site.SiteName,
                       ToolStation = item.Asset.Station.StationName
                   })
                   .ToListAsync();
        }

        /// <summary>
        /// Finds a measurement point that uses the tool as its main tool and returns that point's
        /// order item and parameter, or null if none does. With several matching points, the first
        /// one the database returns is used.
        /// </summary>
        public async Task<MeasurementToolSelectionView> GetPrimaryMeasurementToolSelectionViewAsync(int measurementToolId)
        {
            return await _uow.MeasurementPointRepository.Source
                   .Where(item => item.MeasurementToolId == measurementToolId)
                   .Select(item => new MeasurementToolSelectionView
                   {
                       ServiceOrderItemId = item.MeasurementSet.MeasurementBatch.ServiceOrderItemId,
                       ParameterId = item.ParameterId
                   })
                   .FirstOrDefaultAsync();
        }

        /// <summary>
        /// Same lookup as the primary one, but matches points whose additional tool is the given
        /// tool.
        /// </summary>
        public async Task<MeasurementToolSelectionView> GetSecondaryMeasurementToolSelectionViewAsync(int measurementToolId)
        {
            return await _uow.MeasurementPointRepository.Source
                   .Where(item => item.MeasurementAdditionalToolId == measurementToolId)
                   .Select(item => new MeasurementToolSelectionView
                   {
                       ServiceOrderItemId = item.MeasurementSet.MeasurementBatch.ServiceOrderItemId,
                       ParameterId = item.ParameterId
                   })
                   .FirstOrDefaultAsync();
        }

        /// <summary>
        /// Returns the task directly without awaiting it. A tool counts as having ranges available
        /// when at least one of its tool's ranges is selectable; tools without any ranges get
        /// false.
        /// </summary>
        public Task<List<MeasurementToolRangesAvailableView>> GetMeasurementToolRangesAvailableViewsAsync(IEnumerable<int> measurementToolIds)
        {
            return Source
                   .Where(item => measurementToolIds.Contains(item.Id))
                   .Select(item => new MeasurementToolRangesAvailableView
                   {
                       MeasurementToolId = item.Id,
                       IsToolRangesAvailable = item.Tool.ToolRanges.Any(toolRange => toolRange.IsSelectable)
                   })
                   .ToListAsync();
        }

        /// <summary>
        /// Only points with a main tool are read; a point with only an additional tool adds
        /// nothing. The projection runs in the database, and the tuples are built in memory. Main
        /// tool entries come first with the flag true, then additional tool entries with false.
        /// Points A (tool 5, additional 7) and B (tool 6) give (true,5),(true,6),(false,7).
        /// </summary>
        public async Task<List<(bool UseRangeMode, int? ToolId, ToolApplicationMode? ToolApplicationMode)>> GetPrimaryMeasurementToolToolIdsAsync(int[] measurementPointIds)
        {
            var items = await _uow.MeasurementPointRepository.Source
                .Where(item => measurementPointIds.Contains(item.Id))
                .Where(item => item.MeasurementToolId != null)
                .Select(item => new
                {
                    MeasurementToolToolId = item.MeasurementTool.ToolId,
                    SlaveMeasurementToolToolId = item.MeasurementAdditionalTool.ToolId,
                    ToolApplicationMode = (ToolApplicationMode?)item.MeasurementTool.Tool.ToolApplicationMode,
                    SlaveToolApplicationMode = (ToolApplicationMode?)item.MeasurementAdditionalTool.Tool.ToolApplicationMode
                })
                .ToListAsync();

            // Entries whose tool id is null are dropped. The same tool id may appear several
            // times, once per point that uses it.
            return items
                .Where(item => item.MeasurementToolToolId.HasValue)
                .Select(item => (true, item.MeasurementToolToolId, item.ToolApplicationMode))
                .Concat(items
                    .Where(item => item.SlaveMeasurementToolToolId.HasValue)
                    .Select(item => (false, item.SlaveMeasurementToolToolId, item.SlaveToolApplicationMode)))
                .ToList();
        }

        /// <summary>
        /// Builds the same list as the primary lookup: main tool entries with true, followed by
        /// additional tool entries with false, for points that have a main tool.
        /// </summary>
        public async Task<List<(bool UseRangeMode, int? ToolId, ToolApplicationMode? ToolApplicationMode)>> GetSecondaryMeasurementToolToolIdsAsync(int[] measurementPointIds)
        {
            var items = await _uow.MeasurementPointRepository.Source
                .Where(item => measurementPointIds.Contains(item.Id))
                .Where(item => item.MeasurementToolId != null)
                .Select(item => new
                {
                    MeasurementToolToolId = item.MeasurementTool.ToolId,
                    SlaveMeasurementToolToolId = item.MeasurementAdditionalTool.ToolId,
                    ToolApplicationMode = (ToolApplicationMode?)item.MeasurementTool.Tool.ToolApplicationMode,
                    SlaveToolApplicationMode = (ToolApplicationMode?)item.MeasurementAdditionalTool.Tool.ToolApplicationMode
                })
                .ToListAsync();

            return items
                .Where(item => item.MeasurementToolToolId.HasValue)
                .Select(item => (true, item.MeasurementToolToolId, item.ToolApplicationMode))
                .Concat(items
                    .Where(item => item.SlaveMeasurementToolToolId.HasValue)
                    .Select(item => (false, item.SlaveMeasurementToolToolId, item.SlaveToolApplicationMode)))
                .ToList();
        }

        /// <summary>
        /// Returns one application mode per measurement tool row whose ToolId is in toolIds, so
        /// repeated tools give repeated modes. A null ToolId is compared as 0 and matches only if
        /// toolIds contains 0.
        /// </summary>
        public Task<List<ToolApplicationMode>> GetToolApplicationModesAsync(int[] measurementPointIds, MeasurementToolType measurementToolType, List<int> toolIds)
        {
            //Load all measurementtools needed for calculation
            return Source
                .Where(item => toolIds.Contains(item.ToolId ?? 0))
                .Select(item => item.Tool.ToolApplicationMode)
                .ToListAsync();
        }

        /// <summary>
        /// Returns ids of the item's non-auxiliary tools that have no main tool and that no
        /// measurement point uses as main or additional tool through a measurement in the same
        /// item. A point with no measurement rows does not count as a use, because the subquery
        /// joins Measurement.
        /// </summary>
        public async Task<List<int>> GetUnassignedMeasurementToolIdsByItemAsync(int serviceOrderItemId)
        {
            return await _uow.QueryAsync<int>(@"SELECT measurementTool.Id 
                FROM MeasurementTool as measurementTool
                WHERE measurementTool.ServiceOrderItemId = @ServiceOrderItemId
                and MainMeasurementToolId is null
                      and measurementTool.IsAuxiliary = 0  
                      and not Exists(
                    select *
	                FROM MeasurementPoint measurementPoint
	                join Measurement m on m.MeasurementPointId = measurementPoint.Id
	                where m.ServiceOrderItemId = measurementTool.ServiceOrderItemId
	                and (measurementPoint.MeasurementToolId = measurementTool.Id or 
                         measurementPoint.MeasurementAdditionalToolId = measurementTool.Id) Limit 1)", new { ServiceOrderItemId = serviceOrderItemId });
        }

        /// <summary>
        /// The specification's expression is applied in the database; null is returned when nothing
        /// matches.
        /// </summary>
        public async Task<MeasurementTool> GetMeasurementToolAsync(Specification<MeasurementTool> specification)
        {
            return await Source
                .Where(specification.ToExpression())
                .FirstOrDefaultAsync();
        }

        /// <summary>
        /// Distinct removes duplicate rows before the list is loaded.
        /// </summary>
        public async Task<List<MeasurementTool>> GetMeasurementToolsAsync(Specification<MeasurementTool> specification)
        {
            return await Source
                .Where(specification.ToExpression())
                .Distinct()
                .ToListAsync();
        }

        /// <summary>
        /// An empty id array gives an empty list; ids with no tool are skipped.
        /// </summary>
        public async Task<List<MeasurementTool>> GetMeasurementToolsByIdsAsync(int[] measurementToolIds)
        {
            return await Source
                   .Where(item => measurementToolIds.Contains(item.Id))
                   .ToListAsync();
        }

        /// <summary>
        /// Returns all tools of the given items, auxiliary or not.
        /// </summary>
        public async Task<List<MeasurementTool>> GetMeasurementToolsByItemsAsync(int[] serviceOrderItemIds)
        {
            return await Source
                   .Where(item => serviceOrderItemIds.Contains(item.ServiceOrderItemId))
                   .ToListAsync();
        }

        /// <summary>
        /// One entry per auxiliary tool with a linked tool, so two auxiliary tools of the same type
        /// give that type id twice.
        /// </summary>
        public async Task<int[]> GetAuxiliaryMeasurementToolTypeIdsByItemAsync(int serviceOrderItemId)
        {
            return await Source
                   .Where(item => item.ServiceOrderItemId == serviceOrderItemId)
                   .Where(item => item.ToolId != null)
                   .Where(item => item.IsAuxiliary)
                   .Select(item => item.Tool.ToolTypeId)
                   .ToArrayAsync();
        }

        /// <summary>
        /// Reads the tool ids behind a measurement's point: main tool first, additional tool
        /// second. If the measurement does not exist, both are null; either is also null when the
        /// point has no such tool.
        /// </summary>
        public async Task<(int? primaryToolId, int? secondaryToolId)> GetToolIdsViewByMeasurementAsync(int measurementId)
        {
            var measurement = await _uow.MeasurementRepository.Source
                .Where(item => item.Id == measurementId)
                .Select(item => new
                {
                    PrimaryToolId = item.MeasurementPoint.MeasurementTool.ToolId,
                    SecondaryToolId = item.MeasurementPoint.MeasurementAdditionalTool.ToolId
                })
                .FirstOrDefaultAsync();

            return (measurement?.PrimaryToolId, measurement?.SecondaryToolId);
        }

        /// <summary>
        /// Returns the tool itself together with the tools that name it as their main tool. Union
        /// removes rows that appear in both sets, and both queries run as one statement.
        /// </summary>
        public Task<List<MeasurementToolView>> GetMeasurementToolViewsAsync(int measurementToolId)
        {
            var mainMeasurementTools = Source
                .Where(item => item.Id == measurementToolId);

            var referenceMeasurementTools = Source
                .Where(item => item.MainMeasurementToolId == measurementToolId);

            return mainMeasurementTools
                .Union(referenceMeasurementTools)
                .SelectMeasurementToolView()
                .ToListAsync();
        }

        /// <summary>
        /// Null when no tool has that id.
        /// </summary>
        public async Task<MeasurementToolView> GetMeasurementToolViewAsync(int measurementToolId)
        {
            return await Source
                .Where(item => item.Id == measurementToolId)
                .SelectMeasurementToolView()
                .FirstOrDefaultAsync();
        }

        /// <summary>
        /// Same projection as above, applied to every tool the specification matches.
        /// </summary>
        public async Task<List<MeasurementToolView>> GetMeasurementToolViewsAsync(Specification<MeasurementTool> specification)
        {
            return await Source
                .Where(specification.ToExpression())
                .SelectMeasurementToolView()
                .ToListAsync();
        }

        /// <summary>
        /// Finds the item's tool row linked to the given tool id; with several such rows, the first
        /// one the database returns is used.
        /// </summary>
        public async Task<MeasurementToolView> GetReferenceStandardViewByOrderItemAsync(int toolId, int serviceOrderItemId)
        {
            return await Source
             .Where(item => item.ServiceOrderItemId == serviceOrderItemId)
             .Where(item => item.ToolId == toolId)
             .SelectMeasurementToolView()
             .FirstOrDefaultAsync();
        }

        /// <summary>
        /// Lists the item's tools with how many measurement points each is assigned to. The inner
        /// query counts distinct points with readings and a channel within the point's channel
        /// count, separately per main and per additional tool. Missing counts become 0, so 3 main
        /// and no additional gives 3. DISTINCT then merges identical rows, and the outer GROUP BY
        /// sums the counts of rows sharing the same tool data.
        /// </summary>
        public Task<List<ReferenceStandardView>> GetReferenceStandardViewsByOrderItemAsync(int serviceOrderItemId, int employeeId)
        {
            return _uow.QueryAsync<ReferenceStandardView>(@"
SELECT 
    tool.ToolId, 
    tool.Name, 
    tool.Description, 
    tool.Manufacturer, 
    tool.ManufacturerPartNumber, 
    tool.AssetTag, 
    tool.EquipmentId, 
    tool.SerialNumber,
    tool.NextServiceDate, 
    tool.MeasurementQuantity,   
    tool.ItemCompletionDate,
    tool.ServiceDate,
    sum(tool.AssignedCount) as AssignedCount
FROM (
    SELECT DISTINCT			
	measurementTool.ToolId as ToolId, 

	measurementTool.ToolName as Name, 
    measurementTool.ToolDescription as Description, 

	measurementTool.Manufacturer as Manufacturer, 
	measurementTool.ManufacturerPartNumber as ManufacturerPartNumber, 

	measurementTool.AssetTag as AssetTag,
	measurementTool.SerialNumber as SerialNumber,
	measurementTool.EquipmentId as EquipmentId, 
			 
    measurementTool.NextServiceDate as NextServiceDate, 

	measurementTool.ToolTypeName as MeasurementQuantity,
	coalesce(primaryTool.PrimaryCount, 0) + coalesce(additionalTool.AdditionalCount, 0)  as AssignedCount,
   
    serviceOrderItem.CompletedOn as ItemCompletionDate,
     measurementTool.LastServiceDate as ServiceDate

    FROM MeasurementTool as measurementTool  
      left join (
         select 
         count(distinct measurementPoint.Id) PrimaryCount,
         m.MeasurementToolId as MeasurementToolId
         from MeasurementPoint as measurementPoint
	     join  Measurement m on measurementPoint.Id = m.MeasurementPointId
         where measurementPoint.Readings > 0 
	           and m.Channel <= measurementPoint.ChannelCount
         group by m.MeasurementToolId
      ) primaryTool on measurementTool.Id = primaryTool.MeasurementToolId  

      left join (
         select count(distinct measurementPoint.Id) AdditionalCount,
         m.MeasurementAdditionalToolId as MeasurementAdditionalToolId
         from MeasurementPoint as measurementPoint
	     join Measurement m on measurementPoint.Id = m.MeasurementPointId
         where  measurementPoint.Readings > 0 
	           and m.Channel <= measurementPoint.ChannelCount
         group by m.MeasurementAdditionalToolId
      ) additionalTool on additionalTool.MeasurementAdditionalToolId = measurementTool.Id  

JOIN ServiceOrderItem as serviceOrderItem on serviceOrderItem.Id = measurementTool.ServiceOrderItemId 
WHERE measurementTool.ServiceOrderItemId = @ServiceOrderItemId) as tool

GROUP BY 
tool.ToolId, 
tool.Name, 
tool.Description, 
tool.Manufacturer, 
tool.ManufacturerPartNumber, 
tool.AssetTag, 
tool.SerialNumber,
tool.EquipmentId,
tool.NextServiceDate, 
tool.MeasurementQuantity,   
tool.ItemCompletionDate,
tool.ServiceDate", new { ServiceOrderItemId = serviceOrderItemId });
        }

        /// <summary>
        /// Returns the ToolId of the first auxiliary tool of the item whose tool has the given
        /// type. It is null when none matches, and also when the matching row has no linked tool.
        /// </summary>
        public async Task<int?> FindFirstMatchingAuxiliaryToolIdAsync(int serviceOrderItemId, int toolTypeId)
        {
            return await Source
                .Where(item => item.IsAuxiliary)
                .Where(item => item.ServiceOrderItemId == serviceOrderItemId)
                .Where(item => item.Tool.ToolTypeId == toolTypeId)
                .Select(item => item.ToolId)
                .FirstOrDefaultAsync();
        }

        /// <summary>
        /// The batch id is turned into an order item subquery, so an unknown batch gives an empty
        /// list rather than an error.
        /// </summary>
        public async Task<List<MeasurementToolFormView>> GetMeasurementToolFormViewsAsync(int measurementBatchId)
        {
            // The tools of the batch's order item. Linked tool and asset data is preferred; the
            // value stored on the measurement tool is used where the linked value is null.
            var serviceOrderItemIdQuery = _uow.MeasurementBatchRepository.Source
                .Where(item => item.Id == measurementBatchId)
                .Select(item => item.ServiceOrderItemId);

            // The null-coalescing fallbacks run in SQL, so a missing tool or asset link yields the
            // stored value instead of failing.
            return await Source
                .Where(item => serviceOrderItemIdQuery.Contains(item.ServiceOrderItemId))
                .Select(item => new MeasurementToolFormView
                {
                    MeasurementToolId = item.Id,
                    ToolId = item.ToolId,
                    ServiceOrderItemId = item.ServiceOrderItemId,
                    IsAuxiliary = item.IsAuxiliary,
                    ToolName = item.Tool.Name ?? item.ToolName,
                    ToolSite = item.Tool.Asset.Site.SiteName ?? item.ToolSite,
                    ToolRoom = item.Tool.Asset.Environment.RoomNumber ?? item.ToolRoom,
                    ToolStation = item.Tool.Asset.Station.StationName ?? item.ToolStation,
                    ToolLocation = item.Tool.Asset.Location ?? item.ToolLocation,
                    ToolTypeName = item.Tool.ToolType.ToolTypeName ?? item.ToolTypeName,
                    ToolDescription = item.Tool.Description ?? item.ToolDescription,
                    Manufacturer = item.Tool.Asset.Product.Manufacturer.Name ?? item.Manufacturer,
                    ManufacturerPartNumber = item.Tool.Asset.Product.ManufacturerPartNumber ?? item.ManufacturerPartNumber,
                    SerialNumber = item.Tool.Asset.SerialNumber ?? item.SerialNumber,
                    AssetTag = item.Tool.Asset.AssetTag ?? item.AssetTag,
                    EquipmentId = item.Tool.Asset.EquipmentId ?? item.EquipmentId,
                    AssetUser = item.Tool.Asset.AssetUser ?? item.AssetUser,
                    LastServiceDate = item.Tool.LastServiceDate ?? item.LastServiceDate,
                    NextServiceDate = item.Tool.NextServiceDate ?? item.NextServiceDate,
                    CalibratedBy = item.Tool.CalibratedBy ?? item.CalibratedBy,
                    CertificateNumber = item.Tool.CertificateNumber ?? item.CertificateNumber
                })
                .ToListAsync();
        }

        #endregion
    }
}

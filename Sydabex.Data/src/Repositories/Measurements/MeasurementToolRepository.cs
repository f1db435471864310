/*
 * Reads measurement tool data through EF Core LINQ queries and through raw SQLite SQL issued on
 * the unit of work. Tools can be filtered by a specification, traced to a measurement that uses
 * them as main or additional tool, listed for one service order item with an assignment count, or
 * projected into form views for a whole service order. The auxiliary tool list is built in two
 * stages: one SQL query loads the tool rows with AssignedCount fixed at 0, then a separate query
 * per tool replaces that count.
 */
using AutoMapper.QueryableExtensions;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Microsoft.Data.Sqlite;

using Sydabex.Core.Helpers;

using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Persistence.Uow;

using Sydabex.Data.Views.Tools;
using Sydabex.Data.Views.Measurements;
using Sydabex.Core.Shared.Models.Measurements;
using Sydabex.Data.Repositories.Interfaces.Measurements;

namespace Sydabex.Data.Repositories.Measurements
{
	internal sealed class MeasurementToolRepository : Repository<Entities.Measurements.MeasurementTool>, IMeasurementToolRepository
	{
		private readonly IUnitOfWork _uow;

		public MeasurementToolRepository(IUnitOfWork uow, DatabaseContext context) : base(context)
		{
			_uow = uow;
		}

		/// <summary>
		/// The specification is turned into an expression so the filter runs in the database, and
		/// Distinct drops repeated rows before loading.
		/// </summary>
		public async Task<List<Entities.Measurements.MeasurementTool>> GetMeasurementToolsAsync(Core.Lib.Specifications.Specification<Entities.Measurements.MeasurementTool> specification)
		{
			return
				await
					_uow.MeasurementToolRepository.Source

					.Where(specification.ToExpression())
					.Distinct()

					.ToListAsync();
		}
		
		/// <summary>
		/// Returns the service order item and parameter of one measurement whose main tool is the
		/// given id, or null when no measurement uses it.
		/// </summary>
		public async Task<MeasurementToolSelectionView> GetPrimaryMeasurementToolSelectionViewAsync(int measurementToolId)
		{
			return await
			(
				from item in _uow.MeasurementRepository.Source
				where item.MeasurementToolId == measurementToolId
				select new MeasurementToolSelectionView
				{
					ServiceOrderItemId = item.ServiceOrderItemId,
					ParameterId = item.MeasurementPoint.ParameterId
				}
			)
			.FirstOrDefaultAsync();
		}

		/// <summary>
		/// Same lookup as the primary variant, but it matches measurements that use the tool as
		/// their additional tool.
		/// </summary>
		public async Task<MeasurementToolSelectionView> GetSecondaryMeasurementToolSelectionViewAsync(int measurementToolId)
		{
			return await
			(
				from item in _uow.MeasurementRepository.Source
				where item.MeasurementAdditionalToolId == measurementToolId
				select new MeasurementToolSelectionView
				{
					ServiceOrderItemId = item.ServiceOrderItemId,
					ParameterId = item.MeasurementPoint.ParameterId
				}
			)
			.FirstOrDefaultAsync();
		}

		/// <summary>
		/// The join to ServiceOrderItem supplies the item's completion date, and the constant 0
		/// reserves the AssignedCount column until each row is updated below.
		/// </summary>
		public async Task<List<AuxilityToolView>> GetAuxilityToolViewsAsync(int serviceOrderItemId)
		{
			var result =
				await _uow.QueryAsync<AuxilityToolView>

				(@"SELECT DISTINCT
        measurementTool.Id as MeasurementToolId,
        measurementTool.ToolId as ToolId,
        measurementTool.ToolName as Name,
        measurementTool.ToolDescription as Description,
        measurementTool.Manufacturer as Manufacturer,
        measurementTool.ManufacturerPartNumber as ManufacturerPartNumber,
        measurementTool.AssetTag as AssetTag,
        measurementTool.EquipmentId as EquipmentId,
        measurementTool.SerialNumber as SerialNumber,
        measurementTool.NextServiceDate as NextServiceDate,
        measurementTool.ToolTypeName as MeasurementQuantity,
        serviceOrderItem.CompletedOn as ItemCompletionDate,
        measurementTool.LastServiceDate as LastServiceDate,
        measurementTool.CertificateNumber as CertificateNumber,
        0 as AssignedCount
    
    FROM MeasurementTool as measurementTool
    JOIN ServiceOrderItem as serviceOrderItem on serviceOrderItem.Id = measurementTool.ServiceOrderItemId
    WHERE measurementTool.ServiceOrderItemId = @ServiceOrderItemId"

				,
				new SqliteParameter("@ServiceOrderItemId", serviceOrderItemId)
				);
			
			// Each row is updated in place by its own awaited query, so n tools cost n + 1 queries
			// and every count is set before the list is returned.
			foreach (var item in result)
				await GetAssignedCount(item);
				
			return result;
		}

		/// <summary>
		/// Sums four per-tool counts: points using the tool as main tool, points whose main tool is
		/// this tool's main tool, and the same pair for the additional tool. The subquery uses
		/// UNION ALL, so branches with the same count each keep their own row; for
		/// example counts 3, 3, 0, 0 sum to 6.
		/// </summary>
		private async Task GetAssignedCount(AuxilityToolView item)
		{
			// SUM over the four-row subquery always yields exactly one row, and IFNULL turns a
			// NULL count into 0, so a tool no point references still gets 0.
			var assignedCountView =
				await _uow.QueryFirstAsync<AssignedCountView>
				(@"
            select
			    sum(IFNULL(_toolCount.Count, 0)) as AssignedCount
		        from (
			        select 
				        count(_mp.Id) Count
			            from MeasurementPoint _mp
			            where _mp.MeasurementToolId = @MeasurementTool
                        
                    union all
			        select 
                        count(_mt.Id) Count
			            from MeasurementPoint _mp
			            join MeasurementTool _mt on _mp.MeasurementToolId = _mt.MainMeasurementToolId
   			            where _mt.Id = @MeasurementTool
      
                    union all
                    select 
                        count(_mp.Id) Count
			            from MeasurementPoint _mp
			            where _mp.MeasurementAdditionalToolId = @MeasurementTool
   
			        union all
                    select 
                        count(_mt.Id) Count
			            from MeasurementPoint _mp
			            join MeasurementTool _mt on _mp.MeasurementAdditionalToolId = _mt.MainMeasurementToolId
			            where _mt.Id =  @MeasurementTool
		    ) _toolCount"
				, new SqliteParameter("@MeasurementTool", item.MeasurementToolId)
				);

			// Writes into the caller's object rather than returning a value.
			item.AssignedCount = assignedCountView.AssignedCount;
		}

		/// <summary>
		/// Filters through the navigation to the parent service order, and ProjectTo builds the
		/// select from the configured AutoMapper map, so only mapped columns are read.
		/// </summary>
		public async Task<List<MeasurementToolFormView>> GetMeasurementToolFormViewsAsync(int serviceOrderId)
		{
			return
				await
					Source					
					.Where(item=> item.ServiceOrderItem.ServiceOrderId == serviceOrderId)
					.ProjectTo<MeasurementToolFormView>()
					.ToListAsync();
		}
	}
}

/*
 * Reads the field layout for a set of service measurements. It picks the fields whose
 * ServiceMeasurementId is among the given ids, projects each one with its service-option settings
 * into a MeasurementFieldConfiguration, and returns them sorted by DisplayOrder. The repository
 * only adds this query on top of the Source it inherits from its base class.
 */
using MeasurementCommon.Domain.Models.Measurements;
using MeasurementCommon.Storage.Repositories.Measurements.Interfaces;
using Microsoft.EntityFrameworkCore;
using Sydabex.Core.Lib.Models.Measurements.Init;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Measurement.Storage.Persistence.Context;
using Measurement.Storage.Repositories.Base;

namespace Measurement.Storage.Repositories.Measurements
{
    public class ServiceMeasurementFieldRepository : BaseMeasurementRepository<ServiceMeasurementField>, IServiceMeasurementFieldRepository
    {
        public ServiceMeasurementFieldRepository(MeasurementDbContext context)
           : base(context)
        {
        }

        /// <summary>
        /// An empty id array matches no rows and returns an empty list. Duplicate ids don't
        /// duplicate fields, because each stored field is tested once against the array.
        /// </summary>
        public async Task<List<MeasurementFieldConfiguration>> GetMeasurementFieldConfigurationsAsync(int[] serviceMeasurementIds)
        {
            // The whole projection, including the nested ServiceOptionFields selection, is part of
            // the query, so only the listed values are read. Sorting uses the projected
            // DisplayOrder, and fields that share a DisplayOrder come back in no fixed order.
            var primaryMeasurements = await Source
                .Where(item => serviceMeasurementIds.Contains(item.ServiceMeasurementId))
                .Select(item => new MeasurementFieldConfiguration()
                {
                    ServiceMeasurementId = item.ServiceMeasurementId,
                    IsRequired = item.IsRequired,
                    DefaultValue = item.DefaultValue,
                    LineBreakAfter = item.LineBreakAfter,
                    Type = item.Type,
                    ValidValues = item.ValidValues,
                    Visibility = item.Visibility,
                    Width = item.Width,
                    Name = item.Name,
                    FieldId = item.FieldId,
                    DisplayOrder = item.DisplayOrder,
                    ServiceOptionFieldConfigurations = item.ServiceOptionFields.Select(sof => new ServiceOptionFieldConfiguration()
                    {
                        CustomFieldBatchType = sof.CustomFieldBatchType,
                        SelectedValue = sof.SelectedValue,
                        ServiceOptionId = sof.ServiceOptionId
                    }),
                    LinkedAttribute = item.LinkedAttribute
                })
                .OrderBy(item => item.DisplayOrder)
                .ToListAsync();

            return primaryMeasurements;
        }
    }
}

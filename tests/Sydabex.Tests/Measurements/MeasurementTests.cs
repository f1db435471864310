using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using MeasurementCommon.Service.Services.Measurements.Interfaces;
using Microsoft.EntityFrameworkCore;
using SimpleInjector.Lifestyles;
using Sydabex.Core.Lib.Enums;
using Sydabex.Data.Persistence.Context;
using Sydabex.Database.Interfaces;
using Sydabex.Entities.Assets;
using Sydabex.Entities.Commons;
using Sydabex.Entities.Companies;
using Sydabex.Entities.Levels;
using Sydabex.Entities.Measurements;
using Sydabex.Entities.Orders;
using Sydabex.Entities.Products;
using Xunit;

namespace Sydabex.Tests.Measurements
{
    public class MeasurementTests
    {
        private const int Item = 601;

        [Fact]
        public async Task An_as_found_reading_inside_the_points_tolerance_passes_and_one_outside_fails()
        {
            var container = ProgramContainer.Container;
            Environment.SetEnvironmentVariable("SYDABEX_DATA", Path.Combine(Path.GetTempPath(), "sydabex-tests-" + Guid.NewGuid())); // not the synced seed's folder
            var db = container.GetInstance<ISqLite>();
            // An order item whose service level measures one pressure point, one reading (the seed's 50 psi point).
            using (var context = new DatabaseContext(db))
            {
                context.Database.OpenConnection();
                context.Database.ExecuteSqlRaw("PRAGMA foreign_keys = OFF"); // companies, sites and employees are not needed here
                context.AddRange(new Category { Id = Item, Name = "Pressure" }, new Product { Id = Item, Name = "Gauge", CategoryId = Item },
                    new Asset { Id = Item, ProductId = Item, SiteId = 1 }, new AssetServiceRecord { Id = Item, AssetId = Item },
                    new ClientVendor { Id = Item, VendorCompanyId = 1, ClientCompanyId = 1 }, new Entities.Orders.ServiceOrder { Id = Item, VendorId = Item },
                    new ServiceOrderItem { Id = Item, AssetServiceRecordId = Item, ServiceOrderId = Item },
                    new ServiceGroup { Id = Item, ServiceGroupName = "Pressure" }, new ServiceLevel { Id = Item, Name = "Calibration", ServiceGroupId = Item },
                    new ServiceTask { Id = Item, ServiceLevelId = Item }, new ServiceOrderItemTask { ServiceOrderItemId = Item, ServiceTaskId = Item },
                    new Parameter { Id = Item, ParameterName = "Pressure", ToolTypeId = 1 },
                    new ServiceMeasurement { Id = Item, ServiceGroupId = Item, MeasurementName = "Pressure", IsAsFound = true,
                        MeasurementPointCount = 1, ReadingCount = 1, DefaultParameterId = Item, ToolTypeId = 1 },
                    new ServiceParameter { ServiceMeasurementId = Item });
                context.SaveChanges();
            }

            using (AsyncScopedLifestyle.BeginScope(container))
            {
                await container.GetInstance<IMeasurementInitService>().CreateMeasurementFormsAsync(new[] { Item });
            }

            // The specification the standard gives the point: 50 psi, ±0.25 psi.
            int measurementId;
            using (var context = new DatabaseContext(db))
            {
                var batchId = context.Set<MeasurementBatch>().Single(b => b.ServiceOrderItemId == Item && b.BatchType == MeasurementBatchType.AsFound).Id;
                var measurement = context.Set<Entities.Measurements.Measurement>().Single(m => m.MeasurementBatchId == batchId);
                context.Set<MeasurementPoint>().Single(p => p.Id == measurement.MeasurementPointId).Nominal = 50m;
                context.Add(new MeasurementPointTolerance { MeasurementPointId = measurement.MeasurementPointId, AccuracyClass = "±0.25 psi",
                    EvaluationOrder = 1, Minimum = 49.75m, Maximum = 50.25m });
                context.SaveChanges();
                measurementId = measurement.Id;
            }

            Assert.Equal(MeasurementBatchResult.Pass, await Enter(measurementId, "50.10"));
            Assert.Equal(MeasurementBatchResult.Fail, await Enter(measurementId, "50.40"));
        }

        private static async Task<MeasurementBatchResult> Enter(int measurementId, string reading)
        {
            using (AsyncScopedLifestyle.BeginScope(ProgramContainer.Container))
            {
                var result = await ProgramContainer.Container.GetInstance<IMeasurementCommandService>().CalculateAsync(measurementId, new[] { reading }, 1);
                return result.MeasurementPointResult;
            }
        }
    }
}

using System;
using System.Linq;
using System.Threading.Tasks;
using ServiceOrderCommon.Service.Services.ServiceOrders.Descriptors;
using ServiceOrderCommon.Service.Services.ServiceOrders.Interfaces;
using SimpleInjector.Lifestyles;
using Sydabex.Core.Helpers;
using Sydabex.Core.Lib.Enums;
using Sydabex.Data.Persistence.Context;
using Sydabex.Database.Interfaces;
using Sydabex.Entities.Assets;
using Sydabex.Entities.Companies;
using Sydabex.Entities.Orders;
using Sydabex.Entities.Price;
using Sydabex.Entities.Products;
using Sydabex.Entities.Sites;
using Sydabex.Mobile;
using Sydabex.Services.Services.Orders.Interfaces;
using Xunit;
using Order = Sydabex.Entities.Orders.ServiceOrder;

namespace Sydabex.Tests.Orders
{
    public class OrderTests
    {
        [Fact]
        public async Task A_new_work_order_gets_two_assets_whose_completion_is_written_to_the_status_history_and_the_order_set_ready()
        {
            // Provider 7101 (service center 7111) serves itself as its own client (site 7112, assets 7131 and 7132):
            // an external client would need a ServiceContract row, which the ServiceContract table cannot take (IsTaxExempt).
            var db = ProgramContainer.Container.GetInstance<ISqLite>();
            using (var context = new DatabaseContext(db))
            {
                context.Add(new Currency { Id = 7100, IsoSymbol = "USD", Name = "Dollar", Culture = "en-US" });
                context.Add(new Company { Id = 7101, CompanyName = "Provider", CurrencyId = 7100, IsServiceProvider = true });
                context.Add(new Employee { Id = 7121, CompanyId = 7101, CustomerFirstName = "Tess", CustomerLastName = "Tech" });
                context.Add(new Site { Id = 7111, CompanyId = 7101, SiteName = "Lab", IsServiceCenter = true });
                context.Add(new Site { Id = 7112, CompanyId = 7101, SiteName = "Plant" });
                context.Add(new ClientVendor { Id = 7141, VendorCompanyId = 7101, ClientCompanyId = 7101, CurrencyId = 7100 });
                context.Add(new Product { Id = 7151, Name = "Gauge", ManufacturerPartNumber = "PG-1" });
                context.Add(new Asset { Id = 7131, SiteId = 7112, ProductId = 7151, SerialNumber = "S-1", AssetName = "Gauge 1" });
                context.Add(new Asset { Id = 7132, SiteId = 7112, ProductId = 7151, SerialNumber = "S-2", AssetName = "Gauge 2" });
                context.Add(new OfflineOrderNumber { Id = 7161, CompanyId = 7101, OrderNumber = 501 });
                await context.SaveChangesAsync();
            }
            // As the login does for the chosen company.
            App.CurrentCompanyId = 7101;
            App.CurrentEmployeeId = 7121;
            App.EmployeeFullName = App.EmployeeAliasFullName = "Tess Tech";

            var container = ProgramContainer.Container;
            int orderId;
            using (AsyncScopedLifestyle.BeginScope(container))
            {
                // J9: the client chosen in the selector; J14: the assets added from the search popup.
                orderId = await container.GetInstance<IOrdersService>().CreateNewWorkOrderAsync(7101);
                await container.GetInstance<IServiceOrderService>().AddAssetsToServiceOrderAsync(
                    new AddAssetsToServiceOrderDescriptor(new[] { 7131, 7132 }, new int[0], orderId));
            }
            int[] itemIds;
            using (var context = new DatabaseContext(db))
            {
                itemIds = context.Set<ServiceOrderItem>().Where(item => item.ServiceOrderId == orderId).Select(item => item.Id).ToArray();
            }
            Assert.Equal(2, itemIds.Length);

            using (AsyncScopedLifestyle.BeginScope(container))
            {
                // The work status popup's "Completed" on each item, then the header's "Ready".
                foreach (var itemId in itemIds)
                {
                    await container.GetInstance<IOrderItemService>().CompleteItemAsync(itemId, string.Empty);
                }
                await container.GetInstance<IOrdersService>().SetReadyStatusToOrderAsync(orderId);
            }

            using (var context = new DatabaseContext(db))
            {
                var order = context.Set<Order>().Single(row => row.Id == orderId);
                Assert.Equal(501, order.ServiceOrderNumber);
                Assert.Equal(ServiceOrderStatus.Ready, order.OrderStatus);
                Assert.All(context.Set<ServiceOrderItem>().Where(item => item.ServiceOrderId == orderId).ToList(),
                    item => Assert.Equal(WorkStatus.Completed, item.WorkStatus));
                foreach (var itemId in itemIds)
                {
                    // Adding wrote "Pending"; the change is recorded with the status it left.
                    Assert.Contains(context.Set<ServiceOrderItemStatusHistory>().Where(row => row.ServiceOrderItemId == itemId).ToList(),
                        row => row.PreviousStatusName == "Pending" && row.SelectedStatusName == "Completed" && row.EmployeeId == 7121);
                }
            }
        }
    }
}

/*
 * Drives the app's order screens end to end against a synchronized seed. Each test makes sure the
 * seed is in place, then runs its steps on the UI thread through OnUiAsync. Inside, it opens a
 * view model's page with OpenAsync, executes commands with RunAsync, and waits for pushed pages,
 * popups or reloaded data with TopAsync and UntilAsync. Results are then read back from the SQLite
 * database through a new DatabaseContext, or from the sync server's JSON files. Tests that change
 * rows other tests count work in a fresh data folder (FreshAsync or SyncWithClientsAsync) and hand
 * the shared folder back with EnsureAsync in a finally block.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Newtonsoft.Json.Linq;
using SimpleInjector.Lifestyles;
using Sydabex.Core.Lib.Enums;
using Sydabex.Data.Persistence.Context;
using Sydabex.Database.Interfaces;
using Sydabex.Entities.Assets;
using Sydabex.Entities.Measurements;
using Sydabex.Entities.Orders;
using Sydabex.Mobile;
using Sydabex.Mobile.Mvvm.Models.Logins;
using Sydabex.Mobile.Mvvm.NavigationModels;
using Sydabex.Mobile.Mvvm.ViewModels.Alerts;
using Sydabex.Mobile.Mvvm.ViewModels.Common;
using Sydabex.Mobile.Mvvm.ViewModels.OrderItems;
using Sydabex.Mobile.Mvvm.ViewModels.Orders;
using Sydabex.Mobile.NavigationServices;
using Sydabex.Mobile.Synchronization.Services.Managers;
using Sydabex.Mobile.UserControl;
using Sydabex.Mobile.UserControl.SydabexControls;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xunit;
using Order = Sydabex.Entities.Orders.ServiceOrder;
using static Sydabex.Tests.ProgramUi;

namespace Sydabex.Tests.Jobs
{
    /// <summary>
    /// The order jobs after a sync of the seed, through the program's own navigation, pages and view models on the
    /// host's UI thread (order SO-1002, id 2, item 3; SO-16501 of Harbor Water Works, with its address and
    /// agreement, once that client is chosen; rows of this class's own in 16000-16999).
    /// </summary>
    [Collection(SyncedSeed.Users)]
    public class OrderJobTests
    {
        /// <summary>
        /// Searches the order list by number, then selects the one row left, which pushes the
        /// order's item list.
        /// </summary>
        [Fact]
        public async Task The_order_list_shows_the_synced_orders_narrows_by_number_and_opens_an_order()
        {
            // Every test calls this first because nothing fixes the order in which xUnit runs the
            // class's tests.
            await SyncedSeed.EnsureAsync();
            await OnUiAsync(async () =>
            {
                var list = await OpenAsync<OrdersListViewModel>();
                Assert.Contains(list.Model.InternalServiceOrderList, order => order.ServiceOrderFullNumber == "SO-1001");

                // Setting the search text only stores it; the command runs the filter and the list
                // refills asynchronously, so the count is polled rather than read at once.
                list.SearchOrderNumber = "1002";
                await RunAsync(list, list.SearchOrderNumberCommand);
                await UntilAsync(() => list.Model.InternalServiceOrderList.Count == 1);

                // Single throws unless the filter left exactly one row, so this line also checks
                // the narrowing; the selection pushes the order's item list, which TopAsync waits
                // for.
                await RunAsync(list, list.SelectOrderCommand, list.Model.InternalServiceOrderList.Single());
                var detail = await TopAsync<OrderItemsListViewModel>();
                // The items list stays null until loading finishes; null?.Count == 1 is false, so
                // the wait goes on until the list arrives.
                await UntilAsync(() => detail.Model.ServiceOrderItemsList?.Count == 1);
                Assert.Equal(2, detail.ServiceOrderId);
            });
        }

        /// <summary>
        /// Chooses a client in the selector, which creates an empty order for it. The test checks
        /// that the order is listed, then syncs and finds it stored on the server as Pending.
        /// </summary>
        [Fact]
        public async Task A_client_found_in_the_selector_gets_a_new_work_order_that_opens()
        {
            await SyncedSeed.EnsureAsync();
            // Set inside the UI lambda and read after it, once the local order has to be matched
            // against the server's copy.
            var orderId = 0;
            await OnUiAsync(async () =>
            {
                var list = await OpenAsync<OrdersListViewModel>();
                await RunAsync(list, list.SearchClientCompanyCommand);
                var selector = await TopAsync<ClientCompanySelectorViewModel>();
                // The client list loads after the selector page opens, so the search waits for it;
                // "harbor" must leave exactly one client for the Single below.
                await UntilAsync(() => selector.Model.ClientCompanyList?.Count > 0);
                selector.Model.ClientCompanySearchString = "harbor";
                await RunAsync(selector, selector.SearchCustomerCommand);

                // Choosing the client creates the order and opens its item list; OrderInfoModel
                // stays null until that order is loaded.
                await RunAsync(selector, selector.ClientCompanySelectedCommand, selector.Model.ClientCompanyList.Single());
                var detail = await TopAsync<OrderItemsListViewModel>();
                await UntilAsync(() => detail.Model.OrderInfoModel != null);
                // 16001 is the chosen client's company id, from this class's own id range.
                Assert.Equal(16001, detail.Model.OrderInfoModel.ClientCompanyId);
                Assert.Empty(detail.Model.ServiceOrderItemsList);
                orderId = detail.ServiceOrderId;

                // The provider's client tab lists the new order, so that it can be opened again.
                list = await OpenAsync<OrdersListViewModel>();
                // The new order appears in the external list; comparing with true turns the null
                // from an unloaded list into false, so the poll continues.
                await UntilAsync(() => list.Model.ExternalServiceOrderList?.Any(order => order.ServiceOrderId == orderId) == true);
            });

            // The next sync takes the new order up, with the contract made for its client.
            string number;
            // The server knows the order by its custom number, so that number is read locally,
            // outside the UI thread, on the program's own ISqLite connection.
            using (var context = new DatabaseContext(ProgramContainer.Container.GetInstance<ISqLite>()))
            {
                number = context.Set<Order>().Single(order => order.Id == orderId).CustomOrderNumber;
            }
            // The sync manager is resolved inside an async scope because SimpleInjector's
            // async-scoped services cannot be resolved without one.
            using (AsyncScopedLifestyle.BeginScope(ProgramContainer.Container))
            {
                // The empty array names no extra client companies, unlike SyncWithClientsAsync,
                // which passes the own company and 16001.
                await ProgramContainer.Container.GetInstance<ISyncManager>().SyncAll(App.AuthToken.ToString(), App.CurrentCompanyId,
                    App.CurrentEmployeeId, App.CurrentDomain, new int[0]);
            }
            // The sync server keeps its orders as a JSON array; the row is found by custom number,
            // and its status is compared as the stored integer.
            var stored = JArray.Parse(File.ReadAllText(Path.Combine(SyncedSeed.Server.Data, "serviceorders.json")));
            Assert.Contains(stored, row => (string)row["CustomOrderNumber"] == number && (int)row["OrderStatus"] == (int)ServiceOrderStatus.Pending);
        }

        /// <summary>
        /// Saves a technician comment, then builds two labor tasks and reorders them across
        /// reopenings. It times one task through the page's entry and deletes the other. A second
        /// part, in a fresh folder, applies the service level and readies SO-1001.
        /// </summary>
        [Fact]
        public async Task Order_detail_saves_the_technician_comment_and_adds_moves_times_and_deletes_labor_tasks()
        {
            await SyncedSeed.EnsureAsync();
            await OnUiAsync(async () =>
            {
                var detail = await OpenAsync<OrderItemsListViewModel>(new OrderItemsListViewNavigationData { ServiceOrderId = 2 });
                // Order 2 has a single item, in progress in the seed, before anything is edited.
                Assert.Equal(WorkStatus.InProgress, detail.Model.ServiceOrderItemsList.Single().WorkStatus);

                // The saved comment is checked at the end as the order's ServiceNotes column.
                detail.Model.TechnicianComment = "Seals checked";
                await RunAsync(detail, detail.ServiceOrderTechnicianCommentsUpdateCommand);
                // AddOrderTaskView is reused for each add: its name is set, then it is passed as
                // the command's parameter. Clean is added first, then Seal.
                foreach (var name in new[] { "Clean", "Seal" })
                {
                    detail.AddOrderTaskView.TaskName = name;
                    await RunAsync(detail, detail.AddOrderTaskCommand, detail.AddOrderTaskView);
                }
                // Moving Seal up swaps it with Clean, giving the order Seal, Clean.
                await RunAsync(detail, detail.MoveUpOrderTaskCommand, detail.OrderTaskViews.Single(task => task.TaskName == "Seal"));
                // A move lasts: the reopened order shows the tasks as moved, down and up again.
                detail = await OpenAsync<OrderItemsListViewModel>(new OrderItemsListViewNavigationData { ServiceOrderId = 2 });
                // Reopening builds the page from the database, so this checks the stored order
                // rather than the in-memory list.
                Assert.Equal(new[] { "Seal", "Clean" }, detail.OrderTaskViews.Select(task => task.TaskName));
                // Seal, now first, moves down (Clean, Seal); then the last task, Seal, moves up
                // again, so Seal leads when Clean is deleted and keeps TaskOrder 1.
                await RunAsync(detail, detail.MoveDownOrderTaskCommand, detail.OrderTaskViews.First());
                detail = await OpenAsync<OrderItemsListViewModel>(new OrderItemsListViewNavigationData { ServiceOrderId = 2 });
                Assert.Equal(new[] { "Clean", "Seal" }, detail.OrderTaskViews.Select(task => task.TaskName));
                await RunAsync(detail, detail.MoveUpOrderTaskCommand, detail.OrderTaskViews.Last());

                // 30 typed into the page's minutes entry of Seal is saved when the entry loses focus.
                var minutes = Application.Current.MainPage.Navigation.NavigationStack.Last().FindByName<StackLayout>("OrderTasksLayout").Children
                    .OfType<Grid>().SelectMany(row => row.Children).OfType<TimeMinuteEntry>().Single(entry => entry.AutomationId == "TimeSpent|Seal");
                // IsFocused is a read-only property, so focus is set through its key as a renderer
                // would; the focus, type, unfocus sequence copies a user's edit.
                minutes.SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, true);
                minutes.Text = "30";
                minutes.SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, false);
                // Waiting for IsBusy to clear lets the time save finish before the deletion
                // starts.
                await UntilAsync(() => !detail.IsBusy);
                // Deleting only opens a confirmation; no task is removed until that alert is
                // accepted.
                await RunAsync(detail, detail.DeleteOrderTaskCommand, detail.OrderTaskViews.Single(task => task.TaskName == "Clean"));
                // The confirmation's accept runs the deletion.
                var confirmation = await TopAsync<AlertViewModel>();
                await RunAsync(confirmation, confirmation.AcceptCommand);
                // Polled because the task list is refreshed after the deletion runs.
                await UntilAsync(() => detail.OrderTaskViews.Count == 1);
            });

            using (var context = new DatabaseContext(ProgramContainer.Container.GetInstance<ISqLite>()))
            {
                // ServiceNotes holds the comment saved by
                // ServiceOrderTechnicianCommentsUpdateCommand.
                Assert.Equal("Seals checked", context.Set<Order>().Single(order => order.Id == 2).ServiceNotes);
                // Single also proves Clean is gone from the database, not only from the page.
                var task = context.Set<ServiceOrderTask>().Single(row => row.ServiceOrderId == 2);
                // 30 minutes in the entry are stored as 0.5 hours (30 / 60), and Seal keeps
                // TaskOrder 1 after the moves.
                Assert.Equal(("Seal", 1, 0.5m), (task.TaskName, task.TaskOrder, task.TimeSpent));
            }

            // "Service level" on SO-1001 gives its pending item 1 the level's task (named after the level) and forms again, and
            // the order goes Ready (in a folder of its own: other tests use the item's seed task and forms).
            await SyncedSeed.FreshAsync();
            // The finally block restores the shared folder even when an assertion fails, so later
            // tests see the usual seed.
            try
            {
                await OnUiAsync(async () =>
                {
                    var detail = await OpenAsync<OrderItemsListViewModel>(new OrderItemsListViewNavigationData { ServiceOrderId = 1 });
                    // The service level can be reapplied to order 1, which offers the option.
                    Assert.True(detail.IsApplyAvailable);
                    // The old list reference is kept: the reload replaces the instance, so
                    // inequality of references below signals that the items were loaded again.
                    var items = detail.Model.ServiceOrderItemsList;
                    await RunAsync(detail, detail.ReassignServiceLevelCommand);
                    var confirmation = await TopAsync<AlertViewModel>();
                    await RunAsync(confirmation, confirmation.AcceptCommand);
                    // The accepted level is applied, then the items are loaded again.
                    await UntilAsync(() => detail.Model.ServiceOrderItemsList != items && !detail.IsBusy);

                    // With its items completed, the header's Ready sets the order ready.
                    foreach (var item in detail.Model.ServiceOrderItemsList.ToList())
                    {
                        // Each item's work status popup is opened and Completed is chosen; ToList
                        // copies the items first so the loop survives any refresh of the list.
                        await RunAsync(detail, detail.ChangeWorkStatusCommand, item);
                        var status = await TopAsync<OrderItemWorkStatusPopupViewModel>();
                        await RunAsync(status, status.ChangeWorkStatusCommand, WorkStatus.Completed);
                    }
                    // The Ready button lives in the ListView's header view, found by AutomationId
                    // among its descendants; its BindingContext is the header's own view model,
                    // not the detail's.
                    var header = ((View)Application.Current.MainPage.Navigation.NavigationStack.Last().FindByName<ListView>("ServiceOrderItemsList").Header)
                        .Descendants().OfType<Button>().Single(button => button.AutomationId == "ReadyButton");
                    // The button becomes enabled only once the status changes reach it, so its
                    // state is polled.
                    await UntilAsync(() => header.IsEnabled);
                    // The command is run with its own binding context as the view model that
                    // RunAsync waits on.
                    await RunAsync((BaseViewModel)header.BindingContext, header.Command);
                });

                using (var context = new DatabaseContext(ProgramContainer.Container.GetInstance<ISqLite>()))
                {
                    // The reassigned level leaves item 1 a single task: service task 1, named
                    // Calibration after the level.
                    var task = context.Set<ServiceOrderItemTask>().Single(row => row.ServiceOrderItemId == 1);
                    Assert.Equal((1, "Calibration"), (task.ServiceTaskId, task.TaskName));
                    // The level's measurement setup gives the item its As Found and As Left forms again, at 50 and 100 psi.
                    foreach (var type in new[] { MeasurementBatchType.AsFound, MeasurementBatchType.AsLeft })
                    {
                        // Single requires exactly one batch of each type for item 1; its points
                        // are compared in DisplayOrder.
                        var batch = context.Set<MeasurementBatch>().Single(row => row.ServiceOrderItemId == 1 && row.BatchType == type);
                        Assert.Equal(new[] { "50 psi", "100 psi" }, context.Set<MeasurementPoint>().Where(point => point.MeasurementSet.MeasurementBatchId == batch.Id)
                            .OrderBy(point => point.DisplayOrder).Select(point => point.SpecificationName).ToArray());
                    }
                    // The Ready button sets the order's status, and the status changes leave a
                    // history row for item 1.
                    Assert.Equal(ServiceOrderStatus.Ready, context.Set<Order>().Single(order => order.Id == 1).OrderStatus);
                    Assert.Contains(context.Set<ServiceOrderItemStatusHistory>(), row => row.ServiceOrderItemId == 1);
                }
            }
            finally
            {
                // Hands the shared seed folder back after the fresh one used above.
                await SyncedSeed.EnsureAsync();
            }
        }

        /// <summary>
        /// Draws a client signature, saves an empty vendor pad, then reopens both popups to see
        /// which one is signed.
        /// </summary>
        [Fact]
        public async Task A_drawn_client_signature_is_saved_and_shows_again_while_an_empty_vendor_pad_signs_nothing()
        {
            await SyncedSeed.EnsureAsync();
            await OnUiAsync(async () =>
            {
                var detail = await OpenAsync<OrderItemsListViewModel>(new OrderItemsListViewNavigationData { ServiceOrderId = 2 });
                await RunAsync(detail, detail.AddClientSignatureCommand);
                var popup = await TopAsync<AddSignaturePopupViewModel>();
                // The client popup starts unsigned for order 2.
                Assert.False(popup.IsOrderSigned);
                // The pad is found by name on the top popup page; one stroke between two points
                // makes its drawing non-empty.
                var pad = Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Last().FindByName<SydabexSign>("Sign");
                pad.SignaturePadCanvas.AddStroke(new[] { new Point(10, 10), new Point(80, 40) });
                // The pad itself is the save command's parameter, so the command reads the drawing
                // from it.
                await RunAsync(popup, popup.SaveSignatureCommand, pad);

                await RunAsync(detail, detail.AddVendorSignatureCommand);
                popup = await TopAsync<AddSignaturePopupViewModel>();
                pad = Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Last().FindByName<SydabexSign>("Sign");
                // The vendor pad is saved with no strokes drawn.
                await RunAsync(popup, popup.SaveSignatureCommand, pad);

                await RunAsync(detail, detail.AddClientSignatureCommand);
                popup = await TopAsync<AddSignaturePopupViewModel>();
                // Reopened, the client popup reports the order signed and shows the stored image
                // as its background.
                Assert.True(popup.IsOrderSigned && popup.IsBackGroundImageExists);
                // The popup is closed before the vendor one is opened, so TopAsync finds the new
                // one.
                await RunAsync(popup, popup.ClosePopupCommand);
                await RunAsync(detail, detail.AddVendorSignatureCommand);
                // The vendor popup stays unsigned: saving the empty pad stored nothing.
                Assert.False((await TopAsync<AddSignaturePopupViewModel>()).IsOrderSigned);
            });
        }

        /// <summary>
        /// Copies SO-1001 through its header's copy popup and checks that the copy opens, is
        /// listed, and keeps the item's level.
        /// </summary>
        [Fact]
        public async Task An_order_copied_with_the_form_assignments_and_tools_opens_as_a_new_order()
        {
            await SyncedSeed.EnsureAsync();
            var copied = 0;
            await OnUiAsync(async () =>
            {
                // SO-1001 (two items, item 1 on the Calibration level) with all options.
                await OpenAsync<OrderItemsListViewModel>(new OrderItemsListViewNavigationData { ServiceOrderId = 1 });
                // The order's header, as its view creates it.
                var header = ProgramContainer.Container.GetInstance<OrderHeaderViewModel>();
                // The header view model is resolved and initialized by hand with order 1, as its
                // view would do it.
                await header.InitializeAsync(new OrderInfoViewNavigationModel { ServiceOrderId = 1 });
                await RunAsync(header, header.CopyOrderCommand);
                var copy = await TopAsync<CopyOrderPopupViewModel>();
                await RunAsync(copy, copy.CopyOrderCommand);
                var opened = await TopAsync<OrderItemsListViewModel>();
                // The copy has a different id and both of the original's items; ?. keeps the poll
                // going while the items are still null.
                await UntilAsync(() => opened.ServiceOrderId != 1 && opened.Model.ServiceOrderItemsList?.Count == 2);
                copied = opened.ServiceOrderId;

                // The copy went by the order list, which lists it, so that it can be opened again.
                var list = (OrdersListViewModel)Application.Current.MainPage.Navigation.NavigationStack
                    .Single(page => page.BindingContext is OrdersListViewModel).BindingContext;
                await UntilAsync(() => list.Model.InternalServiceOrderList?.Any(order => order.ServiceOrderId == copied) == true);
            });

            using (var context = new DatabaseContext(ProgramContainer.Container.GetInstance<ISqLite>()))
            {
                // The copy records order 1 as its source, and its item 1 carries the Calibration
                // level.
                Assert.Equal(1, context.Set<Order>().Single(order => order.Id == copied).CopiedFromOrderId);
                Assert.Equal("Calibration", context.Set<ServiceOrderItem>().Single(item => item.ServiceOrderId == copied && item.OrderItemNumber == 1).ServiceLevel);
            }
        }

        /// <summary>
        /// Adds a catalogue charge and a dated part to order 2, edits the part, checks the page
        /// totals, then deletes the charge.
        /// </summary>
        [Fact]
        public async Task A_catalogue_charge_and_a_dated_part_are_added_to_the_order_then_edited_and_deleted()
        {
            await SyncedSeed.EnsureAsync();
            await OnUiAsync(async () =>
            {
                var detail = await OpenAsync<OrderItemsListViewModel>(new OrderItemsListViewNavigationData { ServiceOrderId = 2 });
                await RunAsync(detail, detail.AddChargesPageCommand);
                var charges = await TopAsync<AddChargesViewModel>();
                // Choosing Travel opens the part popup filled from the catalogue: quantity 10,
                // price 1.50, delivery 25.
                await RunAsync(charges, charges.SelectChargeCommand, charges.Model.ServiceChargePriceViews.Single(charge => charge.Name == "Travel"));
                var part = await TopAsync<OrderPartPopupViewModel>();
                Assert.Equal((10m, 1.5m, 25m), (part.OrderPart.Quantity, part.OrderPart.Price, part.OrderPart.DeliveryCharge));
                await RunAsync(part, part.SaveCommand);

                // The save closes the popup, leaving the order's item list on top again.
                detail = await TopAsync<OrderItemsListViewModel>();
                await RunAsync(detail, detail.AddOrderPartCommand);
                part = await TopAsync<OrderPartPopupViewModel>();
                part.OrderPart.Name = "Gasket";
                part.OrderPart.Price = 4;
                // Tomorrow is written in the current culture's short date pattern, as a user would
                // type it; the stored ChargeDate is checked against the same day.
                part.OrderPart.ChargeDateString = DateTime.Today.AddDays(1).ToString("d");
                await RunAsync(part, part.SaveCommand);

                // Both rows, the charge and the part, must be listed before the part is opened for
                // editing.
                await UntilAsync(() => detail.PartsCharges.OrderParts?.Count == 2);
                // Opening an existing row shows the same popup, filled with that part.
                await RunAsync(detail, detail.ShowOrderPartPopupCommand, detail.PartsCharges.OrderParts.Single(row => row.Name == "Gasket"));
                part = await TopAsync<OrderPartPopupViewModel>();
                part.OrderPart.Quantity = 3;
                await RunAsync(part, part.SaveCommand);

                await UntilAsync(() => detail.PartsCharges.OrderParts.Single(row => row.Name == "Gasket").Quantity == 3);
                // The page's totals: 3 x 4 and 10 x 1.50 make the subtotal, the travel's fixed 25 the delivery, and the total both.
                var page = Application.Current.MainPage.Navigation.NavigationStack.Last();
                // Worked totals: 3 x 4 = 12 plus 10 x 1.50 = 15 gives a subtotal of 27; Travel's
                // 25 is the delivery; 27 + 25 = 52. Labels are compared as "0.00" strings.
                Assert.Equal(new[] { 27m, 25m, 52m }.Select(sum => sum.ToString("0.00")),
                    new[] { "PartsSubtotal", "PartsDeliveryCharge", "PartsTotal" }.Select(name => page.FindByName<Label>(name).Text));
                // Deletion takes the part's Id rather than its row, and waits for the confirmation
                // below.
                await RunAsync(detail, detail.DeleteOrderPartCommand, detail.PartsCharges.OrderParts.Single(row => row.Name == "Travel").Id);
                var confirmation = await TopAsync<AlertViewModel>();
                await RunAsync(confirmation, confirmation.AcceptCommand);
                await UntilAsync(() => detail.PartsCharges.OrderParts.Count == 1);
            });

            using (var context = new DatabaseContext(ProgramContainer.Container.GetInstance<ISqLite>()))
            {
                // Single proves the Travel charge is gone and only the edited part remains.
                var part = context.Set<ServiceOrderItemPart>().Single(row => row.ServiceOrderId == 2);
                // The stored part keeps the edited quantity 3, its price 4 and tomorrow's date.
                Assert.Equal(("Gasket", 3m, 4m, DateTime.Today.AddDays(1)), (part.Name, part.Quantity, part.Price, part.ChargeDate));
            }
        }

        [Fact]
        public async Task An_asset_found_by_search_and_one_created_with_product_and_site_are_added_to_an_order()
        {
            // SO-1002 (one item, DPG-10003) takes them in a folder of its own: other tests count its items.
            await SyncedSeed.FreshAsync();
            // Order 2, SO-1002, with one seeded item.
            const int orderId = 2;
            try
            {
                await OnUiAsync(async () =>
                {
                    var detail = await OpenAsync<OrderItemsListViewModel>(new OrderItemsListViewNavigationData { ServiceOrderId = orderId });
                    await RunAsync(detail, detail.ShowAssetSearchPopupCommand);
                    var search = await TopAsync<AssetSearchPopupViewModel>();
                    // The search by serial must find exactly one asset for Single, and that asset
                    // is added to the order.
                    search.Model.AssetSearchString = "NP-16041";
                    await RunAsync(search, search.SearchAssetCommand);
                    await RunAsync(search, search.AddAssetToServiceOrderCommand, search.Model.ClientAssetViews.Single());

                    await RunAsync(search, search.CreateAssetCommand);
                    var create = await TopAsync<AssetCreatePopupViewModel>();
                    // The client's sites load after the popup opens; a site can only be chosen
                    // once they are there.
                    await UntilAsync(() => create.Model.ClientSites != null);
                    create.Model.ProductSearchString = "APG";
                    // "APG" must match exactly one product for the Single in the next step.
                    await RunAsync(create, create.SearchProductCommand);
                    create.SelectProductCommand.Execute(create.Model.ClientProductViews.Single());
                    // The site is chosen by name and stored as its id, the form the model keeps.
                    create.Model.AssetSiteId = create.Model.ClientSites.Single(site => site.SiteName == "North Plant").SiteId;
                    create.Model.AssetSerialnumber = "APG-16001";
                    await RunAsync(create, create.NewAssetAddToOrderCommand);
                    // The search popup adds the created asset to the order and closes.
                    await UntilAsync(() => Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Count == 0);

                    // The search finds the created asset beside the field asset.
                    await RunAsync(detail, detail.ShowAssetSearchPopupCommand);
                    search = await TopAsync<AssetSearchPopupViewModel>();
                    search.Model.AssetSearchString = "APG-160";
                    await RunAsync(search, search.SearchAssetCommand);
                    // "APG-160" matches both the created asset and the field asset; the serials
                    // are sorted so the comparison ignores list order.
                    Assert.Equal(new[] { "APG-16001", "APG-16041" }, search.Model.ClientAssetViews.Select(view => view.SerialNumber).OrderBy(serial => serial));
                });

                using (var context = new DatabaseContext(ProgramContainer.Container.GetInstance<ISqLite>()))
                {
                    // The order now holds three items: the two added assets and the seed's
                    // DPG-10003, reached through each item's service record.
                    var serials = context.Set<ServiceOrderItem>().Where(item => item.ServiceOrderId == orderId)
                        .Select(item => item.AssetServiceRecord.Asset.SerialNumber).OrderBy(serial => serial).ToList();
                    Assert.Equal(new[] { "APG-16001", "APG-16041", "DPG-10003" }, serials);
                }
            }
            finally
            {
                await SyncedSeed.EnsureAsync();
            }
        }

        /// <summary>
        /// On an order of the client synced in through the client manager, adds the item's asset to
        /// the master agreement's system item.
        /// </summary>
        [Fact]
        public async Task An_order_asset_is_added_to_the_item_of_the_order_s_master_agreement()
        {
            // The fresh folder syncs client 16001 as well, so its order and agreement exist
            // locally.
            await SyncWithClientsAsync();
            try
            {
                await OnUiAsync(async () =>
                {
                    // SO-16501 of Harbor Water Works, under the seed's agreement 16506 whose item 16507 covers SYS-16502.
                    var detail = await OpenAsync<OrderItemsListViewModel>(new OrderItemsListViewNavigationData { ServiceOrderId = 16501 });
                    // The order's single item is the command's parameter.
                    await RunAsync(detail, detail.ShowAddToServiceAgreementPopupCommand, detail.Model.ServiceOrderItemsList.Single());
                    var popup = await TopAsync<AddAssetToAgreementPopupViewModel>();
                    // The popup shows the asset behind the agreement's item.
                    Assert.Equal("Gauge calibration system", popup.MasterAgreementAssetView.AssetName);
                    await RunAsync(popup, popup.AddAssetToAgreementCommand);
                });

                using (var context = new DatabaseContext(ProgramContainer.Container.GetInstance<ISqLite>()))
                {
                    // Item 16508 now points at agreement item 16507, and exactly one link ties
                    // component 16503 to system 16502.
                    Assert.Equal(16507, context.Set<ServiceOrderItem>().Single(item => item.Id == 16508).ServiceAgreementItemId);
                    Assert.Single(context.Set<AssetSystemComponent>().Where(row => row.AssetSystemId == 16502 && row.AssetComponentId == 16503).ToList());
                }
            }
            finally
            {
                await SyncedSeed.EnsureAsync();
            }
        }

        /// <summary>
        /// Shows the client's shipping address on an order, then opens it in the map, once with the
        /// address's own country and once without.
        /// </summary>
        [Fact]
        public async Task The_client_address_of_an_order_is_shown_and_opened_in_the_map()
        {
            await SyncWithClientsAsync();
            // Opening the map is seen as text written to Console.Out, so output is sent to the map
            // writer and the original is kept to be restored.
            var console = Console.Out;
            var map = new StringWriter();
            try
            {
                await OnUiAsync(async () =>
                {
                    // SO-16501's shipping address.
                    var detail = await OpenAsync<OrderItemsListViewModel>(new OrderItemsListViewNavigationData { ServiceOrderId = 16501 });
                    Assert.Contains("2 Dock Street", detail.Model.ClientShippingAddress);
                    // Redirected only after the page has loaded, so the writer holds only what the
                    // address opening writes.
                    Console.SetOut(map);
                    await RunAsync(detail, detail.OpenClientAddressCommand);
                    // Without a country of its own, the address opens with its state's country.
                    detail.Model.OrderInfoModel.ShippingAddress.Country = null;
                    // Cleared so that only the second opening's text remains for the final check.
                    map.GetStringBuilder().Clear();
                    await RunAsync(detail, detail.OpenClientAddressCommand);
                });
            }
            finally
            {
                // Console output is restored before the seed is handed back, so later output is
                // not captured.
                Console.SetOut(console);
                await SyncedSeed.EnsureAsync();
            }
            // Checked after the finally block, on the second opening: the state's country fills in
            // for the null country.
            Assert.Contains("2 Dock Street, Portside, Harbor State, 16505, Utopia", map.ToString());
        }

        /// <summary>
        /// A new data folder whose first sync is the one after choosing the internal orders and Harbor Water Works in the
        /// client manager: that client's orders and agreements come down only then. The tests give the shared folder back.
        /// </summary>
        private static async Task SyncWithClientsAsync()
        {
            // Pointing SYDABEX_DATA at a new GUID-named temp folder gives the program an empty
            // data folder, so the next sync is its first one.
            var container = ProgramContainer.Container;
            Environment.SetEnvironmentVariable("SYDABEX_DATA", Path.Combine(Path.GetTempPath(), "sydabex-seed-" + Guid.NewGuid()));
            // The port preference points the app at the seed's sync server.
            Preferences.Set("DefaultPort", SyncedSeed.Server.Port.ToString());
            using (AsyncScopedLifestyle.BeginScope(container))
            {
                // Logs in as the seed technician; Single requires exactly one domain, and
                // authorization must succeed before the sync.
                var login = new LoginPageModel();
                var domains = await login.GetDomainsAsync("tech@demo.example", "demo");
                Assert.True((await login.AuthorizeAsync("tech@demo.example", "demo", domains.DomainModels.Single())).Success);
                // Passes the own company and client 16001 as the chosen companies, so that
                // client's orders and agreements come down in this sync.
                await container.GetInstance<ISyncManager>().SyncAll(App.AuthToken.ToString(), App.CurrentCompanyId, App.CurrentEmployeeId,
                    App.CurrentDomain, new[] { App.CurrentCompanyId, 16001 });
            }
        }

        /// <summary>
        /// The container is asked for the service on each use, rather than holding one instance.
        /// </summary>
        private static INavigationService Navigation => ProgramContainer.Container.GetInstance<INavigationService>();

        /// <summary>Runs a test's steps on the UI thread, where the app runs its commands and the awaits after them.</summary>
        private static Task OnUiAsync(Func<Task> steps)
        {
            // The host platform is installed first; a new App is made only when
            // Application.Current is not already one. The returned task completes when the steps'
            // own task does.
            ProgramUi.UseHostPlatform();
            if (!(Application.Current is App))
            {
                Application.Current = ProgramUi.NewApp();
            }
            return Device.InvokeOnMainThreadAsync(steps);
        }

        /// <summary>Opens the page of a view model as the first one of a new navigation page, with no page or popup left from before.</summary>
        private static async Task<TViewModel> OpenAsync<TViewModel>(INavigationData data = null) where TViewModel : BaseViewModel
        {
            // Pops every open popup one at a time until the popup stack is empty.
            while (Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Count > 0)
            {
                await Navigation.PopPopupAsync();
            }
            // Open pages are closed and replaced by a new navigation page whose placeholder root
            // sits under the page being opened.
            ProgramUi.ClosePages();
            Application.Current.MainPage = new NavigationPage(new ContentPage());
            await Navigation.NavigateToAsync<TViewModel>(data, false, false);
            return await TopAsync<TViewModel>();
        }
    }
}

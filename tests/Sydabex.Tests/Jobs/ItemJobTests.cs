/*
 * Drives the item pages of the synchronized seed through the app's own view models, navigation
 * service and container, and checks the results both on the view models and in the device's SQLite
 * database. Each test resolves ProgramContainer.Container, puts in the host platform with a fresh
 * navigation page and an empty popup stack, and runs its flow inside an async scope. Tests whose
 * changes other tests must not see point SYDABEX_DATA at a fresh folder from
 * SyncedSeed.FreshAsync, and Dispose puts the variable back. One test also reads the sync server's
 * JSON table files. All tests share the SyncedSeed.Users collection, so xUnit runs them one after
 * another.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using SimpleInjector.Lifestyles;
using Sydabex.Core.Helpers;
using Sydabex.Core.Lib.Enums;
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Persistence.Uow;
using Sydabex.Database.Interfaces;
using Sydabex.Entities.Assets;
using Sydabex.Entities.Measurements;
using Sydabex.Entities.Orders;
using Sydabex.Mobile;
using Sydabex.Mobile.Enums;
using Sydabex.Mobile.Mvvm.NavigationModels;
using Sydabex.Mobile.Mvvm.ViewModels.Common;
using Sydabex.Mobile.Mvvm.ViewModels.Measurements;
using Sydabex.Mobile.Mvvm.ViewModels.OrderItems;
using Sydabex.Mobile.Mvvm.ViewModels.OrderItems.OrderItemParts;
using Sydabex.Mobile.Mvvm.ViewModels.Alerts;
using Sydabex.Mobile.Mvvm.DataModels.OrderItems;
using Sydabex.Mobile.NavigationServices;
using Sydabex.Mobile.Synchronization.Services.Managers;
using Sydabex.Services.Services.Orders.Interfaces;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xunit;
using static Sydabex.Tests.ProgramUi;

namespace Sydabex.Tests.Jobs
{
    /// <summary>The item pages of a synchronized order (item 2 of SO-1001), through the program's own view models.</summary>
    [Collection(SyncedSeed.Users)]
    public class ItemJobTests : IDisposable
    {
        // The synchronized folders these tests log in to are left for the data folder the run had before.
        private readonly string _data = ProgramContainer.Container == null ? null : Environment.GetEnvironmentVariable("SYDABEX_DATA");

        /// <summary>
        /// xUnit builds a new instance for each test, so this restores the value read when that
        /// test's instance was built. If the container was null then, _data is null, and setting
        /// null removes the variable.
        /// </summary>
        public void Dispose() => Environment.SetEnvironmentVariable("SYDABEX_DATA", _data);

        /// <summary>
        /// A new context on every call, so assertions read what the app has written to the database
        /// rather than entities held by the view models. Callers dispose it with a using block.
        /// </summary>
        private static DatabaseContext Db() => new DatabaseContext(ProgramContainer.Container.GetInstance<ISqLite>());

        /// <summary>The host's platform and the app with a navigation page, for flows that navigate; no popup left from other tests.</summary>
        private static async Task UseHostPlatformAsync()
        {
            // The host platform is set up before the app object is created, because the app is
            // built on that platform.
            ProgramUi.UseHostPlatform();
            // A new NavigationPage root, so NavigationStack.Last() in the tests refers to pages
            // that this test pushed.
            Application.Current = ProgramUi.NewApp(new NavigationPage(new ContentPage()));
            // Popups left open by an earlier test would otherwise be found by PopupStack.Last().
            await PopupNavigation.Instance.PopAllAsync();
        }

        /// <summary>
        /// Works on item 2 of order 1 in the shared synchronized folder, so its writes stay visible
        /// to the later tests that use EnsureAsync.
        /// </summary>
        [Fact]
        public async Task Checklist_commences_work_adds_a_task_with_details_saves_comments_cycles_the_check_and_removes_the_task()
        {
            await SyncedSeed.EnsureAsync();
            var container = ProgramContainer.Container;
            await UseHostPlatformAsync();
            // Services with an async-scoped lifestyle live until this block ends, after ClosePages
            // has run.
            using (AsyncScopedLifestyle.BeginScope(container))
            {
                // The checklist loads its item within the current service order, so the order is
                // set before navigating.
                Settings.CurrentServiceOrderId = 1;
                await container.GetInstance<INavigationService>().NavigateToAsync<ChecklistViewModel>(new ChecklistViewNavigationModel { ServiceOrderItemId = 2 });
                var checklist = await TopAsync<ChecklistViewModel>();
                var model = checklist.Model;
                // The level's own task (the hourly "Repair labour") shows on the page among the tasks.
                System.Collections.Generic.IEnumerable<Element> Visible(Element element) => ((IElementController)element).LogicalChildren
                    .Where(child => (child as VisualElement)?.IsVisible != false).SelectMany(child => new[] { child }.Concat(Visible(child)));
                // Visible walks the logical tree and skips any child whose IsVisible is false,
                // together with everything under it. The label must therefore sit on a branch that
                // is shown, not merely exist on the page.
                await UntilAsync(() => Visible(Application.Current.MainPage.Navigation.NavigationStack.Last()).OfType<Label>().Any(label => label.Text == "Repair labour"));

                await RunAsync(checklist, checklist.CommenceWorkCommand);
                Assert.True(model.IsCommenced);

                // The As Found and As Left code buttons list the item's group's own notes; the picked code is added to the task's details.
                string[] listed = null;
                // Forms pages hold action sheet requests back until the platform is enabled.
                // Setting this lets the request reach the MessagingCenter subscription below.
                Application.Current.MainPage.IsPlatformEnabled = true;
                // The handler keeps the offered buttons and answers with the first one, so the
                // picked codes are "OOT" for As Found and "ADJ" for As Left. The database check on
                // task 17000 expects exactly these.
                MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName, (page, sheet) =>
                {
                    listed = sheet.Buttons.ToArray();
                    sheet.SetResult(listed.First());
                });
                // Both code lists are requested for the item's default task, which is the level's
                // "Repair labour" task.
                await RunAsync(checklist, checklist.ShowAsFoundTaskCodesCommand, model.DefaultTaskDetailView);
                Assert.Equal(new[] { "OOT - Out of tolerance", "DMG - Damaged" }, listed);
                await RunAsync(checklist, checklist.ShowAsLeftTaskCodesCommand, model.DefaultTaskDetailView);
                Assert.Equal(new[] { "ADJ - Adjusted", "RPR - Repaired" }, listed);
                // Unsubscribed here so that later action sheets in the run are not answered
                // automatically.
                MessagingCenter.Unsubscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName);

                // The add row's model carries the new task's name into the command.
                model.AddTaskDetailViews.TaskName = "Seal";
                await RunAsync(checklist, checklist.AddOrderItemTaskCommand, model.AddTaskDetailViews);
                // Single requires exactly one "Seal" task. The removal at the end of the test
                // keeps this true for a later run on the same folder.
                var task = model.TaskDetailViews.Single(item => item.TaskName == "Seal");
                task.AsFoundDetails = "worn";
                // Changing the property alone does not save it; the details reach the database
                // through this command.
                await RunAsync(checklist, checklist.AsFoundDetailsChangedCommand, task);

                model.ServiceComments = "Gauge cleaned";
                await RunAsync(checklist, checklist.SeviceCommentsUpdateCommand);
                model.PrivateComments = "Call before the next visit";
                await RunAsync(checklist, checklist.PrivateCommentsUpdateCommand);
                // This command fills AsFoundCheck; the database check later requires it to be
                // non-null and equal to the model's value.
                await RunAsync(checklist, checklist.ServiceAsFoundCheckUpdateCommand);
                // The task "Next check on [Due:Date]" shows a date field; the date popup sends the picked date.
                var due = model.TaskDetailViews.SelectMany(item => item.ServiceOrderItemFields).Single(field => field.Model.Type == ServiceOrderItemFieldType.Date);
                // The date field listens under the enum name formatted with "G". The test sends 15
                // January 2027, as the date popup would, then waits until the field has the value
                // and is no longer busy.
                MessagingCenter.Send<BaseViewModel, DateTime>(checklist, MessagingEnum.ServiceOrderItemFieldDateSelected.ToString("G"), new DateTime(2027, 1, 15));
                await UntilAsync(() => due.Model.DateValue != null && !due.IsBusy);

                using (var db = Db())
                {
                    var item = db.Set<ServiceOrderItem>().Single(row => row.Id == 2);
                    // The test expects commencing work to record the logged-in employee as the
                    // item's checker.
                    Assert.Equal(App.CurrentEmployeeId, item.CheckedById);
                    Assert.Equal("Gauge cleaned", item.ServiceComments);
                    Assert.Equal("Call before the next visit", item.PrivateComments);
                    Assert.Equal(model.AsFoundCheck, item.AsFoundCheck);
                    Assert.NotNull(item.AsFoundCheck);
                    Assert.Equal("worn", db.Set<ServiceOrderItemTask>().Single(row => row.Id == task.Id).AsFoundDetails);
                    var labour = db.Set<ServiceOrderItemTask>().Single(row => row.Id == 17000);
                    // The picked codes are compared after trimming, since they are added to the
                    // existing task details.
                    Assert.Equal(("OOT", "ADJ"), (labour.AsFoundDetails.Trim(), labour.AsLeftDetails.Trim()));
                    // The field's value is stored as text, so it is parsed back before comparing
                    // with the picked date.
                    Assert.Equal(new DateTime(2027, 1, 15), DateTime.Parse(db.Set<ServiceOrderItemField>().Single(row => row.Id == 17000).Value));
                }

                // Removes the task added above, so the shared folder is left without it.
                await RunAsync(checklist, checklist.RemoveOrderItemTaskCommand, task);
                Assert.DoesNotContain(model.TaskDetailViews, item => item.TaskName == "Seal");
                ProgramUi.ClosePages();
            }
        }

        /// <summary>
        /// Changes item 2's group and level on a fresh folder, because the new level and group
        /// persist and would change what the other tests see.
        /// </summary>
        [Fact]
        public async Task Service_level_popup_lists_the_groups_level_with_its_price_and_options_and_applies_the_level_with_a_ticked_option()
        {
            // The level change is kept from the other tests, so this works on a folder of its own.
            Environment.SetEnvironmentVariable("SYDABEX_DATA", await SyncedSeed.FreshAsync());
            var container = ProgramContainer.Container;
            await UseHostPlatformAsync();
            using (AsyncScopedLifestyle.BeginScope(container))
            {
                Settings.CurrentServiceOrderId = 1;
                // Resolved and initialized directly rather than navigated to, so the checklist
                // exists without a page being pushed for it.
                var checklist = container.GetInstance<ChecklistViewModel>();
                await checklist.InitializeAsync(new ChecklistViewNavigationModel { ServiceOrderItemId = 2 });
                var popup = container.GetInstance<ChangeServiceLevelPopupViewModel>();
                // The popup is initialized for the same item as the checklist.
                await popup.InitializeAsync(new ChangeServiceLevelPopupViewNavigationModel { ServiceOrderItemId = 2 });
                var data = popup.DataModel;

                // The group picker selects the item's group (the first one here), then the user picks "Gauge repair".
                data.SelectedServiceGroup = data.ServiceGroups.Single(group => group.Text == "Gauge repair");
                // Both the selected entry and its id are set, as the picker would set them, before
                // the command reads them.
                data.ServiceGroupId = data.SelectedServiceGroup.Value;
                await RunAsync(popup, popup.ChangeServiceGroupCommand);
                // "Gauge repair" offers only one level, Repair.
                Assert.Equal("Repair", Assert.Single(data.ServiceLevels).ServiceLevelName);
                // The item's level (Calibration) is not among them: the popup says so and chooses none, so the user picks Repair.
                Assert.Equal((true, (int?)null), (data.IsServiceLevelNotAvailable, data.ServiceLevelId));
                // Index 0 picks Repair, the only level listed.
                data.SelectedServiceLevelIndex = 0;
                await RunAsync(popup, popup.ChangeServiceLevelCommand);
                var option = Assert.Single(data.ServiceOptions);
                Assert.Equal("Seal replacement", option.ServiceOptionName);
                // The model's own level query for level 17000 of this item is expected to return
                // one entry, priced at 120.
                var levels = await popup.Model.GetServiceLevelsAsync(2, data.CategoryId, 17000, data.ClientCompanyId, App.CurrentCompanyId, data.ServicePricingId, data.CurrencyId);
                Assert.Equal(120m, Assert.Single(levels).Price);

                // Ticks the single option, marks the change to apply to every unassigned item, and
                // then commits the update.
                popup.ServiceLevelOptionIsCheckedSwitchCommand.Execute(option);
                popup.ApplyToAllUnassignedCommand.Execute(null);
                await RunAsync(popup, popup.ServiceLevelUpdateCommand);
                // ServiceLevelUpdated reloads the item's checklist (or opens it again), which shows the new level.
                bool Reloaded() => Application.Current.MainPage.Navigation.NavigationStack.Select(page => page.BindingContext).OfType<ChecklistViewModel>().Append(checklist)
                    .Any(page => page.ServiceOrderItemId == 2 && page.OrderItemInfoViewModel?.Model.ServiceLevelName == "Repair");
                // Polls for up to 200 × 50 ms, which is 10 seconds, then asserts so that a timeout
                // fails with a clear message.
                for (var i = 0; i < 200 && !Reloaded(); i++) await Task.Delay(50);
                Assert.True(Reloaded());
                // The checklist shows the new level's task (named after the level) as the item's default task.
                var shown = Application.Current.MainPage.Navigation.NavigationStack.Select(page => page.BindingContext).OfType<ChecklistViewModel>().Append(checklist)
                    .First(page => page.ServiceOrderItemId == 2 && page.OrderItemInfoViewModel?.Model.ServiceLevelName == "Repair");
                // The reload is done (it ends by clearing the back stack, which must not reach the next test's pages).
                await UntilAsync(() => shown.Model.DefaultTaskDetailView?.TaskName == "Repair" && !shown.IsBusy && !checklist.IsBusy);
                // The ticked option's task is on the checklist too.
                Assert.Contains(shown.Model.TaskDetailViews, task => task.TaskName == "Seal replacement");
                // The item's reports, the order's reports and the order summary's base charge find the new level's priced task.
                Assert.Equal(17000, await container.GetInstance<IOrderItemService>().GetServiceLevelIdByItemAsync(2));
                // Order 1's level ids, sorted: 1 for item 1, which keeps Calibration, and 17000
                // for item 2's new Repair level.
                Assert.Equal(new[] { 1, 17000 }, (await container.GetInstance<IUnitOfWork>().ServiceOrderItemRepository.GetServiceOrderItemLevelIdsAsync(1)).OrderBy(id => id));
                // The order summary's base charge for item 2 follows the new level's price of 120.
                Assert.Equal(120m, (await container.GetInstance<Sydabex.Mobile.Reporting.Service.Services.Interface.IOrderService>().GetServiceOrderItemReportsByItemsAsync(new[] { 2 })).First().ServiceChargeBase);
                // The pages are closed with the directly created view models passed in, since they
                // were never pushed.
                ProgramUi.ClosePages(checklist, popup);
            }
            // Read after the scope has ended, from a new context on the same fresh folder.
            using (var db = Db())
            {
                var items = db.Set<ServiceOrderItem>().Where(row => row.ServiceOrderId == 1).ToDictionary(row => row.Id);
                Assert.Equal((17000, "Repair"), (items[2].ServiceGroupId, items[2].ServiceLevel));
                // Item 1 has its level (Calibration), so applying to all unassigned leaves it.
                Assert.Equal((1, "Calibration"), (items[1].ServiceGroupId, items[1].ServiceLevel));
            }
        }

        /// <summary>
        /// Reassigns the order's service level, which rebuilds item 1's measurement forms, and then
        /// syncs everything.
        /// </summary>
        [Fact]
        public async Task A_sync_after_the_order_service_level_keeps_the_rebuilt_forms_points_on_the_device_and_the_server()
        {
            // The level rebuilds item 1's forms, which the other tests use as seeded, so this works on a folder of its own.
            Environment.SetEnvironmentVariable("SYDABEX_DATA", await SyncedSeed.FreshAsync());
            var container = ProgramContainer.Container;
            await UseHostPlatformAsync();
            using (AsyncScopedLifestyle.BeginScope(container))
            {
                // The order's item list for order 1, which owns the reassign command.
                await container.GetInstance<INavigationService>().NavigateToAsync<OrderItemsListViewModel>(new OrderItemsListViewNavigationData { ServiceOrderId = 1 });
                var detail = await TopAsync<OrderItemsListViewModel>();
                var items = detail.Model.ServiceOrderItemsList;
                // Run on the UI loop, so the confirmation alert and the list refresh do not race
                // the page's own updates.
                await Device.InvokeOnMainThreadAsync(async () =>
                {
                    await RunAsync(detail, detail.ReassignServiceLevelCommand);
                    var confirmation = await TopAsync<AlertViewModel>();
                    await RunAsync(confirmation, confirmation.AcceptCommand);
                    // The wait ends when the list object has been replaced, not merely changed,
                    // and the page is no longer busy.
                    await UntilAsync(() => detail.Model.ServiceOrderItemsList != items && !detail.IsBusy);
                });
                ProgramUi.ClosePages();
                // A full sync with the logged-in token, company, employee and domain. The last
                // argument passes no ids.
                await container.GetInstance<ISyncManager>().SyncAll(App.AuthToken.ToString(), App.CurrentCompanyId, App.CurrentEmployeeId, App.CurrentDomain, new int[0]);
            }
            // The server keeps each table as a JSON array, so these are the point ids the server
            // holds after the sync.
            var stored = JArray.Parse(File.ReadAllText(Path.Combine(SyncedSeed.Server.Data, "measurementpoints.json"))).Select(row => (int)row["Id"]);
            using (var db = Db())
            {
                foreach (var type in new[] { MeasurementBatchType.AsFound, MeasurementBatchType.AsLeft })
                {
                    // Single requires exactly one As Found and one As Left batch for item 1 after
                    // the rebuild.
                    var batch = db.Set<MeasurementBatch>().Single(row => row.ServiceOrderItemId == 1 && row.BatchType == type);
                    var points = db.Set<MeasurementPoint>().Where(point => point.MeasurementSet.MeasurementBatchId == batch.Id).OrderBy(point => point.DisplayOrder).ToList();
                    // Ordered by DisplayOrder, each batch's points are "50 psi" and then "100
                    // psi".
                    Assert.Equal(new[] { "50 psi", "100 psi" }, points.Select(point => point.SpecificationName));
                    // Every rebuilt point id on the device is also present on the server, so the
                    // sync kept device and server ids matching.
                    Assert.All(points, point => Assert.Contains(point.Id, stored));
                }
            }
        }

        /// <summary>
        /// Uses the shared folder; the tag, notes and status written to items 2 and 3 stay in it
        /// for later tests.
        /// </summary>
        [Fact]
        public async Task Item_info_steps_to_the_previous_item_finds_a_tag_of_another_order_edits_the_service_tag_and_sets_a_custom_status()
        {
            await SyncedSeed.EnsureAsync();
            var container = ProgramContainer.Container;
            await UseHostPlatformAsync();
            using (AsyncScopedLifestyle.BeginScope(container))
            {
                Settings.CurrentServiceOrderId = 1;
                // The checklist view model of the page at the top of the navigation stack, or null
                // while another kind of page is on top.
                ChecklistViewModel Top() => Application.Current.MainPage.Navigation.NavigationStack.Last().BindingContext as ChecklistViewModel;
                await container.GetInstance<INavigationService>().NavigateToAsync<ChecklistViewModel>(new ChecklistViewNavigationModel { ServiceOrderItemId = 2 });
                var info = Top().OrderItemInfoViewModel;
                Assert.Equal(2, info.Model.ServiceOrderItemId);

                // Steps from item 2 back to item 1 in the same order.
                await RunAsync(info, info.NavigateToPreviousOrderItemCommand);
                // Polls for up to 100 × 50 ms, which is 5 seconds, until the top page shows item
                // 1.
                for (var i = 0; i < 100 && Top()?.OrderItemInfoViewModel?.Model.ServiceOrderItemId != 1; i++) await Task.Delay(50);
                info = Top().OrderItemInfoViewModel;
                Assert.Equal(1, info.Model.ServiceOrderItemId);

                // The item's page is now the only one: ">" and "Go" with a number open their item on it again.
                await RunAsync(info, info.NavigateToNextOrderItemCommand);
                await UntilAsync(() => Top()?.OrderItemInfoViewModel?.Model.ServiceOrderItemId == 2);
                info = Top().OrderItemInfoViewModel;
                // The search text "1" is matched as an item number within the current order.
                info.SearchText = "1";
                await RunAsync(info, info.NavigateToOrderItemBySearchTextCommand);
                await UntilAsync(() => Top()?.OrderItemInfoViewModel?.Model.ServiceOrderItemId == 1);
                info = Top().OrderItemInfoViewModel;

                // The tag of item 3 (SO-1002) is not in this order: the navigation popup offers its order, and "Ok" opens the item.
                info.SearchText = "T-17003";
                await RunAsync(info, info.NavigateToOrderItemBySearchTextCommand);
                var other = Assert.IsType<OrderItemNavigationPopupViewModel>(PopupNavigation.Instance.PopupStack.Last().BindingContext);
                Assert.Equal("SO-1002", other.OrderItemNavigationPopupDataModel.CustomOrderNumber);
                // Accepting the popup opens item 3 of SO-1002.
                other.NavigateToOrderItemCommand.Execute(null);
                await UntilAsync(() => Top()?.OrderItemInfoViewModel?.Model.ServiceOrderItemId == 3);

                var tag = container.GetInstance<EditServiceTagPopupViewModel>();
                // The popup edits the vendor row 17000 for item 2. The database check reads the
                // same row.
                await tag.InitializeAsync(new EditServiceTagPopupViewNavigationModel { ServiceOrderItemId = 2, AssetVendorId = 17000 });
                tag.ServiceTag = "T-17002";
                tag.ServiceNotes = "Mounted on line 2";
                await RunAsync(tag, tag.SaveChangesCommand);

                var status = container.GetInstance<OrderItemWorkStatusPopupViewModel>();
                await status.InitializeAsync(new OrderItemWorkStatusPopupViewNavigationModel { ServiceOrderItemId = 2 });
                // A delayed status is picked by its custom name; the item stores both Delayed and
                // "Awaiting parts".
                await RunAsync(status, status.ChangeCustomWorkStatusCommand, status.Model.DelayedWorkStatusModels.Single(view => view.CustomWorkStatus == "Awaiting parts"));
                ProgramUi.ClosePages(tag, status);
            }
            using (var db = Db())
            {
                var vendor = db.Set<AssetVendor>().Single(row => row.Id == 17000);
                Assert.Equal(("T-17002", "Mounted on line 2"), (vendor.VendorTag, vendor.VendorNotes));
                var item = db.Set<ServiceOrderItem>().Single(row => row.Id == 2);
                Assert.Equal((WorkStatus.Delayed, "Awaiting parts"), (item.WorkStatus, item.CustomWorkStatus));
            }
        }

        /// <summary>
        /// Uses the shared folder, and the added line is deleted at the end so the part totals
        /// return to 0.
        /// </summary>
        [Fact]
        public async Task Parts_and_labor_adds_a_part_turns_it_into_hourly_labor_and_deletes_it_with_the_totals_following()
        {
            await SyncedSeed.EnsureAsync();
            var container = ProgramContainer.Container;
            await UseHostPlatformAsync();
            using (AsyncScopedLifestyle.BeginScope(container))
            {
                Settings.CurrentServiceOrderId = 1;
                await container.GetInstance<INavigationService>().NavigateToAsync<ChecklistViewModel>(new ChecklistViewNavigationModel { ServiceOrderItemId = 2 });
                var checklist = await TopAsync<ChecklistViewModel>();
                // On the UI loop, as a tap: the page change then doesn't race the page's own updates.
                await Device.InvokeOnMainThreadAsync(() => RunAsync(checklist, checklist.GotoPartsLaborCommand));
                var parts = await TopAsync<PartsLaborViewModel>();

                // "Add misc item": a new line is dated today and taxable.
                await RunAsync(parts, parts.OrderItemPartPopupCommand);
                // The popup's defaults for a new line are checked before any field is filled in.
                var popup = await TopAsync<OrderItemPartPopupViewModel>();
                Assert.Equal(DateTime.Today, popup.ChargeDate?.Date);
                Assert.True(popup.SwitchIsTaxable);
                popup.Name = "Gasket";
                popup.Price = 12.5m;
                popup.Quantity = 2;
                await RunAsync(popup, popup.SaveOrderItemPartCommand);
                await UntilAsync(() => parts.OrderItemPartViews?.Any(line => line.Name == "Gasket") == true);
                // 12.50 × 2 = 25 for the only line on the item.
                Assert.Equal(25m, parts.OrderItemTotalCharge);

                // Edited into labor: 90 minutes at 12.50 an hour.
                await RunAsync(parts, parts.OrderItemPartPopupCommand, parts.OrderItemPartViews.Single(line => line.Name == "Gasket"));
                var edit = await TopAsync<OrderItemPartPopupViewModel>(popup);
                // Switches the line to hourly pricing, so the price is read as an hourly rate.
                edit.SwitchIsHourlyPricingCommand.Execute(null);
                edit.TimeSpentInMinutes = 90;
                await RunAsync(edit, edit.SaveOrderItemPartCommand);
                await UntilAsync(() => parts.OrderItemPartViews?.Single(line => line.Name == "Gasket").IsHourlyPricing == true);
                // 90 minutes at 12.50 an hour: 1.5 × 12.50 = 18.75.
                Assert.Equal(18.75m, parts.OrderItemTotalCharge);

                await RunAsync(parts, parts.DeleteOrderItemPartCommand, parts.OrderItemPartViews.Single(line => line.Name == "Gasket"));
                // Deleting asks for confirmation in an alert popup, which is accepted here.
                var confirm = Assert.IsType<AlertViewModel>(PopupNavigation.Instance.PopupStack.Last().BindingContext);
                confirm.AcceptCommand.Execute(null);
                await UntilAsync(() => parts.OrderItemPartViews?.Any(line => line.Name == "Gasket") == false);
                // With the line gone, the total falls back to 0.
                Assert.Equal(0m, parts.OrderItemTotalCharge);
                ProgramUi.ClosePages();
            }
        }

        /// <summary>
        /// Uses the shared folder, and the time, charge and parts override written here remain in
        /// it.
        /// </summary>
        [Fact]
        public async Task Charges_show_the_totals_and_status_history_price_the_hourly_task_by_its_time_and_override_the_parts_total()
        {
            await SyncedSeed.EnsureAsync();
            var container = ProgramContainer.Container;
            await UseHostPlatformAsync();
            using (AsyncScopedLifestyle.BeginScope(container))
            {
                Settings.CurrentServiceOrderId = 1;
                // A status change for the history.
                var status = container.GetInstance<OrderItemWorkStatusPopupViewModel>();
                await status.InitializeAsync(new OrderItemWorkStatusPopupViewNavigationModel { ServiceOrderItemId = 2 });
                // Setting In Progress leaves an entry in the status history that the charges page
                // shows.
                await RunAsync(status, status.ChangeWorkStatusCommand, WorkStatus.InProgress);
                // Cleaned up by hand, since this popup view model was resolved directly and never
                // pushed.
                status.Cleanup();

                await container.GetInstance<INavigationService>().NavigateToAsync<ChecklistViewModel>(new ChecklistViewNavigationModel { ServiceOrderItemId = 2 });
                var checklist = await TopAsync<ChecklistViewModel>();
                // On the UI loop, as a tap: the page change then doesn't race the page's own updates.
                await Device.InvokeOnMainThreadAsync(() => RunAsync(checklist, checklist.GotoChargesCommand));
                // ChargesViewModel is internal to the app: its members are read by name.
                var charges = await TopAsync<BaseMeasurementsViewModel>(checklist);
                // Get reads a public property by name from the charges view model through
                // reflection.
                object Get(string name) => charges.GetType().GetProperty(name).GetValue(charges);
                Assert.Equal("ChargesViewModel", charges.GetType().Name);
                object Of(object row, string name) => row?.GetType().GetProperty(name).GetValue(row);
                // Matching "rogress" accepts both "In progress" and "In Progress" in the history's
                // status names.
                Assert.Contains(((System.Collections.IEnumerable)Get("OrderItemStatusHistoryViews")).Cast<object>(),
                    row => ((string)Of(Of(row, "Value"), "SelectedStatusName"))?.Contains("rogress") == true);

                // The hourly "Repair labour" task is given 45 minutes.
                var labour = ((System.Collections.Generic.IEnumerable<OrderItemTaskPricingDataModel>)Get("TaskPrices")).Single(task => task.TaskName == "Repair labour");
                labour.TimeSpent = 45;
                // The time is committed through this command, which reprices the task.
                await RunAsync(charges, (System.Windows.Input.ICommand)Get("ChangeTimeSpentCommand"), labour);
                // The service total's field shows the total priced by the new time.
                Assert.Equal("45.00", Get("ServiceTotalText"));

                // Turns on the parts total override before a value is typed.
                await RunAsync(charges, (System.Windows.Input.ICommand)Get("OverridePartsTotalCommand"));
                // Typed and left on the UI loop, as a user does: the entry's binding there then doesn't write "99" back over the formatted text.
                await Device.InvokeOnMainThreadAsync(() =>
                {
                    charges.GetType().GetProperty("PartsTotalText").SetValue(charges, "99");
                    return RunAsync(charges, (System.Windows.Input.ICommand)Get("ChangePartsTotalCommand"));
                });
                // The typed 99 comes back formatted with two decimals.
                Assert.Equal("99.00", Get("PartsTotalText"));
                ProgramUi.ClosePages();
            }
            using (var db = Db())
            {
                var task = db.Set<ServiceOrderItemTask>().Single(row => row.Id == 17000);
                // Task 17000 stores the 45 minutes, and its charge comes to 45.
                Assert.Equal((45m, 45m), (task.TimeSpent, task.ServiceCharge));
                var item = db.Set<ServiceOrderItem>().Single(row => row.Id == 2);
                // The override flag is stored with the overridden parts total of 99.
                Assert.Equal((99m, true), (item.PartsTotal, item.OverridePartsTotal));
            }
        }

        /// <summary>
        /// Uses a fresh folder, because changing item 3's level would affect the shared seed.
        /// </summary>
        [Fact]
        public async Task Service_level_change_on_an_item_with_a_service_tag_prices_the_level_task_by_the_tag()
        {
            // Item 3 (SO-1002) has the asset tag T-17003, which prices the Repair task at 95 instead of 120.
            Environment.SetEnvironmentVariable("SYDABEX_DATA", await SyncedSeed.FreshAsync());
            var container = ProgramContainer.Container;
            await UseHostPlatformAsync();
            using (AsyncScopedLifestyle.BeginScope(container))
            {
                // Item 3 belongs to order 2, so that order is made current first.
                Settings.CurrentServiceOrderId = 2;
                var checklist = container.GetInstance<ChecklistViewModel>();
                await checklist.InitializeAsync(new ChecklistViewNavigationModel { ServiceOrderItemId = 3 });
                var popup = container.GetInstance<ChangeServiceLevelPopupViewModel>();
                await popup.InitializeAsync(new ChangeServiceLevelPopupViewNavigationModel { ServiceOrderItemId = 3 });
                // The group picker selects its only group, "Gauge repair", whose only level is Repair.
                var data = popup.DataModel;
                // Single fails unless item 3 offers exactly one group.
                data.SelectedServiceGroup = Assert.Single(data.ServiceGroups);
                data.ServiceGroupId = data.SelectedServiceGroup.Value;
                await RunAsync(popup, popup.ChangeServiceGroupCommand);
                Assert.Equal("Repair", Assert.Single(data.ServiceLevels).ServiceLevelName);
                // The update is committed with Repair, the group's only level, and no option is
                // ticked.
                await RunAsync(popup, popup.ServiceLevelUpdateCommand);
                // The wait ends when the checklist shows the Repair task as its default task and
                // is no longer busy.
                await UntilAsync(() => checklist.Model.DefaultTaskDetailView?.TaskName == "Repair" && !checklist.IsBusy);
                ProgramUi.ClosePages(checklist, popup);
            }
            using (var db = Db())
            {
                var task = db.Set<ServiceOrderItemTask>().Single(row => row.ServiceOrderItemId == 3 && row.TaskName == "Repair");
                // Both the price and the service charge of item 3's Repair task are 95, rather
                // than the group's 120.
                Assert.Equal((95m, 95m), (task.Price, task.ServiceCharge));
            }
        }
    }
}

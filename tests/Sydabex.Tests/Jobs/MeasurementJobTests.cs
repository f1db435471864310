using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using MeasurementCommon.Service.Services.Measurements.Interfaces;
using Rg.Plugins.Popup.Services;
using SimpleInjector.Lifestyles;
using Sydabex.Core.Lib.Enums;
using Sydabex.Mobile.Mvvm.NavigationModels;
using Sydabex.Mobile.Mvvm.ViewModels.Alerts;
using Sydabex.Mobile.Mvvm.ViewModels.Common;
using Sydabex.Mobile.Mvvm.ViewModels.Measurements;
using Sydabex.Mobile.Mvvm.ViewModels.Measurements.Conditions;
using Sydabex.Mobile.Mvvm.ViewModels.Measurements.Specifications;
using Sydabex.Mobile.Mvvm.Views.Measurements.Conditions;
using Sydabex.Mobile.Mvvm.Views.Measurements.Specifications;
using Sydabex.Mobile.NavigationServices;
using Sydabex.Mobile;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xunit;
using static Sydabex.Tests.ProgramUi;

namespace Sydabex.Tests.Jobs
{
    /// <summary>The measurement jobs on item 1 of SO-1001 (the seed's As Found / As Left forms), through the program's own view models.</summary>
    [Collection(SyncedSeed.Users)]
    public class MeasurementJobTests : IDisposable
    {
        /// <summary>
        /// The service order item every navigation model and batch lookup in this class targets;
        /// the helpers read it, so all tests work on the same item's As Found and As Left batches.
        /// </summary>
        private const int Item = 1;

        // The synchronized seed is a data folder of its own: the tests after these find the one they had.
        private readonly string _data = ProgramContainer.Container != null ? Environment.GetEnvironmentVariable("SYDABEX_DATA") : null;

        /// <summary>
        /// xUnit creates a new instance of the class for each test and disposes it afterwards, so
        /// the variable is put back to what it was when this test's instance was built. When _data
        /// is null (no container yet, or the variable was unset), setting null removes the variable
        /// from the process.
        /// </summary>
        public void Dispose() => Environment.SetEnvironmentVariable("SYDABEX_DATA", _data);

        /// <summary>
        /// Uses EnsureAsync rather than FreshAsync, and checks the commencement, grading,
        /// recalculation and invalid-reading paths on the As Found form in that order, each step
        /// relying on the state the previous one left.
        /// </summary>
        [Fact]
        public async Task As_found_form_commences_loads_the_points_and_grades_readings()
        {
            // The seed must be ready before any page is opened, because OpenFormAsync looks up the
            // batch id from storage.
            await SyncedSeed.EnsureAsync();
            // The batch id is looked up by item and type inside OpenFormAsync, so the form opens
            // the batch the seed holds at this moment.
            var form = await OpenFormAsync(MeasurementBatchType.AsFound);
            // Popups left by opening the form are cleared so that the alert check after commencing
            // sees only the alerts the commence pushes.
            await PopupNavigation.Instance.PopAllAsync();
            var points = form.MeasurementSetViewModel.Single().MeasurementPoints;
            // The seed's single set holds two points; the end of this test relies on First and
            // Last being different points with their own tolerances.
            Assert.Equal(2, points.Count);

            // Alerts returns the message of every alert popup on the stack, so the equality below
            // also proves the commence raised exactly one alert.
            await RunAsync(form, form.CommenceWorkCommand);
            // The item names no standard group, so the pre-selection reports it; the work is commenced all the same.
            Assert.Equal(new[] { Sydabex.Localization.Properties.Resources.Measurement_ApplySpecification_SpecificationsNotFound }, Alerts());
            // Reopened, the form shows the batch commenced by the technician.
            form = await OpenFormAsync(MeasurementBatchType.AsFound);
            // This form was built anew from storage by OpenFormAsync, so the flag shows the
            // commencement was saved, not only held by the earlier view model.
            Assert.True(form.MeasurementBatch.IsCommenced);
            Assert.Equal("Alex Rivera", form.MeasurementBatch.CommencedByEmployee);

            // The point is taken from the reopened form, whose commenced batch accepts readings.
            var point = form.MeasurementSetViewModel.Single().MeasurementPoints.First();
            // EnterAsync writes the reading into the first entry of the point's first measurement
            // and returns the point's grade; the two calls grade the same entry, the second
            // overwriting the first.
            Assert.Equal(MeasurementBatchResult.Pass, await EnterAsync(point, "50.05"));
            Assert.Equal(MeasurementBatchResult.Fail, await EnterAsync(point, "50.40"));
            // The uncertainties recalculated from the calibrator's budget; the last service's data overlaid.
            await RunAsync(form, form.RecalculateUncertaintiesCommand);
            // The point is fetched again after the recalculation instead of reusing the earlier
            // reference, so the check reads the set as it stands after the command.
            point = form.MeasurementSetViewModel.Single().MeasurementPoints.First();
            // A null uncertainty becomes 0 and fails the comparison; the last argument makes xUnit
            // compare the two doubles rounded to 3 decimal places.
            Assert.Equal(0.05, point.Measurements.First().DataModel.CalculatedUncertainty ?? 0, 3);
            // The overlay is checked only for raising no alert; its data is not asserted.
            await RunAsync(form, form.OverlayLastServiceDataCommand);
            NoAlert();

            // A mistyped reading is refused with the reading logic's message.
            var measurement = point.Measurements.First();
            // The letter O in place of a zero makes the reading unparsable; the value is set on
            // the entry directly, as a binding would, before the command is run.
            measurement.DataModel.ActualEntries.First().FirstValue = "5O.1";
            // The changed entry is passed as the command parameter, as the page passes it; no
            // NoAlert follows because an alert is expected here.
            await RunAsync(measurement, measurement.ReadingChangedCommand, measurement.DataModel.ActualEntries.First());
            // The expected alert stays on the popup stack; the next EnterAsync pops all popups
            // before writing, so it does not leak into later checks.
            Assert.Equal(new[] { "'5O.1' is not a number." }, Alerts());

            // A failing second point fails the set although the first one passes.
            points = form.MeasurementSetViewModel.Single().MeasurementPoints;
            // The set is reread, and the first point gets a passing reading again after the
            // invalid one.
            Assert.Equal(MeasurementBatchResult.Pass, await EnterAsync(points.First(), "50.05"));
            // The second point's reading of 100.40 fails its own tolerance, while the first point
            // passes.
            Assert.Equal(MeasurementBatchResult.Fail, await EnterAsync(points.Last(), "100.40"));
            // One failing point is enough for the set's result to be Fail, although the other
            // point passes.
            Assert.Equal(MeasurementBatchResult.Fail, form.MeasurementSetViewModel.Single().MeasurementSetResult);
        }

        /// <summary>
        /// Starts from a fresh seed, then works on the first point of a commenced As Found form
        /// through its popups: MU, expected value, not taken and discard.
        /// </summary>
        [Fact]
        public async Task A_point_takes_a_budgets_MU_an_expected_value_is_not_taken_and_its_readings_are_discarded()
        {
            // FreshAsync is used here, and in every test that changes data the next tests must not
            // see.
            await SyncedSeed.FreshAsync();
            var form = await OpenFormAsync(MeasurementBatchType.AsFound);
            await RunAsync(form, form.CommenceWorkCommand);
            var point = form.MeasurementSetViewModel.Single().MeasurementPoints.First();
            // A reading is entered first, so the measurement has a value before its MU is changed.
            await EnterAsync(point, "50.05");

            // The MU popup offers the calibrator's budget; chosen, its value is the measurement's.
            var measurement = point.Measurements.First();
            // The generic PopupAsync pops every popup, runs the command, and waits until a popup
            // of the given view model type is on top and initialized.
            var mu = await PopupAsync<Sydabex.Mobile.Mvvm.ViewModels.Measurements.PartialViews.MuChangePopupViewModel>(measurement, measurement.ChangedMUCommand);
            // Single throws unless exactly one offered entry has a positive id; entries with id 0
            // or less are left out of the choice.
            var budget = mu.Model.Uncertainties.Single(item => item.Id > 0);
            // The budget is passed as the parameter of the id-changed command, as the popup's
            // picker passes it, before the update command applies the choice.
            await RunAsync(mu, mu.UncertaintyBudgetIdChangedCommand, budget);
            await RunAsync(mu, mu.MuUpdateCommand);
            NoAlert();
            // The chosen budget's id is stored on the measurement's data model.
            Assert.Equal(budget.Id, measurement.DataModel.UncertaintyBudgetId);
            // The displayed uncertainty is a string; invariant culture parses it with a dot as the
            // decimal separator whatever the test machine's culture is, and the check rounds to 3
            // decimal places.
            Assert.Equal(0.05, double.Parse(measurement.DataModel.DisplayUncertainty, System.Globalization.CultureInfo.InvariantCulture), 3);

            // The expected value popup: a test value of 50.1 psi becomes the point's expected value.
            var expected = await PopupAsync(typeof(App).Assembly.GetType("Sydabex.Mobile.Mvvm.ViewModels.Measurements.PartialViews.ExpectedValuePopupViewModel"), point, point.UpdateExpectedValueCommand);
            ((Sydabex.Mobile.Mvvm.DataModels.Measurements.ExpectedValuePopupDataModel)Member(expected, "DataModel")).TestValue = "50.1";
            // The data model and the save command are both reached through Member, which reads a
            // public property by name, so the popup's view model type is used only through
            // reflection.
            await RunAsync(expected, (System.Windows.Input.ICommand)Member(expected, "SaveCommand"));
            // A no-op command run through RunAsync on the point, the pattern this file uses to let
            // a view model's pending work finish, comes before the point's expected value is read.
            await RunAsync(point, new Command(() => { }));
            NoAlert();
            // The expected value is a decimal on the point, so the string entered as 50.1 is
            // compared as 50.1m.
            Assert.Equal(50.1m, point.ExpectedValue);

            // Not taken needs a reason; given one, the point is not taken until it is retaken.
            var notTaken = await PopupAsync<MeasurementNotTakenPopupViewModel>(point, point.MeasurementNotTakenCommand);
            // Saving before any reason is entered is refused with one alert, which Assert.Single
            // checks.
            await RunAsync(notTaken, notTaken.SaveMeasurementNotTakenResultCommand);
            Assert.Single(Alerts());
            // Only the alert, the page on top of the stack, is removed, so the not-taken popup
            // underneath stays open for the second attempt.
            await PopupNavigation.Instance.RemovePageAsync(PopupNavigation.Instance.PopupStack.Last());
            // The reason is written straight to the popup's model, as the page's entry would bind
            // it.
            notTaken.Model.MeasurementNotTakenReason = "Gauge stuck";
            // The result is chosen by executing the command directly, since choosing it only sets
            // the popup's state before the save.
            notTaken.ChangeNotTakenResultCommand.Execute(MeasurementNotTakenResult.NotTakenCantBeFixed);
            // With a reason and a result set, the save is accepted and closes the not-taken choice
            // onto the point.
            await RunAsync(notTaken, notTaken.SaveMeasurementNotTakenResultCommand);
            // A no-op command on the point lets the saved result reach the point before its
            // property is read.
            await RunAsync(point, new Command(() => { }));
            NoAlert();
            // The point now carries the chosen not-taken result.
            Assert.Equal(MeasurementNotTakenResult.NotTakenCantBeFixed, point.MeasurementPointNotTakenResult);
            // Opening the popup again on the same point loads the saved reason back into the
            // popup's model.
            notTaken = await PopupAsync<MeasurementNotTakenPopupViewModel>(point, point.MeasurementNotTakenCommand);
            Assert.Equal("Gauge stuck", notTaken.Model.MeasurementNotTakenReason);
            // Retake clears the not-taken state, after which the point's result is null.
            await RunAsync(notTaken, notTaken.RetakeMeasurementCommand);
            await RunAsync(point, new Command(() => { }));
            Assert.Null(point.MeasurementPointNotTakenResult);

            // The line's readings discarded, once confirmed.
            await RunAsync(point, point.DiscardLineReadingsCommand);
            // AcceptAsync taps accept on the alert on top and waits for its busy work, then for
            // the point.
            await AcceptAsync(point);
            NoAlert();
            // Either null or an empty string passes, since the check only needs the entry to be
            // blank.
            Assert.True(string.IsNullOrEmpty(point.Measurements.First().DataModel.ActualEntries.First().FirstValue));
            // The form is closed on the UI loop so it answers no message sent by later tests.
            await CloseAsync(form);
        }

        /// <summary>
        /// Covers a custom field's revert through its history popup, then the As Left copy from As
        /// Found, then the order of measurement channels in storage.
        /// </summary>
        [Fact]
        public async Task A_custom_field_reverts_to_its_original_value_and_As_Left_copies_the_As_Found_readings_and_fields()
        {
            await SyncedSeed.FreshAsync();
            var form = await OpenFormAsync(MeasurementBatchType.AsFound);
            await RunAsync(form, form.CommenceWorkCommand);
            // A reading is entered on the As Found form so there is data for the As Left copy to
            // bring over.
            await EnterAsync(form.MeasurementSetViewModel.Single().MeasurementPoints.First(), "50.05");

            // The linked field edited shows as changed; its history reverts it to the original value.
            var field = form.MeasurementSetViewModel.Single().BelowMeasurementFields.Single();
            // The value is set on the field's model, as the page's entry would set it, before the
            // update command saves it.
            field.Model.Value = "0-100 psi";
            await RunAsync(field, field.UpdateMeasurementFieldCommand);
            // The update marks the field as changed compared to its original value.
            Assert.True(field.Model.IsValueChanged);
            var history = await PopupAsync<CustomFieldHistoryPopupViewModel>(field, field.ShowCustomFieldHistoryPopupCommand);
            await RunAsync(history, history.RevertToOriginalValueCommand);
            NoAlert();
            // After the revert the field holds its original value again, the one the copy below is
            // also expected to bring over.
            Assert.Equal("0-150 psi", field.Model.Value);
            await CloseAsync(form);

            // As Left copies the As Found data and custom fields. The As Left forms earlier tests left (each listening
            // on its own app) would copy too: they are collected first.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            // The As Left form of the same item, opened as a new page and app after the
            // collection.
            form = await OpenFormAsync(MeasurementBatchType.AsLeft);
            // The copy popup's view model is found by name in the form's namespace within the App
            // assembly and then handled only through Member.
            var copy = await PopupAsync(typeof(App).Assembly.GetType(typeof(MeasurementFormViewModel).Namespace + ".CopyFromAsFoundPopupViewModel"), form, form.CopyFromAsFoundCommand);
            ((System.Windows.Input.ICommand)Member(copy, "DataIsCheckedSwitchCommand")).Execute(null);
            ((System.Windows.Input.ICommand)Member(copy, "CustomFieldsIsCheckedSwitchCommand")).Execute(null);
            // The two switch commands are run directly before the confirm, so both the data and
            // the custom fields are chosen for the copy.
            await RunAsync(copy, (System.Windows.Input.ICommand)Member(copy, "DialogConfirmCommand"));
            // A fixed half-second pause, followed by a no-op command on the form, gives the copy
            // time to reach the form before the set is read.
            await Task.Delay(500);
            await RunAsync(form, new Command(() => { }));
            NoAlert();
            var set = form.MeasurementSetViewModel.Single();
            // The As Found reading entered earlier appears on the As Left point's first entry.
            Assert.Equal("50.05", set.MeasurementPoints.First().Measurements.First().DataModel.ActualEntries.First().FirstValue);
            // The custom field arrives with the value it had after the revert, not the edited one.
            Assert.Equal("0-150 psi", set.BelowMeasurementFields.Single().Model.Value);
            // The specifications were not copied: the copied points keep none of the As Found tool ranges.
            using (AsyncScopedLifestyle.BeginScope(ProgramContainer.Container))
            {
                // Scoped services such as this repository can only be resolved inside an active
                // async scope, which is why the block begins one.
                var ranges = ProgramContainer.Container.GetInstance<MeasurementCommon.Storage.Repositories.Measurements.Interfaces.IMeasurementPointToolRangeRepository>();
                foreach (var copied in set.MeasurementPoints)
                {
                    // For each copied point, no primary tool range row is stored.
                    Assert.Empty(await ranges.GetByMeasurementPointIdAsync(copied.Id, MeasurementToolType.Primary));
                }
            }
            // The copy is a new As Left batch, which the other tests' data folders do not have.
            await CloseAsync(form);

            // A second channel below the first one's: the point's and the set's first model is the lowest channel's.
            using (AsyncScopedLifestyle.BeginScope(ProgramContainer.Container))
            {
                // The unit of work comes from the container inside its own scope, so the added row
                // and the loads below share it.
                var uow = ProgramContainer.Container.GetInstance<MeasurementCommon.Storage.Persistence.Uow.IMeasurementUnitOfWork>();
                var first = (await uow.MeasurementRepository.GetMeasurementsAsync(
                    new MeasurementCommon.Storage.Specifications.Measurements.MeasurementInMeasurementBatchSpecification(await BatchAsync(MeasurementBatchType.AsFound)))).First();
                // All properties of the first measurement are copied into a new entity.
                var lower = Sydabex.Core.Lib.Extensions.BaseEntityExtension.CloneProperties(first);
                (lower.Id, lower.Channel, lower.UniqueId, lower.DataVersion) = (0, first.Channel - 1, Guid.NewGuid(), null);
                // The row is added to the repository and saved by CompleteAsync, which also gives
                // lower its id.
                uow.MeasurementRepository.Add(lower);
                await uow.CompleteAsync();
                // Loading by point returns the measurement of the lowest channel, so the new row,
                // one below the first, is expected.
                var model = await uow.MeasurementRepository.LoadFirstMeasurementModelsByPointAsync(first.MeasurementPointId);
                // With channels c-1 and c on the same point, the id returned is the new row's.
                Assert.Equal(lower.Id, model.Id);
                // The set's first model is the same new row, looked up through the set id of the
                // model just loaded.
                Assert.Equal(lower.Id, (await uow.MeasurementRepository.LoadFirstMeasurementModelsBySetAsync(model.MeasurementSetId)).Id);
            }
        }

        /// <summary>
        /// Opens the station conditions for the commenced As Found batch, overrides the points' own
        /// conditions with a new temperature, then reads a point's own conditions.
        /// </summary>
        [Fact]
        public async Task Conditions_of_the_station_load_and_override_the_points_own_conditions()
        {
            await SyncedSeed.FreshAsync();
            var form = await OpenFormAsync(MeasurementBatchType.AsFound);
            // The batch is commenced first; its id is then passed to the sandbox conditions page.
            await RunAsync(form, form.CommenceWorkCommand);
            // The sandbox navigation model opens the station's conditions for this batch rather
            // than a single point's.
            var conditions = await OpenAsync<ConditionViewModel>(new SandboxConditionNavigationModel
            {
                ServiceOrderItemId = Item, IsSandbox = true, BatchType = MeasurementBatchType.AsFound, MeasurementBatchId = form.MeasurementBatch.Id
            });
            NoAlert();
            // Single throws unless exactly one factor is the temperature.
            var temperature = conditions.DataModel.ConditionFactors.Single(factor => factor.FactorId == EnvironmentFactors.Temperature);
            // The seed's station temperature is 21.5 before any change.
            Assert.Equal(21.5m, temperature.FactorValue.Value);

            // The station's temperature, set to 23.5 on the UI loop as a user types it (after the page's bindings there),
            // overrides the points' own conditions, once confirmed.
            await Device.InvokeOnMainThreadAsync(() =>
            {
                // The value is set first, then the change command and the flag command run in that
                // order, as the page runs them when a user types.
                temperature.FactorValue.Value = 23.5m;
                conditions.FactorValueChangedCommand.Execute(temperature);
                conditions.UpdateOverridenFlagCommand.Execute(temperature);
            });
            // The override asks for confirmation, and AcceptAsync below accepts it.
            await RunAsync(conditions, conditions.OverrideConditionsCommand);
            await AcceptAsync(conditions);
            NoAlert();
            // The form reloads on the conditions' message; that is done before it is opened again.
            await RunAsync(form, new Command(() => { }));
            // A new form is opened so that the point's condition id is read from storage after the
            // override.
            var reopened = await OpenFormAsync(MeasurementBatchType.AsFound);
            // The point-level navigation model opens the first point's own conditions by its
            // condition id; .Value throws if that point has no condition.
            var own = await OpenAsync<ConditionViewModel>(new MeasurementConditionNavigationModel
            {
                ServiceOrderItemId = Item, BatchType = MeasurementBatchType.AsFound,
                MeasurementConditionId = reopened.MeasurementSetViewModel.Single().MeasurementPoints.First().EnvironmentValuesViewModel.MeasurementConditionId.Value
            });
            // The point's own temperature now equals the station's overridden 23.5.
            Assert.Equal(23.5m, own.DataModel.ConditionFactors.Single(factor => factor.FactorId == EnvironmentFactors.Temperature).FactorValue.Value);
            // All four pages opened by this test are closed on the UI loop together.
            await CloseAsync(form, conditions, reopened, own);
        }

        /// <summary>
        /// Selects a tool of the point's type for the As Left point and checks that a field linked
        /// to one of its attributes takes the attribute's value.
        /// </summary>
        [Fact]
        public async Task Tools_of_the_point_type_are_listed_and_the_chosen_one_becomes_the_points_primary_tool()
        {
            // EnsureAsync, like the first test, rather than a fresh seed.
            await SyncedSeed.EnsureAsync();
            var form = await OpenFormAsync(MeasurementBatchType.AsLeft);
            var point = form.MeasurementSetViewModel.Single().MeasurementPoints.First();
            // The point shows its tools row, the way into the tools page used below.
            Assert.True(point.ToolsRowIsVisible);
            // The tools page's view model is internal to the app: reached by name, its members by reflection.
            var tools = await OpenAsync(typeof(App).Assembly.GetType("Sydabex.Mobile.Mvvm.ViewModels.Measurements.Tools.ToolsViewModel"), new ToolsViewNavigationModel
            {
                ServiceOrderItemId = Item, MeasurementPointViewModel = point, MeasurementToolType = MeasurementToolType.Basic,
                ToolTypeId = 1, BatchType = MeasurementBatchType.AsLeft
            });
            // Opening the tools page raises no alert.
            NoAlert();
            // The list is read by reflection and cast to the program's tool data model.
            var list = (System.Collections.Generic.IEnumerable<Sydabex.Mobile.Mvvm.DataModels.Tools.FulfilmentToolDataModel>)Member(tools, "ToolsList");
            // Single throws unless exactly one listed tool has this name.
            var calibrator = list.Single(tool => tool.ToolName == "Pressure calibrator PC-200");
            // A field linked to an attribute of the calibrator (tool 1, asset 4; asset 1 is the item's own).
            var linked = new Sydabex.Entities.Measurements.MeasurementField
            {
                Name = "Reference range", FieldId = "ReferenceRange", LinkedAttribute = "Reference range", UniqueId = Guid.NewGuid(),
                MeasurementSetId = point.MeasurementSetId, CreatedOnUtc = DateTime.UtcNow, UpdatedOnUtc = DateTime.UtcNow
            };
            // A context on the app's SQLite connection writes the linked field's data directly,
            // before the tool is chosen.
            using (var context = new Sydabex.Data.Persistence.Context.DatabaseContext(ProgramContainer.Container.GetInstance<Sydabex.Database.Interfaces.ISqLite>()))
            {
                // The attribute whose name the field links to.
                var attribute = new Sydabex.Entities.Products.Attribute { Name = "Reference range", UniqueId = Guid.NewGuid() };
                context.Set<Sydabex.Entities.Products.Attribute>().Add(attribute);
                // Tool 1 gets the attribute with the value the field is expected to take; the
                // attribute is linked by its navigation property, so both rows are inserted
                // together.
                context.Set<Sydabex.Entities.Assets.ToolAttribute>().Add(new Sydabex.Entities.Assets.ToolAttribute { ToolId = 1, Attribute = attribute, Value = "0-1000 psi", UniqueId = Guid.NewGuid() });
                // The field belongs to the point's set and links to the attribute by name.
                context.Set<Sydabex.Entities.Measurements.MeasurementField>().Add(linked);
                // SaveChanges writes the three rows and gives linked its generated id, used by the
                // check below.
                context.SaveChanges();
            }
            // The calibrator is passed as the command's parameter, as the page passes the tapped
            // row.
            await RunAsync(tools, (System.Windows.Input.ICommand)Member(tools, "SelectToolCommand"), calibrator);
            NoAlert();
            // The chosen tool's attribute is the linked field's default.
            using (var context = new Sydabex.Data.Persistence.Context.DatabaseContext(ProgramContainer.Container.GetInstance<Sydabex.Database.Interfaces.ISqLite>()))
            {
                // A new context reads the field back from the database, so the check sees the
                // stored default rather than the entity tracked by the first context.
                Assert.Equal("0-1000 psi", context.Set<Sydabex.Entities.Measurements.MeasurementField>().Single(field => field.Id == linked.Id).DefaultValue);
            }
            // The rule scope chosen (the page's default) is kept for the next selection; the point has its tool.
            Assert.Equal(nameof(RuleSelectionScope.ModelAndSite), Sydabex.Core.Helpers.Settings.RuleSelectionScope);
            // Reopening the form reads the point's tool from storage.
            form = await OpenFormAsync(MeasurementBatchType.AsLeft);
            // The null-conditional gives null when the point has no tool, which fails against 1.
            Assert.Equal(1, form.MeasurementSetViewModel.Single().MeasurementPoints.First().MeasurementTool?.ToolId);
        }

        /// <summary>
        /// Checks the tools page of the As Left point's Basic tool: sort order, filters, groups,
        /// adding a group's tools to the item, and the company's site limit.
        /// </summary>
        [Fact]
        public async Task Tools_are_sorted_filtered_grouped_and_limited_to_the_orders_site()
        {
            await SyncedSeed.FreshAsync();
            // OpenToolsAsync opens the As Left form and then the tools page for its first point.
            var tools = await OpenToolsAsync(MeasurementToolType.Basic);
            // Two tools are listed at first, in this order of asset tags.
            Assert.Equal(new[] { "LAB-T01", "NP-T18601" }, Tools(tools, "ToolsList").Select(tool => tool.AssetTag));
            // A column tapped sorts by it, tapped again reverses.
            await RunAsync(tools, Command(tools, "SortByAlphabetCommand"), Sydabex.Mobile.Enums.ToolFilterColumn.ToolName);
            Assert.Equal("Field calibrator PC-200", Tools(tools, "ToolsList").First().ToolName);
            // The same column tapped again reverses the order, so Pressure comes first.
            await RunAsync(tools, Command(tools, "SortByAlphabetCommand"), Sydabex.Mobile.Enums.ToolFilterColumn.ToolName);
            Assert.Equal("Pressure calibrator PC-200", Tools(tools, "ToolsList").First().ToolName);

            // The three filters are applied in turn; only the last one's effect, the find grid, is
            // asserted.
            await RunAsync(tools, Command(tools, "FilterToolCommand"), ToolFilter.My);
            await RunAsync(tools, Command(tools, "FilterToolCommand"), ToolFilter.PreviouslyUsed);
            await RunAsync(tools, Command(tools, "FilterToolCommand"), ToolFilter.FindTool);
            NoAlert();
            // Member returns object, so the visibility flag is unboxed to bool.
            Assert.True((bool)Member(tools, "IsFindToolGridVisible"));

            // The area's tools, in a group of their own.
            await RunAsync(tools, Command(tools, "LoadToolGroupsListCommand"));
            // Assert.Single both checks that there is one group and returns it.
            var group = Assert.Single((System.Collections.Generic.IEnumerable<Sydabex.Data.Views.Tools.FulfilmentToolGroupView>)Member(tools, "ToolGroupsList"));
            // The name and the tool count are compared together as a tuple.
            Assert.Equal(("Calibrators", 2), (group.GroupName, group.ToolsCount));
            // The group is passed as the parameter of the select command.
            await RunAsync(tools, Command(tools, "SelectToolGroupCommand"), group);
            NoAlert();
            // The grouped list holds the group's two tools.
            Assert.Equal(2, Tools(tools, "GroupedToolsList").Count());
            // The group's tools, all checked, join the item's auxiliary tools.
            await RunAsync(tools, Command(tools, "SelectAllGroupedToolsCommand"));
            await RunAsync(tools, Command(tools, "SelectToolsCommand"));
            NoAlert();
            // The reference standards page of the item's As Found view lists the auxiliary tools.
            var standards = await OpenAsync<ReferenceStandardViewModel>(new ReferenceStandardNavigationModel
            {
                ServiceOrderItemId = Item, MeasurementViewPage = Sydabex.Mobile.Enums.MeasurementViewPage.AsFound
            });
            // Tool 18601 was added among the item's auxiliary tools.
            Assert.Contains(standards.DataModel.AuxiliaryTools, tool => tool.ToolId == 18601);

            // A company that limits tools by site lists only those of the order's site.
            using (var context = new Sydabex.Data.Persistence.Context.DatabaseContext(ProgramContainer.Container.GetInstance<Sydabex.Database.Interfaces.ISqLite>()))
            {
                // Company 1's site limit is switched on directly in the database.
                context.Set<Sydabex.Entities.Companies.Company>().Single(company => company.Id == 1).LimitToolBySite = true;
                // The change is saved before the tools page is opened again.
                context.SaveChanges();
            }
            // A new page reads the company's setting as it opens.
            tools = await OpenToolsAsync(MeasurementToolType.Basic);
            // Only the tool of the order's site remains.
            Assert.Equal(new[] { "LAB-T01" }, Tools(tools, "ToolsList").Select(tool => tool.AssetTag));
        }

        /// <summary>
        /// Assigns an additional tool with chosen rule and tool scopes, checks the page shows those
        /// scopes again, then unassigns the additional and primary tools.
        /// </summary>
        [Fact]
        public async Task Additional_tool_is_assigned_with_the_chosen_scopes_they_show_again_and_tools_are_unassigned()
        {
            // The raw update below changes data other tests must not see, so the test starts from
            // a fresh seed.
            await SyncedSeed.FreshAsync();
            // The seed's sets take no additional tool: this folder's As Left set does.
            using (var context = new Sydabex.Data.Persistence.Context.DatabaseContext(ProgramContainer.Container.GetInstance<Sydabex.Database.Interfaces.ISqLite>()))
            {
                // ExecuteSqlRaw turns the value for the {0} placeholder into a database parameter;
                // the As Left batch id limits the update to that batch's sets.
                Microsoft.EntityFrameworkCore.RelationalDatabaseFacadeExtensions.ExecuteSqlRaw(context.Database,
                    "UPDATE MeasurementSet SET IsSecondaryToolEnabled = 1 WHERE MeasurementBatchId = {0}", await BatchAsync(MeasurementBatchType.AsLeft));
            }
            // The tools page is opened for the Additional tool type.
            var tools = await OpenToolsAsync(MeasurementToolType.Additional);
            // The rule and tool scopes, each picked in its popup.
            await RunAsync(tools, Command(tools, "OpenRuleSelectionPopupCommand"));
            // The parameterless PopupAsync only waits for a rule popup on top; it does not clear
            // the stack or run a command first.
            var rules = await PopupAsync<Sydabex.Mobile.Mvvm.ViewModels.Measurements.Tools.RuleSelectionPopupViewModel>();
            // Single throws unless exactly one offered scope is Asset; the chosen scope is the
            // command's parameter.
            rules.SelectionScopeSelectedCommand.Execute(rules.RuleSelectionScopes.Single(scope => scope.SelectionScope == RuleSelectionScope.Asset));
            await RunAsync(tools, Command(tools, "OpenToolSelectionPopupCommand"));
            var scopes = await PopupAsync<Sydabex.Mobile.Mvvm.ViewModels.Measurements.Tools.ToolSelectionPopupViewModel>();
            // The tool scope is chosen the same way, as Set.
            scopes.SelectionScopeSelectedCommand.Execute(scopes.ToolSelectionScopes.Single(scope => scope.SelectionScope == ToolSelectionScope.Set));
            // The tool is selected from the list by its asset tag.
            await RunAsync(tools, Command(tools, "SelectToolCommand"), Tools(tools, "ToolsList").Single(tool => tool.AssetTag == "NP-T18601"));
            NoAlert();
            // The form is reopened to read the point's additional tool from storage.
            var point = (await OpenFormAsync(MeasurementBatchType.AsLeft)).MeasurementSetViewModel.Single().MeasurementPoints.First();
            // The null-conditional gives null when no additional tool is set, which fails against
            // 18601.
            Assert.Equal(18601, point.MeasurementAdditionalTool?.ToolId);

            // Opened again, the page shows the scopes chosen last; the additional tool is unassigned.
            tools = await OpenToolsAsync(MeasurementToolType.Additional);
            // The page, opened anew, shows the rule scope chosen before, with its display name.
            var rule = (Sydabex.Mobile.Mvvm.DataModels.Tools.RuleSelectionScopeDataModel)Member(tools, "RuleSelectedSelectionScope");
            Assert.Equal((RuleSelectionScope.Asset, "Asset"), (rule.SelectionScope, rule.SelectedScopeName));
            // The tool scope chosen before is restored as well.
            Assert.Equal(ToolSelectionScope.Set, ((Sydabex.Mobile.Mvvm.DataModels.Tools.ToolSelectionScopeDataModel)Member(tools, "ToolSelectedSelectionScope")).SelectionScope);
            // Unassigning the additional tool runs on the page, and the form is read again to
            // check it.
            await RunAsync(tools, Command(tools, "UnselectAdditionalToolCommand"));
            NoAlert();
            point = (await OpenFormAsync(MeasurementBatchType.AsLeft)).MeasurementSetViewModel.Single().MeasurementPoints.First();
            // The point now has no additional tool.
            Assert.Null(point.MeasurementAdditionalTool);

            // The automatic selection reset, once confirmed, keeps the employee scopes; the primary
            // tool is unassigned from the point through its popup.
            tools = await OpenToolsAsync(MeasurementToolType.Basic);
            // The reset asks for confirmation first.
            await RunAsync(tools, Command(tools, "ResetEmployeetoolSelectionCommand"));
            // This waits until the confirmation popup is on top, so AcceptAsync finds it.
            await PopupAsync<AlertViewModel>();
            await AcceptAsync(tools);
            NoAlert();
            // After the reset the tool selection setting holds the Employee scope's name.
            Assert.Equal(nameof(ToolSelectionScope.Employee), Sydabex.Core.Helpers.Settings.ToolSelectionScope);
            // The primary tool is unassigned through a popup that this command pushes.
            await RunAsync(tools, Command(tools, "UnassignPrimaryToolCommand"));
            // The parameterless PopupAsync waits for the unassign popup pushed by the command
            // above.
            var unassign = await PopupAsync<Sydabex.Mobile.Mvvm.ViewModels.Measurements.Tools.UnassignPrimaryToolPopupViewModel>();
            await RunAsync(unassign, unassign.UnassignPrimaryToolFromPointCommand);
            NoAlert();
            point = (await OpenFormAsync(MeasurementBatchType.AsLeft)).MeasurementSetViewModel.Single().MeasurementPoints.First();
            // The reopened form shows the point without a primary tool.
            Assert.Null(point.MeasurementTool);
        }

        /// <summary>
        /// Chooses the 0-1000 psi range for the first point's primary tool and checks the stored
        /// range row.
        /// </summary>
        [Fact]
        public async Task Range_of_the_points_tool_is_chosen_among_the_tools_ranges()
        {
            await SyncedSeed.FreshAsync();
            // Commenced, as a technician starts: the points take their expected values.
            var form = await OpenFormAsync(MeasurementBatchType.AsFound);
            // The form is commenced first, as a technician starts the work.
            await RunAsync(form, form.CommenceWorkCommand);
            var point = form.MeasurementSetViewModel.Single().MeasurementPoints.First();
            // Popups left by commencing are cleared so that the range selector is the one found on
            // top.
            await PopupNavigation.Instance.PopAllAsync();
            // The command is executed directly and may load asynchronously, so the wait below also
            // checks that the selector's view is set.
            point.SelectToolRangeCommand.Execute(MeasurementToolType.Primary);
            // The ready test keeps polling until the popup's range list has been loaded.
            var ranges = await PopupAsync<Sydabex.Mobile.Mvvm.ViewModels.Measurements.Tools.ToolRanges.ToolRangeSelectorViewModel>(popup => popup.ToolRangeSelectorView != null);
            NoAlert();
            // The popup shows its range records.
            Assert.True(ranges.ShowToolRangeRecords);
            // Single throws unless exactly one range has this title.
            var high = ranges.ToolRangeSelectorView.ToolRangeSelectorViews.Single(range => range.RangeTitle == "0-1000 psi");
            // The range is passed as the command's parameter, as the page passes the tapped row.
            await RunAsync(ranges, ranges.SelectToolRangeCommand, high);
            NoAlert();
            using (AsyncScopedLifestyle.BeginScope(ProgramContainer.Container))
            {
                // The chosen range is read from storage inside a container scope.
                var chosen = await ProgramContainer.Container.GetInstance<MeasurementCommon.Storage.Repositories.Measurements.Interfaces.IMeasurementPointToolRangeRepository>()
                    .GetByMeasurementPointIdAsync(point.Id, MeasurementToolType.Primary);
                // Assert.Single checks that the point has exactly one primary range row and hands
                // it to the id check.
                Assert.Equal(2, Assert.Single(chosen).ToolRangeId);
            }
        }

        /// <summary>
        /// Chooses a finer range, cancels the question about raising the set's decimals, and checks
        /// the range is still applied while the decimals stay as they were.
        /// </summary>
        [Fact]
        public async Task A_finer_tool_range_is_shown_with_the_forms_decimals_when_its_decimals_question_is_cancelled()
        {
            await SyncedSeed.FreshAsync();
            var form = await OpenFormAsync(MeasurementBatchType.AsFound);
            await RunAsync(form, form.CommenceWorkCommand);
            var set = form.MeasurementSetViewModel.Single();
            // The set's decimal places are captured before the range is chosen, for the final
            // comparison.
            var (point, decimals) = (set.MeasurementPoints.First(), set.DecimalPlaces);
            // Popups left by commencing are cleared so that the range selector is found on top.
            await PopupNavigation.Instance.PopAllAsync();
            point.SelectToolRangeCommand.Execute(MeasurementToolType.Primary);
            var ranges = await PopupAsync<Sydabex.Mobile.Mvvm.ViewModels.Measurements.Tools.ToolRanges.ToolRangeSelectorViewModel>(popup => popup.ToolRangeSelectorView != null);
            // The 0-100 psi range is chosen from the loaded list.
            await RunAsync(ranges, ranges.SelectToolRangeCommand, ranges.ToolRangeSelectorView.ToolRangeSelectorViews.Single(range => range.RangeTitle == "0-100 psi"));
            // The range's 0.001 psi resolution asks to set the sets to 3 decimal places: Cancel.
            var question = await PopupAsync<AlertViewModel>();
            // The message names the 3 decimal places the range's resolution would need.
            Assert.Contains("3", question.Message);
            // Cancel is executed directly on the alert.
            question.CancelPopupCommand.Execute(null);
            // Waits until the point's range title shows the chosen range, so the range is applied
            // although the question was cancelled.
            await UntilAsync(() => point.PrimaryToolRangesTitles == "0-100 psi", 20);
            NoAlert();
            // The decimals are unchanged, since the question was cancelled.
            Assert.Equal(decimals, set.DecimalPlaces);
        }

        /// <summary>
        /// Edits the As Left specification, submits it, applies a standard, and deletes the batch
        /// with a reason.
        /// </summary>
        [Fact]
        public async Task Specification_form_loads_the_points_submits_and_the_batch_is_deleted_with_a_reason()
        {
            await SyncedSeed.FreshAsync();
            // The As Left batch id is needed by every navigation model below.
            var batchId = await BatchAsync(MeasurementBatchType.AsLeft);
            var specification = await OpenAsync<SpecificationFormViewModel>(new SpecificationFormViewNavigationModel
            {
                ServiceOrderItemId = Item, MeasurementBatchId = batchId, BatchType = MeasurementBatchType.AsLeft
            });
            // Opening the specification raises no alert.
            NoAlert();
            // Single throws unless exactly one point has the nominal 50.
            var point = specification.DataModel.MeasurementSets.Single().DataModel.MeasurementPoints.Single(row => row.Nominal == 50m);
            // The tolerance popup: the point's value changed to 55 psi.
            point.ShowEditTolerancePopupCommand.Execute(null);
            // The ready test waits until the popup has its point set.
            var tolerance = await PopupAsync<EditTolerancePopupViewModel>(popup => popup.SpecificationMeasurementPointViewModel != null);
            // The popup shows the point's maximum as 50 before the edit.
            Assert.Equal(50m, tolerance.RangeMax);
            // The chained assignment sets the reference value, the minimum and the maximum strings
            // all to "55".
            tolerance.ReferenceValueString = tolerance.RangeMinString = tolerance.RangeMaxString = "55";
            await RunAsync(tolerance, tolerance.ApplyCommand);
            // The tolerance is applied to the point first, then the specification is submitted.
            await RunAsync(specification, specification.SubmitSpecificationCommand);
            NoAlert();
            // The specification is opened again to read the submitted points from storage.
            var submitted = await OpenAsync<SpecificationFormViewModel>(new SpecificationFormViewNavigationModel
            {
                ServiceOrderItemId = Item, MeasurementBatchId = batchId, BatchType = MeasurementBatchType.AsLeft
            });
            // A point with nominal 55 is now among them.
            Assert.Contains(submitted.DataModel.MeasurementSets.Single().DataModel.MeasurementPoints, row => row.Nominal == 55m);
            // The submitted points' readings are still graded against their tolerances.
            var form = await OpenFormAsync(MeasurementBatchType.AsLeft);
            // The submitted points' form still grades readings: 100.10 passes on the 100 point.
            Assert.Equal(MeasurementBatchResult.Pass, await EnterAsync(form.MeasurementSetViewModel.Single().MeasurementPoints.Single(row => row.Nominal == 100m), "100.10"));
            // The form is closed so it answers no later message.
            await CloseAsync(form);

            // Choosing the standard applies its points and tolerances to the batch.
            var list = await OpenAsync(typeof(SpecificationFormViewModel).Assembly.GetType(typeof(SpecificationFormViewModel).Namespace + ".SpecificationsListViewModel"),
                new SpecificationsListViewNavigationModel { ServiceOrderItemId = Item, MeasurementBatchId = batchId });
            // The list is filtered by product before it is read.
            await RunAsync(list, (System.Windows.Input.ICommand)Member(list, "FilterSpecificationCommand"), MeasurementStandardFilter.Product);
            // The list is read from the view model's data model.
            var standards = ((Sydabex.Mobile.Mvvm.DataModels.Measurements.SpecificationsListDataModel)Member(list, "DataModel")).SpecificationList;
            // Single throws unless exactly one row is a standard with id 1.
            await RunAsync(list, (System.Windows.Input.ICommand)Member(list, "SelectCurrentSpecificationsCommand"), standards.Single(row => row.SpecificationType == SelectSpecificationType.StandardId && row.Id == 1));
            NoAlert();
            submitted = await OpenAsync<SpecificationFormViewModel>(new SpecificationFormViewNavigationModel
            {
                ServiceOrderItemId = Item, MeasurementBatchId = batchId, BatchType = MeasurementBatchType.AsLeft
            });
            // After the standard is applied, the points are 50 and 100 again, so the 55 edit was
            // replaced.
            Assert.Equal(new decimal?[] { 50m, 100m }, submitted.DataModel.MeasurementSets.Single().DataModel.MeasurementPoints.Select(row => row.Nominal));

            // The delete popup is opened as a page with its own navigation model.
            var delete = await OpenAsync<DeleteBatchPopupViewModel>(new DeleteBatchPopupViewNavigationModel
            {
                ServiceOrderItemId = Item, MeasurementBatchId = batchId, BatchType = MeasurementBatchType.AsLeft
            });
            // The reason is set before the delete command runs.
            delete.ServiceComments = "Not needed";
            await RunAsync(delete, delete.DeleteBatchCommand);
            NoAlert();
            // After the deletion, the lookup for the As Left batch returns 0.
            Assert.Equal(0, await BatchAsync(MeasurementBatchType.AsLeft));
        }

        /// <summary>
        /// Edits the As Found specification (decimals, significant figures, points, tolerances,
        /// precision type and unit), submits it, and checks the stored specification, the page and
        /// the grading.
        /// </summary>
        [Fact]
        public async Task Specification_edits_of_a_set_its_points_tolerances_decimals_and_unit_are_submitted()
        {
            await SyncedSeed.FreshAsync();
            var batchId = await BatchAsync(MeasurementBatchType.AsFound);
            // The same navigation model is used again for the reopen.
            var navigation = new SpecificationFormViewNavigationModel { ServiceOrderItemId = Item, MeasurementBatchId = batchId, BatchType = MeasurementBatchType.AsFound };
            var specification = await OpenAsync<SpecificationFormViewModel>(navigation);
            // Edit mode is switched on before any edit.
            specification.EditModeCommand.Execute(null);
            var set = specification.DataModel.MeasurementSets.Single();
            // Decimals and significant figures are raised once each; they are checked after the
            // submit as 3 and 1.
            set.DecimalPlacesIncreaseCommand.Execute(null);
            // Both commands run directly on the set's view model.
            set.SignificantFiguresIncreaseCommand.Execute(null);
            // Taps run on the UI loop, where the open page lists the points.
            await Device.InvokeOnMainThreadAsync(() =>
            {
                // The 100 point is removed and a new point is created, both on the UI loop, as the
                // page's taps run there.
                set.DataModel.MeasurementPoints.Single(row => row.Nominal == 100m).RemoveMeasurementPointCommand.Execute(null);
                set.CreateMeasurementPointCommand.Execute(null);
            });
            // The new point: 75 psi, ±0.5 psi, through its tolerance popup.
            set.DataModel.MeasurementPoints.Last().ShowEditTolerancePopupCommand.Execute(null);
            // The ready test waits until the popup is set up for a reference value.
            var tolerance = await PopupAsync<EditTolerancePopupViewModel>(popup => popup.IsReferenceValue);
            // The reference value is 75.
            tolerance.ReferenceValueString = "75";
            // An absolute tolerance is chosen.
            tolerance.ToleranceClick.Execute(ToleranceType.Absolute);
            // The maximum is 0.5.
            tolerance.ToleranceMaximum = 0.5m;
            // The plus-minus command applies the tolerance to both sides; the check below expects
            // a minimum and a maximum of 0.5.
            tolerance.AccuracyPlusMinusChangedCommand.Execute(null);
            // Applying 75 with ±0.5 gives the 74.5-75.5 range the grading below uses.
            await RunAsync(tolerance, tolerance.ApplyCommand);
            // Applying the tolerance raises no alert.
            NoAlert();
            // The 50 psi point's single tolerance narrowed to 49.8-50.2 psi in its popup.
            set.DataModel.MeasurementPoints.First().ShowEditTolerancePopupCommand.Execute(null);
            // The ready test waits for the popup of the point with nominal 50.
            tolerance = await PopupAsync<EditTolerancePopupViewModel>(popup => popup.SpecificationMeasurementPointViewModel?.Nominal == 50m);
            (tolerance.ToleranceMinimum, tolerance.ToleranceMaximum) = (49.8m, 50.2m);
            // The narrowed limits are applied.
            await RunAsync(tolerance, tolerance.ApplyCommand);
            // The precision type of the 50 point is switched; after the submit it is Percent.
            set.DataModel.MeasurementPoints.First().SwithcPrecisionTypeCommand.Execute(null);
            // The set's unit, chosen in its popup menu, goes to every point.
            set.DisplayPointPopupMenuCommand.Execute(null);
            // The ready test waits until the popup has loaded its list of units.
            var units = await PopupAsync<EditMeasurementPointsUomPopupViewModel>(popup => popup.AvailableUomList != null);
            // Applied with no unit chosen, the points keep their parameters.
            var parameters = set.DataModel.MeasurementPoints.Select(row => row.ParameterId).ToList();
            await RunAsync(units, units.ApplyChangeUomCommand);
            // Applying with no selection leaves every point's parameter unchanged.
            Assert.Equal(parameters, set.DataModel.MeasurementPoints.Select(row => row.ParameterId));
            // Single throws unless exactly one unit is kPa; its parameter id becomes the
            // selection.
            units.SelectedParamaterId = units.AvailableUomList.Single(row => row.UnitOfMeasure == "kPa").ParameterId;
            // Applying with kPa changes the unit of every point in the set.
            await RunAsync(units, units.ApplyChangeUomCommand);
            // The whole specification is submitted once, after all the edits.
            await RunAsync(specification, specification.SubmitSpecificationCommand);
            NoAlert();

            // The reopened specification is read from storage.
            var reopened = await OpenAsync<SpecificationFormViewModel>(navigation);
            var submitted = reopened.DataModel.MeasurementSets.Single();
            // The int? casts make the tuple's types match the nullable properties, so the
            // comparison is between equal types.
            Assert.Equal(((int?)3, (int?)1), (submitted.DataModel.MeasurementDecimalPlaces, submitted.DataModel.SignificantFigures));
            var points = submitted.DataModel.MeasurementPoints;
            // The points are 50 and the new 75, in this order; the 100 point is gone.
            Assert.Equal(new decimal?[] { 50m, 75m }, points.Select(row => row.Nominal));
            // Every point has the kPa unit.
            Assert.All(points, row => Assert.Equal("kPa", row.UnitOfMeasure));
            // The first point's precision type is Percent.
            Assert.Equal(PrecisionType.Percent, points[0].PrecisionType);
            // The second point's tolerance is absolute, 0.5 on each side.
            Assert.Equal((ToleranceType.Absolute, 0.5m, 0.5m), (points[1].ToleranceType, points[1].ToleranceMinimum, points[1].ToleranceMaximum));
            // The page shows the set with its points.
            Assert.Equal(new[] { "50", "75" }, Shown<Sydabex.Mobile.UserControl.ExtendedTextEntry>(await Page(typeof(SpecificationFormView), reopened)).Select(entry => entry.Text));
            // Readings are graded by the edited limits: 50.22 is out of 49.8-50.2, 75.30 within 74.5-75.5.
            var form = await OpenFormAsync(MeasurementBatchType.AsFound);
            // Readings are entered on the As Found form, which grades against the submitted
            // specification.
            Assert.Equal(MeasurementBatchResult.Fail, await EnterAsync(form.MeasurementSetViewModel.Single().MeasurementPoints.Single(row => row.Nominal == 50m), "50.22"));
            // The reading of 75.30 lies inside the 74.5-75.5 limits.
            Assert.Equal(MeasurementBatchResult.Pass, await EnterAsync(form.MeasurementSetViewModel.Single().MeasurementPoints.Single(row => row.Nominal == 75m), "75.30"));
            // Their pages closed, the forms no longer answer the other tests' messages.
            ProgramUi.ClosePages(specification, reopened, form);
        }

        /// <summary>
        /// Changes the unit of the station's temperature, saves a value in that unit, and checks
        /// the value, the converted valid range, the page and the clearing of a factor.
        /// </summary>
        [Fact]
        public async Task Condition_factors_edited_in_another_unit_are_saved()
        {
            await SyncedSeed.FreshAsync();
            var form = await OpenFormAsync(MeasurementBatchType.AsFound);
            // The form is commenced, and its batch id is used by the sandbox conditions page.
            await RunAsync(form, form.CommenceWorkCommand);
            var navigation = new SandboxConditionNavigationModel
            {
                ServiceOrderItemId = Item, IsSandbox = true, BatchType = MeasurementBatchType.AsFound, MeasurementBatchId = form.MeasurementBatch.Id
            };
            // The navigation model is kept so the page can be opened again below.
            var conditions = await OpenAsync<ConditionViewModel>(navigation);
            // Single throws unless exactly one factor is the temperature.
            var temperature = conditions.DataModel.ConditionFactors.Single(factor => factor.FactorId == EnvironmentFactors.Temperature);
            // The unit changed converts the value (the station's 21.5 °C).
            conditions.ChangeFactorUomCommand.Execute(temperature);
            // 21.5 °C converted: 21.5 × 9/5 + 32 = 38.7 + 32 = 70.7 °F.
            Assert.Equal(("F", 70.7m), (temperature.FactorUom, temperature.FactorValue.Value));
            // The new value is set on the factor, as the page's entry would set it, before the
            // change command.
            temperature.FactorValue.Value = 72.5m;
            conditions.FactorValueChangedCommand.Execute(temperature);
            // The update saves the factor with its chosen unit.
            await RunAsync(conditions, conditions.UpdateMeasurementConditionCommand);
            NoAlert();

            // The page is opened again to read the saved factor.
            var reopened = await OpenAsync<ConditionViewModel>(navigation);
            temperature = reopened.DataModel.ConditionFactors.Single(factor => factor.FactorId == EnvironmentFactors.Temperature);
            // Saved in the unit chosen, with the valid range converted to it (-40..200 °C), and shown on the page.
            Assert.Equal(("F", 72.5m, -40m, 392m), (temperature.FactorUom, temperature.FactorValue.Value, temperature.ValidRangeMin, temperature.ValidRangeMax));
            // Shown walks the page built from the reopened view model; its numeric entries show
            // 72.5 and 1013.2 in this order.
            Assert.Equal(new decimal?[] { 72.5m, 1013.2m }, Shown<Sydabex.Mobile.UserControl.Numeric.DecimalNumberEntry>(await Page(typeof(ConditionView), reopened)).Select(entry => entry.Value));
            // A factor cleared on the page stays empty when its entry loses focus, rather than becoming 0.
            var pressure = Shown<Sydabex.Mobile.UserControl.Numeric.DecimalNumberEntry>(await Page(typeof(ConditionView), reopened)).Last();
            // Focus is set and cleared through SetValueFromRenderer with the read-only property's
            // key, as a renderer does, around clearing the text, all on the UI loop.
            await Device.InvokeOnMainThreadAsync(() =>
            {
                pressure.SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, true);
                pressure.Text = "";
                pressure.SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, false);
            });
            // The pressure factor's value is null, not 0.
            Assert.Null(reopened.DataModel.ConditionFactors.Single(factor => factor.FactorId == EnvironmentFactors.BarometricPressure).FactorValue.Value);
        }

        /// <summary>
        /// Selects and deletes reference standards on the As Found item, adds a sensor from the
        /// tools page, and deletes it again with the calibrator.
        /// </summary>
        [Fact]
        public async Task Reference_standards_are_selected_and_a_sensor_is_added()
        {
            await SyncedSeed.FreshAsync();
            var standards = await OpenAsync<ReferenceStandardViewModel>(new ReferenceStandardNavigationModel
            {
                ServiceOrderItemId = Item, MeasurementViewPage = Sydabex.Mobile.Enums.MeasurementViewPage.AsFound
            });
            // The first tap selects all auxiliary tools.
            standards.SelectAllReferenceStandardCommand.Execute(null);
            // The flag and every tool show as selected.
            Assert.True(standards.DataModel.AnySelectedFlagEnabled && standards.DataModel.AuxiliaryTools.All(tool => tool.IsSelected));
            // The second tap of the same command unselects them all.
            standards.SelectAllReferenceStandardCommand.Execute(null);
            Assert.False(standards.DataModel.AnySelectedFlagEnabled);
            // The thermo-barometer is taken off the item, then added back as a sensor from the tools page.
            standards.UpdateReferenceStandardSelectedCommand.Execute(standards.DataModel.AuxiliaryTools.Single(tool => tool.ManufacturerPartNumber == "TB-10"));
            // Deleting the selected standard asks for confirmation, which AcceptAsync accepts.
            await RunAsync(standards, standards.DeleteSelectedReferenceStandardCommand);
            await AcceptAsync(standards);
            // Only PC-200 is left.
            Assert.Equal(new[] { "PC-200" }, standards.DataModel.AuxiliaryTools.Select(tool => tool.ManufacturerPartNumber));

            // The sensor command navigates to the tools page.
            await RunAsync(standards, standards.AddNewSensorCommand);
            NoAlert();
            // The tools page's view model is taken from the top of the main page's navigation
            // stack, the page the command pushed.
            var tools = (BaseViewModel)Application.Current.MainPage.Navigation.NavigationStack.Last().BindingContext;
            // The list is read by reflection from the page's view model.
            var list = (System.Collections.Generic.IEnumerable<Sydabex.Mobile.Mvvm.DataModels.Tools.FulfilmentToolDataModel>)Member(tools, "ToolsList");
            // The thermo-barometer is chosen from the list by name.
            await RunAsync(tools, (System.Windows.Input.ICommand)Member(tools, "SelectToolCommand"), list.Single(tool => tool.ToolName == "Thermo-barometer TB-10"));
            // A no-op command on the standards page lets the selection's effects arrive there.
            await RunAsync(standards, new Command(() => { }));
            NoAlert();
            var again = await OpenAsync<ReferenceStandardViewModel>(new ReferenceStandardNavigationModel
            {
                ServiceOrderItemId = Item, MeasurementViewPage = Sydabex.Mobile.Enums.MeasurementViewPage.AsFound
            });
            // The names are sorted before comparing, since the page's order is not what is being
            // checked.
            Assert.Equal(new[] { "PC-200", "TB-10" }, again.DataModel.AuxiliaryTools.Select(tool => tool.ManufacturerPartNumber).OrderBy(name => name));
            // The sensor added is deleted in its turn, with the calibrator the points use: reopened, the item has neither.
            again.UpdateReferenceStandardSelectedCommand.Execute(again.DataModel.AuxiliaryTools.Single(tool => tool.ManufacturerPartNumber == "TB-10"));
            // Both tools are selected on the reopened page.
            again.UpdateReferenceStandardSelectedCommand.Execute(again.DataModel.AuxiliaryTools.Single(tool => tool.ManufacturerPartNumber == "PC-200"));
            // The delete asks for confirmation, which AcceptAsync accepts.
            await RunAsync(again, again.DeleteSelectedReferenceStandardCommand);
            await AcceptAsync(again);
            NoAlert();
            var reopened = await OpenAsync<ReferenceStandardViewModel>(new ReferenceStandardNavigationModel
            {
                ServiceOrderItemId = Item, MeasurementViewPage = Sydabex.Mobile.Enums.MeasurementViewPage.AsFound
            });
            // The item has no auxiliary tools left.
            Assert.Empty(reopened.DataModel.AuxiliaryTools);
            // All three pages are closed so they answer no later message.
            ProgramUi.ClosePages(standards, again, reopened);
        }

        /// <summary>The tools page of the As Left form's first point, as the point's tool buttons open it.</summary>
        private static async Task<BaseViewModel> OpenToolsAsync(MeasurementToolType type)
        {
            // The tools page needs the point's view model, so the As Left form is opened first to
            // take its first point.
            var point = (await OpenFormAsync(MeasurementBatchType.AsLeft)).MeasurementSetViewModel.Single().MeasurementPoints.First();
            // The page's view model type is reached by name in the App assembly, the same as in
            // the tools test.
            var tools = await OpenAsync(typeof(App).Assembly.GetType("Sydabex.Mobile.Mvvm.ViewModels.Measurements.Tools.ToolsViewModel"), new ToolsViewNavigationModel
            {
                ServiceOrderItemId = Item, MeasurementPointViewModel = point, MeasurementToolType = type, ToolTypeId = 1, BatchType = MeasurementBatchType.AsLeft
            });
            // Opening the page raises no alert.
            NoAlert();
            return tools;
        }

        /// <summary>
        /// Casts the list a tools page exposes under the given property name to the program's tool
        /// data model.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<Sydabex.Mobile.Mvvm.DataModels.Tools.FulfilmentToolDataModel> Tools(object tools, string list) =>
            (System.Collections.Generic.IEnumerable<Sydabex.Mobile.Mvvm.DataModels.Tools.FulfilmentToolDataModel>)Member(tools, list);

        /// <summary>The popup on top once it shows a view model of the type, initialized (and ready, when a test is given).</summary>
        private static async Task<T> PopupAsync<T>(Func<T, bool> ready = null) where T : BaseViewModel =>
            (T)await PopupAsync(typeof(T), popup => ready == null || ready((T)popup));

        /// <summary>
        /// Polls the top of the popup stack every 50 ms, up to 200 tries, about 10 s, until its
        /// binding context is a view model of the type that passes the test; if none does, it goes
        /// on with whatever was last read.
        /// </summary>
        private static async Task<BaseViewModel> PopupAsync(Type type, Func<BaseViewModel, bool> ready)
        {
            BaseViewModel popup = null;
            // The assignment inside the condition re-reads the top popup on every try; the loop
            // body only waits.
            for (var i = 0; i < 200 && !((popup = PopupNavigation.Instance.PopupStack.LastOrDefault()?.BindingContext as BaseViewModel) != null
                && type.IsInstanceOfType(popup) && ready(popup)); i++)
            {
                await Task.Delay(50);
            }
            // Its InitializeAsync, run after the push, sets the fields one by one: let it finish.
            await Task.Delay(300);
            // A no-op command through RunAsync on the popup follows the fixed pause before the
            // popup is returned.
            await RunAsync(popup, new Command(() => { }));
            return popup;
        }

        /// <summary>
        /// Reads an ICommand property of a view model by name through Member.
        /// </summary>
        private static System.Windows.Input.ICommand Command(object viewModel, string name) => (System.Windows.Input.ICommand)Member(viewModel, name);

        /// <summary>
        /// Any type other than As Found opens the As Left form; the batch id is looked up again on
        /// each call, so it reflects the data as it is now.
        /// </summary>
        private static async Task<MeasurementFormViewModel> OpenFormAsync(MeasurementBatchType type) =>
            type == MeasurementBatchType.AsFound
                ? await OpenAsync<AsFoundFormViewModel>(new MeasurementFormViewNavigationModel
                    { ServiceOrderItemId = Item, MeasurementBatchType = type, MeasurementBatchId = await BatchAsync(type) })
                : await OpenAsync<AsLeftFormViewModel>(new MeasurementFormViewNavigationModel
                    { ServiceOrderItemId = Item, MeasurementBatchType = type, MeasurementBatchId = await BatchAsync(type) });

        /// <summary>The view model's page as the program builds it, on the UI loop.</summary>
        private static Task<Page> Page(Type type, BaseViewModel viewModel) => Device.InvokeOnMainThreadAsync(() =>
        {
            // The page is created inside a container scope and bound to the given view model
            // rather than to one of its own.
            using (AsyncScopedLifestyle.BeginScope(ProgramContainer.Container))
            {
                var page = (Page)Activator.CreateInstance(type);
                page.BindingContext = viewModel;
                return page;
            }
        });

        /// <summary>
        /// A depth-first walk of the logical children that collects every element of type T, each
        /// one before its descendants; the element itself is not included, and the order is the one
        /// the tests compare.
        /// </summary>
        private static T[] Shown<T>(Element element) where T : Element =>
            ((IElementController)element).LogicalChildren.SelectMany(child => (child is T found ? new[] { found } : new T[0]).Concat(Shown<T>(child))).ToArray();

        /// <summary>Taps accept on the confirmation on top; returns when the view model that asked is done.</summary>
        private static async Task AcceptAsync(BaseViewModel asking)
        {
            // The cast throws unless the popup on top is an alert.
            var alert = (AlertViewModel)PopupNavigation.Instance.PopupStack.Last().BindingContext;
            // The accept runs as the alert's busy work once the alert is closed, which may take longer than a fixed wait.
            var started = false;
            // The handler sets started once any property change sees IsBusy true; |= keeps it true
            // after the busy flag falls again.
            alert.PropertyChanged += (sender, args) => started |= alert.IsBusy;
            alert.AcceptCommand.Execute(null);
            // Waits until the alert's busy work has both started and finished.
            await UntilAsync(() => started && !alert.IsBusy);
            // A no-op command through RunAsync on the asking view model follows.
            await RunAsync(asking, new Command(() => { }));
        }

        /// <summary>
        /// Pops all popups first, so the NoAlert after the reading sees only alerts the reading
        /// raised.
        /// </summary>
        private static async Task<MeasurementBatchResult> EnterAsync(MeasurementPointViewModel point, string reading)
        {
            await PopupNavigation.Instance.PopAllAsync();
            // Only the first entry of the point's first measurement is written.
            var measurement = point.Measurements.First();
            var entry = measurement.DataModel.ActualEntries.First();
            entry.FirstValue = reading;
            // The entry is the command's parameter, as the page passes it.
            await RunAsync(measurement, measurement.ReadingChangedCommand, entry);
            NoAlert();
            // The grade is read from the point right after the command.
            return point.MeasurementPointResult;
        }

        /// <summary>Cleans forms on the UI loop (their app is the current one), so that they answer no later test's messages.</summary>
        private static Task CloseAsync(params BaseViewModel[] viewModels) => Device.InvokeOnMainThreadAsync(() => ProgramUi.ClosePages(viewModels));

        /// <summary>The popup a command pushes, once its view model is initialized.</summary>
        private static async Task<T> PopupAsync<T>(BaseViewModel viewModel, System.Windows.Input.ICommand command) where T : BaseViewModel =>
            (T)await PopupAsync(typeof(T), viewModel, command);

        /// <summary>
        /// Clears the stack first, so a popup of the same type left open cannot be taken for the
        /// new one; then it waits for any popup of the type and checks no alert appeared.
        /// </summary>
        private static async Task<BaseViewModel> PopupAsync(Type type, BaseViewModel viewModel, System.Windows.Input.ICommand command)
        {
            await PopupNavigation.Instance.PopAllAsync();
            await RunAsync(viewModel, command);
            var popup = await PopupAsync(type, _ => true);
            NoAlert();
            return popup;
        }

        /// <summary>
        /// Looks up the batch id of the item and type in its own container scope; after the batch
        /// is deleted, the lookup returns 0, as one test asserts.
        /// </summary>
        private static async Task<int> BatchAsync(MeasurementBatchType type)
        {
            using (AsyncScopedLifestyle.BeginScope(ProgramContainer.Container))
            {
                return await ProgramContainer.Container.GetInstance<IMeasurementBatchService>().GetMeasurementBatchIdByServiceOrderItemAsync(Item, type);
            }
        }

        /// <summary>The page the program navigates to, created as its navigation service creates it, and its view model initialized.</summary>
        private static async Task<T> OpenAsync<T>(INavigationData data) where T : BaseViewModel => (T)await OpenAsync(typeof(T), data);

        /// <summary>
        /// GetProperty finds only public properties by name; a missing name gives null and the call
        /// throws.
        /// </summary>
        private static object Member(object target, string name) => target.GetType().GetProperty(name).GetValue(target);

        /// <summary>
        /// Each call sets up a new app and clears the popups before building and initializing the
        /// page.
        /// </summary>
        private static async Task<BaseViewModel> OpenAsync(Type type, INavigationData data)
        {
            // The container is read once and used for the logging init, the scope and the
            // navigation service.
            var container = ProgramContainer.Container;
            // The host's platform with its running UI loop, and a new app with its resources, as the host starts them.
            ProgramUi.UseHostPlatform();
            // Logging is initialized only while the current application is not yet an App; once
            // the line below has made one current, later calls skip it.
            if (!(Application.Current is App))
            {
                container.GetInstance<Sydabex.Core.Logging.ILoggingUtils>().Init();
            }
            // On the UI loop, so that closing the pages left open does not race with their loading.
            Application.Current = await Device.InvokeOnMainThreadAsync(() => ProgramUi.NewApp(new NavigationPage(new ContentPage())));
            // Popups of the pages opened earlier are cleared.
            await PopupNavigation.Instance.PopAllAsync();
            using (AsyncScopedLifestyle.BeginScope(container))
            {
                // The navigation service is resolved in the same scope as the page it creates.
                var navigation = container.GetInstance<INavigationService>();
                // CreatePage is private, so it is invoked through reflection with the view model's
                // type, the way the service builds the page and its binding context.
                var page = (Page)navigation.GetType().GetMethod("CreatePage", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(navigation, new object[] { type });
                var viewModel = (BaseViewModel)page.BindingContext;
                // Initialization gets at most 60 s; Within throws a TimeoutException when it takes
                // longer.
                await Within(viewModel.InitializeAsync(data));
                return viewModel;
            }
        }

        private static async Task Within(Task task)
        {
            // Task.WhenAny returns whichever task ends first; if the 60 000 ms delay wins, the
            // wait is a timeout, though the task itself keeps running.
            if (await Task.WhenAny(task, Task.Delay(60000)) != task) throw new TimeoutException();
            // Awaiting the finished task rethrows its exception, if any.
            await task;
        }

        private static void NoAlert()
        {
            // The log file's path is taken from the logging utility, so a failure can show the
            // log.
            var path = ProgramContainer.Container.GetInstance<Sydabex.Core.Logging.ILoggingUtils>().LogFilePath();
            // The assertion's message joins the alerts' texts, then the path, then the file's
            // content when the file exists.
            Assert.True(Alerts().Length == 0, string.Join("; ", Alerts()) + " " + path + (System.IO.File.Exists(path) ? System.IO.File.ReadAllText(path) : ""));
        }

        /// <summary>
        /// Messages of the alert popups on the stack, from bottom to top; popups of other types are
        /// skipped.
        /// </summary>
        private static string[] Alerts() => PopupNavigation.Instance.PopupStack.Select(page => page.BindingContext).OfType<AlertViewModel>()
            .Select(alert => alert.Message).ToArray();
    }
}

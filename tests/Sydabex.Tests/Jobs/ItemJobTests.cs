using System;
using System.Linq;
using System.Threading.Tasks;
using SimpleInjector.Lifestyles;
using Sydabex.Core.Lib.Enums;
using Sydabex.Data.Persistence.Context;
using Sydabex.Database.Interfaces;
using Sydabex.Entities.Orders;
using Sydabex.Mobile;
using Sydabex.Mobile.Mvvm.NavigationModels;
using Sydabex.Mobile.Mvvm.ViewModels.Common;
using Sydabex.Mobile.Mvvm.ViewModels.Measurements;
using Xunit;

namespace Sydabex.Tests.Jobs
{
    /// <summary>The item pages of a synchronized order (item 2 of SO-1001), through the program's own view models.</summary>
    public class ItemJobTests
    {
        private static DatabaseContext Db() => new DatabaseContext(ProgramContainer.Container.GetInstance<ISqLite>());

        /// <summary>Runs a command as a tap does and waits until the view model's ExecuteAsync is done.</summary>
        private static async Task TapAsync(BaseViewModel viewModel, System.Windows.Input.ICommand command, object parameter = null)
        {
            command.Execute(parameter);
            for (var i = 0; i < 300 && viewModel.IsBusy; i++) await Task.Delay(50);
        }

        [Fact]
        public async Task Checklist_commences_work_adds_a_task_with_details_saves_comments_cycles_the_check_and_removes_the_task()
        {
            await SyncedSeed.EnsureAsync();
            var container = ProgramContainer.Container;
            using (AsyncScopedLifestyle.BeginScope(container))
            {
                var checklist = container.GetInstance<ChecklistViewModel>();
                await checklist.InitializeAsync(new ChecklistViewNavigationModel { ServiceOrderItemId = 2 });
                var model = checklist.Model;

                await TapAsync(checklist, checklist.CommenceWorkCommand);
                Assert.True(model.IsCommenced);

                model.AddTaskDetailViews.TaskName = "Seal 17";
                await TapAsync(checklist, checklist.AddOrderItemTaskCommand, model.AddTaskDetailViews);
                var task = model.TaskDetailViews.Single(item => item.TaskName == "Seal 17");
                task.AsFoundDetails = "worn";
                await TapAsync(checklist, checklist.AsFoundDetailsChangedCommand, task);

                model.ServiceComments = "Service 17";
                await TapAsync(checklist, checklist.SeviceCommentsUpdateCommand);
                model.PrivateComments = "Private 17";
                await TapAsync(checklist, checklist.PrivateCommentsUpdateCommand);
                await TapAsync(checklist, checklist.ServiceAsFoundCheckUpdateCommand);

                using (var db = Db())
                {
                    var item = db.Set<ServiceOrderItem>().Single(row => row.Id == 2);
                    Assert.Equal(App.CurrentEmployeeId, item.CheckedById);
                    Assert.Equal("Service 17", item.ServiceComments);
                    Assert.Equal("Private 17", item.PrivateComments);
                    Assert.Equal(model.AsFoundCheck, item.AsFoundCheck);
                    Assert.NotNull(item.AsFoundCheck);
                    Assert.Equal("worn", db.Set<ServiceOrderItemTask>().Single(row => row.Id == task.Id).AsFoundDetails);
                }

                await TapAsync(checklist, checklist.RemoveOrderItemTaskCommand, task);
                Assert.DoesNotContain(model.TaskDetailViews, item => item.TaskName == "Seal 17");
            }
        }
    }
}

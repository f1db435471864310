/*
 * Loads every work status view once into a shared list, and each of the five status properties
 * filters that list afresh on every read, so they stay in step after a reload. Applying a status
 * picks the order item service call by its standard status and passes the custom status text
 * along. ServiceOrderItemId must be set before applying.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Sydabex.Core.DependencyInjection;
using Sydabex.Core.Lib.Enums;
using Sydabex.Data.Views.Companies;
using Sydabex.Services.Services.Companies.Interfaces;
using Sydabex.Services.Services.Orders.Interfaces;

namespace Sydabex.Mobile.Mvvm.Models.OrderItems
{
    /// <summary>
    /// The work statuses an order item can be given, with the company's custom statuses grouped
    /// under the standard status each belongs to.
    /// </summary>
    public class OrderItemWorkStatusModel : BaseModel
    {
        /// <summary>
        /// Starts empty, so the five properties return empty lists, not errors, before the first
        /// load.
        /// </summary>
        private List<WorkStatusView> _workStatusViews = new List<WorkStatusView>();

        public int ServiceOrderItemId { get; set; }

        /// <summary>
        /// Builds a new list on each read, so changes to it don't affect the stored views.
        /// </summary>
        public List<WorkStatusView> InProgressWorkStatusModels => ByStatus(WorkStatus.InProgress);

        public List<WorkStatusView> DelayedWorkStatusModels => ByStatus(WorkStatus.Delayed);

        public List<WorkStatusView> WithdrawnWorkStatusModels => ByStatus(WorkStatus.Withdrawn);

        public List<WorkStatusView> CompletedWorkStatusModels => ByStatus(WorkStatus.Completed);

        public List<WorkStatusView> LockedWorkStatusModels => ByStatus(WorkStatus.Locked);

        public async Task LoadCustomWorkStatusesAsync()
        {
            _workStatusViews = await DependencyResolver.Resolve<IServiceOrderWorkStatusService>().GetWorkStatusViewsAsync();

            // The properties have no setters, so each must be announced by name for bindings to
            // re-read it after the list is replaced.
            OnPropertyChanged(nameof(InProgressWorkStatusModels));
            OnPropertyChanged(nameof(DelayedWorkStatusModels));
            OnPropertyChanged(nameof(WithdrawnWorkStatusModels));
            OnPropertyChanged(nameof(CompletedWorkStatusModels));
            OnPropertyChanged(nameof(LockedWorkStatusModels));
        }

        public async Task ApplyCustomStatusAsync(WorkStatus workStatus, string customWorkStatus)
        {
            var orderItemService = DependencyResolver.Resolve<IOrderItemService>();
            // Any other WorkStatus value matches no case, and the method returns without calling
            // the service.
            switch (workStatus)
            {
                case WorkStatus.InProgress:
                    await orderItemService.ResumeItemAsync(ServiceOrderItemId, customWorkStatus);
                    break;
                case WorkStatus.Completed:
                    await orderItemService.CompleteItemAsync(ServiceOrderItemId, customWorkStatus);
                    break;
                case WorkStatus.Delayed:
                    await orderItemService.DelayItemAsync(ServiceOrderItemId, customWorkStatus);
                    break;
                case WorkStatus.Withdrawn:
                    await orderItemService.WithdrawItemAsync(ServiceOrderItemId, customWorkStatus);
                    break;
                case WorkStatus.Locked:
                    await orderItemService.LockItemAsync(ServiceOrderItemId, customWorkStatus);
                    break;
            }
        }

        /// <summary>
        /// Compares the standard status only; the custom name plays no part.
        /// </summary>
        private List<WorkStatusView> ByStatus(WorkStatus workStatus)
        {
            return _workStatusViews.Where(item => item.WorkStatus == workStatus).ToList();
        }
    }
}

/*
 * Holds the state of the popup for changing an asset's next service. The constructor turns each
 * asset service view into a selectable AssetServiceDataModel, keeps the given task list, opens
 * custom-date mode when isForward is set and formats the incoming date into a validatable string.
 * It then picks the task whose value equals forwardSegmentId, and SetActiveNextServiceTask can
 * later pick the task again by segment id.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Sydabex.Data.Views.Assets;
using Sydabex.Localization.Properties;
using Sydabex.Mobile.DataModels;
using Sydabex.Mobile.Extensions;
using Sydabex.Mobile.Mvvm.Validation.Base;
using Sydabex.Mobile.Mvvm.Validation.Rules;

namespace Sydabex.Mobile.Mvvm.DataModels.Measurements
{
    /// <summary>
    /// Screen data for changing an asset's next service: the schedule segments to pick from, or a
    /// custom date with the next service task it applies to.
    /// </summary>
    public class ChangeNextServicePopupViewDataModel : BaseDataModel
    {
        private bool _enterCustomDateTask;
        private SelectListItem<string, int> _selectedNextServiceTask;

        public ObservableCollection<AssetServiceDataModel> AssetServiceViews { get; }

        public IList<SelectListItem<string, int>> NextServiceTasks { get; }

        public int AssetServiceRecordId { get; }

        public int ServiceOrderItemId { get; }

        public ValidatableObject<string> NextServiceDate { get; }

        public bool EnterCustomDateTask
        {
            get => _enterCustomDateTask;
            set
            {
                if (value == _enterCustomDateTask) return;
                _enterCustomDateTask = value;
                OnPropertyChanged(nameof(EnterCustomDateTask));
            }
        }

        public SelectListItem<string, int> SelectedNextServiceTask
        {
            get => _selectedNextServiceTask;
            set
            {
                if (value == _selectedNextServiceTask) return;
                _selectedNextServiceTask = value;
                OnPropertyChanged(nameof(SelectedNextServiceTask));
            }
        }

        /// <summary>
        /// A forwarded record starts on the custom date with its forward segment as the task;
        /// otherwise the segment of the forward id, if any, is the selected one.
        /// </summary>
        public ChangeNextServicePopupViewDataModel(IList<SelectListItem<string, int>> nextServiceTasks, IList<AssetServiceView> assetServiceViews, int assetServiceRecordId, bool isForward, int? forwardSegmentId, DateTime? nextServiceDate, int serviceOrderItemId)
        {
            // Example: with isForward false and forwardSegmentId 5, only segments with id 5 are
            // selected. A null forwardSegmentId never equals an int id, so nothing is selected,
            // and isForward true leaves every segment unselected.
            AssetServiceViews = assetServiceViews.Select(item => new AssetServiceDataModel
            {
                SegmentId = item.SegmentId,
                SegmentName = item.SegmentName,
                NextServiceDate = item.NextServiceDate,
                IsSelected = !isForward && item.SegmentId == forwardSegmentId
            }).ToObservableCollection();
            NextServiceTasks = nextServiceTasks;
            AssetServiceRecordId = assetServiceRecordId;
            ServiceOrderItemId = serviceOrderItemId;
            EnterCustomDateTask = isForward;

            // The "d" format gives the short date pattern of the current culture; a null date
            // leaves Value null.
            NextServiceDate = new ValidatableObject<string> { Value = nextServiceDate?.ToString("d") };
            NextServiceDate.AddValidationRule(new IsDateRule { ValidationMessage = Resources.Common_PleaseInputValidDate });

            // Runs for forwarded and non-forwarded records alike, and must come after
            // NextServiceTasks is assigned, because that is the list it searches.
            SetActiveNextServiceTask(forwardSegmentId);
        }

        public void SetActiveNextServiceTask(int? segmentId)
        {
            // The first task whose Value equals segmentId wins; a null segmentId, or one with no
            // match, sets the selection to null.
            SelectedNextServiceTask = NextServiceTasks.FirstOrDefault(item => item.Value == segmentId);
        }
    }
}

/*
 * Holds the editable fields of one labor task behind change-notifying properties, so bound
 * controls update as values change. Every setter compares first and raises notification only on a
 * real change. Two explicit conversions build the descriptors the service layer takes: one for
 * updating an existing task and one for adding a new task. Only the update carries the task id and
 * the list position.
 */
using System;
using Sydabex.Services.Descriptors.OrderTask;

namespace Sydabex.Mobile.DataModels
{
    /// <summary>
    /// One labor task of a service order as shown in the order's task list. TimeSpent is in
    /// minutes here and in hours in the descriptors.
    /// </summary>
    public class OrderTaskDataModel : BaseDataModel
    {
        /// <summary>
        /// The id starts at 0 and is read only by the update conversion.
        /// </summary>
        private int _serviceOrderTaskId;
        private string _taskName;
        private string _taskDetails;
        /// <summary>
        /// Null means no time recorded, which converts as 0 hours.
        /// </summary>
        private decimal? _timeSpent;
        private decimal? _price;
        private bool _isHourly;
        private DateTime? _startTime;
        private DateTime? _finishTime;
        private int _taskOrder;

        public int ServiceOrderTaskId
        {
            get => _serviceOrderTaskId;
            // The equality check stops a binding that writes back the same value from raising
            // PropertyChanged again.
            set
            {
                if (value == _serviceOrderTaskId) return;
                _serviceOrderTaskId = value;
                OnPropertyChanged();
            }
        }

        public string TaskName
        {
            get => _taskName;
            set
            {
                // String == compares content, so assigning an equal string raises nothing; null
                // and empty count as different.
                if (value == _taskName) return;
                _taskName = value;
                OnPropertyChanged();
            }
        }

        public string TaskDetails
        {
            get => _taskDetails;
            set
            {
                if (value == _taskDetails) return;
                _taskDetails = value;
                OnPropertyChanged();
            }
        }

        public decimal? TimeSpent
        {
            get => _timeSpent;
            set
            {
                // Nullable decimal equality treats null as equal only to null and ignores scale.
                // For example, 1.0 and 1.00 are equal and raise nothing.
                if (value == _timeSpent) return;
                _timeSpent = value;
                OnPropertyChanged();
            }
        }

        public decimal? Price
        {
            get => _price;
            set
            {
                if (value == _price) return;
                _price = value;
                OnPropertyChanged();
            }
        }

        public bool IsHourly
        {
            get => _isHourly;
            set
            {
                if (value == _isHourly) return;
                _isHourly = value;
                OnPropertyChanged();
            }
        }

        public DateTime? StartTime
        {
            get => _startTime;
            set
            {
                // DateTime equality compares ticks only, so a value that differs from the stored
                // one only in Kind raises no notification.
                if (value == _startTime) return;
                _startTime = value;
                OnPropertyChanged();
            }
        }

        public DateTime? FinishTime
        {
            get => _finishTime;
            set
            {
                if (value == _finishTime) return;
                _finishTime = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// This position is sent on update only; the add descriptor has no field for it.
        /// </summary>
        public int TaskOrder
        {
            get => _taskOrder;
            set
            {
                if (value == _taskOrder) return;
                _taskOrder = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Returns a blank task with every field at its default: null texts, times, prices and
        /// duration, false for hourly, and 0 for id and order.
        /// </summary>
        public static OrderTaskDataModel CreateDefaultTaskDetailViewModel()
        {
            return new OrderTaskDataModel();
        }

        /// <summary>
        /// Copies the fields into an update descriptor and converts minutes to hours. For example,
        /// 90 minutes becomes 1.5 and a null time becomes 0. StartTime and FinishTime are not
        /// copied, and a null model throws when its first property is read.
        /// </summary>
        public static explicit operator UpdateOrderTaskDescriptor(OrderTaskDataModel model)
        {
            return new UpdateOrderTaskDescriptor
            {
                ServiceOrderTaskId = model.ServiceOrderTaskId,
                TaskName = model.TaskName,
                TaskDetails = model.TaskDetails,
                TimeSpent = (model.TimeSpent ?? 0) / 60,
                TaskOrder = model.TaskOrder,
                Price = model.Price,
                IsHourly = model.IsHourly
            };
        }

        /// <summary>
        /// Builds an add descriptor the same way, with the same minutes-to-hours step, but it
        /// carries neither the task id nor the task order.
        /// </summary>
        public static explicit operator AddOrderTaskDescriptor(OrderTaskDataModel model)
        {
            return new AddOrderTaskDescriptor
            {
                TaskName = model.TaskName,
                TaskDetails = model.TaskDetails,
                TimeSpent = (model.TimeSpent ?? 0) / 60,
                Price = model.Price,
                IsHourly = model.IsHourly
            };
        }
    }
}

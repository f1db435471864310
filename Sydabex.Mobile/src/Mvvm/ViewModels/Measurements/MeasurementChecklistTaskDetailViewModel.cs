/*
 * Holds the bindable state of one checklist task detail: names, document reference, as-found and
 * as-left text, a nullable pass/fail flag and a list of service order item field view models. Each
 * property setter stores the value and raises a change notification only when the value differs,
 * so repeated assignments do not refresh bindings. A command built on first use toggles the
 * description's visibility. Cleanup releases the nested field view models, and an explicit
 * conversion copies the task name and both detail texts into an AddOrderItemTaskDescriptor.
 */
using System.Collections.Generic;
using Sydabex.Mobile.Mvvm.Command;
using Sydabex.Mobile.Mvvm.ViewModels.Common;
using Sydabex.Services.Descriptors.OrderItemTask;

namespace Sydabex.Mobile.Mvvm.ViewModels.Measurements
{
    public sealed class MeasurementChecklistTaskDetailViewModel : BaseViewModel
    {
        #region Defines

        private int _id;
        private string _taskName;
        private string _documentNumber;
        private string _documentSection;
        private string _asFoundDetails;
        private string _asLeftDetails;
        private bool _isDefaultServiceTask;
        private bool _isDocumentExist;
        /// <summary>
        /// Nullable, so an unset result (null) stays distinct from false. The setter's == on bool?
        /// treats null and false as different, so moving between them still raises a notification.
        /// </summary>
        private bool? _checklistPassFail;
        private string _serviceGroupName;
        /// <summary>
        /// Compared by reference in its setter, so adding or removing items in the existing list
        /// raises no change notification; only assigning a different list instance does.
        /// </summary>
        private List<ServiceOrderItemFieldViewModel> _serviceOrderItemFields;
        private bool _isDescriptionVisible;
        private int _sopId;
        private bool _showServiceOrderItemFields;
        private string _taskDescription;
        private SydabexCommand _showHideTaskDescriptionCommand;

        #endregion

        #region Properties

        /// <summary>
        /// As in every string property here, == compares strings by value, so assigning an equal
        /// string held in a different object is skipped without notifying.
        /// </summary>
        public string TaskDescription 
        { 
            get => _taskDescription;
            set 
            {
                if (value == _taskDescription) return;
                _taskDescription = value;
                OnPropertyChanged();
            }
        }


        public bool IsDescriptionVisible
        {
            get => _isDescriptionVisible;
            set
            {
                if (value == _isDescriptionVisible) return;
                _isDescriptionVisible = value;
                OnPropertyChanged();
            }
        }
        public bool IsDocumentExist 
        {
            get => _isDocumentExist;
            set
            {
                if (value == _isDocumentExist) return;
                _isDocumentExist = value;
                OnPropertyChanged();
            }
        }

        public int Id
        {
            get => _id;
            set
            {
                if (value == _id) return;
                _id = value;
                OnPropertyChanged();
            }
        }

        public string TaskName
        {
            get => _taskName;
            set
            {
                if (value == _taskName) return;
                _taskName = value;
                OnPropertyChanged();
            }
        }

        public int SopId
        {
            get => _sopId;
            set
            {
                if (value == _sopId) return;
                _sopId = value;
                OnPropertyChanged();
            }
        }

        public string ServiceGroupName
        {
            get => _serviceGroupName;
            set
            {
                if (value == _serviceGroupName) return;
                _serviceGroupName = value;
                OnPropertyChanged();
            }
        }

        public string DocumentNumber
        {
            get => _documentNumber;
            set
            {
                if (value == _documentNumber) return;
                _documentNumber = value;
                OnPropertyChanged();
            }
        }

        public string DocumentSection
        {
            get => _documentSection;
            set
            {
                if (value == _documentSection) return;
                _documentSection = value;
                OnPropertyChanged();
            }
        }

        public string AsFoundDetails
        {
            get => _asFoundDetails;
            set
            {
                if (value == _asFoundDetails) return;
                _asFoundDetails = value;
                OnPropertyChanged();
            }
        }

        public string AsLeftDetails
        {
            get => _asLeftDetails;
            set
            {
                if (value == _asLeftDetails) return;
                _asLeftDetails = value;
                OnPropertyChanged();
            }
        }

        public bool IsDefaultServiceTask
        {
            get => _isDefaultServiceTask;
            set
            {
                if (value == _isDefaultServiceTask) return;
                _isDefaultServiceTask = value;
                OnPropertyChanged();
            }
        }

        public bool? ChecklistPassFail
        {
            get => _checklistPassFail;
            set
            {
                if (value == _checklistPassFail) return;
                _checklistPassFail = value;
                OnPropertyChanged();
            }
        }

        public List<ServiceOrderItemFieldViewModel> ServiceOrderItemFields 
        {
            get => _serviceOrderItemFields;
            set
            {
                if (value == _serviceOrderItemFields) return;
                _serviceOrderItemFields = value;
                OnPropertyChanged();
            }
        }

        public bool ShowServiceOrderItemFields
        {
            get => _showServiceOrderItemFields;
            set
            {
                if (value == _showServiceOrderItemFields) return;
                _showServiceOrderItemFields = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Created on first read and cached in the field, so bindings get the same command instance
        /// each time. Each execution flips IsDescriptionVisible, which raises its own notification;
        /// for example, false becomes true on the first execution.
        /// </summary>
        public SydabexCommand ShowHideTaskDescriptionCommand =>
            _showHideTaskDescriptionCommand ??
            (_showHideTaskDescriptionCommand = new SydabexCommand(() => IsDescriptionVisible = !IsDescriptionVisible));

        #endregion
        /// <summary>
        /// Returns an instance with every field at its default: null strings, list and command,
        /// false flags, zero ids and a null pass/fail.
        /// </summary>
        public static MeasurementChecklistTaskDetailViewModel CreateDefaultTaskDetailViewModel()
        {
            return new MeasurementChecklistTaskDetailViewModel();
        }

        /// <summary>
        /// Runs the base cleanup first, then cleans each nested field view model and drops the
        /// list; a second call finds the list null and skips that part.
        /// </summary>
        public override void Cleanup()
        {
            base.Cleanup();

            if (ServiceOrderItemFields != null)
            {
                ServiceOrderItemFields.ForEach(item => item.Cleanup());
                // Assigning through the property setter notifies bindings that the list is gone.
                ServiceOrderItemFields = null;
            }
        }

        /// <summary>
        /// Copies only the task name and the as-found and as-left texts; ids, document data,
        /// pass/fail and the field list are not carried over. The model is dereferenced directly,
        /// so it must not be null.
        /// </summary>
        public static explicit operator AddOrderItemTaskDescriptor(MeasurementChecklistTaskDetailViewModel model)
        {
            return new AddOrderItemTaskDescriptor
            {
                AsFoundDetails = model.AsFoundDetails,
                AsLeftDetails = model.AsLeftDetails,
                TaskName = model.TaskName
            };
        }
    }
}

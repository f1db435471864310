/*
 * View state for a label report screen. It holds validatable text fields for dates and asset
 * changes, the schedule and segment pick lists with their selections, and the ids used to choose
 * defaults. Callers fill the lists, ServiceScheduleId, ServiceScheduleSegmentId and
 * AssetSerialNumber first, then call InitializeDataModel. That call attaches the validation rules,
 * chooses the active schedule and segment, and decides whether the serial number may be edited.
 * Every setter raises PropertyChanged through the base class. IsOneTimeServiceSelected follows the
 * chosen segment and is true exactly when that segment's Value is 0.
 */
using GalaSoft.MvvmLight.Command;
using Sydabex.Core.Shared.Extensions;
using Sydabex.Localization.Properties;
using Sydabex.Mobile.DataModels;
using Sydabex.Mobile.Mvvm.DataModels.Tools;
using Sydabex.Mobile.Mvvm.Validation.Base;
using Sydabex.Mobile.Mvvm.Validation.Rules;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Sydabex.Core.Lib.Extensions;

namespace Sydabex.Mobile.Mvvm.DataModels.LabelReports
{
    public class LabelReportViewDataModel : BaseDataModel
    {
        /// <summary>
        /// Each wrapper is created in the constructor but gets its rules only in
        /// SetDataValidationRules, so none carries a rule before InitializeDataModel runs.
        /// </summary>
        private ValidatableObject<string> _serviceDate;
        private ValidatableObject<string> _nextServiceDate;
        private ValidatableObject<string> _serialNumberChange;
        private ValidatableObject<string> _assetTagChange;
        private ValidatableObject<string> _assetUserChange;
        private ValidatableObject<string> _receivedDate;
        private ValidatableObject<string> _dueDate;
        private ObservableCollection<ToolRecordTypeDataModel> _toolRecordTypeViews;
        /// <summary>
        /// Schedule items whose int Value is matched against ServiceScheduleId, with the Value 0
        /// entry used when no id is set.
        /// </summary>
        private ObservableCollection<SelectListItem<string, int>> _asrSchedules;
        private string _documentNumber;
        private string _documentSection;
        private bool _enableOneTimeService;
        private string _nextServiceLevel;
        private int? _forwardSegmentId;
        private bool _isProviderSchedule;
        private bool _isSubcontractorItems;
        private int? _assetScheduleInitialSegmentId;
        private int? _serviceScheduleSegmentId;
        private int? _serviceScheduleId;
        private string _assetSerialNumber;
        private SelectListItem<string, int> _selectedAsrSchedule;
        /// <summary>
        /// Segment items whose int Value is matched against ServiceScheduleSegmentId, where Value 0
        /// also marks one-time service.
        /// </summary>
        private ObservableCollection<SelectListItem<string, int>> _serviceScheduleSegments;
        private SelectListItem<string, int> _selectedServiceScheduleSegment;
        private bool _isOneTimeServiceSelected;
        private bool _isEditingSerialNumberAvailable;
        private string _certificateNumber;
        private List<string> _documentNumberValues;
        private int _assetServiceRecordId;

        /// <summary>
        /// Base disposal runs first, then the lists and selections are dropped through their
        /// setters, so each change raises PropertyChanged for any binding still attached.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            ToolRecordTypeViews = null;
            AsrSchedules = null;
            ServiceScheduleSegments = null;
            DocumentNumberValues = null;
            SelectedServiceScheduleSegment = null;
            SelectedAsrSchedule = null;
        }

        /// <summary>
        /// Creates empty wrappers so the fields are non-null from the start; validation rules are
        /// attached later by InitializeDataModel, not here.
        /// </summary>
        public LabelReportViewDataModel()
        {
            ServiceDate = new ValidatableObject<string>();
            NextServiceDate = new ValidatableObject<string>();
            SerialNumberChange = new ValidatableObject<string>();
            AssetTagChange = new ValidatableObject<string>();
            AssetUserChange = new ValidatableObject<string>();
            ReceivedDate = new ValidatableObject<string>();
            DueDate = new ValidatableObject<string>();
        }

        public bool IsEditingSerialNumberAvailable
        {
            get => _isEditingSerialNumberAvailable;
            set
            {
                // Value-typed and string setters compare by value and return early, so assigning
                // the current value raises no PropertyChanged.
                if (value == _isEditingSerialNumberAvailable) return;
                _isEditingSerialNumberAvailable = value;
                OnPropertyChanged(nameof(IsEditingSerialNumberAvailable));
            }
        }

        public string AssetSerialNumber
        {
            get => _assetSerialNumber;
            set
            {
                if (value == _assetSerialNumber) return;
                _assetSerialNumber = value;
                OnPropertyChanged(nameof(AssetSerialNumber));
            }
        }

        public bool IsOneTimeServiceSelected
        {
            get => _isOneTimeServiceSelected;
            set
            {
                if (value == _isOneTimeServiceSelected) return;
                _isOneTimeServiceSelected = value;
                OnPropertyChanged(nameof(IsOneTimeServiceSelected));
            }
        }

        public ValidatableObject<string> ServiceDate
        {
            get => _serviceDate;
            set
            {
                // Reference-typed properties compare by identity: a different wrapper instance
                // holding the same text still replaces the field and notifies.
                if (ReferenceEquals(value, _serviceDate)) return;
                _serviceDate = value;
                OnPropertyChanged(nameof(ServiceDate));
            }
        }

        public ValidatableObject<string> DueDate
        {
            get => _dueDate;
            set
            {
                if (ReferenceEquals(value, _dueDate)) return;
                _dueDate = value;
                OnPropertyChanged(nameof(DueDate));
            }
        }

        public ValidatableObject<string> NextServiceDate
        {
            get => _nextServiceDate;
            set
            {
                if (ReferenceEquals(value, _nextServiceDate)) return;
                _nextServiceDate = value;
                OnPropertyChanged(nameof(NextServiceDate));
            }
        }

        public ValidatableObject<string> SerialNumberChange
        {
            get => _serialNumberChange;
            set
            {
                if (ReferenceEquals(value, _serialNumberChange)) return;
                _serialNumberChange = value;
                OnPropertyChanged(nameof(SerialNumberChange));
            }
        }

        public ValidatableObject<string> AssetTagChange
        {
            get => _assetTagChange;
            set
            {
                if (ReferenceEquals(value, _assetTagChange)) return;
                _assetTagChange = value;
                OnPropertyChanged(nameof(AssetTagChange));
            }
        }

        public ValidatableObject<string> AssetUserChange
        {
            get => _assetUserChange;
            set
            {
                if (ReferenceEquals(value, _assetUserChange)) return;
                _assetUserChange = value;
                OnPropertyChanged(nameof(AssetUserChange));
            }
        }

        public ValidatableObject<string> ReceivedDate
        {
            get => _receivedDate;
            set
            {
                if (ReferenceEquals(value, _receivedDate)) return;
                _receivedDate = value;
                OnPropertyChanged(nameof(ReceivedDate));
            }
        }

        /// <summary>
        /// Replacing the whole collection notifies once; changes made inside the collection are
        /// reported only by the ObservableCollection itself.
        /// </summary>
        public ObservableCollection<ToolRecordTypeDataModel> ToolRecordTypeViews
        {
            get => _toolRecordTypeViews;
            set
            {
                if (ReferenceEquals(value, _toolRecordTypeViews)) return;
                _toolRecordTypeViews = value;
                OnPropertyChanged(nameof(ToolRecordTypeViews));
            }
        }

        public ObservableCollection<SelectListItem<string, int>> AsrSchedules
        {
            get => _asrSchedules;
            set
            {
                if (ReferenceEquals(value, _asrSchedules)) return;
                _asrSchedules = value;
                OnPropertyChanged(nameof(AsrSchedules));
            }
        }

        public ObservableCollection<SelectListItem<string, int>> ServiceScheduleSegments
        {
            get => _serviceScheduleSegments;
            set
            {
                if (ReferenceEquals(value, _serviceScheduleSegments)) return;
                _serviceScheduleSegments = value;
                OnPropertyChanged(nameof(ServiceScheduleSegments));
            }
        }

        public SelectListItem<string, int> SelectedAsrSchedule
        {
            get => _selectedAsrSchedule;
            set
            {
                if (ReferenceEquals(value, _selectedAsrSchedule)) return;
                _selectedAsrSchedule = value;
                OnPropertyChanged(nameof(SelectedAsrSchedule));
            }
        }

        public SelectListItem<string, int> SelectedServiceScheduleSegment
        {
            get => _selectedServiceScheduleSegment;
            set
            {
                // A null selection is refused while the list has items.
                // SetDefaultServiceScheduleSegment re-enters this setter with the first item, so
                // the selection can stay null only when the list has no items.
                if (value == null && ServiceScheduleSegments.IsAny())
                {
                    SetDefaultServiceScheduleSegment();
                    return;
                }

                if (ReferenceEquals(value, _selectedServiceScheduleSegment)) return;
                _selectedServiceScheduleSegment = value;
                // A segment with Value 0 sets the flag true and one with Value 7 sets it false. A
                // null selection also sets it false, because null never equals 0.
                IsOneTimeServiceSelected = _selectedServiceScheduleSegment?.Value == 0;
                OnPropertyChanged(nameof(SelectedServiceScheduleSegment));
            }
        }

        public void SetDefaultServiceScheduleSegment()
        {
            // With items, this picks the first one. With none, it passes null, which the setter
            // accepts because its redirect needs a non-empty list. Any() requires
            // ServiceScheduleSegments to be non-null.
            SelectedServiceScheduleSegment = ServiceScheduleSegments.Any() ? ServiceScheduleSegments.FirstOrDefault() : null;
        }

        public string DocumentNumber
        {
            get => _documentNumber;
            set
            {
                // Null and unchanged values are not stored, so null cannot clear a document
                // number. PropertyChanged is still raised on every assignment, including the
                // ignored ones.
                if (value != null && value != _documentNumber)
                {
                    _documentNumber = value;
                }
                OnPropertyChanged(nameof(DocumentNumber));
            }
        }

        public string DocumentSection
        {
            get => _documentSection;
            set
            {
                if (value == _documentSection) return;
                _documentSection = value;
                OnPropertyChanged(nameof(DocumentSection));
            }
        }

        public bool IsProviderSchedule
        {
            get => _isProviderSchedule;
            set
            {
                if (value == _isProviderSchedule) return;
                _isProviderSchedule = value;
                OnPropertyChanged(nameof(IsProviderSchedule));
            }
        }

        public bool EnableOneTimeService
        {
            get => _enableOneTimeService;
            set
            {
                if (value == _enableOneTimeService) return;
                _enableOneTimeService = value;
                OnPropertyChanged(nameof(EnableOneTimeService));
            }
        }

        public int? ForwardSegmentId
        {
            get => _forwardSegmentId;
            set
            {
                // Lifted int? comparison: null equals null and never equals a number, so switching
                // between null and 0 still notifies.
                if (value == _forwardSegmentId) return;
                _forwardSegmentId = value;
                OnPropertyChanged(nameof(ForwardSegmentId));
            }
        }

        public string NextServiceLevel
        {
            get => _nextServiceLevel;
            set
            {
                if (value == _nextServiceLevel) return;
                _nextServiceLevel = value;
                OnPropertyChanged(nameof(NextServiceLevel));
            }
        }

        public int? AssetScheduleInitialSegmentId
        {
            get => _assetScheduleInitialSegmentId;
            set
            {
                if (value == _assetScheduleInitialSegmentId) return;
                _assetScheduleInitialSegmentId = value;
                OnPropertyChanged(nameof(AssetScheduleInitialSegmentId));
            }
        }

        public bool IsSubcontractorItems
        {
            get => _isSubcontractorItems;
            set
            {
                if (value == _isSubcontractorItems) return;
                _isSubcontractorItems = value;
                OnPropertyChanged(nameof(IsSubcontractorItems));
            }
        }

        public int? ServiceScheduleSegmentId
        {
            get => _serviceScheduleSegmentId;
            set
            {
                // Compares the wrapped number and HasValue separately, so null and 0 count as
                // different. Both give 0 from GetValueOrDefault, but HasValue differs, so the
                // assignment goes through.
                if (_serviceScheduleSegmentId.GetValueOrDefault() == value.GetValueOrDefault() && _serviceScheduleSegmentId.HasValue == value.HasValue) return;
                _serviceScheduleSegmentId = value;
                OnPropertyChanged(nameof(ServiceScheduleSegmentId));
            }
        }

        public int? ServiceScheduleId
        {
            get => _serviceScheduleId;
            set
            {
                // Same null-versus-0 distinction as ServiceScheduleSegmentId: null to 0 notifies,
                // 0 to 0 does not.
                if (_serviceScheduleId.GetValueOrDefault() == value.GetValueOrDefault() && _serviceScheduleId.HasValue == value.HasValue) return;
                _serviceScheduleId = value;
                OnPropertyChanged(nameof(ServiceScheduleId));
            }
        }
        
        public string CertificateNumber
        {
            get => _certificateNumber;
            set
            {
                if (value == _certificateNumber) return;
                _certificateNumber = value;
                OnPropertyChanged(nameof(CertificateNumber));
            }
        }

        public List<string> DocumentNumberValues
        {
            get => _documentNumberValues;
            set
            {
                if (ReferenceEquals(value, _documentNumberValues)) return;
                _documentNumberValues = value;
                OnPropertyChanged(nameof(DocumentNumberValues));
            }
        }

        /// <summary>
        /// Plain int, so a new object starts at 0 and assigning 0 raises no event.
        /// </summary>
        public int AssetServiceRecordId
        {
            get => _assetServiceRecordId;
            set
            {
                if (value == _assetServiceRecordId) return;
                _assetServiceRecordId = value;
                OnPropertyChanged(nameof(AssetServiceRecordId));
            }
        }

        private void SetActiveAsrSchedule()
        {
            // With items, a set ServiceScheduleId picks the schedule whose Value matches it, and
            // an unset id picks the Value 0 entry. With no items, the last branch searches an
            // empty list and yields null. For example, over Values {0, 12}: id 12 selects 12, a
            // null id selects 0, and id 9 finds nothing and clears the selection. AsrSchedules
            // must not be null.
            SelectedAsrSchedule = AsrSchedules.Any() ? ServiceScheduleId.HasValue ? AsrSchedules.FirstOrDefault(item => item.Value == ServiceScheduleId) : AsrSchedules.FirstOrDefault(item => item.Value == 0) : AsrSchedules.FirstOrDefault(item => item.Value == ServiceScheduleId);
        }

        public void SetActiveServiceScheduleSegment()
        {
            // Without a ServiceScheduleSegmentId the Value 0 entry is chosen; otherwise the entry
            // matching the id. A miss yields null, which the setter turns into the first item. For
            // example, id 5 over Values {3, 0} ends on Value 3, leaving IsOneTimeServiceSelected
            // false.
            SelectedServiceScheduleSegment = !ServiceScheduleSegmentId.HasValue && ServiceScheduleSegments.Any() ? ServiceScheduleSegments.FirstOrDefault(item => item.Value == 0) : ServiceScheduleSegments.FirstOrDefault(item => item.Value == ServiceScheduleSegmentId);
        }

        private void SetDataValidationRules()
        {
            // Only ServiceDate, NextServiceDate and ReceivedDate get date checks; DueDate gets no
            // rule here.
            ServiceDate.AddValidationRule(new IsDateRule { ValidationMessage = Resources.Common_PleaseInputValidDate });
            NextServiceDate.AddValidationRule(new IsDateRule { ValidationMessage = Resources.Common_PleaseInputValidDate });
            // The 0 and 400 arguments only fill the message text, while MaxLength is the limit
            // that is checked, so the two must be changed together.
            SerialNumberChange.AddValidationRule(new InputLengthValidationRule<string> { ValidationMessage = string.Format(Resources.Common_InputLengthIsIncorrect_ShouldBeBetween, 0, 400), MaxLength = 400 });
            // Tag and user fields share a 250-character cap, stated once in the message and once
            // in MaxLength.
            AssetTagChange.AddValidationRule(new InputLengthValidationRule<string> { ValidationMessage = string.Format(Resources.Common_InputLengthIsIncorrect_ShouldBeBetween, 0, 250), MaxLength = 250 });
            AssetUserChange.AddValidationRule(new InputLengthValidationRule<string> { ValidationMessage = string.Format(Resources.Common_InputLengthIsIncorrect_ShouldBeBetween, 0, 250), MaxLength = 250 });
            ReceivedDate.AddValidationRule(new IsDateRule { ValidationMessage = Resources.Common_PleaseInputValidDate });
        }

        private void SetIsEditingSerialNumberAvailable()
        {
            // When IsNotNullOrWhiteSpace is false, the method returns without touching the flag,
            // so it keeps its prior value, which is false on a new object.
            if (!AssetSerialNumber.IsNotNullOrWhiteSpace()) return;
            // Splits on all three line-break styles, with "\r\n" listed first so a Windows break
            // counts once. Empty parts are kept.
            var serialList = AssetSerialNumber.Split(new[] { "\r\n", "\r", "\n" }, System.StringSplitOptions.None);
            // Editing is allowed only for a single line. "A1" gives 1 part and true, "A1\nB2"
            // gives 2 and false, and "A1\n" also gives 2 parts, one of them empty, and false.
            IsEditingSerialNumberAvailable = serialList.Length == 1;
        }

        public void InitializeDataModel()
        {
            // Expects the lists, the schedule ids and AssetSerialNumber to be set already, since
            // each step reads them. A second call would run every AddValidationRule again.
            SetDataValidationRules();
            SetActiveAsrSchedule();
            SetActiveServiceScheduleSegment();
            SetIsEditingSerialNumberAvailable();
        }
    }
}

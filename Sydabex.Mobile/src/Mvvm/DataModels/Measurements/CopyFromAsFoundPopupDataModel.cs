/*
 * Carries the choices for copying As Found into As Left: three independent checkboxes for data,
 * specification and custom fields, plus the order item they apply to. Every flag starts false, so
 * nothing is copied unless the user ticks it.
 */
using Sydabex.Mobile.DataModels;

namespace Sydabex.Mobile.Mvvm.DataModels.Measurements
{
    /// <summary>
    /// The parts of the As Found batch the technician chose to copy into As Left.
    /// </summary>
    public class CopyFromAsFoundPopupDataModel : BaseDataModel
    {
        private bool _isCopyDataSelected;
        private bool _isCopySpecificationSelected;
        private bool _isCopyCustomFieldsSelected;

        /// <summary>
        /// Set without change notification, so a screen bound to it will not see later changes.
        /// </summary>
        public int ServiceOrderItemId { get; set; }

        /// <summary>
        /// Each setter skips OnPropertyChanged when the value is unchanged, so ticking an already
        /// ticked box raises no notification.
        /// </summary>
        public bool IsCopyDataSelected
        {
            get => _isCopyDataSelected;
            set
            {
                if (value == _isCopyDataSelected) return;
                _isCopyDataSelected = value;
                OnPropertyChanged(nameof(IsCopyDataSelected));
            }
        }

        public bool IsCopySpecificationSelected
        {
            get => _isCopySpecificationSelected;
            set
            {
                if (value == _isCopySpecificationSelected) return;
                _isCopySpecificationSelected = value;
                OnPropertyChanged(nameof(IsCopySpecificationSelected));
            }
        }

        public bool IsCopyCustomFieldsSelected
        {
            get => _isCopyCustomFieldsSelected;
            set
            {
                if (value == _isCopyCustomFieldsSelected) return;
                _isCopyCustomFieldsSelected = value;
                OnPropertyChanged(nameof(IsCopyCustomFieldsSelected));
            }
        }
    }
}

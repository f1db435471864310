using System;
using Sydabex.Mobile.DataModels;

namespace Sydabex.Mobile.Mvvm.DataModels.Measurements
{
    /// <summary>
    /// One schedule segment of the asset offered as next service, with its next service date.
    /// </summary>
    public class AssetServiceDataModel : BaseDataModel
    {
        private bool _isSelected;

        public int SegmentId { get; set; }

        public string SegmentName { get; set; }

        public DateTime? NextServiceDate { get; set; }

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                if (value == _isSelected) return;
                _isSelected = value;
                OnPropertyChanged(nameof(IsSelected));
            }
        }
    }
}

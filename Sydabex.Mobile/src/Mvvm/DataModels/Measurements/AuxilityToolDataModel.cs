using System;
using Sydabex.Mobile.DataModels;

namespace Sydabex.Mobile.Mvvm.DataModels.Measurements
{
    /// <summary>
    /// One auxiliary tool (reference standard) of a service order item, as listed on the reference
    /// standards screen. Only the selection changes while the row is shown.
    /// </summary>
    public class AuxilityToolDataModel : BaseDataModel
    {
        private bool _isSelected;

        public int? ToolId { get; set; }
        public int MeasurementToolId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string SerialNumber { get; set; }
        public string AssetTag { get; set; }
        public string Manufacturer { get; set; }
        public string ManufacturerPartNumber { get; set; }
        public string MeasurementQuantity { get; set; }
        public DateTime? NextServiceDate { get; set; }
        public DateTime? ItemCompletionDate { get; set; }
        public DateTime? LastServiceDate { get; set; }
        public string EquipmentId { get; set; }
        public string CertificateNumber { get; set; }
        public int AssignedCount { get; set; }

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                if (value == _isSelected)
                {
                    return;
                }

                _isSelected = value;
                OnPropertyChanged(nameof(IsSelected));
            }
        }
    }
}

/*
 * Carries one tool's identity, asset, location, manufacturer and service dates as a selectable
 * list entry, using Xamarin.Forms BindableObject for change notification. Only IsSelected raises
 * PropertyChanged; the other properties are plain auto-properties, so values assigned after a view
 * binds to them are not shown until the view rebinds.
 */
using System;
using Xamarin.Forms;

namespace Sydabex.Mobile.Mvvm.DataModels.Tools
{
    public class FulfilmentToolDataModel : BindableObject
    {
        private bool _isSelected;

        public int ToolId { get; set; }
        public string ToolName { get; set; }
        public string ToolDescription { get; set; }
        public string ToolSite { get; set; }
        public int ToolTypeId { get; set; }
        public string ToolTypeName { get; set; }
        public string EquipmentId { get; set; }
        public int AssetId { get; set; }
        public string AssetTag { get; set; }
        public string AssetUser { get; set; }
        public string SerialNumber { get; set; }
        public string ManufacturerName { get; set; }
        public DateTime? LastServiceDate { get; set; }
        public DateTime? NextServiceDate { get; set; }

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                // Raised on every assignment, including one that repeats the current value.
                _isSelected = value;
                OnPropertyChanged(nameof(IsSelected));
            }
        }
    }
}

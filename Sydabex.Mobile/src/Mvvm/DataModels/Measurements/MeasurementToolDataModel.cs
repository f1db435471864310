/*
 * Holds the identifying and service details of one measurement tool as bindable properties, with
 * one method that blanks them and another that tests whether they are blank. Every setter stores
 * the value and raises OnPropertyChanged with no equality check, so reassigning the same value
 * still notifies. ClearData and IsDataClear work as a pair over the same fourteen members; the two
 * date strings and MeasurementToolId fall outside both.
 */
using System;
using Sydabex.Mobile.DataModels;

namespace Sydabex.Mobile.Mvvm.DataModels.Measurements
{
    public sealed class MeasurementToolDataModel : BaseDataModel
    {
        private string _serialNumber;

        private string _assetTag;

        private string _equipmentId;

        private string _assetUser;

        private string _toolName;

        private string _toolDescription;

        private string _toolTypeName;

        private string _calibratedBy;

        /// <summary>
        /// The DateTime? fields and their string forms are independent; setting NextServiceDate or
        /// LastServiceDate does not update the matching string, so callers keep each pair in step
        /// themselves.
        /// </summary>
        private DateTime? _nextServiceDate;

        private string _nextServiceDateString;

        private DateTime? _lastServiceDate;

        private string _lastServiceDateString;

        private string _certificateNumber;

        private string _manufacturer;

        private string _manufacturerPartNumber;

        /// <summary>
        /// Null is the cleared state that ClearData writes and IsDataClear expects;
        /// MeasurementToolId below is a plain int that starts at 0 and is outside both methods.
        /// </summary>
        private int? _toolId;

        private int _measurementToolId;

        public string SerialNumber
        {

            get
            {
                return _serialNumber;
            }

            // There is no comparison with the current value, so every assignment raises a
            // notification, including an unchanged one or the null that ClearData writes over an
            // already-null field; all the other setters behave the same way.
            set
            {

                _serialNumber = value;
                OnPropertyChanged(nameof(SerialNumber));
            }
        }

        public string AssetTag
        {

            get
            {
                return _assetTag;
            }

            set
            {

                _assetTag = value;
                OnPropertyChanged(nameof(AssetTag));
            }
        }

        public string EquipmentId
        {

            get
            {
                return _equipmentId;
            }

            set
            {

                _equipmentId = value;
                OnPropertyChanged(nameof(EquipmentId));
            }
        }

        public string AssetUser
        {

            get
            {
                return _assetUser;
            }

            set
            {

                _assetUser = value;
                OnPropertyChanged(nameof(AssetUser));
            }
        }

        public string ToolName
        {

            get
            {
                return _toolName;
            }

            set
            {

                _toolName = value;
                OnPropertyChanged(nameof(ToolName));
            }
        }

        public string ToolDescription
        {

            get
            {
                return _toolDescription;
            }

            set
            {

                _toolDescription = value;
                OnPropertyChanged(nameof(ToolDescription));
            }
        }

        public string ToolTypeName
        {

            get
            {
                return _toolTypeName;
            }

            set
            {

                _toolTypeName = value;
                OnPropertyChanged(nameof(ToolTypeName));
            }
        }

        public string CalibratedBy
        {

            get
            {
                return _calibratedBy;
            }

            set
            {

                _calibratedBy = value;
                OnPropertyChanged(nameof(CalibratedBy));
            }
        }

        public DateTime? NextServiceDate
        {

            get
            {
                return _nextServiceDate;
            }

            set
            {

                _nextServiceDate = value;
                OnPropertyChanged(nameof(NextServiceDate));
            }
        }

        public string NextServiceDateString
        {

            get
            {
                return _nextServiceDateString;
            }

            set
            {

                _nextServiceDateString = value;
                OnPropertyChanged(nameof(NextServiceDateString));
            }
        }

        public DateTime? LastServiceDate
        {

            get
            {
                return _lastServiceDate;
            }

            set
            {

                _lastServiceDate = value;
                OnPropertyChanged(nameof(LastServiceDate));
            }
        }

        public string LastServiceDateString
        {

            get
            {
                return _lastServiceDateString;
            }

            set
            {

                _lastServiceDateString = value;
                OnPropertyChanged(nameof(LastServiceDateString));
            }
        }

        public string CertificateNumber
        {

            get
            {
                return _certificateNumber;
            }

            set
            {

                _certificateNumber = value;
                OnPropertyChanged(nameof(CertificateNumber));
            }
        }

        public string Manufacturer
        {

            get
            {
                return _manufacturer;
            }

            set
            {

                _manufacturer = value;
                OnPropertyChanged(nameof(Manufacturer));
            }
        }

        public string ManufacturerPartNumber
        {

            get
            {
                return _manufacturerPartNumber;
            }

            set
            {

                _manufacturerPartNumber = value;
                OnPropertyChanged(nameof(ManufacturerPartNumber));
            }
        }

        public int? ToolId
        {

            get
            {
                return _toolId;
            }

            set
            {

                _toolId = value;
                OnPropertyChanged(nameof(ToolId));
            }
        }

        public int MeasurementToolId
        {

            get
            {
                return _measurementToolId;
            }

            set
            {

                _measurementToolId = value;
                OnPropertyChanged(nameof(MeasurementToolId));
            }
        }

        /// <summary>
        /// Nulls fourteen properties one by one through their setters, so subscribers receive
        /// fourteen separate change notifications and may observe a partly cleared tool between
        /// them.
        /// </summary>
        public void ClearData()
        {
            SerialNumber = null;
            AssetTag = null;
            EquipmentId = null;
            AssetUser = null;
            ToolName = null;
            ToolDescription = null;
            ToolTypeName = null;
            CalibratedBy = null;
            // Only the DateTime? values are cleared; NextServiceDateString and
            // LastServiceDateString keep whatever text they held.
            NextServiceDate = null;
            LastServiceDate = null;
            CertificateNumber = null;
            Manufacturer = null;
            ManufacturerPartNumber = null;
            ToolId = null;
        }

        /// <summary>
        /// Mirrors ClearData: the fourteen members that ClearData nulls are exactly the ones
        /// checked here. Because the setters store values unchanged, a ClearData call makes this
        /// return true unless a change handler reassigns a field in between.
        /// </summary>
        public bool IsDataClear()
        {
            // Strings count as clear when they are null, empty or whitespace only, so an AssetTag
            // of "   " still passes; the dates and ToolId must be null, and any one filled member
            // makes the whole result false.
            return string.IsNullOrWhiteSpace(SerialNumber) &&
                   string.IsNullOrWhiteSpace(AssetTag) &&
                   string.IsNullOrWhiteSpace(EquipmentId) &&
                   string.IsNullOrWhiteSpace(AssetUser) &&
                   string.IsNullOrWhiteSpace(ToolName) &&
                   string.IsNullOrWhiteSpace(ToolDescription) &&
                   string.IsNullOrWhiteSpace(ToolTypeName) &&
                   string.IsNullOrWhiteSpace(CalibratedBy) &&
                   NextServiceDate == null &&
                   LastServiceDate == null &&
                   string.IsNullOrWhiteSpace(CertificateNumber) &&
                   string.IsNullOrWhiteSpace(Manufacturer) &&
                   string.IsNullOrWhiteSpace(ManufacturerPartNumber) &&
                   ToolId == null;
        }
    }
}

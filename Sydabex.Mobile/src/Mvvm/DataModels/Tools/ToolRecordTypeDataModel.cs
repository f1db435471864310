/*
 * Links a tool to its tool type and to a tool or asset service record, with the type name and
 * service date, for binding. Every setter compares the new value with its field and returns early
 * on equality, so BaseDataModel raises PropertyChanged only on an actual change.
 */
using Sydabex.Mobile.DataModels;
using System;

namespace Sydabex.Mobile.Mvvm.DataModels.Tools
{
    public class ToolRecordTypeDataModel : BaseDataModel
    {
        private string _toolTypeName;
        public string ToolTypeName
        {
            get { return _toolTypeName; }
            set
            {
                if (value == _toolTypeName)
                    return;

                _toolTypeName = value;
                OnPropertyChanged(nameof(ToolTypeName));
            }
        }

        private DateTime? _toolServiceDate;
        public DateTime? ToolServiceDate
        {
            get { return _toolServiceDate; }
            set
            {
                // Lifted DateTime equality compares ticks and ignores Kind, so a UTC value and a
                // local value with the same ticks count as equal and raise no event; null over
                // null is ignored as well.
                if (value == _toolServiceDate)
                    return;

                _toolServiceDate = value;
                OnPropertyChanged(nameof(ToolServiceDate));
            }
        }

        private int _toolId;
        public int ToolId
        {
            get { return _toolId; }
            set
            {
                if (value == _toolId)
                    return;

                _toolId = value;
                OnPropertyChanged(nameof(ToolId));
            }
        }

        private int _toolTypeId;
        public int ToolTypeId
        {
            get { return _toolTypeId; }
            set
            {
                if (value == _toolTypeId)
                    return;

                _toolTypeId = value;
                OnPropertyChanged(nameof(ToolTypeId));
            }
        }

        private int? _toolServiceRecordId;
        /// <summary>
        /// ToolServiceRecordId is nullable, while AssetServiceRecordId is a plain int that reads 0
        /// when never assigned, so assigning 0 to a fresh instance raises nothing.
        /// </summary>
        public int? ToolServiceRecordId
        {
            get { return _toolServiceRecordId; }
            set
            {
                if (value == _toolServiceRecordId)
                    return;

                _toolServiceRecordId = value;
                OnPropertyChanged(nameof(ToolServiceRecordId));
            }
        }

        private int _assetServiceRecordId;
        public int AssetServiceRecordId
        {
            get { return _assetServiceRecordId; }
            set
            {
                if (value == _assetServiceRecordId)
                    return;

                _assetServiceRecordId = value;
                OnPropertyChanged(nameof(AssetServiceRecordId));
            }
        }
    }
}

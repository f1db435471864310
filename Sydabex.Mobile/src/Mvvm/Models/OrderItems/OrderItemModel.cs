/*
 * Holds one service order item's asset, product, location, assignment and result data as bindable
 * properties. Every setter returns early when the new value equals the stored one; otherwise it
 * stores the value and raises a change notification through RaisePropertyChanged. Some setters
 * also notify the read-only properties computed from them. This lets bindings to
 * AssetSerialNumber, IsNotCompleted, IsCurrentEmployeeAssigned, IsNotAssignedToOthers and
 * ServiceResultStatusAvailable refresh when their inputs change. Dispose clears the priority
 * dictionary through its setter before the base class disposes.
 */
using System;
using System.Collections.Generic;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Extensions;

namespace Sydabex.Mobile.Mvvm.Models.OrderItems
{
    /// <summary>
    /// Represents ServiceOrder single item
    /// </summary>
    public class OrderItemModel : BaseModel
    {
        /// <summary>
        /// Backing fields for the properties below. The int fields stay 0 and the others stay null
        /// or default until assigned, because the constructor sets only the service level and
        /// fulfilment fields.
        /// </summary>
        private int _serviceOrderItemId;
        private int _assetId;
        private int _productId;
        private string _assetName;
        private string _assetDescription;
        private int? _orderItemNumber;
        private string _assetTag;
        private string _assetUser;
        private string _serialNumber;
        private string _legacyId;
        private string _equipmentId;

        /// <summary>
        /// The Changed* fields sit beside _serialNumber, _assetUser and _assetTag. Only the serial
        /// number pair is combined, in AssetSerialNumber; the user and tag pairs are exposed
        /// separately.
        /// </summary>
        private string _changedSerialNumber;
        private string _changedAssetUser;
        private string _changedAssetTag;
        private string _serviceComment;
        private string _privateComment;
        private string _room;
        private string _location;

        private string _siteName;
        private string _serviceGroupName;
        private string _serviceLevelName;

        private int? _parentOrderId;
        /// <summary>
        /// Until it is assigned, this holds the enum's zero value, which IsNotCompleted compares
        /// against Completed.
        /// </summary>
        private WorkStatus _workStatus;
        private string _customWorkStatus;


        private int? _fulfilledById;
        private string _fulfilledBy;
        private DateTime? _fulfilledOn;

        /// <summary>
        /// Holds the caller's dictionary reference as given. The setter compares by reference, not
        /// by contents.
        /// </summary>
        private Dictionary<string, string> _displayAssetPriorityValues;

        /// <summary>
        /// Nullable, so an unset result is null. In ServiceResultStatusAvailable, a null never
        /// counts as available, because the lifted &gt; comparison returns false for null.
        /// </summary>
        private ServiceResultStatus? _asFoundResult;
        private ServiceResultStatus? _asLeftResult;
        /// <summary>
        /// These non-nullable results have no dependent computed property, so their setters raise
        /// only their own notification.
        /// </summary>
        private AssetServiceResultStatus _asrAsFoundResult;
        private AssetServiceResultStatus _asrAsLeftResult;
        private string _displayPartNumber;
        private string _manufacturerPartNumber;
        private string _displayProductName;
        private string _productName;
        private string _parentProductName;
        private int? _serviceAgreementId;


        /// <summary>
        /// Clearing the dictionary through the setter raises a DisplayAssetPriorityValues
        /// notification when it was non-null, before base.Dispose runs. If it is already null, the
        /// Equals check returns early and nothing is raised.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            DisplayAssetPriorityValues = null;

            base.Dispose(disposing);
        }

        /// <summary>
        /// Assigns through the setters, so a non-null argument raises its notification during
        /// construction. A null argument equals the default field value, so it raises nothing.
        /// </summary>
        public OrderItemModel(string serviceLevelName, string fulfilledBy, DateTime? fulfilledOn)
        {
            ServiceLevelName = serviceLevelName;
            FulfilledBy = fulfilledBy;
            FulfilledOn = fulfilledOn;
        }


        public int ServiceOrderItemId
        {
            get => _serviceOrderItemId;
            set
            {
                if (value == _serviceOrderItemId) return;
                _serviceOrderItemId = value;
                RaisePropertyChanged(nameof(ServiceOrderItemId));
            }
        }

        public int AssetId
        {
            get => _assetId;
            set
            {
                if (value == _assetId) return;
                _assetId = value;
                RaisePropertyChanged(nameof(AssetId));
            }
        }

        public int ProductId
        {
            get => _productId;
            set
            {
                if (value == _productId) return;
                _productId = value;
                RaisePropertyChanged(nameof(ProductId));
            }
        }

        public string AssetName
        {
            get => _assetName;
            set
            {
                // String == compares by value. Null and "" count as different, so replacing null
                // with "" still stores the value and notifies.
                if (value == _assetName) return;
                _assetName = value;
                RaisePropertyChanged(nameof(AssetName));
            }
        }

        public string AssetDescription
        {
            get => _assetDescription;
            set
            {
                if (value == _assetDescription) return;
                _assetDescription = value;
                RaisePropertyChanged(nameof(AssetDescription));
            }
        }

        public int? OrderItemNumber
        {
            get => _orderItemNumber;
            set
            {
                // Lifted equality on int?: two nulls are equal and return early, while null
                // against any number is unequal.
                if (value == _orderItemNumber) return;
                _orderItemNumber = value;
                RaisePropertyChanged(nameof(OrderItemNumber));
            }
        }

        public string AssetTag
        {
            get => _assetTag;
            set
            {
                if (value == _assetTag) return;
                _assetTag = value;
                RaisePropertyChanged(nameof(AssetTag));
            }
        }

        public string AssetUser
        {
            get => _assetUser;
            set
            {
                if (value == _assetUser) return;
                _assetUser = value;
                RaisePropertyChanged(nameof(AssetUser));
            }
        }

        public string SerialNumber
        {
            get => _serialNumber;
            set
            {
                if (value == _serialNumber) return;
                _serialNumber = value;
                RaisePropertyChanged(nameof(SerialNumber));
                // AssetSerialNumber falls back to SerialNumber, so it must be re-notified here as
                // well.
                RaisePropertyChanged(nameof(AssetSerialNumber));
            }
        }

        public string LegacyId
        {
            get => _legacyId;
            set
            {
                if (value == _legacyId) return;
                _legacyId = value;
                RaisePropertyChanged(nameof(LegacyId));
            }
        }

        public string EquipmentId
        {
            get => _equipmentId;
            set
            {
                if (value == _equipmentId) return;
                _equipmentId = value;
                RaisePropertyChanged(nameof(EquipmentId));
            }
        }

        public string ChangedSerialNumber
        {
            get => _changedSerialNumber;
            set
            {
                if (value == _changedSerialNumber) return;
                _changedSerialNumber = value;
                RaisePropertyChanged(nameof(ChangedSerialNumber));
                // ChangedSerialNumber takes priority in AssetSerialNumber, so a change here can
                // alter that value.
                RaisePropertyChanged(nameof(AssetSerialNumber));
            }
        }

        public string ChangedAssetUser
        {
            get => _changedAssetUser;
            set
            {
                if (value == _changedAssetUser) return;
                _changedAssetUser = value;
                RaisePropertyChanged(nameof(ChangedAssetUser));
            }
        }

        public string ChangedAssetTag
        {
            get => _changedAssetTag;
            set
            {
                if (value == _changedAssetTag) return;
                _changedAssetTag = value;
                RaisePropertyChanged(nameof(ChangedAssetTag));
            }
        }

        public string ServiceComment
        {
            get => _serviceComment;
            set
            {
                if (value == _serviceComment) return;
                _serviceComment = value;
                RaisePropertyChanged(nameof(ServiceComment));
            }
        }

        public string PrivateComment
        {
            get => _privateComment;
            set
            {
                if (value == _privateComment) return;
                _privateComment = value;
                RaisePropertyChanged(nameof(PrivateComment));
            }
        }

        public string Room
        {
            get => _room;
            set
            {
                if (value == _room) return;
                _room = value;
                RaisePropertyChanged(nameof(Room));
            }
        }

        public string Location
        {
            get => _location;
            set
            {
                if (value == _location) return;
                _location = value;
                RaisePropertyChanged(nameof(Location));
            }
        }

        public string SiteName
        {
            get => _siteName;
            set
            {
                if (value == _siteName) return;
                _siteName = value;
                RaisePropertyChanged(nameof(SiteName));
            }
        }

        public string ServiceGroupName
        {
            get => _serviceGroupName;
            set
            {
                if (value == _serviceGroupName) return;
                _serviceGroupName = value;
                RaisePropertyChanged(nameof(ServiceGroupName));
            }
        }

        public string ServiceLevelName
        {
            get => _serviceLevelName;
            set
            {
                if (value == _serviceLevelName) return;
                _serviceLevelName = value;
                RaisePropertyChanged(nameof(ServiceLevelName));
            }
        }

        public int? ParentOrderId
        {
            get => _parentOrderId;
            set
            {
                if (value == _parentOrderId) return;
                _parentOrderId = value;
                RaisePropertyChanged(nameof(ParentOrderId));
            }
        }

        public WorkStatus WorkStatus
        {
            get => _workStatus;
            set
            {
                if (value == _workStatus) return;
                _workStatus = value;
                RaisePropertyChanged(nameof(WorkStatus));
                // IsNotCompleted is computed from WorkStatus and has no setter, so its
                // notification is raised here.
                RaisePropertyChanged(nameof(IsNotCompleted));
            }
        }

        public string CustomWorkStatus
        {
            get => _customWorkStatus;
            set
            {
                if (value == _customWorkStatus) return;
                _customWorkStatus = value;
                RaisePropertyChanged(nameof(CustomWorkStatus));
            }
        }

        public int? FulfilledById
        {
            get => this._fulfilledById;
            set
            {
                if (value == this._fulfilledById) return;
                this._fulfilledById = value;
                RaisePropertyChanged(nameof(FulfilledById));
                // Both assignment flags read FulfilledById. This setter is the only place in this
                // class that notifies them.
                RaisePropertyChanged(nameof(IsCurrentEmployeeAssigned));
                RaisePropertyChanged(nameof(IsNotAssignedToOthers));
            }
        }

        public string FulfilledBy
        {
            get => this._fulfilledBy;
            set
            {
                if (value == this._fulfilledBy) return;
                this._fulfilledBy = value;
                RaisePropertyChanged(nameof(FulfilledBy));
            }
        }

        public DateTime? FulfilledOn
        {
            get => this._fulfilledOn;
            set
            {
                // Nullable.Equals treats two nulls as equal and otherwise compares the DateTime
                // values, which ignores DateTimeKind. An identical instant with a different Kind
                // therefore does not notify.
                if (Nullable.Equals(value, this._fulfilledOn)) return;
                this._fulfilledOn = value;
                RaisePropertyChanged(nameof(FulfilledOn));
            }
        }

        public Dictionary<string, string> DisplayAssetPriorityValues
        {
            get => _displayAssetPriorityValues;
            set
            {
                // The static Equals handles nulls, and Dictionary does not override Equals, so
                // this is a reference comparison. A new dictionary with the same entries notifies,
                // while changing entries in the current one does not.
                if (Equals(value, _displayAssetPriorityValues)) return;
                _displayAssetPriorityValues = value;
                RaisePropertyChanged(nameof(DisplayAssetPriorityValues));
            }
        }

        public ServiceResultStatus? AsFoundResult
        {
            get => _asFoundResult;
            set
            {
                if (value == _asFoundResult) return;
                _asFoundResult = value;
                RaisePropertyChanged(nameof(AsFoundResult));
                // ServiceResultStatusAvailable depends on both results, so each result setter
                // re-notifies it.
                RaisePropertyChanged(nameof(ServiceResultStatusAvailable));
            }
        }

        public ServiceResultStatus? AsLeftResult
        {
            get => _asLeftResult;
            set
            {
                if (value == _asLeftResult) return;
                _asLeftResult = value;
                RaisePropertyChanged(nameof(AsLeftResult));
                RaisePropertyChanged(nameof(ServiceResultStatusAvailable));
            }
        }

        public AssetServiceResultStatus AsrAsFoundResult
        {
            get => _asrAsFoundResult;
            set
            {
                if (value == _asrAsFoundResult) return;
                _asrAsFoundResult = value;
                RaisePropertyChanged(nameof(AsrAsFoundResult));
            }
        }

        public AssetServiceResultStatus AsrAsLeftResult
        {
            get => _asrAsLeftResult;
            set
            {
                if (value == _asrAsLeftResult) return;
                _asrAsLeftResult = value;
                RaisePropertyChanged(nameof(AsrAsLeftResult));
            }
        }

        /// <summary>
        /// True when either result has a value above None. Example: AsFoundResult null and
        /// AsLeftResult None gives false. AsLeftResult set to any value greater than None gives
        /// true.
        /// </summary>
        public bool ServiceResultStatusAvailable => AsFoundResult > ServiceResultStatus.None || AsLeftResult > ServiceResultStatus.None;

        /// <summary>
        /// Reads App.CurrentEmployeeId on every get. Bindings are told to re-read it only when
        /// FulfilledById changes. A null FulfilledById does not match a non-null current id.
        /// </summary>
        public bool IsCurrentEmployeeAssigned => FulfilledById == App.CurrentEmployeeId;


        public bool IsNotCompleted => WorkStatus != WorkStatus.Completed;

        /// <summary>
        /// True for an unassigned item or one assigned to the current employee. Example: with a
        /// current id of 7, FulfilledById null gives true, 7 gives true and 9 gives false.
        /// </summary>
        public bool IsNotAssignedToOthers => FulfilledById == App.CurrentEmployeeId || !FulfilledById.HasValue;

        /// <summary>
        /// Prefers the changed serial unless IsNullOrWhiteSpace reports it blank. Example:
        /// ChangedSerialNumber "  " with SerialNumber "A1" gives "A1". ChangedSerialNumber "B2"
        /// gives "B2".
        /// </summary>
        public string AssetSerialNumber => ChangedSerialNumber.IsNullOrWhiteSpace() ? SerialNumber : ChangedSerialNumber;

        /// <summary>
        /// The part number and product name properties have no computed dependents, so each raises
        /// only its own notification.
        /// </summary>
        public string DisplayPartNumber
        {
            get => _displayPartNumber;
            set
            {
                if (value == _displayPartNumber) return;
                _displayPartNumber = value;
                RaisePropertyChanged(nameof(DisplayPartNumber));
            }
        }

        public string ManufacturerPartNumber
        {
            get => _manufacturerPartNumber;
            set
            {
                if (value == _manufacturerPartNumber) return;
                _manufacturerPartNumber = value;
                RaisePropertyChanged(nameof(ManufacturerPartNumber));
            }
        }

        public string DisplayProductName
        {
            get => _displayProductName;
            set
            {
                if (value == _displayProductName) return;
                _displayProductName = value;
                RaisePropertyChanged(nameof(DisplayProductName));
            }
        }

        public string ProductName
        {
            get => _productName;
            set
            {
                if (value == _productName) return;
                _productName = value;
                RaisePropertyChanged(nameof(ProductName));
            }
        }

        public string ParentProductName
        {
            get => _parentProductName;
            set
            {
                if (value == _parentProductName) return;
                _parentProductName = value;
                RaisePropertyChanged(nameof(ParentProductName));
            }
        }

        /// <summary>
        /// ServiceAgreementId uses lifted int? equality, so clearing it to null from a number
        /// notifies, and setting null again does not.
        /// </summary>
        public int? ServiceAgreementId
        {
            get => _serviceAgreementId;
            set
            {
                if (value == _serviceAgreementId) return;
                _serviceAgreementId = value;
                RaisePropertyChanged(nameof(ServiceAgreementId));
            }
        }
    }
}

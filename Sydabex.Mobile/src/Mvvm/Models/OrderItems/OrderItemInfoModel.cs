/*
 * Holds one service order item's display state as bindable properties whose setters do nothing on
 * an equal value and otherwise raise OnPropertyChanged from BaseModel. LoadModelAsync fills almost
 * all of them from the fulfilment info view, the asset info block and the service level name. It
 * then derives OrderItemStatus and DisplayAssetPriorityValues from what it just set.
 * LoadStatusLevelInfoAsync refreshes only the service level name and work status and derives the
 * status text again. SetOrderItemStatus reads WorkStatus and CustomWorkStatus, so both loaders
 * call it only after those are assigned.
 */
using Sydabex.Core.DependencyInjection;
using Sydabex.Core.Helpers;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Data.Views.Orders.Items;
using Sydabex.Mobile.DataModels;
using Sydabex.Mobile.Extensions;
using Sydabex.Mobile.Mvvm.DataModels.Measurements;
using Sydabex.Services.Services.Assets.Interfaces;
using Sydabex.Services.Services.Orders.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Sydabex.Mobile.Mvvm.Models.OrderItems
{
    public class OrderItemInfoModel : BaseModel
    {
        private int _serviceOrderItemId;
        private int _serviceOrderId;
        private string _customOrderNumber;
        private bool _internal;
        private bool _fulfilledByVisible;
        private string _clientSiteName;
        private string _clientCompanyName;
        private int? _fulfilledById;
        private string _fulfilledBy;
        private WorkStatus _workStatus;
        private ServiceOrderStatus _orderStatus;
        private string _customWorkStatus;
        private int _assetId;
        private AssetInfoBlockDataModel _assetInfoView;
        private Guid _guid;
        private string _serialNumberChange;
        private string _serialNumber;
        private bool _isCustomWorkStatus;
        private Dictionary<string, string> _displayAssetPriorityValues;
        private string _vendorTag;
        private bool _isProvider;
        private int? _assetVendorId;
        private string _serviceLevelName;
        private string _serviceNotes;
        private string _orderItemStatus;
        #region Properties

        /// <summary>
        /// Runs the base disposal first, then clears AssetInfoView through its setter, which raises
        /// a change notification when the view was not already null.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            AssetInfoView = null;
        }

        public int ServiceOrderItemId
        {
            get => _serviceOrderItemId;
            set
            {
                // The equality guard used by every setter here means re-assigning the same value
                // raises no notification; strings compare by content, so "A" replacing an equal
                // "A" is silent.
                if (value == _serviceOrderItemId) return;
                _serviceOrderItemId = value;
                OnPropertyChanged();
            }
        }

        public string VendorTag
        {
            get => _vendorTag;
            set
            {
                if (value == _vendorTag) return;
                _vendorTag = value;
                OnPropertyChanged();
            }
        }

        public string ServiceNotes
        {
            get => _serviceNotes;
            set
            {
                if (value == _serviceNotes) return;
                _serviceNotes = value;
                OnPropertyChanged();
            }
        }

        public int? AssetVendorId
        {
            get => _assetVendorId;
            set
            {
                if (value == _assetVendorId) return;
                _assetVendorId = value;
                OnPropertyChanged();
            }
        }

        public bool IsProvider
        {
            get => _isProvider;
            set
            {
                if (value == _isProvider) return;
                _isProvider = value;
                OnPropertyChanged();
            }
        }

        public string OrderItemStatus
        {
            get => _orderItemStatus;
            set
            {
                if (value == _orderItemStatus) return;
                _orderItemStatus = value;
                OnPropertyChanged();
            }
        }

        public int ServiceOrderId
        {
            get => _serviceOrderId;
            set
            {
                if (value == _serviceOrderId) return;
                _serviceOrderId = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Picks the status text: a null, empty or whitespace CustomWorkStatus falls back to the
        /// WorkStatus enum formatted with "G", otherwise the custom text wins. Example:
        /// CustomWorkStatus "  " gives the enum member name.
        /// </summary>
        private void SetOrderItemStatus()
        {
            OrderItemStatus = string.IsNullOrWhiteSpace(CustomWorkStatus) ? WorkStatus.ToString("G") : CustomWorkStatus;
        }

        public Dictionary<string, string> DisplayAssetPriorityValues
        {
            get => _displayAssetPriorityValues;
            set
            {
                // Dictionary == compares references, so a new dictionary with identical contents
                // still counts as a change and notifies.
                if (value == _displayAssetPriorityValues) return;
                _displayAssetPriorityValues = value;
                OnPropertyChanged();
            }
        }

        public string CustomOrderNumber
        {
            get => _customOrderNumber;
            set
            {
                if (value == _customOrderNumber) return;
                _customOrderNumber = value;
                OnPropertyChanged();
            }
        }

        public string SerialNumber
        {
            get => _serialNumber;
            set
            {
                if (value == _serialNumber) return;
                _serialNumber = value;
                OnPropertyChanged();
            }
        }


        public string SerialNumberChange
        {
            get => _serialNumberChange;
            set
            {
                if (value == _serialNumberChange) return;
                _serialNumberChange = value;
                OnPropertyChanged();
            }
        }

        public int AssetId
        {
            get => _assetId;
            set
            {
                if (value == _assetId) return;
                _assetId = value;
                OnPropertyChanged();
            }
        }

        public bool Internal
        {
            get => _internal;
            set
            {
                if (value == _internal) return;
                _internal = value;
                OnPropertyChanged();
            }
        }

        public string ClientSiteName
        {
            get => _clientSiteName;
            set
            {
                if (value == _clientSiteName) return;
                _clientSiteName = value;
                OnPropertyChanged();
            }
        }

        public string ClientCompanyName
        {
            get => _clientCompanyName;
            set
            {
                if (value == _clientCompanyName) return;
                _clientCompanyName = value;
                OnPropertyChanged();
            }
        }

        public bool FulfilledByVisible
        {
            get => _fulfilledByVisible;
            set
            {
                if (value == _fulfilledByVisible) return;
                _fulfilledByVisible = value;
                OnPropertyChanged();
            }
        }

        public int? FulfilledById
        {
            get => _fulfilledById;
            set
            {
                if (value == _fulfilledById) return;
                _fulfilledById = value;
                OnPropertyChanged();
            }
        }

        public string FulfilledBy
        {
            get => _fulfilledBy;
            set
            {
                if (value == _fulfilledBy) return;
                _fulfilledBy = value;
                OnPropertyChanged();
            }
        }

        public WorkStatus WorkStatus
        {
            get => _workStatus;
            set
            {
                if (value == _workStatus) return;
                _workStatus = value;
                OnPropertyChanged();
            }
        }

        public string CustomWorkStatus
        {
            get => _customWorkStatus;
            set
            {
                if (value == _customWorkStatus) return;
                _customWorkStatus = value;
                OnPropertyChanged();
            }
        }

        public ServiceOrderStatus OrderStatus
        {
            get => _orderStatus;
            set
            {
                if (value == _orderStatus) return;
                _orderStatus = value;
                OnPropertyChanged();
            }
        }

        public AssetInfoBlockDataModel AssetInfoView
        {
            get => _assetInfoView;
            set
            {
                if (value == _assetInfoView) return;
                _assetInfoView = value;
                OnPropertyChanged();
            }
        }

        public Guid Guid
        {
            get => _guid;
            set
            {
                if (value == _guid) return;
                _guid = value;
                OnPropertyChanged();
            }
        }

        public bool IsCustomWorkStatus
        {
            get => _isCustomWorkStatus;
            set
            {
                if (value == _isCustomWorkStatus) return;
                _isCustomWorkStatus = value;
                OnPropertyChanged();
            }
        }

        public string ServiceLevelName
        {
            get => _serviceLevelName;
            set
            {
                if (value == _serviceLevelName) return;
                _serviceLevelName = value;
                OnPropertyChanged();
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Loads the whole model for one item. The service level name is read alongside the info
        /// view, and the method assigns nothing further unless the info view exists.
        /// </summary>
        public async Task LoadModelAsync(int serviceOrderItemId, DisplayAssetPriorityDataModel displayAssetPriorityDataModel)
        {
            var orderItemService = DependencyResolver.Resolve<IOrderItemService>();
            var assetService = DependencyResolver.Resolve<IAssetService>();

            var orderItemInfo = await orderItemService.GetFulfilmentOrderItemInfoViewViewAsync(serviceOrderItemId);

            var serviceLevelName = await orderItemService.GetServiceLevelNameAsync(serviceOrderItemId);

            // A null info view returns early and leaves every property holding whatever it had
            // before, including values from an earlier load.
            if (orderItemInfo == null)
                return;

            ServiceOrderItemId = orderItemInfo.ServiceOrderItemId;
            ServiceOrderId = orderItemInfo.ServiceOrderId;
            Guid = orderItemInfo.Guid;
            CustomOrderNumber = orderItemInfo.CustomOrderNumber;
            AssetId = orderItemInfo.AssetId;
            Internal = orderItemInfo.Internal;
            ClientSiteName = orderItemInfo.ClientSiteName;
            ClientCompanyName = orderItemInfo.ClientCompanyName;
            FulfilledById = orderItemInfo.FulfilledById;
            // Derived from the FulfilledById value assigned just above, so the fulfilled-by
            // section shows exactly when an id is present.
            FulfilledByVisible = FulfilledById != null;
            FulfilledBy = orderItemInfo.FulfilledBy;
            WorkStatus = orderItemInfo.WorkStatus;
            CustomWorkStatus = orderItemInfo.CustomWorkStatus;
            OrderStatus = orderItemInfo.OrderStatus;
            // Uses AssetId set a few lines earlier, so this must stay after that assignment; the
            // service's asset view is mapped into the local data model before it is stored.
            AssetInfoView = SydabexMapper.Map<AssetInfoBlockDataModel>(await assetService.GetAssetInfoBlockViewAsync(AssetId));
            SerialNumberChange = orderItemInfo.ChangedSerialNumber;
            // Prefers a changed serial number when it has visible text, else the asset's own
            // serial. Example: ChangedSerialNumber "" with asset serial "X1" gives "X1".
            SerialNumber = SerialNumberChange.IsNotNullOrWhiteSpace() ? SerialNumberChange : AssetInfoView.AssetSerialNumber;
            VendorTag = orderItemInfo.VendorTag;
            // True only when the item's vendor company id equals the app's current company id.
            IsProvider = orderItemInfo.VendorCompanyId == App.CurrentCompanyId;
            AssetVendorId = orderItemInfo.AssetVendorId;
            ServiceLevelName = serviceLevelName;
            ServiceNotes = orderItemInfo.ServiceNotes;

            // Runs after WorkStatus and CustomWorkStatus are assigned so the derived text matches
            // the new data.
            SetOrderItemStatus();

            // Receives the raw info view, not the model's properties, so these values come
            // straight from the loaded record.
            LoadDisplayAssetPriorityValues(displayAssetPriorityDataModel, orderItemInfo);
        }

        /// <summary>
        /// Refreshes just the service level name and work status. CustomWorkStatus is not reloaded,
        /// so a custom status from an earlier load still takes precedence in the derived text.
        /// </summary>
        public async Task LoadStatusLevelInfoAsync(int serviceOrderItemId)
        {
            var orderItemService = DependencyResolver.Resolve<IOrderItemService>();
            ServiceLevelName = await orderItemService.GetServiceLevelNameAsync(serviceOrderItemId);
            WorkStatus = await orderItemService.GetServiceOrderItemWorkStatusAsync(serviceOrderItemId);

            SetOrderItemStatus();
        }

        /// <summary>
        /// Builds a key-to-text map for the asset identifiers named in the priority model. A null
        /// priority model returns without touching DisplayAssetPriorityValues, so an earlier map
        /// stays in place.
        /// </summary>
        private void LoadDisplayAssetPriorityValues(DisplayAssetPriorityDataModel displayAssetPriorityDataModel, FulfilmentOrderItemInfoView orderItemInfoView)
        {
            if (displayAssetPriorityDataModel == null)
                return;

            var values = new Dictionary<string, string>();

            // Each entry's Key names an identifier and its bool Value chooses whether the changed
            // value is tried before the original one.
            displayAssetPriorityDataModel.Keys.ForEach(key =>
            {
                // Keys matching none of the five cases are skipped and get no entry.
                switch (key.Key)
                {
                    case nameof(DisplayAssetPriorityDataModel.SerialNumber):
                        // With Value true, the changed serial is passed through UseIfNull with the
                        // original serial as its argument; with Value false, the original serial
                        // is used directly. The asset tag and user cases below follow the same
                        // pattern.
                        values.Add(key.Key, key.Value ? orderItemInfoView.ChangedSerialNumber.UseIfNull(orderItemInfoView.SerialNumber) : orderItemInfoView.SerialNumber);
                        break;
                    case nameof(DisplayAssetPriorityDataModel.AssetTag):
                        values.Add(key.Key, key.Value ? orderItemInfoView.ChangedAssetTag.UseIfNull(orderItemInfoView.AssetTag) : orderItemInfoView.AssetTag);
                        break;
                    case nameof(DisplayAssetPriorityDataModel.AssetUser):
                        values.Add(key.Key, key.Value ? orderItemInfoView.ChangedAssetUser.UseIfNull(orderItemInfoView.AssetUser) : orderItemInfoView.AssetUser);
                        break;
                    case nameof(DisplayAssetPriorityDataModel.LegacyIdentifier):
                        // Legacy id and equipment id have no changed form, so the entry's bool
                        // Value is ignored for these two.
                        values.Add(key.Key, orderItemInfoView.LegacyId);
                        break;
                    case nameof(DisplayAssetPriorityDataModel.EquipmentId):
                        values.Add(key.Key, orderItemInfoView.EquipmentId);
                        break;
                }

            });

            // Assigned once after the loop rather than filled in place, and always as a new
            // instance, so the setter's reference check passes and raises a single notification.
            DisplayAssetPriorityValues = values;
        }
        #endregion
    }
}

/*
 * Backs the asset search popup of a service order with two searches, one for client assets and one
 * for agreement assets. Each search replaces its bound collection with fresh results, marked
 * against ExistingAssetIds. Adding goes through the order service and then appends the ids to
 * ExistingAssetIds, so later searches mark them as added. For an agreement asset the due schedule
 * segment is looked up first, and under a master agreement the order's agreement service records
 * are updated after the add. ClientCompanyId, ServiceOrderId and, where used, MasterAgreementId
 * must be set before the calls that read them.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using ServiceOrderCommon.Service.Services.ServiceOrders.Descriptors;
using ServiceOrderCommon.Service.Services.ServiceOrders.Interfaces;
using ServiceOrderCommon.Storage.Repositories.Schedules.Interfaces;
using Sydabex.Core.DependencyInjection;
using Sydabex.Data.Views.Assets;
using Sydabex.Services.Services.Assets.Interfaces;

namespace Sydabex.Mobile.Mvvm.Models.OrderItems
{
    /// <summary>
    /// Client assets and agreement assets that can be added to a service order.
    /// </summary>
    public class AssetSearchPopupModel : BaseModel
    {
        /// <summary>
        /// Both collections start empty rather than null, so bindings have a list before the first
        /// search.
        /// </summary>
        private ObservableCollection<ClientAssetView> _clientAssetViews = new ObservableCollection<ClientAssetView>();
        private ObservableCollection<ClientAssetView> _agreementAssetViews = new ObservableCollection<ClientAssetView>();
        private string _assetSearchString;
        private string _agreementAssetSearchString;
        private bool _isMasterAgreementExist;

        public int ClientCompanyId { get; set; }

        public int ServiceOrderId { get; set; }

        public int? MasterAgreementId { get; set; }

        /// <summary>
        /// Assets already on the order; results with these ids are marked as added.
        /// </summary>
        public List<int> ExistingAssetIds { get; set; } = new List<int>();

        public string AssetSearchString
        {
            get => _assetSearchString;
            set
            {
                // An equal value is ignored and raises no change notice; a search runs only when
                // SearchAssetAsync is called, not on assignment here.
                if (value == _assetSearchString) return;
                _assetSearchString = value;
                OnPropertyChanged();
            }
        }

        public string AgreementAssetSearchString
        {
            get => _agreementAssetSearchString;
            set
            {
                if (value == _agreementAssetSearchString) return;
                _agreementAssetSearchString = value;
                OnPropertyChanged();
            }
        }

        public bool IsMasterAgreementExist
        {
            get => _isMasterAgreementExist;
            set
            {
                if (value == _isMasterAgreementExist) return;
                _isMasterAgreementExist = value;
                OnPropertyChanged();
            }
        }

        public ObservableCollection<ClientAssetView> ClientAssetViews
        {
            get => _clientAssetViews;
            set
            {
                // There is no equality check, so assigning always notifies; the searches rely on
                // this, as they swap in a new collection each time.
                _clientAssetViews = value;
                OnPropertyChanged();
            }
        }

        public ObservableCollection<ClientAssetView> AgreementAssetViews
        {
            get => _agreementAssetViews;
            set
            {
                _agreementAssetViews = value;
                OnPropertyChanged();
            }
        }

        public async Task SearchAssetAsync()
        {
            var views = await DependencyResolver.Resolve<IAssetService>().GetClientAssetViewsAsync(ClientCompanyId, AssetSearchString);
            // A new collection is built rather than the old one updated, so the view rebinds once.
            // A null or empty search string goes to the service as it is.
            ClientAssetViews = new ObservableCollection<ClientAssetView>(MarkAdded(views));
        }

        public async Task SearchAgreementAssetAsync()
        {
            var views = await DependencyResolver.Resolve<IAssetService>().GetClientAssetAgreementViewsAsync(ClientCompanyId, AgreementAssetSearchString);
            AgreementAssetViews = new ObservableCollection<ClientAssetView>(MarkAdded(views));
        }

        public async Task LoadMasterAgreementAssetAsync()
        {
            // MasterAgreementId must have a value here, since .Value on null throws
            // InvalidOperationException. A missing asset gives an empty list, and a found one
            // gives a list of one.
            var view = await DependencyResolver.Resolve<IAssetService>().GetMasterAgreemntAssetViewAsync(MasterAgreementId.Value, ClientCompanyId);
            AgreementAssetViews = new ObservableCollection<ClientAssetView>(MarkAdded(view == null ? new List<ClientAssetView>() : new List<ClientAssetView> { view }));
        }

        /// <summary>
        /// Assigns the asset to the order's client vendor and vendor site, when the order has a site.
        /// </summary>
        public async Task TryAssignAssetToVendorAsync(int assetId)
        {
            var orderStatusView = await DependencyResolver.Resolve<IServiceOrderService>().GetServiceOrderStatusViewAsync(ServiceOrderId);
            // With no order status or no vendor site there is nothing to assign, and the method
            // returns without error.
            if (orderStatusView?.VendorSiteId == null) return;

            await DependencyResolver.Resolve<IAssetVendorService>()
                .TryAssignAssetToVendorAsync(assetId, orderStatusView.ClientVendorId, orderStatusView.VendorSiteId.Value);
        }

        /// <summary>
        /// The schedule segment the asset is due on, or null when it has none.
        /// </summary>
        public async Task<int?> GetScheduleSegmentIdAsync(int assetId)
        {
            var dueSegments = await DependencyResolver.Resolve<IServiceScheduleSegmentRepository>().GetDueSegmentViewsAsync(new[] { assetId });
            // Only the first due segment is used; with none, null is returned and the asset is
            // added without a segment.
            return dueSegments.FirstOrDefault()?.ScheduleSegmentId;
        }

        public async Task AddNewAssetAsync(int[] assetIds, int? scheduleSegmentId)
        {
            var scheduleSegmentIds = scheduleSegmentId.HasValue ? new[] { scheduleSegmentId.Value } : new int[0];
            await DependencyResolver.Resolve<IServiceOrderService>()
                .AddAssetsToServiceOrderAsync(new AddAssetsToServiceOrderDescriptor(assetIds, scheduleSegmentIds, ServiceOrderId));

            // The ids are added only after the service call succeeds, so a failed add leaves the
            // marks unchanged. The current result lists aren't re-marked until the next search.
            ExistingAssetIds.AddRange(assetIds);
        }

        /// <summary>
        /// Adds an agreement asset to the order; under a master agreement its service records then
        /// take the agreement's terms.
        /// </summary>
        public async Task AddAgreementAssetToServiceOrderAsync(int assetId)
        {
            // The segment is looked up before the add because the add needs it, and the agreement
            // records are updated only once the asset is on the order.
            var scheduleSegmentId = await GetScheduleSegmentIdAsync(assetId);
            await AddNewAssetAsync(new[] { assetId }, scheduleSegmentId);

            if (MasterAgreementId.HasValue)
            {
                await DependencyResolver.Resolve<IServiceOrderItemService>().UpdateAgreementAssetServiceRecordsAsync(ServiceOrderId, MasterAgreementId.Value);
            }
        }

        public void RemoveItemFromCollection(ClientAssetView asset)
        {
            // Removes only from the client list; the agreement list and ExistingAssetIds are
            // untouched.
            ClientAssetViews.Remove(asset);
        }

        private List<ClientAssetView> MarkAdded(List<ClientAssetView> views)
        {
            // Sets the flag on the given views in place and returns the same list, checking each
            // view with a linear search of ExistingAssetIds.
            views.ForEach(item => item.IsAlreadyAdded = ExistingAssetIds.Contains(item.AssetId));
            return views;
        }
    }
}

/*
 * Loads the fulfilment details of one service order into bindable properties for display.
 * LoadOrderInfoAsync fetches the fulfilment view and copies its fields. For internal orders whose
 * shipping address has no first line, it replaces that address with the client company's shipping
 * address. It then derives IsShippingInfoExist and ComposedAddress from the final address and
 * fills the owner fields through LoadOwnerData. IsShippingInfoExist must be assigned before
 * ComposeShippingAddressString runs, because that method reads the flag rather than the address.
 * Dispose clears Owner and ShippingAddress through their setters before the base disposal.
 */
using System;
using System.Threading.Tasks;
using Sydabex.Core.DependencyInjection;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Services.Services.Companies.Interfaces;
using Sydabex.Services.Services.Orders.Interfaces;
using Sydabex.Data.Views.Orders;
using Sydabex.Mobile.Helpers;
using Sydabex.Entities.Commons;
using Sydabex.Entities.Companies;
using Xamarin.Forms;

namespace Sydabex.Mobile.Mvvm.Models.Orders
{
    public class OrderInfoModel : BaseModel
    {
        #region public properties

        private int _serviceOrderId;
        private string _customOrderNumber;
        private bool _internal;
        private int _vendorCompanyId;
        private int _clientCompanyId;
        private bool _clientIsSponsored;
        private bool _vendorIsSponsored;
        private string _serviceNotes;
        private string _servicePrivateComments;
        private string _instructions;
        private string _clientSiteName;
        private string _clientCompanyName;
        private int? _vendorId;
        private Sydabex.Core.Lib.Enums.ServiceOrderStatus _orderStatus;
        private Guid _guid;
        private bool _vendorSignaturePresent;
        private bool _clientSignaturePresent;
        private Address _shippingAddress;
        private string _composedAddress;
        private Employee _owner;
        private string _ownerFullName;
        private bool _isOwnerExist;
        private string _ownerImageSource;
        private bool _isShippingInfoExist;
        private DateTime? _businessFromTime;
        /// <summary>
        /// Both business times are copied from the view unchanged. Null means the view supplied no
        /// time.
        /// </summary>
        private DateTime? _businessToTime;

        public int ServiceOrderId
        {
            get { return _serviceOrderId; }
            set
            {
                _serviceOrderId = value;
                OnPropertyChanged("ServiceOrderId");
            }
        }

        /// <summary>
        /// Runs the same clearing whether disposing is true or false. Using the setters raises
        /// change notifications for Owner and ShippingAddress before base.Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            Owner = null;
            ShippingAddress = null;
            base.Dispose(disposing);
        }

        public Guid Guid
        {
            get { return _guid; }
            set
            {
                _guid = value;
                OnPropertyChanged("Guid");
            }
        }

        public bool VendorSignaturePresent
        {
            get { return _vendorSignaturePresent; }
            set
            {
                _vendorSignaturePresent = value;
                OnPropertyChanged("VendorSignaturePresent");
            }
        }

        public DateTime? BusinessFromTime
        {
            get { return _businessFromTime; }
            set
            {
                _businessFromTime = value;
                OnPropertyChanged("BusinessFromTime");
            }
        }

        public DateTime? BusinessToTime
        {
            get { return _businessToTime; }
            set
            {
                _businessToTime = value;
                OnPropertyChanged("BusinessToTime");
            }
        }

        public bool ClientSignaturePresent
        {
            get { return _clientSignaturePresent; }
            set
            {
                _clientSignaturePresent = value;
                OnPropertyChanged("ClientSignaturePresent");
            }
        }

        public string CustomOrderNumber
        {
            get { return _customOrderNumber; }
            set
            {
                _customOrderNumber = value;
                OnPropertyChanged("CustomOrderNumber");
            }
        }

        public bool Internal
        {
            get { return _internal; }
            set
            {
                _internal = value;
                OnPropertyChanged("Internal");
            }
        }

        public int VendorCompanyId
        {
            get { return _vendorCompanyId; }
            set
            {
                _vendorCompanyId = value;
                OnPropertyChanged("VendorCompanyId");
            }
        }

        public int ClientCompanyId
        {
            get { return _clientCompanyId; }
            set
            {
                _clientCompanyId = value;
                OnPropertyChanged("ClientCompanyId");
            }
        }

        public bool ClientIsSponsored
        {
            get { return _clientIsSponsored; }
            set
            {
                _clientIsSponsored = value;
                OnPropertyChanged("ClientIsSponsored");
            }
        }

        public bool VendorIsSponsored
        {
            get { return _vendorIsSponsored; }
            set
            {
                _vendorIsSponsored = value;
                OnPropertyChanged("VendorIsSponsored");
            }
        }

        public bool IsOwnerExist
        {
            get { return _isOwnerExist; }
            set
            {
                _isOwnerExist = value;
                OnPropertyChanged("IsOwnerExist");
            }
        }

        /// <summary>
        /// Derived in LoadOrderInfoAsync after any company fallback. It is true whenever an Address
        /// object exists, even one whose fields are all null.
        /// </summary>
        public bool IsShippingInfoExist
        {
            get { return _isShippingInfoExist; }
            set
            {
                _isShippingInfoExist = value;
                OnPropertyChanged("IsShippingInfoExist");
            }
        }

        public string ServiceNotes
        {
            get { return _serviceNotes; }
            set
            {
                _serviceNotes = value;
                OnPropertyChanged("ServiceNotes");
            }
        }

        public string ServicePrivateComments
        {
            get { return _servicePrivateComments; }
            set
            {
                _servicePrivateComments = value;
                OnPropertyChanged("ServicePrivateComments");
            }
        }

        public string Instructions
        {
            get { return _instructions; }
            set
            {
                _instructions = value;
                OnPropertyChanged("Instructions");
            }
        }

        public string ClientSiteName
        {
            get { return _clientSiteName; }
            set
            {
                _clientSiteName = value;
                OnPropertyChanged("ClientSiteName");
            }
        }

        public string ClientCompanyName
        {
            get { return _clientCompanyName; }
            set
            {
                _clientCompanyName = value;
                OnPropertyChanged("ClientCompanyName");
            }
        }

        public int? VendorId
        {
            get { return _vendorId; }
            set
            {
                _vendorId = value;
                OnPropertyChanged("VendorId");
            }
        }

        public Sydabex.Core.Lib.Enums.ServiceOrderStatus OrderStatus
        {
            get { return _orderStatus; }
            set
            {
                _orderStatus = value;
                OnPropertyChanged("OrderStatus");
            }
        }

        public Address ShippingAddress
        {
            get { return _shippingAddress; }
            set
            {
                _shippingAddress = value;
                OnPropertyChanged("ShippingAddress");
            }
        }

        /// <summary>
        /// In this class only LoadOrderInfoAsync assigns this, so assigning ShippingAddress later
        /// does not refresh the composed text.
        /// </summary>
        public string ComposedAddress
        {
            get { return _composedAddress; }
            set
            {
                _composedAddress = value;
                OnPropertyChanged("ComposedAddress");
            }
        }

        public Employee Owner
        {
            get { return _owner; }
            set
            {
                _owner = value;
                OnPropertyChanged("Owner");
            }
        }

        public string OwnerFullName
        {
            get { return _ownerFullName; }
            set
            {
                _ownerFullName = value;
                OnPropertyChanged("OwnerFullName");
            }
        }

        /// <summary>
        /// Holds either the owner's own ImageUrl or a bundled default image path chosen in
        /// LoadOwnerData.
        /// </summary>
        public string OwnerImageSource
        {
            get { return _ownerImageSource; }
            set
            {
                _ownerImageSource = value;
                OnPropertyChanged("OwnerImageSource");
            }
        }
        #endregion

        /// <summary>
        /// A null view leaves every property as it was and skips the company lookup and owner
        /// loading.
        /// </summary>
        public async Task LoadOrderInfoAsync(int serviceOrderId)
        {
            var ordersService = DependencyResolver.Resolve<IOrdersService>();
            var orderInfoView = await ordersService.GetFulfilmentOrderInfoViewAsync(serviceOrderId);
            if (orderInfoView == null)
                return;

            Guid = orderInfoView.Guid;
            CustomOrderNumber = orderInfoView.CustomOrderNumber;
            Internal = orderInfoView.Internal;
            VendorCompanyId = orderInfoView.VendorCompanyId;
            ClientCompanyId = orderInfoView.ClientCompanyId;
            ClientIsSponsored = orderInfoView.ClientIsSponsored;
            VendorIsSponsored = orderInfoView.VendorIsSponsored;
            ServiceNotes = orderInfoView.ServiceNotes;
            ServicePrivateComments = orderInfoView.ServicePrivateComments;
            Instructions = orderInfoView.Instructions;
            ClientSiteName = orderInfoView.ClientSiteName;
            ClientCompanyName = orderInfoView.ClientCompanyName;
            VendorId = orderInfoView.VendorId;
            OrderStatus = orderInfoView.OrderStatus;
            ClientSignaturePresent = orderInfoView.ClientSignaturePresent;
            VendorSignaturePresent = orderInfoView.VendorSignaturePresent;
            // The view's address is stored first so the fallback below can test its Address1.
            ShippingAddress = orderInfoView.ShippingAddress;

            // The fallback applies only to internal orders. A non-internal order keeps its address
            // as delivered, even without a first line.
            if (Internal)
            {
                // The null-conditional makes both a missing address and an address with a null
                // Address1 trigger the lookup. An empty-string Address1 is not null and does not
                // trigger it.
                if (ShippingAddress?.Address1 == null)
                {
                    var companyInfo = await DependencyResolver.Resolve<ICompanyService>().GetCompanyInfoAsync(ClientCompanyId);
                    // The company's address replaces the order's address even if it is null, in
                    // which case IsShippingInfoExist below becomes false.
                    ShippingAddress = companyInfo.ShippingAddress;
                }
            }

            // This must come before the next line. Swapping them would compose the string from the
            // flag left by a previous load.
            IsShippingInfoExist = ShippingAddress != null;
            ComposedAddress = ComposeShippingAddressString();
            BusinessFromTime = orderInfoView.BusinessFromTime;
            BusinessToTime = orderInfoView.BusinessToTime;
            LoadOwnerData(orderInfoView);
        }



        /// <summary>
        /// Reads the owner straight from the view, not from the Owner property of an earlier load,
        /// so every call fully resets the owner fields.
        /// </summary>
        private void LoadOwnerData(FulfilmentOrderInfoView orderInfoView)
        {
            Owner = orderInfoView.Owner;
            // String concatenation treats null as empty. With no owner the result is a single
            // space; with first name A and last name B it is "A B".
            OwnerFullName = orderInfoView.Owner?.CustomerFirstName + ' ' + orderInfoView.Owner?.CustomerLastName;
            IsOwnerExist = Owner != null;

            if (Owner == null)
                return;

            // A default picture is used when the URL is blank or the device is offline. The
            // substitution is written into Owner.ImageUrl itself, so the Employee object carries
            // it afterwards.
            if (Owner.ImageUrl.IsNullOrWhiteSpace() || !NetworkStatus.InternetAvailable())
            {
                // Android and iOS take the bare file name, while UWP needs the Assets folder
                // prefix. On any other platform, ImageUrl is left as it was.
                switch (Device.RuntimePlatform)
                {
                    case Device.Android:
                    case Device.iOS:
                        Owner.ImageUrl = "DefaultUserImage.png";
                        break;
                    case Device.UWP:
                        Owner.ImageUrl = "Assets/DefaultUserImage.png";
                        break;
                }
            }
            OwnerImageSource = Owner.ImageUrl;
        }

        /// <summary>
        /// Example: Address1 "1 Main St", Address2 null, City "Springfield", State abbreviation
        /// "IL" and ZipPostalCode "62701" give "1 Main St  " (with two trailing spaces), then a
        /// line break, then "Springfield IL 62701". A null City or ZipPostalCode concatenates as
        /// empty.
        /// </summary>
        public string ComposeShippingAddressString()
        {
            // The guard uses the flag, so callers must have set IsShippingInfoExist to match
            // ShippingAddress before calling.
            if (!IsShippingInfoExist)
                return string.Empty;

            var shipInfo = string.Empty;
            shipInfo += (ShippingAddress.Address1 ?? string.Empty) + " " +
                        (ShippingAddress.Address2 ?? string.Empty) + " " +
                        System.Environment.NewLine + ShippingAddress.City + " " +
                        (ShippingAddress.State?.Abbreviation ?? string.Empty) + " " +
                        ShippingAddress.ZipPostalCode;
            return shipInfo;
        }
    }
}

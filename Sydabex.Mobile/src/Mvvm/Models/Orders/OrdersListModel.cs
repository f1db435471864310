/*
 * Backs the orders list screen: it holds the client (external) and internal order lists, a search
 * filter over them, tab selection state, and the header's company logo, employee name and sync
 * times. InitHeaderViewAsync decides from App.IsServiceProvider whether the client tab exists, and
 * should run before LoadOrderListCommandAsync, which fetches client orders only when that tab is
 * visible. Loading fills the unfiltered lists, then FilterOrdersByNumber rebuilds the bound
 * collections and counts and picks the selected tab. UpdateHeaderSyncViewAsync reads the last sync
 * time and derives the relative text and the next scheduled sync. Every bindable property raises a
 * change notification only when its value actually changes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Sydabex.Core.DependencyInjection;
using Sydabex.Core.Helpers;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Utils;
#region Namespaces
using Sydabex.Data.Repositories.Interfaces.Commons;
using Sydabex.Data.Views.QueryViews.Orders;
using Sydabex.Localization.Properties;
using Sydabex.Mobile.Extensions;
using Sydabex.Services.Services.Application.Interfaces;
using Sydabex.Services.Services.Companies.Interfaces;
using Sydabex.Services.Services.Orders.Interfaces;
using Xamarin.Forms;
#endregion

namespace Sydabex.Mobile.Mvvm.Models.Orders
{
   public class OrdersListModel : BaseModel
   {
      #region Class Fields Members

      /// <summary>
      /// Filtered views bound to the two tabs; each filter replaces them with new collections
      /// rather than editing them in place.
      /// </summary>
      private ObservableCollection<ClientOrderModel> _externalServiceOrderList;
      private ObservableCollection<InternalOrderModel> _internalServiceOrderList;

      /// <summary>
      /// Unfiltered results of the last load; every search filters these, so they must be filled
      /// before FilterOrdersByNumber runs.
      /// </summary>
      private List<InternalOrderModel> _internalOrders;
      private List<ClientOrderModel> _clientOrders;
      private DateTime? _lastSyncDate;
      private DateTime? _nextSyncDate;
      private bool _isSchedulingEnabled;
      private bool _synchronizationRequired;
      private string _lastSyncDateString;
      private ImageSource _companyLogoImageSource;
      private string _employeeName;
      private bool _isAnyOrdersExist;
      private int _tabHeaderCount;
      private int _internalServiceOrderListCount;
      private int _externalServiceOrderListCount;
      private bool _clientOrderListVisible;
      private bool _internalOrderListSelected;
      private bool _internalOrderListNotEmpty;
      private bool _clientOrderListNotEmpty;
      private bool _clientOrderListSelected;

      #endregion


      #region Public structures

      public ObservableCollection<ClientOrderModel> ExternalServiceOrderList
      {
         get => _externalServiceOrderList;
         set
         {
            // This equality guard repeats in each setter below, so unchanged values raise no
            // notification; for collections and images it compares references, so a new collection
            // with the same items still notifies.
            if (value == _externalServiceOrderList)
            {
               return;
            }

            _externalServiceOrderList = value;
            OnPropertyChanged(nameof(ExternalServiceOrderList));
         }
      }

      public bool InternalOrderListSelected
      {
         get => _internalOrderListSelected;
         set
         {
            if (value == _internalOrderListSelected)
            {
               return;
            }

            _internalOrderListSelected = value;
            OnPropertyChanged(nameof(InternalOrderListSelected));
         }
      }

      public bool ClientOrderListSelected
      {
         get => _clientOrderListSelected;
         set
         {
            if (value == _clientOrderListSelected)
            {
               return;
            }

            _clientOrderListSelected = value;
            OnPropertyChanged(nameof(ClientOrderListSelected));
         }
      }

      public bool SynchronizationRequired
      {
         get => _synchronizationRequired;
         set
         {
            if (value == _synchronizationRequired)
            {
               return;
            }

            _synchronizationRequired = value;
            OnPropertyChanged(nameof(SynchronizationRequired));
         }
      }

      public string LastSyncDateString
      {
         get => _lastSyncDateString;
         set
         {
            if (value == _lastSyncDateString)
            {
               return;
            }

            _lastSyncDateString = value;
            OnPropertyChanged(nameof(LastSyncDateString));
         }
      }

      public string EmployeeName
      {
         get => _employeeName;
         set
         {
            if (value == _employeeName)
            {
               return;
            }

            _employeeName = value;
            OnPropertyChanged(nameof(EmployeeName));
         }
      }

      public ObservableCollection<InternalOrderModel> InternalServiceOrderList
      {
         get => _internalServiceOrderList;
         set
         {
            if (value == _internalServiceOrderList)
            {
               return;
            }

            _internalServiceOrderList = value;
            OnPropertyChanged(nameof(InternalServiceOrderList));
         }
      }

      public ImageSource CompanyLogoImageSource
      {
         get => _companyLogoImageSource;
         set
         {
            if (value == _companyLogoImageSource)
            {
               return;
            }

            _companyLogoImageSource = value;
            OnPropertyChanged(nameof(CompanyLogoImageSource));
         }
      }

      public bool IsAnyOrdersExist
      {
         get => _isAnyOrdersExist;
         set
         {
            if (value == _isAnyOrdersExist)
            {
               return;
            }

            _isAnyOrdersExist = value;
            OnPropertyChanged(nameof(IsAnyOrdersExist));
         }
      }

      /// <summary>
      /// Number of tabs shown: 2 when the client list is visible, otherwise 1 (see
      /// GetTabHeaderCount).
      /// </summary>
      public int TabHeaderCount
      {
         get => _tabHeaderCount;
         set
         {
            if (value == _tabHeaderCount)
            {
               return;
            }

            _tabHeaderCount = value;
            OnPropertyChanged(nameof(TabHeaderCount));
         }
      }

      public int ExternalServiceOrderListCount
      {
         get => _externalServiceOrderListCount;
         set
         {
            if (value == _externalServiceOrderListCount)
            {
               return;
            }

            _externalServiceOrderListCount = value;
            OnPropertyChanged(nameof(ExternalServiceOrderListCount));
         }
      }

      public int InternalServiceOrderListCount
      {
         get => _internalServiceOrderListCount;
         set
         {
            if (value == _internalServiceOrderListCount)
            {
               return;
            }

            _internalServiceOrderListCount = value;
            OnPropertyChanged(nameof(InternalServiceOrderListCount));
         }
      }


      /// <summary>
      /// Must run before LoadOrderListCommandAsync: client orders are fetched only if
      /// ClientOrderListVisible is already true, and its field starts false.
      /// </summary>
      public async Task InitHeaderViewAsync()
      {
         CompanyLogoImageSource = await GetCompanyLogoSourceAsync();
         EmployeeName = App.EmployeeFullName;

         // Only service providers get the client tab; the tab count is recomputed right after
         // because it depends on this flag.
         ClientOrderListVisible = App.IsServiceProvider;

         UpdateTabHeader();

         // The client tab is selected by default when it exists, otherwise the internal tab;
         // exactly one of the two ends up true.
         ClientOrderListSelected = ClientOrderListVisible;
         InternalOrderListSelected = !ClientOrderListVisible;

         SynchronizationRequired = await DependencyResolver.Resolve<IUserService>().IsSynchronizationRequiredAsync(App.CurrentEmployeeId);
      }

      public async Task UpdateHeaderSyncViewAsync()
      {
         // The repository returns a UTC time; a null result stays null through the conditional
         // call and later shows as not available.
         LastSyncDate = (await DependencyResolver.Resolve<ISyncSettingsRepository>().GetLastSyncOnUtcAsync(App.CurrentCompanyId, App.CurrentEmployeeId))?.ToLocalTime();

         SetLastSyncDateString();

         // The schedule comes from the saved list of days and the time of day.
         UpdateNextSyncDateDisplay(Settings.SynchronizeOnDays, Settings.SynchronizeOnTime);
      }

      private void UpdateTabHeader()
      {
         TabHeaderCount = GetTabHeaderCount();
      }

      public bool ClientOrderListVisible
      {
         get => _clientOrderListVisible;
         set
         {
            if (value == _clientOrderListVisible)
            {
               return;
            }

            _clientOrderListVisible = value;
            OnPropertyChanged(nameof(ClientOrderListVisible));
         }
      }

      public async Task LoadOrderListCommandAsync()
      {
         var culture = await GetCompanyCultureNameAsync(App.CurrentCompanyId);
         App.ChangeCultureInfo(culture);
         var ordersService = DependencyResolver.Resolve<IOrdersService>();

         var currentCompanyId = App.CurrentCompanyId;
         // Client orders load only when the client tab is visible; if none come back, the tab is
         // hidden and the tab count drops from 2 to 1.
         if (ClientOrderListVisible)
         {
            var clientOrderViews = await ordersService.GetFulfilmentClientOrdersAsync(currentCompanyId);
            _clientOrders = clientOrderViews.Select(SydabexMapper.Map<ClientOrderModel>).ToList();
            ClientOrderListVisible = _clientOrders.Any();
            UpdateTabHeader();
         }

         // Covers both a non-provider and a provider with no client orders, so in either case the
         // internal tab ends up selected.
         if (ClientOrderListVisible == false)
         {
            InternalOrderListSelected = true;
         }

         var fulfilmentInternalOrderViews = await ordersService.GetFulfilmentInternalOrdersAsync(currentCompanyId);
         _internalOrders = fulfilmentInternalOrderViews.Select(SydabexMapper.Map<InternalOrderModel>).ToList();

         // An empty search string matches every order, since Contains with an empty string is
         // true, so this shows the full lists and sets the counts and tab selection.
         FilterOrdersByNumber(string.Empty);
      }

      public void FilterOrdersByNumber(string searchOrderNumber)
      {
         var contractOrders = new List<ClientOrderModel>();

         if (ClientOrderListVisible)
         {
            // Ordinal, case-sensitive substring match on the full order number; with the client
            // tab hidden, this list stays empty.
            contractOrders = _clientOrders.Where(item => item.ServiceOrderFullNumber.Contains(searchOrderNumber)).ToList();
            ExternalServiceOrderList = contractOrders.ToObservableCollection();
            ExternalServiceOrderListCount = ExternalServiceOrderList.Count;
         }

         var internalOrders = _internalOrders.Where(item => item.ServiceOrderFullNumber.Contains(searchOrderNumber)).ToList();
         InternalServiceOrderList = internalOrders.ToObservableCollection();
         InternalServiceOrderListCount = InternalServiceOrderList.Count;

         // Checks the unfiltered lists, so a search with no matches still reports that orders
         // exist.
         IsAnyOrdersExist = (ClientOrderListVisible && _clientOrders.Any()) || _internalOrders.Any();

         // Without a client tab, the selection set during loading is kept.
         if (ClientOrderListVisible == false) return;

         // flag is 1 only when the filtered internal list has matches and the filtered client list
         // has none; otherwise it is 0. For example, 2 client matches and 0 internal give 0
         // (client tab), 0 client and 3 internal give 1, and matches in both or in neither give 0.
         var flag = (contractOrders.Any() && internalOrders.Empty()) == false
                    ? (internalOrders.Any() && contractOrders.Empty()) == false
                      ? 0
                      : 1
                    : 0;

         ClientOrderListSelected = flag == 0;
         InternalOrderListSelected = flag == 1;
      }

      /// <summary>
      /// Clears the sync-required flag without checking or running a synchronization.
      /// </summary>
      public void AllowUserToWork()
      {
         SynchronizationRequired = false;
      }

      public void UpdateNextSyncDateDisplay(List<DayOfWeek> syncDays, TimeSpan? syncTime)
      {
         // NextSyncDate is set only when scheduling is enabled and a time is given; otherwise it
         // keeps its previous value.
         IsSchedulingEnabled = SchedulerUtil.IsSchedulingEnabled(syncDays, syncTime);

         if (IsSchedulingEnabled && syncTime.HasValue)
         {
            // The next date is computed from today's local weekday, the chosen days and the time
            // of day.
            NextSyncDate = SchedulerUtil.GetNextSynchronizationDate(syncDays, syncTime.Value, DateTime.Now.DayOfWeek);
         }
      }

      public bool IsSchedulingEnabled
      {
         get => _isSchedulingEnabled;
         set
         {
            if (value == _isSchedulingEnabled)
            {
               return;
            }

            _isSchedulingEnabled = value;
            OnPropertyChanged(nameof(IsSchedulingEnabled));
         }
      }

      public DateTime? LastSyncDate
      {
         get => _lastSyncDate;
         set
         {
            if (value == _lastSyncDate)
            {
               return;
            }

            _lastSyncDate = value;
            OnPropertyChanged(nameof(LastSyncDate));
         }
      }

      public DateTime? NextSyncDate
      {
         get => _nextSyncDate;
         set
         {
            if (value == _nextSyncDate)
            {
               return;
            }

            _nextSyncDate = value;
            OnPropertyChanged(nameof(NextSyncDate));
         }
      }

      public Task<string> GetCompanyCultureNameAsync(int currentCompanyId)
      {
         return DependencyResolver.Resolve<ICompanyService>().GetCompanyCultureNameAsync(currentCompanyId);
      }

      public void SetLastSyncDateString()
      {
         string text;
         // A null LastSyncDate produces text that does not parse, so it shows Common_NA and
         // returns early.
         if (System.DateTime.TryParse(LastSyncDate.ToString(), out var _) == false)
         {
            LastSyncDateString = Resources.Common_NA;
            return;
         }
         else if (LastSyncDate == null)
         {
            text = Resources.Common_Never + " " + Resources.Common_Ago;
         }
         else
         {
            // Elapsed time is measured against local now, matching the local conversion in
            // UpdateHeaderSyncViewAsync.
            var now = DateTime.Now;

            var tsLastSync = (LastSyncDate != null ? now - LastSyncDate : null);

            var ts = tsLastSync ?? TimeSpan.Zero;

            // The largest unit wins. For example, 1 day 3 h 5 min formats Common_DayHourMinutes
            // with 1, 3, 5, and 2 h 10 min formats Common_HourMinutes with 2, 10. 45 s gives
            // Common_JustNow. Each formatted case appends Common_Ago.
            if (ts.Days >= 1)
            {
               text = string.Format(Resources.Common_DayHourMinutes, ts.Days, ts.Hours, ts.Minutes);
               text = text + " " + Resources.Common_Ago;
            }
            else if (ts.Hours >= 1)
            {
               text = string.Format(Resources.Common_HourMinutes, ts.Hours, ts.Minutes);
               text = text + " " + Resources.Common_Ago;
            }
            else if (ts.Minutes >= 1)
            {
               text = string.Format(Resources.Common_Minutes, ts.Minutes);
               text = text + " " + Resources.Common_Ago;
            }
            else if (ts.Minutes < 1)
            {
               // This branch is also taken when the last sync is in the future, since a negative
               // span has no component of 1 or more.
               text = Resources.Common_JustNow;
            }
            else
            {
               text = Resources.Common_Never;
               text = text + " " + Resources.Common_Ago;
            }
         }

         LastSyncDateString = text;
      }

      private async Task<ImageSource> GetCompanyLogoSourceAsync()
      {
         var logo = await DependencyResolver.Resolve<ICompanyService>().GetCompanyLogoAsync(App.CurrentCompanyId);
         // Company logo bytes, when present and non-empty, are served from memory; the factory
         // builds a new stream on each read.
         if (logo != null && !logo.Empty())
         {
            return ImageSource.FromStream(() => new System.IO.MemoryStream(logo));
         }

         // With no logo, Android and iOS use the bundled splash image, and any other platform uses
         // its Assets path.
         switch (Device.RuntimePlatform)
         {
            case Device.Android:
            case Device.iOS:
               return ImageSource.FromFile("SydabexSplash.png");
            default:
               return ImageSource.FromFile("Assets/SplashScreen.png");
         }
      }

      private int GetTabHeaderCount()
      {
         if (ClientOrderListVisible == false)
         {
            return 1;
         }

         return 2;
      }

      #endregion

      /// <summary>
      /// Drops the bound collections, source lists and logo; the setters raise change notifications
      /// for the two collections and the logo.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
         ExternalServiceOrderList = null;
         InternalServiceOrderList = null;
         _internalOrders = null;
         _clientOrders = null;
         CompanyLogoImageSource = null;
      }
   }
}

/*
 * Holds one order's service charges for a picker screen. LoadChargesAsync fetches the charges for
 * ServiceOrderId and keeps the full list. SearchChargesByName narrows the bound collection from
 * that kept list. TransformChargeToPart turns a picked charge into a new order part.
 * ServiceOrderId must be set before loading, and loading must finish before searching, because the
 * search reads the kept list.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Sydabex.Mobile.Mvvm.DataModels.OrderParts;
using Sydabex.Data.Views.ServiceCharges;
using Sydabex.Core.DependencyInjection;
using Sydabex.Mobile.Extensions;
using Sydabex.Services.Services.Orders.Interfaces;

namespace Sydabex.Mobile.Mvvm.Models.Orders
{
  public class AddChargesModel : BaseModel
  { private ObservableCollection<ServiceChargePriceView> _serviceChargePriceViews { get; set; }

    public int ServiceOrderId { get; set; }
    /// <summary>
    /// Unfiltered result of the last load. Every search filters this list, so clearing the search
    /// text brings every loaded charge back.
    /// </summary>
    private List<ServiceChargePriceView> _originalChargesList = null;

    public ObservableCollection<ServiceChargePriceView> ServiceChargePriceViews
    {
      get => _serviceChargePriceViews;
      set
      {
        _serviceChargePriceViews = value;
        OnPropertyChanged("ServiceChargePriceViews");
      }
    }

    public async Task LoadChargesAsync()
    {
      _originalChargesList = await DependencyResolver.Resolve<IServiceChargeService>().GetServiceChargesAsync(ServiceOrderId);
      ServiceChargePriceViews = _originalChargesList.ToObservableCollection();
    }
    /// <summary>
    /// Fills a default part for this order. It prefers the priced view of the charge; when none is
    /// found, it falls back to the plain charge data looked up by ServiceChargeId.
    /// </summary>
    public async Task<OrderPartDataModel> TransformChargeToPart(ServiceChargePriceView view)
    {
      var servChargePriceService = DependencyResolver.Resolve<IServiceChargePriceService>();
      var servChargeService = DependencyResolver.Resolve<IServiceChargeService>();
      var part = OrderPartDataModel.CreateDefault(ServiceOrderId);

      var servChargePriceView = await servChargePriceService.GetServiceChargePriceViewAsync(view.ServiceChargePriceId);
      if (servChargePriceView != null)
      {
        part.UpdateServiceChargePriceData(servChargePriceView);
      }
      else
      {
        var serviceChargeView = await servChargeService.GetServiceChargeEditViewAsync(view.ServiceChargeId);
        part.UpdateServiceChargeData(serviceChargeView);
      }

      return part;
    }
    public void SearchChargesByName(string searchChargeName)
    {
      // Matches the text anywhere in the name or description, ignoring case. An empty search text
      // is found at index 0, so every charge is shown.
      var searchedPricesList = _originalChargesList.Where(item =>
        item.Name.IndexOf(searchChargeName, System.StringComparison.OrdinalIgnoreCase) >= 0 ||
        item.Description.IndexOf(searchChargeName, System.StringComparison.OrdinalIgnoreCase) >= 0).ToObservableCollection();

      ServiceChargePriceViews = searchedPricesList;
    }

  }
}

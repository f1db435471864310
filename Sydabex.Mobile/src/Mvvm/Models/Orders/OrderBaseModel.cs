/*
 * Shared base for order models, holding the order id, number, full number, Assets value and status
 * as bindable properties. Each setter returns early when the new value equals the stored one, so
 * PropertyChanged fires only on a real change.
 */
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Mobile.Mvvm.Models.Orders
{
  public class OrderBaseModel : BaseModel
  {
    private int _serviceOrderId;
    private int _serviceOrderNumber;
    private string _serviceOrderFullNumber;
    private int? _assets;
    private ServiceOrderStatus _orderStatus;

    public int ServiceOrderId
    {
      get => _serviceOrderId;
      set
      {
        if (value == _serviceOrderId)
        {
          return;
        }

        _serviceOrderId = value;
        RaisePropertyChanged(nameof(ServiceOrderId));
      }
    }

    public int ServiceOrderNumber
    {
      get => _serviceOrderNumber;
      set
      {
        if (value == _serviceOrderNumber)
        {
          return;
        }

        _serviceOrderNumber = value;
        RaisePropertyChanged(nameof(ServiceOrderNumber));
      }
    }

    public string ServiceOrderFullNumber
    {
      get => _serviceOrderFullNumber;
      set
      {
        if (value == _serviceOrderFullNumber)
        {
          return;
        }

        _serviceOrderFullNumber = value;
        RaisePropertyChanged(nameof(ServiceOrderFullNumber));
      }
    }

    public int? Assets
    {
      get => _assets;
      set
      {
        // Nullable comparison: null against null counts as equal and raises nothing, while null
        // against 0 counts as a change.
        if (value == _assets)
        {
          return;
        }

        _assets = value;
        RaisePropertyChanged(nameof(Assets));
      }
    }  

    public ServiceOrderStatus OrderStatus
    {
      get => _orderStatus;
      set
      {
        if (value == _orderStatus)
        {
          return;
        }

        _orderStatus = value;
        RaisePropertyChanged(nameof(OrderStatus));
      }
    }
  }
}

/*
 * Order model for client orders that adds the client company and site names to the shared order
 * fields. Each setter notifies bindings only when the value actually changes.
 */
namespace Sydabex.Mobile.Mvvm.Models.Orders
{
  public class ClientOrderModel : OrderBaseModel
  {
    private string _clientSiteName;
    private string _clientCompanyName;

    public string ClientCompanyName
    {
      get => _clientCompanyName;
      set
      {
        if (value == _clientCompanyName)
        {
          return;
        }
        _clientCompanyName = value; RaisePropertyChanged(nameof(ClientCompanyName));
      }
    }

    public string ClientSiteName
    {
      get => _clientSiteName;
      set
      {
        if (value == _clientSiteName)
        {
          return;
        }

        _clientSiteName = value;
        RaisePropertyChanged(nameof(ClientSiteName));
      }
    }
  }
}

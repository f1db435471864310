/*
 * Navigation data carrying a company id for the employee contacts popup.
 */
using Sydabex.Mobile.Mvvm.NavigationModels.Base;

namespace Sydabex.Mobile.Mvvm.NavigationModels
{
    public class EmployeeContactsPopupNavigationModel : BaseNavigationData
    {
        public int CompanyId { get; set; }
    }
}

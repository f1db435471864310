/*
 * Order model for internal orders that tracks who the order is assigned to. Each name setter also
 * raises AssignedTo, because that text is built from all three names.
 */
namespace Sydabex.Mobile.Mvvm.Models.Orders
{
  public class InternalOrderModel : OrderBaseModel
  {
    private string _assignedFirstName;
    private string _assignedLastName;
    private string _assignedDepartmentName;

    public string AssignedFirstName
    {
      get => _assignedFirstName;
      set
      {
        if (value == _assignedFirstName)
        {
          return;
        }

        _assignedFirstName = value;
        RaisePropertyChanged(nameof(AssignedFirstName)); RaisePropertyChanged(nameof(AssignedTo));
      }
    }
    public string AssignedLastName
    {
      get => _assignedLastName;
      set
      {
        if (value == _assignedLastName)
        {
          return;
        }

        _assignedLastName = value;
        RaisePropertyChanged(nameof(AssignedLastName)); RaisePropertyChanged(nameof(AssignedTo));
      }
    }
    public string AssignedDepartmentName
    {
      get => _assignedDepartmentName;
      set
      {
        if (value == _assignedDepartmentName)
        {
          return;
        }

        _assignedDepartmentName = value;
        RaisePropertyChanged(nameof(AssignedDepartmentName)); RaisePropertyChanged(nameof(AssignedTo));
      }
    }

    /// <summary>
    /// Shows only the department when both person names are empty. Otherwise it appends the names
    /// in brackets, so department Lab with names F and L gives Lab (F L).
    /// </summary>
    public string AssignedTo => string.IsNullOrEmpty(this.AssignedFirstName) && string.IsNullOrEmpty(this.AssignedLastName) ? AssignedDepartmentName : AssignedDepartmentName + " (" + AssignedFirstName + " " + AssignedLastName + ")";
  }
}

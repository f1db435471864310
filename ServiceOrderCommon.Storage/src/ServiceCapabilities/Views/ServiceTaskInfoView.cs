/*
 * One task of a service level with an optional option, its availability, checklist settings,
 * texts, document reference and display order. Three flags describe how its price is determined.
 */
using Sydabex.Core.Lib.Enums;

namespace ServiceOrderCommon.Storage.Repositories.ServiceCapabilities.Views
{
  public class ServiceTaskInfoView
  {
    public int ServiceLevelId { get; set; }
    public int ServiceTaskId { get; set; }

    /// <summary>
    /// Null when the task is not tied to a service option, and ServiceOptionName then has no option
    /// to describe.
    /// </summary>
    public int? ServiceOptionId { get; set; }

    public ServiceTaskAvailability ServiceTaskAvailability { get; set; }
    public bool? ChecklistPassFail { get; set; }

    public string ServiceOptionName { get; set; }
    public string ServiceLevelName { get; set; }
    public bool HideFromChecklist { get; set; }
    public string ServiceTaskTextValue { get; set; }
    public string DocumentNumber { get; set; }
    public string DocumentSection { get; set; }
    public string TaskDescription { get; set; }
    public int DisplayOrder { get; set; }
    public string LevelDescription { get; set; }

    /// <summary>
    /// These three pricing flags are independent booleans, and nothing in this class limits how
    /// many may be set.
    /// </summary>
    public bool PriceByCategory { get; set; }
    public bool PriceByChannel { get; set; }
    public bool PriceByAttribute { get; set; }
    
  }
}

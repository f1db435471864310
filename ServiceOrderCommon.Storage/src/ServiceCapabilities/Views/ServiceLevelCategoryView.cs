/*
 * Pairs a service level id with a category id.
 */
namespace ServiceOrderCommon.Storage.Repositories.ServiceCapabilities.Views
{
  public class ServiceLevelCategoryView
  {
    public int ServiceLevelId { get; set; }
    public int CategoryId { get; set; }
  }
}

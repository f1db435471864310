/*
 * Join entity assigning a service schedule to an asset by their ids.
 */
using Sydabex.Core.Lib;
namespace ServiceOrderCommon.Domain.Models.Assets
{
  public class AssetServiceSchedule : BaseServiceOrderCommonEntity<int>
  {
    public int AssetId { get; set; }
    public int ServiceScheduleId { get; set; }
  }
}

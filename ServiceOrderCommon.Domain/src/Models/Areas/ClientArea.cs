/*
 * Join entity assigning an area to a client, stamped with creation and update times.
 */
using Sydabex.Core.Entities;
using Sydabex.Core.Lib;
using System;
namespace ServiceOrderCommon.Domain.Models.Areas
{
  public class ClientArea : BaseServiceOrderCommonEntity<int>, IUpdatedOnUtc, ICreatedOnUtc, ILogMetadata
  {
    public int AreaId { get; set; }
    public int ClientId { get; set; }
    public DateTime UpdatedOnUtc { get; set; }
    public DateTime CreatedOnUtc { get; set; }
    /// <summary>
    /// Metadata puts the client id first, so client 7 in area 3 gives "7|3".
    /// </summary>
    public string GetMetadata() => string.Format("{0}|{1}", this.ClientId, this.AreaId);
  }
}

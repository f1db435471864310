/*
 * Pairs a client site with a vendor site, holding both ids with their site navigations plus
 * creation and update times; unlike its neighbours it provides no log metadata.
 */
using Sydabex.Core.Entities;
using Sydabex.Core.Lib;
using System;
namespace ServiceOrderCommon.Domain.Models.Clients
{
  public class ClientVendorSite : BaseServiceOrderCommonEntity<int>, IUpdatedOnUtc, ICreatedOnUtc
  {
    public int ClientSiteId { get; set; }
    public int VendorSiteId { get; set; }
    public DateTime CreatedOnUtc { get; set; }
    public DateTime UpdatedOnUtc { get; set; }
    public virtual ServiceOrderCommon.Domain.Models.Companies.Site ClientSite { get; set; }
    public virtual ServiceOrderCommon.Domain.Models.Companies.Site VendorSite { get; set; }
  }
}

/*
 * Stores one free-text attribute value for an asset, linking the asset and the shared attribute
 * definition by id and navigation.
 */
using Sydabex.Core.Lib;
using System;
namespace ServiceOrderCommon.Domain.Models.Assets
{
  public class AssetAttribute : BaseServiceOrderCommonEntity<int>
  {
    public int AssetId { get; set; }
    public virtual Asset Asset { get; set; }
    public int AttributeId { get; set; }
    public virtual ServiceOrderCommon.Domain.Models.Common.Attribute Attribute { get; set; }
    public string Value { get; set; }
  }
}

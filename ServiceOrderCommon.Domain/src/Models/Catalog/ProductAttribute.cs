/*
 * Stores one free-text attribute value for a product, referencing the product by id and the shared
 * attribute definition by id and navigation.
 */
using Sydabex.Core.Lib;
using System;
namespace ServiceOrderCommon.Domain.Models.Catalog
{
  public class ProductAttribute : BaseServiceOrderCommonEntity<int>
  {
    public int ProductId { get; set; }
    public int AttributeId { get; set; }
    public virtual ServiceOrderCommon.Domain.Models.Common.Attribute Attribute { get; set; }
    public string Value { get; set; }
  }
}

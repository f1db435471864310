/*
 * Gives a product the part number that a given company displays for it.
 */
using Sydabex.Core.Lib;
namespace ServiceOrderCommon.Domain.Models.Catalog
{
  public class ProductPart : BaseServiceOrderCommonEntity<int>
  {
    public int CompanyId { get; set; }
    public int ProductId { get; set; }
    public string DisplayPartNumber { get; set; }
  }
}

/*
 * Catalog category placed in a tree by optional parent and root category ids.
 */
using Sydabex.Core.Lib;
namespace ServiceOrderCommon.Domain.Models.Catalog
{
  public class Category : BaseServiceOrderCommonEntity<int>
  {
    public int? ParentCategoryId { get; set; }
    public int? RootCategoryId { get; set; }
  }
}

/*
 * A named department of a company. Its log metadata is just the name, so a null name yields null
 * metadata.
 */
using Sydabex.Core.Entities;
using Sydabex.Core.Lib;
namespace ServiceOrderCommon.Domain.Models.Companies
{
  public class Department : BaseServiceOrderCommonEntity<int>, ILogMetadata
  {
    public string Name { get; set; }
    public int CompanyId { get; set; }
    public virtual Company Company { get; set; }
    public string GetMetadata() => this.Name;
  }
}

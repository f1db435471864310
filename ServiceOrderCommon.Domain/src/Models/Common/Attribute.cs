/*
 * Named attribute definition shared by asset and product attribute values, flagged by IsService.
 */
using Sydabex.Core.Lib;
using System;
namespace ServiceOrderCommon.Domain.Models.Common
{
  public class Attribute : BaseServiceOrderCommonEntity<int>
  {
    public string Name { get; set; }
    public bool IsService { get; set; }
  }
}

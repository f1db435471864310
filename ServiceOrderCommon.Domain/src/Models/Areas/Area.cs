/*
 * A named area that may sit under a parent area and belongs to a classification, with creation and
 * update timestamps.
 */
using Sydabex.Core.Entities;
using Sydabex.Core.Lib;
using System;

namespace ServiceOrderCommon.Domain.Models.Areas
{
  public class Area : BaseServiceOrderCommonEntity<int>, IUpdatedOnUtc, ICreatedOnUtc, ILogMetadata
  {
    public string AreaName { get; set; }

    public int? ParentAreaId { get; set; }

    public int ClassificationId { get; set; }

    public DateTime UpdatedOnUtc { get; set; }

    public DateTime CreatedOnUtc { get; set; }

    public virtual Classification Classification { get; set; }

    /// <summary>
    /// Log metadata is "name|parent". With no parent the second part formats as empty, so "North"
    /// with no parent gives "North|".
    /// </summary>
    public string GetMetadata() => string.Format("{0}|{1}", this.AreaName, this.ParentAreaId);
  }
}

/*
 * Adds a Guid identity, a dirty flag and a locally-added flag on top of the generic base entity
 * keyed by TEntity.
 */
namespace MeasurementCommon.Domain.Models
{
    using Sydabex.Core.Entity;
    using System;

    public class BaseMeasurementCommonEntity<TEntity> : BaseEntity<TEntity>
    {
        public Guid UniqueId { get; set; }
        public bool IsDirty { get; set; }
        public bool IsLocallyAdded { get; set; }
    }
}

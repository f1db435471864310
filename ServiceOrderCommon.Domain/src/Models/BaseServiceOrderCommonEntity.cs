/*
 * Shared base for these entities: a Guid UniqueId, declared with new so it hides any inherited
 * member of that name, plus dirty and locally-added flags.
 */
using System;
using Sydabex.Core.Entity;

namespace ServiceOrderCommon.Domain.Models
{
    public class BaseServiceOrderCommonEntity<TEntity> : BaseEntity<TEntity>
    {
        public new Guid UniqueId { get; set; }
        public bool IsDirty { get; set; }
        public bool IsLocallyAdded { get; set; }
    }
}

/*
 * Builds an expression that keeps only entities whose Id is in a fixed array, so it can be
 * combined with other specifications.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Sydabex.Core.Entity;

namespace Sydabex.Core.Lib.Specifications
{
    /// <summary>
    /// Matches entities whose Id is one of the given ids.
    /// </summary>
    public class EntitiesSpecification<TEntity, TKey> : Specification<TEntity>
        where TEntity : BaseEntity<TKey>
    {
        private readonly TKey[] _ids;

        public EntitiesSpecification(TKey id)
            : this(new[] { id })
        {
        }

        public EntitiesSpecification(TKey[] ids)
        {
            _ids = ids;
        }

        public override Expression<Func<TEntity, bool>> ToExpression()
        {
            // The lambda reads the array itself, so changing its elements after construction
            // changes what the expression matches.
            return entity => _ids.Contains(entity.Id);
        }
    }
}

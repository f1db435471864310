using System;
using System.Linq.Expressions;

namespace Sydabex.Core.Lib.Specifications
{
    /// <summary>
    /// A filter over T kept as an expression, so it can run in a database query (Where) or
    /// against one object in memory, and be combined with others.
    /// </summary>
    public abstract class Specification<T>
    {
        public abstract Expression<Func<T, bool>> ToExpression();

        /// <summary>
        /// Compiles the expression on every call.
        /// </summary>
        public bool IsSatisfiedBy(T entity)
        {
            return ToExpression().Compile()(entity);
        }

        public Specification<T> And(Specification<T> specification)
        {
            return new AndSpecification<T>(this, specification);
        }

        public Specification<T> Or(Specification<T> specification)
        {
            return new OrSpecification<T>(this, specification);
        }
    }
}

using System;
using System.Linq.Expressions;

namespace Sydabex.Core.Lib.Specifications
{
    /// <summary>
    /// Matches what either of the two specifications match.
    /// </summary>
    public class OrSpecification<T> : Specification<T>
    {
        private readonly Specification<T> _left;
        private readonly Specification<T> _right;

        public OrSpecification(Specification<T> left, Specification<T> right)
        {
            _left = left;
            _right = right;
        }

        public override Expression<Func<T, bool>> ToExpression()
        {
            var leftExpression = _left.ToExpression();
            var rightExpression = _right.ToExpression();

            // The right expression is invoked with the left one's parameter, so both test the
            // same object.
            var body = Expression.OrElse(leftExpression.Body, Expression.Invoke(rightExpression, leftExpression.Parameters[0]));

            return Expression.Lambda<Func<T, bool>>(body, leftExpression.Parameters[0]);
        }
    }
}

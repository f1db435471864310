using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using AutoMapper;
using Sydabex.Core.Entity;
using Sydabex.Core.Helpers;

namespace Sydabex.Core.Extensions
{
    /// <summary>
    /// Shorthands for the mapping profiles. Each returns the expression it was given, except
    /// Bidirectional, which returns the reverse map.
    /// </summary>
    public static class AutomapperExtension
    {
        /// <summary>
        /// Ignores every virtual (navigation) property of the destination.
        /// </summary>
        public static IMappingExpression<TSource, TDestination> IgnoreAllVirtual<TSource, TDestination>(
            this IMappingExpression<TSource, TDestination> expression)
        {
            var virtualProperties = typeof(TDestination)
                .GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(property => property.GetGetMethod() is MethodInfo getter && getter.IsVirtual && !getter.IsFinal);

            foreach (var property in virtualProperties)
            {
                expression.ForMember(property.Name, options => options.Ignore());
            }

            return expression;
        }

        /// <summary>
        /// Ignores the members the destination inherits from BaseEntity, except the key Id, which
        /// takes the server id.
        /// </summary>
        public static IMappingExpression<TSource, TDestination> IgnoreBaseEntityMembers<TSource, TDestination>(
            this IMappingExpression<TSource, TDestination> expression)
        {
            var baseEntityProperties = typeof(TDestination)
                .GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(property => property.Name != nameof(BaseEntity.Id) && IsBaseEntityType(property.DeclaringType));

            foreach (var property in baseEntityProperties)
            {
                expression.ForMember(property.Name, options => options.Ignore());
            }

            return expression;
        }

        /// <summary>
        /// Creates the reverse map on cfg and returns it.
        /// </summary>
        public static IMappingExpression<TDestination, TSource> Bidirectional<TSource, TDestination>(
            this IMappingExpression<TSource, TDestination> expression, IProfileExpression cfg)
        {
            return cfg.CreateMap<TDestination, TSource>();
        }

        public static IMappingExpression<TSource, TDestination> Ignore<TSource, TDestination, TMember>(
            this IMappingExpression<TSource, TDestination> expression,
            Expression<Func<TDestination, TMember>> destinationMember)
        {
            return expression.ForMember(destinationMember, options => options.Ignore());
        }

        /// <summary>
        /// Ignored for now; the member is expected to be mapped later.
        /// </summary>
        public static IMappingExpression<TSource, TDestination> TemporaryIgnored<TSource, TDestination, TMember>(
            this IMappingExpression<TSource, TDestination> expression,
            Expression<Func<TDestination, TMember>> destinationMember)
        {
            return expression.Ignore(destinationMember);
        }

        /// <summary>
        /// Ignored because the destination member is no longer in use.
        /// </summary>
        public static IMappingExpression<TSource, TDestination> Obsolete<TSource, TDestination, TMember>(
            this IMappingExpression<TSource, TDestination> expression,
            Expression<Func<TDestination, TMember>> destinationMember)
        {
            return expression.Ignore(destinationMember);
        }

        /// <summary>
        /// Maps the source member (first) onto the destination member (second).
        /// </summary>
        public static IMappingExpression<TSource, TDestination> Map<TSource, TDestination, TMember>(
            this IMappingExpression<TSource, TDestination> expression,
            Expression<Func<TSource, TMember>> sourceMember,
            Expression<Func<TDestination, TMember>> destinationMember)
        {
            return expression.ForMember(destinationMember, options => options.MapFrom(sourceMember));
        }

        /// <summary>
        /// Maps the object to a new TDestination with the app's mapper.
        /// </summary>
        public static TDestination Map<TDestination>(this object source)
        {
            return SydabexMapper.Map<TDestination>(source);
        }

        private static bool IsBaseEntityType(Type type)
        {
            return type != null && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(BaseEntity<>);
        }
    }
}

/*
 * Short wrappers over AutoMapper's ForMember for map configuration. Each wrapper returns the same
 * mapping expression, so calls can be chained.
 */
using AutoMapper;
using System;
using System.Linq.Expressions;

namespace MeasurementCommon.Service.Mapper.Extensions
{
    public static class AutoMapperExtensions
    {
        public static IMappingExpression<TSource, TDestination> Ignore<TSource, TDestination, TMember>(this IMappingExpression<TSource, TDestination> mappingExpression, Expression<Func<TDestination, TMember>> destinationMember)
        {
            // Excludes the destination member from mapping and from configuration validation.
            return mappingExpression.ForMember(destinationMember, mo => mo.Ignore());
        }

        public static IMappingExpression<TSource, TDestination> Map<TSource, TDestination, TMember>(this IMappingExpression<TSource, TDestination> mappingExpression, Expression<Func<TSource, TMember>> sourceMember, Expression<Func<TDestination, TMember>> destinationMember)
        {
            // Both member expressions share TMember, so source and destination types must match
            // when the code compiles.
            return mappingExpression.ForMember(destinationMember, mo => mo.MapFrom(sourceMember));
        }
    }
}

/*
 * Maps any object to TDestination with the given AutoMapper IMapper, called fluently on the
 * source.
 */
using AutoMapper;

namespace Sydabex.Core.Lib.Extensions
{
    public static class MapperExtension
    {
        public static TDestination MapperTo<TDestination>(this object source, IMapper mapper)
        {
            return mapper.Map<TDestination>(source);
        }
    }
}

namespace Sydabex.Core.Helpers
{
    /// <summary>
    /// Static shortcuts to the mapper held by AutoMapperConfiguration.
    /// </summary>
    public static class SydabexMapper
    {
        public static TDestination Map<TDestination>(object source)
        {
            return AutoMapperConfiguration.Mapper.Map<TDestination>(source);
        }

        public static TDestination Map<TSource, TDestination>(TSource source)
        {
            return AutoMapperConfiguration.Mapper.Map<TSource, TDestination>(source);
        }

        /// <summary>
        /// Copies the source onto the existing destination instance and returns it.
        /// </summary>
        public static TDestination Map<TSource, TDestination>(TSource source, TDestination destination)
        {
            return AutoMapperConfiguration.Mapper.Map(source, destination);
        }

        public static TDestination ToModel<TDestination>(object source)
        {
            return AutoMapperConfiguration.Mapper.Map<TDestination>(source);
        }
    }
}

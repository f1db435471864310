/*
 * Lets any object map itself through SydabexMapper.ToModel, once AutoMapperConfiguration.Init has
 * run.
 */
namespace Sydabex.Core.Helpers
{
    public static class SydabexMapperExtension
    {
        public static TDestination ToModel<TDestination>(this object source)
        {
            return SydabexMapper.ToModel<TDestination>(source);
        }
    }
}

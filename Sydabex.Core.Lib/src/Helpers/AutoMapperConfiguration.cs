using AutoMapper;

namespace Sydabex.Core.Helpers
{
    /// <summary>
    /// Holds the mapper built from the configuration that MapperSetup assembles at start-up.
    /// </summary>
    public static class AutoMapperConfiguration
    {
        public static MapperConfiguration MapperConfiguration { get; private set; }

        public static IMapper Mapper { get; private set; }

        public static void Init(MapperConfiguration config)
        {
            MapperConfiguration = config;
            Mapper = config.CreateMapper();
        }
    }
}

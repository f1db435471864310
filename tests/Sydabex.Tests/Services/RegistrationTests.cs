using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using SimpleInjector.Lifestyles;
using Xunit;

namespace Sydabex.Tests.Services
{
    public class RegistrationTests
    {
        [Theory]
        [InlineData("IFileService")]
        [InlineData("IClientsService")]
        [InlineData("ISyncSettingsService")]
        [InlineData("IServiceOrderItemPartService")]
        [InlineData("IServiceGroupService")]
        [InlineData("IServiceTaskPriceService")]
        [InlineData("IServicePricingService")]
        [InlineData("ISopService")]
        [InlineData("IStandardGroupService")]
        [InlineData("IEnvironmentFactorService")]
        [InlineData("IAgreementAssetService")]
        [InlineData("IGlobalizationService")]
        [InlineData("IBugReportService")]
        public void The_screens_services_are_created_through_the_programs_registrations(string name)
        {
            var container = ProgramContainer.Container;
            var assemblies = (List<Assembly>)ProgramContainer.Infrastructure("AssemblyHelper").GetMethod("GetAssemblies").Invoke(null, null);
            var service = assemblies.SelectMany(assembly => assembly.GetTypes())
                .Single(type => type.IsInterface && type.Name == name && container.GetRegistration(type) != null);
            using (AsyncScopedLifestyle.BeginScope(container))
            {
                Assert.NotNull(container.GetInstance(service));
            }
        }
    }
}

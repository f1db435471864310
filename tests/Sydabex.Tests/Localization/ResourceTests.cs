using MeasurementCommon.Resources;
using Xunit;
using Resources = Sydabex.Localization.Properties.Resources;

namespace Sydabex.Tests.Localization
{
    public class ResourceTests
    {
        [Fact]
        public void Texts_are_found_under_the_names_the_accessors_give()
        {
            Assert.Equal("Error", Resources.Common_Error);
            Assert.Contains("{0}", Message.MeasurementField_Validation_NumberIsOutOfValidRange);
        }
    }
}

/*
 * Plain holder pairing an EnvironmentMask value with an integer Readings count.
 */
using Sydabex.Core.Lib.Enums;

namespace MeasurementCommon.Storage.Repositories.Factors.Views
{
    public sealed class EnvironmentMaskReadingsView
    {
        public EnvironmentMask EnvironmentMask { get; set; }
        public int Readings { get; set; }
    }
}

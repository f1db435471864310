/*
 * Groups a measurement condition id and vendor site name with the list of ConditionFactorView
 * entries belonging to it.
 */
using Sydabex.Core.Lib.Measurements.Sandbox;
using System.Collections.Generic;

namespace MeasurementCommon.Storage.Repositories.Measurements.Views.Conditions
{
    public sealed class SandboxConditionView
    {
        public int MeasurementConditionId { get; set; }
        public string VendorSiteName { get; set; }

        public List<ConditionFactorView> ConditionFactorViews { get; set; }
    }
}

/*
 * Payload for the specification point view. It carries the measurement point view, a sequence of
 * parameter views and the tool type id. Because the sequence is an IEnumerable, each enumeration
 * may run its source again.
 */
using System.Collections.Generic;
using Sydabex.Core.Lib.Measurements.MeasurementForm;
using Sydabex.Data.Views.Tools;
using Sydabex.Mobile.Mvvm.NavigationModels.Base;

namespace Sydabex.Mobile.Mvvm.NavigationModels
{
    public class SpecificationMeasurementPointViewNavigationModel : BaseNavigationData
    {
        public MeasurementPointView MeasurementPoint { get; set; }

        public IEnumerable<ParameterView> ParametersModel { get; set; }

        public int ToolTypeId { get; set; }
    }
}

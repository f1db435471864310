/*
 * Holds a service parameter's id, its selected value as text, its parameter mask and its parameter
 * type.
 */
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Core.Lib.Models.Measurements.Init
{
    public class ServiceParameterSettingsView
    {
        public string SelectedValue { get; set; }
        public int ServiceParameterId { get; set; }
        public ServiceParameterMask ServiceParameter { get; set; }
        public ServiceParameterType ParameterType { get; set; }
    }
}

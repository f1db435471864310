/*
 * Environment condition payload that also carries a measurement condition id.
 */
namespace Sydabex.Mobile.Mvvm.NavigationModels
{
    public class MeasurementConditionNavigationModel : Base.EnvironmentConditionNavigationModel
    {
        public int MeasurementConditionId { get; set; }
    }
}

/*
 * Flat view of a company for the measurement context: its id plus four boolean settings.
 */
namespace MeasurementCommon.Service.Context.Views;

public sealed class MeasurementContextCompanyView
{
    public int Id { get; set; }

    public bool IncludeSydabexSpecifications { get; set; }


    public bool LimitToolBySite { get; set; }

    public bool UseNewToolSelectionRule { get; set; }

    public bool UseMetConnectIntegration { get; set; }
}

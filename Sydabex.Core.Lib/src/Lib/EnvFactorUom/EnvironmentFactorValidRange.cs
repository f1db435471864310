namespace Sydabex.Core.Lib.EnvFactorUom
{
    using Sydabex.Core.Lib.Enums;

    /// <summary>
    /// Valid ranges of the environment factors whose unit can be switched: temperature
    /// (-40 to 200 °C) and barometric pressure (800 to 1050 mbar), in the unit chosen.
    /// </summary>
    public static class EnvironmentFactorValidRange
    {
        /// <summary>
        /// The valid range in the given unit; null for another factor or an unknown unit.
        /// </summary>
        public static UomRange GetValidUomRange(EnvironmentFactors factorId, string uom)
        {
            switch (factorId)
            {
                case EnvironmentFactors.Temperature:
                    var minTemperature = EnvironmentFactorUomConverter.FromCelsius(-40, uom);
                    var maxTemperature = EnvironmentFactorUomConverter.FromCelsius(200, uom);

                    return minTemperature.HasValue && maxTemperature.HasValue ? new UomRange(minTemperature.Value, maxTemperature.Value) : null;
                case EnvironmentFactors.Pressure:
                    var minPressure = EnvironmentFactorUomConverter.FromHectopascal(800, uom);
                    var maxPressure = EnvironmentFactorUomConverter.FromHectopascal(1050, uom);

                    return minPressure.HasValue && maxPressure.HasValue ? new UomRange(minPressure.Value, maxPressure.Value) : null;
                default:
                    return null;
            }
        }
    }
}

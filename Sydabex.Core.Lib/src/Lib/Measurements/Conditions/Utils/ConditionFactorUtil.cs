namespace Sydabex.Core.Lib.Measurements.Conditions.Utils
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Sydabex.Core.Lib.Enums;
    using Sydabex.Core.Lib.EnvFactorUom;
    using Sydabex.Core.Lib.Measurements.Conditions.Models;

    /// <summary>
    /// The condition factors calculated from the others: the air density (air buoyancy, kg/m³)
    /// from temperature, pressure and humidity, after the OIML R 111 approximation, and the Z
    /// factor (mL/g) of gravimetric volume calibration, after ISO 4787 / ISO 8655-6, from
    /// temperature and pressure.
    /// </summary>
    public static class ConditionFactorUtil
    {
        /// <summary>
        /// Density of the balance's reference weights, g/mL.
        /// </summary>
        private const double WeightDensity = 8.0;

        /// <summary>
        /// The value of a calculated factor; null when an input is missing or the factor is not
        /// calculated.
        /// </summary>
        public static decimal? RecalulateConditionFactors(EnvironmentFactors factorId, List<ConditionFactorModel> factors)
        {
            var temperature = GetValue(factors, EnvironmentFactors.Temperature);
            var pressure = GetValue(factors, EnvironmentFactors.Pressure);
            if (temperature == null || pressure == null) return null;

            var celsius = EnvironmentFactorUomConverter.ToCelsius(temperature.Value.value, temperature.Value.uom);
            var hectopascal = EnvironmentFactorUomConverter.ToHectopascal(pressure.Value.value, pressure.Value.uom);
            if (!celsius.HasValue || !hectopascal.HasValue) return null;

            switch (factorId)
            {
                case EnvironmentFactors.AirBuoyancy:
                    var humidity = GetValue(factors, EnvironmentFactors.Humidity);
                    if (humidity == null) return null;

                    return (decimal)AirDensity(celsius.Value, hectopascal.Value, humidity.Value.value);
                case EnvironmentFactors.ZFactor:
                    // g/mL
                    var airDensity = AirDensity(celsius.Value, hectopascal.Value, 0) / 1000;
                    var waterDensity = WaterDensity(celsius.Value) / 1000;

                    return (decimal)(1 / (waterDensity - airDensity) * (1 - airDensity / WeightDensity));
                default:
                    return null;
            }
        }

        /// <summary>
        /// Air density in kg/m³ from temperature (°C), pressure (hPa) and relative humidity (%).
        /// </summary>
        private static double AirDensity(double celsius, double hectopascal, double humidity)
        {
            return (0.34848 * hectopascal - 0.009 * humidity * Math.Exp(0.061 * celsius)) / (273.15 + celsius);
        }

        /// <summary>
        /// Density of air-free water in kg/m³ at the temperature (°C), after Tanaka et al. (2001).
        /// </summary>
        private static double WaterDensity(double celsius)
        {
            return 999.97495 * (1 - Math.Pow(celsius - 3.983035, 2) * (celsius + 301.797) / (522528.9 * (celsius + 69.34881)));
        }

        private static (double value, string uom)? GetValue(List<ConditionFactorModel> factors, EnvironmentFactors factorId)
        {
            var factor = factors?.FirstOrDefault(item => item.FactorId == factorId && item.FactorValue.HasValue);

            return factor == null ? ((double, string)?)null : ((double)factor.FactorValue.Value, factor.FactorUom);
        }
    }
}

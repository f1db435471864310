/*
 * Flags of the environment factors a measurement set records, combined with bitwise OR.
 */
using System;

namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Environment factors a measurement set records, as flags.
    /// </summary>
    [Flags]
    public enum EnvironmentMask
    {
        NONE = 0,
        AmbientTemperature = 1,
        AirHumidity = 2,
        BarometricPressure = 4,
        EvaporationRate = 8,
        AirBuoyancy = 16,
        ZFactor = 32,
        Altitude = 64,
        WindSpeed = 128,
        SolarRadiation = 256,
        LightIntensity = 512,
        NoiseLevel = 1024,
        PhLevel = 2048,
        WaterConductivity = 4096,
        /// <summary>
        /// Each flag is 2 to the power of the matching EnvironmentFactors id minus one:
        /// WaterTemperature, id 14, is 2^13 = 8192.
        /// </summary>
        WaterTemperature = 8192
    }
}

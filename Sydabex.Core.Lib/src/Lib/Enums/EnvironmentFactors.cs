/*
 * Gives each environment factor its numeric id, 1 to 21, with alternative names as aliases of the
 * same value. Because aliases share a value, formatting or parsing a value may produce any of its
 * names.
 */
namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Environment factor, by its id. Short names of the same factor share its value.
    /// </summary>
    public enum EnvironmentFactors
    {
        /// <summary>
        /// Numbering starts at 1, so a default value of 0 names no factor.
        /// </summary>
        AmbientTemperature = 1,
        Temperature = AmbientTemperature,
        Temp = AmbientTemperature,
        AirHumidity = 2,
        Humidity = AirHumidity,
        RH = AirHumidity,
        BarometricPressure = 3,
        Pressure = BarometricPressure,
        EvaporationRate = 4,
        AirBuoyancy = 5,
        AirBouyancyRho = AirBuoyancy,
        ZFactor = 6,
        Altitude = 7,
        WindSpeed = 8,
        WindVelocity = WindSpeed,
        SolarRadiation = 9,
        LightIntensity = 10,
        IlluminanceLight = LightIntensity,
        NoiseLevel = 11,
        PhLevel = 12,
        PH = PhLevel,
        WaterConductivity = 13,
        WaterTemperature = 14,
        CO2 = 15,
        Dewpoint = 16,
        Flowrate = 17,
        WindChill = 18,
        WindDirection = 19,
        ORP = 20,
        N2 = 21
    }
}

/*
 * Provides lookups for environment factors: decoding flag masks into factor lists, classifying
 * factors, and giving each factor a default range and units of measure. Masks go through Combine,
 * which ORs them into one mask, and ToEnvironmentFactors then splits the flags back out. The
 * classification, range and unit methods are independent switches over the same enum. DefaultMin,
 * DefaultMax, IsCalculated and both unit methods list the same fourteen factors, and each throws
 * ArgumentOutOfRangeException for any other value. Adding a factor therefore means adding it to
 * each of these switches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Core.Lib.Utils
{
    public static class EnvironmentFactorUtil
    {
        /// <summary>
        /// Splits the mask into its individual flags, removes repeats with Distinct, and converts
        /// each remaining flag to a factor; the list keeps the order that FlagsToList yields.
        /// </summary>
        public static List<EnvironmentFactors> ToEnvironmentFactors(this EnvironmentMask environmentMaskFlag)
        {
            return environmentMaskFlag.FlagsToList().Distinct().Select(item => item.ToEnvironmentFactor()).ToList();
        }

        /// <summary>
        /// The factors that any of the masks records, each once.
        /// </summary>
        public static List<EnvironmentFactors> ToEnvironmentFactors(this IEnumerable<EnvironmentMask> environmentMasks)
        {
            // An empty sequence combines to EnvironmentMask.NONE, so the result is whatever NONE
            // decodes to.
            return environmentMasks.Combine().ToEnvironmentFactors();
        }

        /// <summary>
        /// The union of the masks: every factor that any of them records.
        /// </summary>
        public static EnvironmentMask Combine(this IEnumerable<EnvironmentMask> environmentMasks)
        {
            // Seeding the fold with NONE makes the OR an identity on the first mask; for example,
            // masks A and A|B fold to A|B, so a flag set in several masks appears once.
            return environmentMasks.Aggregate(EnvironmentMask.NONE, (combined, item) => combined | item);
        }

        /// <summary>
        /// Temperature, pressure, humidity and N2 are the inputs the calculated factors are
        /// derived from.
        /// </summary>
        public static bool IsUsedToCalculateFactors(this EnvironmentFactors factor)
        {
            // Every factor not matched below returns false rather than throwing, unlike the other
            // switches in this class.
            switch (factor)
            {
                case EnvironmentFactors.Temperature:
                case EnvironmentFactors.Pressure:
                case EnvironmentFactors.Humidity:
                case EnvironmentFactors.N2:
                    return true;
                default:
                    return false;
            }
        }

        public static bool IsCalculated(this EnvironmentFactors factor)
        {
            // A factor missing from both groups, such as Temperature, Humidity or N2 from the
            // switch above, reaches the default branch and throws.
            switch (factor)
            {
                // Only these two factors count as calculated; each other listed factor returns
                // false.
                case EnvironmentFactors.CO2:
                case EnvironmentFactors.RH:
                    return true;
                case EnvironmentFactors.Temp:
                case EnvironmentFactors.Dewpoint:
                case EnvironmentFactors.Pressure:
                case EnvironmentFactors.Flowrate:
                case EnvironmentFactors.WindChill:
                case EnvironmentFactors.WindVelocity:
                case EnvironmentFactors.WindDirection:
                case EnvironmentFactors.SolarRadiation:
                case EnvironmentFactors.IlluminanceLight:
                case EnvironmentFactors.NoiseLevel:
                case EnvironmentFactors.PH:
                case EnvironmentFactors.ORP:
                    return false;
                default:
                    throw new ArgumentOutOfRangeException(factor.ToString());
            }
        }

        public static int DefaultMin(this EnvironmentFactors factor)
        {
            // Each minimum here pairs with the maximum from DefaultMax for the same factor, and
            // for every listed factor it is the lower of the two; for example, Pressure spans 800
            // to 1050 and WindChill spans -1000 to 3000.
            switch (factor)
            {
                case EnvironmentFactors.CO2: //Low: 0
                    return 0;
                case EnvironmentFactors.RH: //Low: 0
                    return 0;
                // The only negative minimums are for Temp, WindChill and IlluminanceLight.
                case EnvironmentFactors.Temp: //Low: -40
                    return -40;
                case EnvironmentFactors.Dewpoint: //Low: 0
                    return 0;
                case EnvironmentFactors.Pressure: //Low: 800
                    return 800;
                case EnvironmentFactors.Flowrate: //Low: 0
                    return 0;
                case EnvironmentFactors.WindChill: //Low: -1000
                    return -1000;
                case EnvironmentFactors.WindVelocity: //Low: 0
                    return 0;
                case EnvironmentFactors.WindDirection: //Low: 0
                    return 0;
                case EnvironmentFactors.SolarRadiation: //Low: 1
                    return 1;
                case EnvironmentFactors.IlluminanceLight: //Low: -100
                    return -100;
                case EnvironmentFactors.NoiseLevel: //Low: 1
                    return 1;
                case EnvironmentFactors.PH:
                    return 0;
                case EnvironmentFactors.ORP: //Low: 0
                    return 0;
                default:
                    throw new ArgumentOutOfRangeException(factor.ToString());
            }
        }

        public static int DefaultMax(this EnvironmentFactors factor)
        {
            // Paired with DefaultMin, so changing one bound without the other can leave a range
            // whose minimum is not below its maximum.
            switch (factor)
            {
                case EnvironmentFactors.CO2: //High: 100
                    return 100;
                case EnvironmentFactors.RH: //High: 2
                    return 2;
                case EnvironmentFactors.Temp: //High: 200
                    return 200;
                case EnvironmentFactors.Dewpoint: //High: 100
                    return 100;
                case EnvironmentFactors.Pressure: //High: 1050
                    return 1050;
                case EnvironmentFactors.Flowrate: //High: 100
                    return 100;
                case EnvironmentFactors.WindChill: //High: 3000
                    return 3000;
                case EnvironmentFactors.WindVelocity: //High: 100
                    return 100;
                case EnvironmentFactors.WindDirection: //High: 6000
                    return 6000;
                case EnvironmentFactors.SolarRadiation:
                    return 120000;
                case EnvironmentFactors.IlluminanceLight:
                    return 100;
                case EnvironmentFactors.NoiseLevel: //High: 10
                    return 10;
                case EnvironmentFactors.PH: //High: 100000
                    return 100000;
                case EnvironmentFactors.ORP: //High: 200
                    return 200;
                default:
                    throw new ArgumentOutOfRangeException(factor.ToString());
            }
        }

        public static string DefaultUoms(this EnvironmentFactors factor)
        {
            // Returns the allowed units as one pipe-separated string; DefaultUom returns the first
            // entry of the same list.
            switch (factor)
            {
                case EnvironmentFactors.CO2:
                    return "mg";
                case EnvironmentFactors.RH:
                    return "ml/g";
                case EnvironmentFactors.Temp:
                    // Splitting on '|' gives "C" and "F", and DefaultUom picks "C".
                    return "C|F"; //Unit: F/C
                case EnvironmentFactors.Dewpoint:
                    return "%"; //Unit: %
                case EnvironmentFactors.Pressure:
                    // Gives four choices; DefaultUom uses the first, "mbar".
                    return "mbar|kPa|Pa|hPa"; //Unit: mbar, kPa, Pa, hPa
                case EnvironmentFactors.Flowrate:
                    return "g/s|mg/s";
                case EnvironmentFactors.WindChill:
                    return "m|ft"; //Unit: m, ft
                case EnvironmentFactors.WindVelocity:
                    return "m/s"; //Unit: m/s
                case EnvironmentFactors.WindDirection:
                    return "Wh/m2/day"; //Unit: Wh/m2/day
                case EnvironmentFactors.SolarRadiation:
                    return "lux"; // Unit: lux
                case EnvironmentFactors.IlluminanceLight:
                    return "dB"; //Unit: dB
                case EnvironmentFactors.NoiseLevel:
                    return "pH"; //Unit: pH
                case EnvironmentFactors.PH:
                    return "µS/m|µS/cm"; //Unit: µS/m, µS/cm
                case EnvironmentFactors.ORP:
                    return "C|F";
                default:
                    throw new ArgumentOutOfRangeException(factor.ToString());
            }
        }

        public static string DefaultUom(this EnvironmentFactors factor)
        {
            // Each result equals the first pipe-separated entry from DefaultUoms for the same
            // factor, for example "g/s" from "g/s|mg/s", so the two switches must be edited
            // together.
            switch (factor)
            {
                case EnvironmentFactors.CO2:
                    return "mg";
                case EnvironmentFactors.RH:
                    return "ml/g";
                case EnvironmentFactors.Temp:
                    return "C"; //Unit: F/C
                case EnvironmentFactors.Dewpoint:
                    return "%"; //Unit: %
                case EnvironmentFactors.Pressure:
                    return "mbar"; //Unit: mbar, kPa, Pa, hPa
                case EnvironmentFactors.Flowrate:
                    return "g/s";
                case EnvironmentFactors.WindChill:
                    return "m"; //Unit: m, ft
                case EnvironmentFactors.WindVelocity:
                    return "m/s"; //Unit: m/s
                case EnvironmentFactors.WindDirection:
                    return "Wh/m2/day"; //Unit: Wh/m2/day
                case EnvironmentFactors.SolarRadiation:
                    return "lux"; // Unit: lux
                case EnvironmentFactors.IlluminanceLight:
                    return "dB"; //Unit: dB
                case EnvironmentFactors.NoiseLevel:
                    return "pH"; //Unit: pH
                case EnvironmentFactors.PH:
                    return "µS/m"; //Unit: µS/m, µS/cm
                case EnvironmentFactors.ORP:
                    return "C";
                default:
                    throw new ArgumentOutOfRangeException(factor.ToString());
            }
        }
    }
}
